namespace Net
{
    /// <summary>
    /// Commands of the chat module.
    /// </summary>
    public enum CS_CHAT
    {
        CHAT_MSG = 4
    }
}
