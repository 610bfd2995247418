/*
 * Decodes investment messages. The command id in the head chooses one of nine protobuf-net return
 * types, the stream is deserialized into it, and head and payload travel on together as a
 * ProtobufCommand. Any other id gives null.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

public class CProtoBufferDecode_Invest : ProtobufTransform
{
	public ICommand Transform (MessageHead head, Stream stream)
	{
		// Case order does not matter, since the compiler requires distinct labels. For example,
		// the value of ROOTLOGIN_CS_MAIN_USERLOGIN yields RetFetchDiamondInvest here but
		// UpdateHero in the hero decoder.
		switch ((CmdMainType)head.CommandId) {
		case CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		//钻石玩家投资信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetDiamondInvestInfo>(stream));
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:			//美人玩家投资信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetBeautyInvestInfo>(stream));
		case CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:				//宝石玩家投资信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetGemInvestInfo>(stream));
		case CmdMainType.ROOTFRIEND_CS_REQ_FRIEND:				//英雄投资信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetHeroInvestInfo>(stream));
		case CmdMainType.ROOTFRIEND_CS_ADD_ENEMY:				//请求购买
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetBuyInvest>(stream));
		case CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:				//请求玩家开启钻石投资
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchDiamondInvest>(stream));
		case CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:				//请求玩家开启宝石投资
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchGemInvest>(stream));
		case CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:				//请求玩家开启美人投资
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchBeautyInvest>(stream));
		case CmdMainType.ROOTFRIEND_CS_REPLY_REQ:				//请求玩家开启英雄投资
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.RetFetchHeroInvest>(stream));
		default:
			break;
		}
		
		// Reached through default: the caller gets null and the payload bytes stay in the stream.
		return null;
	}
}
