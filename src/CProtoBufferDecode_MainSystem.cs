/*
 * Decodes the general game-system messages: guide progress, server time, lottery results, VIP
 * rewards, heartbeat replies, GM command results and promotion-code data. Transform casts the
 * command id in the head to CmdMainType and picks the matching protobuf-net message type. It
 * deserializes the stream into that type and returns it with the head as a ProtobufCommand.
 * Eighteen ids are mapped; others fall to the default and return null with the stream unread.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

public class CProtoBufferDecode_MainSystem : ProtobufTransform
{
	public ICommand Transform (MessageHead head, Stream stream)
	{
		// This switch has no case for ROOTLOGIN_CS_MAIN_CLIENTVER, so that id returns null here
		// even though most of the other decoders map it.
		switch ((CmdMainType)head.CommandId) {
		case CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:		//新手引导
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateInstallStoC>(stream));
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:			//临时获得的一英雄
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SendOneHeroTempStoC>(stream));
		case CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:				//临时添加一组英雄
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SendAllHeroTempStoC>(stream));
		case CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:				//服务器时间
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ServerTimeReturn>(stream));
		case CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:				//抽卡
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ClientLotteryToC>(stream));
		case CmdMainType.ROOTFRIEND_CS_REQ_FRIEND:				//好感度变化
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateFriendPointToC>(stream));
		case CmdMainType.ROOTFRIEND_CS_REPLY_REQ:				//免费抽卡cd时间
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateFreeTimerToC>(stream));
		case CmdMainType.ROOTFRIEND_CS_ADD_ENEMY:				//关联到指定Client新手引导数据
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.NewGuidePropDB>(stream));
		case CmdMainType.ROOTFRIEND_CS_DEL:				//vip奖励信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.VipRewardInfoReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_PRESENT:				//领取vip奖励返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FetchVipRewardReturn>(stream));
		case CmdMainType.ROOTFRIEND_SC_UPDATE_FRND_INFO:				//切换英雄次数上限
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateChangerNum>(stream));
		case CmdMainType.ROOTFRIEND_CS_BUY_MAX_LIMIT:				//切换英雄返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RequstChangeHeroRet>(stream));
		case CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO:				//推广码激活信息发回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetPromotion_Code>(stream));
		case CmdMainType.ROOTFRIEND_SC_RET_CODE:				//心跳包回复
			// Heartbeat replies take the same path as every other message; nothing here treats
			// them specially.
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetHeartBeat>(stream));
		case CmdMainType.ROOTFRIEND_SC_UPDATE_LIKE_LEV:				//GM命令
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.GmCmdReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_AGREE_ALL_APP:				//推广码数据
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Request_SpreadInfo_Ret>(stream));
		// This is the one label from the ROOTPACKETITEM group; like the others, only its numeric
		// value matters.
		case CmdMainType.ROOTPACKETITEM_CS_STREN_EQUIP:		//推广码领奖状态
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Request_SpreadAward_Ret>(stream));
		case CmdMainType.ROOTFRIEND_SC_UPDATE_REQ_INFO:		//返回激活推广码奖励
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.GetPromotion_CodeRward_ret>(stream));
		default:
			break;
		}
		
		// Null tells the caller that this decoder does not map the id.
		return null;
	}
}
