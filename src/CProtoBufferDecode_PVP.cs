/*
 * Decodes battle-mode replies: arena lists, fights and rewards, the daily boss-hunt flow, the
 * chest-war challenge, inspire and award results, and war reports. Transform switches on the
 * command id in the head cast to CmdMainType. It deserializes the stream into the matching
 * protobuf-net return type and returns it with the head as a ProtobufCommand. Sixteen ids are
 * mapped; anything else returns null.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

public class CProtoBufferDecode_PVP : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        // There is no default label; unmatched ids drop to the null return below. Each case
        // returns, because C# does not let a non-empty case fall through.
        switch ((CmdMainType)head.CommandId) {		
		case CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:	//请求war背景信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.MainInfoReturn>(stream));
		case CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:	//请求pvp敌人详情返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ArenaChallengeListReturn>(stream));
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:	//请求pvp单场返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ArenaChallengeReturn>(stream));
		case CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:	//请求刷新pvp战场次数返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.BuyArenaCountReturn>(stream));
		case CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:	//请求pvp天地宝箱奖励
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.GetArenaAwardReturn>(stream));
		case CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:		//请求pvp爵位奖励返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.GetArenaChestReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_REQ_FRIEND:	//请求魔王征伐
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.DailyKillListReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_REPLY_REQ:	//请求魔王征伐目标详情返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.DailyKillChallengeReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_ADD_BLACK:	//击杀后更新魔王征伐
			// Among the decoders here, ROOTFRIEND_CS_ADD_BLACK is mapped only in this one.
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateDailyKillListReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_DEL:	//魔王征伐领取魔王令状态
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.GetDailyKillAwardReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_PRESENT:	//请求天火战背景信息
			// The chest-war entries start here and run through the award return, sharing this
			// decoder with the arena and boss-hunt ids.
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.StrengthChestListReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_FETCH:		//天火战详情返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.StrengthChestChallengeReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_BUY_MAX_LIMIT:	//请求天火战鼓舞返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.StrengthChestInspireReturn>(stream));
		case CmdMainType.ROOTFRIEND_SC_UPDATE_FRND_INFO:	//请求天火战奖励返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.StrengthChestAwardReturn>(stream));
		case CmdMainType.ROOTFRIEND_CS_ADD_ENEMY:	//请求战报公会战动态
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.PVPWarOperateReturn>(stream));
		case CmdMainType.ROOTFRIEND_SC_RET_CODE:	//请求PVP战报
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.GetRankWarReportReturn>(stream));
		}
		// The caller receives null, and the stream has not been read.
		return null;
    }
}
