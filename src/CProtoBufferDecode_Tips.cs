/*
 * Decodes the error reply into TipsData, the only payload here not taken from HeroEraProto, and
 * returns null for every other id.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;
using retcode;

public class CProtoBufferDecode_Tips : ProtobufTransform
{
	public ICommand Transform (MessageHead head, Stream stream)
	{
		switch ((CmdMainType)head.CommandId) {		
		case CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		//出错返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<TipsData>(stream));
		}
		return null;
	}
}
