namespace Sellelio.Unity.Net.IO
{
    /// <summary>
    /// Byte order of the multi-byte values a DynamicBuffer reads.
    /// </summary>
    public enum Endian
    {
        Little
    }
}
