/*
 * Turns one incoming hero message into a command. Transform reads the numeric command id from the
 * message head and picks the protobuf-net message type that id stands for in this decoder. It then
 * deserializes the stream into that type and pairs the result with the head in a ProtobufCommand.
 * The switch is the whole mapping, so a new id needs a case here before it can be decoded. Ids
 * without a case yield null and leave the stream unread.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

public class CProtoBufferDecode_Hero : ProtobufTransform
{
	public ICommand Transform (MessageHead head, Stream stream)
	{
		// Only the numeric value of each label counts here. The same labels pick other message
		// types in the other decoders, so the enum names say nothing about the payload.
		switch ((CmdMainType)head.CommandId) {
		case CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		//获得所有英雄
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SendAllHero>(stream));
		case CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:		//更新('固化/一条')英雄详情数据
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateHero>(stream));
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:		//获得新增的一条英雄
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.AddHero>(stream));
		case CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:					//通知客户端玩家英雄数减一个，解雇
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SubHero>(stream));
		case CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:					//出售英雄返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SaleHeroReturn>(stream));
		case CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:		//Ststem返回的给的某英雄的信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateHeroData>(stream));
		case CmdMainType.ROOTFRIEND_CS_DEL:						//更换英雄
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.HeroChange>(stream));
		case CmdMainType.ROOTFRIEND_CS_FETCH:						//锁定请求
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.HeroLock>(stream));
		case CmdMainType.ROOTFRIEND_CS_REPLY_REQ:						//合成得到的英雄
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.HeroComposeRet>(stream));
			
		case CmdMainType.ROOTFRIEND_SC_UPDATE_FRND_INFO:				//返回刷新英雄技能详情
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RefreshCaptainSkillReturn>(stream));
		case CmdMainType.ROOTFRIEND_SC_RET_CODE:						//返回保存英雄技能详情
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SaveCaptainSkillReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO:			//返回最终学习的技能详情
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Learn_Final_skill_Return>(stream));
		case CmdMainType.ROOTFRIEND_SC_UPDATE_REQ_INFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Hero_SystemResolve>(stream));			
		default:
			break;
		}
		
		// Reached through the default branch, without consuming any bytes of the stream.
		return null;
	}
}
