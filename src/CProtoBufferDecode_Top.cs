/*
 * Decodes the three ranking lists (league power, popularity and guild war) into protobuf-net
 * messages wrapped with their head in a ProtobufCommand.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

public class CProtoBufferDecode_Top : ProtobufTransform
{
    public ICommand Transform(MessageHead head, Stream stream)
    {
        switch ((CmdMainType)head.CommandId)
        {		
		case CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER:	//返回军团战力排行数据
            return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_RankLev_List_ToC>(stream));
		case CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:	//返回军团人气排行数据
            return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_Meiren_List_ToC>(stream));
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:	//返回公会战排行数据
			return new ProtobufCommand(head, ProtoBuf.Serializer.Deserialize<HeroEraProto.Send_Arena_List_ToC>(stream));
		}
		// Returned for any id outside the three cases, with the stream unread.
		return null;
    }
}
