/*
 * Decodes the two task messages, the full task list and a single task update, into protobuf-net
 * objects paired with their head; any other id returns null.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

public class CProtoBufferDecode_Task : ProtobufTransform
{
	public ICommand Transform (MessageHead head, Stream stream)
	{
		switch ((CmdMainType)head.CommandId) {
		case CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		//返回任务信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.SendAllTaskInfo>(stream));
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:			//更新任务信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UpdateTaskInfo>(stream));
		default:
			break;
		}
		
		return null;
	}
}
