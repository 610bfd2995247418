/*
 * Maps league, activation-code and minor-info command ids to their protobuf-net message types.
 * Each decoded payload is wrapped with its head in a ProtobufCommand, and unmatched ids return
 * null.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

/// <summary>
/// Declared without an access modifier, so it is internal to its assembly, unlike the public
/// decoders.
/// </summary>
class CProtoBufferDecode_League : ProtobufTransform
{
	public ICommand Transform (MessageHead head, Stream stream)
	{
		switch ((CmdMainType)head.CommandId) {
		case CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		//同意加入军团回复
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.LeagueLoginReturn>(stream));
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:			//通知客户端军团信息更新
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateLeagueData>(stream));
		case CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:				//通知客户端玩家需要输入激活码
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.InputActivationCode>(stream));
		case CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:				//玩家激活码处理反馈
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ActivationCodeReturn>(stream));
		case CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:				//创建军团返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.CreateLeagueReturn>(stream));
		case CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:				//未成年信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UnAdultInfo>(stream));
		default:
			break;
		}
		
		// No stream bytes are consumed on this path.
		return null;
	}
	
}
