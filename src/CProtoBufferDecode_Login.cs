/*
 * Decodes the three login-stage replies (version, login result, chat-ban end time) into
 * protobuf-net messages wrapped with their head; any other id gives null.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

class CProtoBufferDecode_Login : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        // There is no default label, so an unmatched id falls out of the switch to the null
        // return.
        switch ((CmdMainType)head.CommandId)
		{	
		case CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		//返回版本号
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.GetVersionReturn>(stream));
		case CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:			//返回登陆信息
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.UserLonginReturn>(stream));
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:				//禁言结束时间
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ForbidEndTime>(stream));
		}
		
        return null;
    }
	
}
