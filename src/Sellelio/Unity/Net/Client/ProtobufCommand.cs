using System.IO;

namespace Sellelio.Unity.Net.Client
{
    /// <summary>
    /// One decoded message: the head it came with and the protobuf object the module's decoder
    /// read from the body.
    /// </summary>
    public class ProtobufCommand : ICommand
    {
        public ProtobufCommand()
        {
        }

        public ProtobufCommand(MessageHead head, object obj)
        {
            MessageHead = head;
            Object = obj;
        }

        public MessageHead MessageHead { get; set; }

        public object Object { get; set; }

        /// <summary>
        /// The protobuf body of the message object.
        /// </summary>
        public byte[] ToArray()
        {
            MemoryStream output = new MemoryStream();
            if (Object != null)
            {
                ProtoBuf.Serializer.NonGeneric.Serialize(output, Object);
            }
            return output.ToArray();
        }

        public MessageHead Head()
        {
            return MessageHead;
        }
    }
}
