/*
 * Decodes title messages, covering upgrade and reward replies and PVP exchange and shop-refresh
 * results. It maps the command id in the head to a protobuf-net type and wraps the decoded payload
 * with the head in a ProtobufCommand.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

public class CProtoBufferDecode_Nobility : ProtobufTransform
{
	public ICommand Transform (MessageHead head, Stream stream)
	{
		switch ((CmdMainType)head.CommandId) {
		case CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		//玩家爵位信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReturnTitleInfo>(stream));
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:		//请求升级爵位返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReturnUpgradeTitle>(stream));
		case CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:		//领取奖励返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReturnFetchReward>(stream));
		case CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:		//爵位请求pvp积分兑换
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReturnPvpExchange>(stream));
		case CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:			//请求刷新pvp商店返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReturnFreshPvpShop>(stream));
		case CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:			//请求奖励后更新奖励等级
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReturnUpdateConquest>(stream));			
		default:
			break;
		}
		
		// Any id outside the six cases returns null and leaves the payload unread.
		return null;
	}
}
