/*
 * Recognises a single CommandId, parses its DisconnectNotify payload with protobuf-net into a
 * ProtobufCommand, and returns null for every other id.
 */
using System.IO;

using Sellelio.Unity.Net;
using Sellelio.Unity.Net.Client;

public class CProtoBufferDecode_Disconnect : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        switch (head.CommandId)
        {
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.DisconnectNotify>(stream));
                }
        }
        return null;
    }

}
