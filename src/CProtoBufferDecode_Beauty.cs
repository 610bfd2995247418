/*
 * Decodes one message into a ProtobufCommand by switching on the head's integer CommandId. It
 * deserializes the stream with protobuf-net into the type mapped to that id and pairs it with the
 * head. Eight ids are mapped here, and anything else yields null. The class keeps no state between
 * calls.
 */
using System.IO;

using Sellelio.Unity.Net;
using Sellelio.Unity.Net.Client;

class CProtoBufferDecode_Beauty : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        // Case order has no effect: C# matches on the value, and the labels must all hold distinct
        // integers or the switch will not compile.
        switch (head.CommandId)
        {
            // Trace: CommandId equal to ROOTLOGIN_CS_MAIN_CLIENTVER returns a command holding
            // SendBeautyInfoToC, whereas the Battle decoder maps the same value to
            // StartFBWarReturn.
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SendBeautyInfoToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.BeautyChanmianToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_REQ_FRIEND:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.BeautyChongxingToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.BeautyTiaodouToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_REPLY_REQ:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.LearnTianfuToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ResLearnTianfuToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_ADD_BLACK:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.BeautyJinjieToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_DEL:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateNCountToC>(stream));
                }
        }
        // Returned for every id without a case above; the stream is not consumed in that path.
        return null;
    }

}
