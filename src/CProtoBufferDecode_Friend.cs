/*
 * Decodes friend-list replies and notifications: Transform switches on the head's integer
 * CommandId and selects one of eighteen protobuf types. It deserializes the stream into that type
 * with protobuf-net and returns it wrapped with the head in a ProtobufCommand. Any unlisted id
 * returns null with the stream untouched. The class has no fields, so one instance can decode any
 * number of messages in any order.
 */
using System.IO;

using Sellelio.Unity.Net;
using Sellelio.Unity.Net.Client;

public class CProtoBufferDecode_Friend : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        // The case labels reuse enum members that other decoders map to different types, so the id
        // only picks a payload type together with this decoder. Each label's integer value must be
        // unique within this switch or the code will not compile.
        switch (head.CommandId)
        {
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FriendListReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.EnemyListReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.BlackListReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReqListReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FindFriendReturn>(stream));
                }
            // Trace: a CommandId equal to ROOTFRIEND_CS_ADD_ENEMY returns a command holding
            // AddEnemyReturn here, but ResLearnTianfuToC in the Beauty decoder.
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.AddEnemyReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_ADD_BLACK:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.AddBlackReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_DEL:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.DeleteReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_PRESENT:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReqPresentReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_FETCH:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReqFetchReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_BUY_MAX_LIMIT:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReqBuyMaxLimitReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_FRND_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateFriendInfoReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_REQ_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateReqInfo>(stream));
                }
            // The member's integer value selects ReqNumReturn here; the name of the member has no
            // part in the choice.
            case (int)cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReqNumReturn>(stream));
                }
            // Every case returns immediately, so new cases must also end in a return to avoid a
            // fall-through error.
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_AGREE_ALL_APP:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.AgreeAllAppReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.LookDetailInfoReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_FRIEND_POINT:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateFriendPointToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_LIKE_LEV:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateLikeLev>(stream));
                }
        }
        // Reached only for ids without a case. The null return and the unread stream are left for
        // the caller to handle.
        return null;
    }

}
