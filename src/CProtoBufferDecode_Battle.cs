/*
 * Decodes battle-related replies: Transform maps the head's integer CommandId to one of six
 * protobuf types. It deserializes the stream into that type with protobuf-net and returns it
 * wrapped with the head in a ProtobufCommand, or returns null for any other id. The class holds no
 * state.
 */
using System.IO;

using Sellelio.Unity.Net;
using Sellelio.Unity.Net.Client;

class CProtoBufferDecode_Battle : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        // The same enum members appear in the other decoders with different payload types, so an
        // id is only meaningful together with the decoder that receives it.
        switch (head.CommandId)
        {
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.StartFBWarReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.WarOperateReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.WarReviveHeroReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.WarStepWin>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.WarNpcDrop>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.WarGetMaxHPReturn>(stream));
                }
        }
        // Unknown ids give null and leave the stream unread, so callers must check the result
        // before using it.
        return null;
    }

}
