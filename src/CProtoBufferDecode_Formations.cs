/*
 * Decodes formation-related replies: Transform switches on the head's integer CommandId and
 * deserializes the stream with protobuf-net into one of six mapped types. It returns that object
 * paired with the head as a ProtobufCommand. Unmapped ids return null without reading the stream.
 */
using System.IO;

using Sellelio.Unity.Net;
using Sellelio.Unity.Net.Client;

public class CProtoBufferDecode_Formations : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        // Labels are matched by integer value, so their order here does not matter, but each must
        // hold a distinct value.
        switch (head.CommandId)
        {
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SendAllFormation>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateFormation>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SaveFormationReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ChangeFormationReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.OutTeamFormationReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SetLeaderReturn>(stream));
                }
        }
        // Null signals an id outside this decoder's six mappings.
        return null;
    }

}
