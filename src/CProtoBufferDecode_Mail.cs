/*
 * Decodes mail messages. The command id in the head selects a protobuf-net type, the stream is
 * deserialized into it, and a ProtobufCommand carries head and payload onward. Unlisted ids, and
 * one listed id, produce null.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

class CProtoBufferDecode_Mail : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        switch ((CmdMainType)head.CommandId)
		{	
		case CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:		//邮件列表
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.MailListStoC>(stream));
		case CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:			//发送邮件到指定玩家
			// Yields null without reading the stream, so a caller cannot tell this id apart from
			// an unknown one.
			return null;
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:				//未读取邮件
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.MailNoReadStoC>(stream));
		case CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:			//邮件详细内容
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.MailOneStoC>(stream));
		case CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE:				//删除邮件
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.MailDeleteStoC>(stream));
		case CmdMainType.ROOTFRIEND_CS_REQ_FRIEND:				//领取附件
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.MailGetAttachCtoS>(stream));
		case CmdMainType.ROOTFRIEND_CS_REPLY_REQ:				//发送
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.MailSendCtoS>(stream));
		case CmdMainType.ROOTFRIEND_CS_DEL:				//更新数量
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.MailUpdateNumToC>(stream));
		}
		
        // Reached for any id without a case.
        return null;
    }
	
}
