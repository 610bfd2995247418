namespace Net
{
    /// <summary>
    /// Module of the chat messages.
    /// </summary>
    public enum PT
    {
        PT_CS_CHAT = 4
    }
}
