using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

/// <summary>
/// Decodes the activeness messages (module 27): the activeness info, its updates and the reward fetch reply.
/// </summary>
public class CProtoBufferDecode_Active : ProtobufTransform
{
	public ICommand Transform (MessageHead head, Stream stream)
	{
		switch ((CmdMainType)head.CommandId) {
		case CmdMainType.ROOTACTIVE_SC_ACTIVEINFO_RETURN:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ActiveInfoReturn>(stream));
		case CmdMainType.ROOTACTIVE_SC_UPDATE_ACTIVEINFO:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateActiveInfo>(stream));
		case CmdMainType.ROOTACTIVE_SC_FETCH_ACTIVE_RETURN:
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.FetchActiveReturn>(stream));
		default:
			break;
		}
		
		// Any other command number returns null without reading the stream.
		return null;
	}
}
