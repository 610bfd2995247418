/*
 * Decodes shop messages (goods list, purchase-limit updates, purchase and diamond-purchase
 * results) into protobuf-net types wrapped with their head; other ids return null.
 */
using System.IO;
using Sellelio.Unity.Net.Client;
using cmd;

/// <summary>
/// Internal, since no access modifier is given.
/// </summary>
class CProtoBufferDecode_Shop : ProtobufTransform
{
	public ICommand Transform (MessageHead head, Stream stream)
	{
		// There is no ROOTLOGIN_CS_MAIN_CLIENTVER case, so that id is unknown to this decoder.
		switch ((CmdMainType)head.CommandId) {
		case CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN:	//获取商店物品信息
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.sendShopInfo>(stream));
		case CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME:	//更新购买商店限购物品数量
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.updateBuyNumInfo>(stream));
		case CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM:	//更新商店限购物品数量
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.updateLimitNumInfo>(stream));
		case CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO:	//请求购买返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.retBuyGoods>(stream));
		case CmdMainType.ROOTFRIEND_CS_REPLY_REQ:	//购买钻石返回
			return new ProtobufCommand (head, ProtoBuf.Serializer.Deserialize<HeroEraProto.ReqBuyDiamondRet>(stream));
		}
		return null;
	}
}
