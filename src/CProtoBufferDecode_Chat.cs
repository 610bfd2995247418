/*
 * Maps two CommandId values to chat and broadcast protobuf types, deserializes the stream, and
 * wraps the result with the head; other ids give null.
 */
using System.IO;

using Sellelio.Unity.Net;
using Sellelio.Unity.Net.Client;

class CProtoBufferDecode_Chat : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        // Case order is irrelevant to matching, because C# compares the integer value and the two
        // labels must differ.
        switch (head.CommandId)
        {
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ChatMsgStoC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.BroadMsgStoC>(stream));
                }
        }
        return null;
    }

}
