/// <summary>
/// Frame-writing helpers of the packet layer: little-endian puts that advance the offset, and the
/// frame check byte.
/// </summary>
public static class GlobalFunc
{
    public static void PutUShort(ushort value, ref byte[] buffer, ref int offset)
    {
        buffer[offset++] = (byte)value;
        buffer[offset++] = (byte)(value >> 8);
    }

    /// <summary>
    /// Writes the four key words (16 bytes), as DynamicBuffer.ReadXXTeaKeyArray reads them.
    /// </summary>
    public static void PutXXTeaKeyArray(ref uint[] keyArray, ref byte[] buffer, ref int offset)
    {
        for (int i = 0; i < keyArray.Length; ++i)
        {
            uint word = keyArray[i];
            buffer[offset++] = (byte)word;
            buffer[offset++] = (byte)(word >> 8);
            buffer[offset++] = (byte)(word >> 16);
            buffer[offset++] = (byte)(word >> 24);
        }
    }

    /// <summary>
    /// CRC-8 (polynomial x^8+x^2+x+1, 0x07, initial value 0, not reflected, no final xor) of
    /// length bytes from offset. The sender takes it over the plain head and body before
    /// encrypting, the receiver after decrypting.
    /// </summary>
    public static byte CalculateCRC(ref byte[] buffer, int offset, int length)
    {
        int crc = 0;
        for (int i = offset; i < offset + length; ++i)
        {
            crc ^= buffer[i];
            for (int bit = 0; bit < 8; ++bit)
            {
                crc = (crc & 0x80) != 0 ? ((crc << 1) ^ 0x07) & 0xFF : (crc << 1) & 0xFF;
            }
        }
        return (byte)crc;
    }
}
