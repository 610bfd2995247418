/*
 * Turns dungeon and instance messages into command objects: Transform switches on the integer
 * CommandId from the message head and deserializes the stream with protobuf-net into the matching
 * reply type. It returns the result and the head together as a ProtobufCommand. Sixteen ids are
 * mapped; any other id returns null with the stream untouched. Nothing is cached or stored, so
 * repeated calls with the same head and bytes give equivalent commands.
 */
using System.IO;

using Sellelio.Unity.Net;
using Sellelio.Unity.Net.Client;

class CProtoBufferDecode_Bungeon : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        // Each case returns at once, so exactly one Deserialize call runs per mapped id. The
        // stream is read from its current position, which must sit at the start of the protobuf
        // body.
        switch (head.CommandId)
        {
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.AreaFBDataReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.AreaFBDetailDataReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FBBattleReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FBBattleResult>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateAreaFBAllStarInfo>(stream));
                }
            // Trace: a CommandId equal to ROOTFRIEND_SC_RET_CODE yields a command holding
            // GetBigAreaBoxRewardReturn here. The Bag decoder maps that same value to
            // Send_Chips_ToC.
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_RET_CODE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.GetBigAreaBoxRewardReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_REQ_FRIEND:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FBPokerRewardList>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_REPLY_REQ:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.OpenAPokerReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_PRESENT:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.BuyEliteFBCountReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_FRND_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UseCDFBBattleReturn>(stream));
                }
            // The member's integer value, not its name, selects InviteFriendReturn; the Friend
            // decoder maps that value to ReqNumReturn.
            case (int)cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.InviteFriendReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.GetInviteListReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_REQ_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.AddInviteListNotify>(stream));
                }
            // Adding a mapping requires an enum member whose value is not already used by any
            // label in this switch, since C# rejects duplicate case values.
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_DEL:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ResetAllEliteFBCount>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_FRIEND_POINT:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.BigAreaFBDetailDataReturn>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_BUY_MAX_LIMIT:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.QuitFBBattleReturn>(stream));
                }
        }
        // Null marks an id this decoder does not handle. Callers need a null check before
        // dispatching the command.
        return null;
    }

}
