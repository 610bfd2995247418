/*
 * Decodes two timer-related replies by CommandId into a ProtobufCommand via protobuf-net,
 * returning null for any other id.
 */
using System.IO;

using Sellelio.Unity.Net;
using Sellelio.Unity.Net.Client;

class CProtoBufferDecode_CD : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        // Only two integer values are recognised here; every other value falls through to the null
        // return.
        switch (head.CommandId)
        {
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.GetCDTimeReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.DeleteCDTimeReturn>(stream));
                }
        }
        // Unmapped ids return null and leave the stream unread.
        return null;
    }

}
