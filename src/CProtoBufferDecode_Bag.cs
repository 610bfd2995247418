/*
 * Decodes one incoming message into a command object: Transform switches on the integer CommandId
 * from the message head, picks the protobuf message type mapped to that id, lets protobuf-net
 * parse the stream into that type, and wraps the head and the parsed object in a ProtobufCommand.
 * Ids with no mapping return null without touching the stream. The class has no fields, so calls
 * share no state and need no particular order. The enum members in the case labels matter only for
 * their integer values, and the sibling decoders map the same members to other message types.
 */
using System.IO;

using Sellelio.Unity.Net;
using Sellelio.Unity.Net.Client;

class CProtoBufferDecode_Bag : ProtobufTransform
{
    /// <summary>
    /// The payload type is chosen only by head.CommandId, so the stream must hold a message
    /// serialized as exactly that type. The result is either a ProtobufCommand carrying both the
    /// head and the parsed message, or null for an unmapped id. Callers must handle the null case.
    /// </summary>
    public ICommand Transform(MessageHead head, Stream stream)
    {
        // C# requires every case constant in one switch to have a distinct value, so a new mapping
        // whose enum member shares its integer value with an existing label will not compile. The
        // cast to int is what lets the enum members be compared against the integer CommandId.
        switch (head.CommandId)
        {
            // This id and the next both decode to Send_CommonItem_ToC, so the parsed object alone
            // cannot tell them apart. Consumers have to read head.CommandId, which is kept in the
            // returned ProtobufCommand for that reason.
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_CommonItem_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_SC_SEND_SKILLBOOK:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_CommonItem_ToC>(stream));
                }
            // Only the integer value of this member selects Send_Equips_ToC; the member's name
            // does not decide the payload type.
            case (int)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_Equips_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_RET_CODE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_Chips_ToC>(stream));
                }
            // Trace: a head whose CommandId equals the value of ROOTPACKETITEM_SC_SEND_GEMSTONE
            // reaches this case and returns a ProtobufCommand holding a SendAllStoneItemInfo. The
            // stream is not read by any earlier case, because each case returns straight away.
            case (int)cmd.CmdMainType.ROOTPACKETITEM_SC_SEND_GEMSTONE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SendAllStoneItemInfo>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_Runes_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_ItemChangeNum_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_ItemChangeLev_ToC>(stream));
                }
            // Each case ends in a return, so no case falls through to the next and no break is
            // needed. A new case must also return, or C# will reject the fall-through.
            case (int)cmd.CmdMainType.ROOTPACKETITEM_SC_UPDATE_GEMSTONE_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateGemStoneInfoInEquip>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_CS_ADD_GEMSTONE_HOLE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.AddEquipStoneHoleRet>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_CS_FILL_GEMSTONE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RequsetFillGemStoneInEquip_Ret>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_CS_UNFILL_GEMSTONE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RequsetUnFillGemStoneInEquip_Ret>(stream));
                }
            case (int)cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_ItemChangeExp_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_ItemChangeGrabNum_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_REQ_FRIEND:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_DeleteItem_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_PRESENT:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_GainItemTips_ToC>(stream));
                }
            // This id and the next both decode to CommonItemProp, so handlers must again use
            // head.CommandId to tell the two messages apart.
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_FETCH:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.CommonItemProp>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_SC_ADD_SKILLBOOK:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.CommonItemProp>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_CS_BUY_MAX_LIMIT:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.EquipPropS1>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_SC_ADD_GEMSTONE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.StoneItemInfo>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_FRND_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RuneProp>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_REQ_INFO:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ChipProp>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_FRIEND_POINT:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_Common_Soul_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTFRIEND_SC_UPDATE_LIKE_LEV:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_Equip_Pos_ToC>(stream));
                }
            // Both this case and the next parse equipment-strengthening payloads, but each id has
            // its own protobuf type. Swapping the two labels would parse each payload with the
            // other's schema.
            case (int)cmd.CmdMainType.ROOTPACKETITEM_SC_STREN_EQUIP_RET:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_Streng_Equip_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_CS_ONE_STREN_EQUIP:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_One_Streng_Equip_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_SC_CHIP_COMPOSE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_Compose_Chip_ToC>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_CS_UPLEV_GEMSTONE:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RequsetUpLevGemStoneRet>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_CS_UPLEV_GEMSTONE_EQUIP:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RequsetUpLevGemStoneInEquip_Ret>(stream));
                }
            case (int)cmd.CmdMainType.ROOTPACKETITEM_CS_ADD_GEMSTONE_PACKET:		
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateStonePacketSize>(stream));
                }
			// Like every case here, this deserializes from the stream's current position. Any
			// bytes the head already consumed must have been read before Transform is called.
			case (int)cmd.CmdMainType.ROOTPACKETITEM_SC_DELETE_ARR_ITEM:
				{
					return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_Delete_ArrItem_ToC>(stream));
				}
        // A ProtobufCommand for a PlayEffect message; as with the others, the head is kept so
        // handlers can route on the id.
        case (int)cmd.CmdMainType.ROOTPACKETITEM_SC_PLAY_EFFECT:        
                {
                    return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.PlayEffect>(stream));
                }

        }
        // Reached only when no case matched. The stream is left unread, and a null result means
        // this decoder does not know the id.
        return null;
    }

}
