namespace Sellelio.Unity.Net.Client
{
    /// <summary>
    /// The 4-byte command head of a frame: the module (a CmdRootType value) and the command within
    /// that module (a CmdMainType value).
    /// </summary>
    public class MessageHead
    {
        public MessageHead(ushort moduleId, ushort commandId)
        {
            ModuleID = moduleId;
            CommandId = commandId;
        }

        public ushort ModuleID { get; set; }

        public ushort CommandId { get; set; }
    }
}
