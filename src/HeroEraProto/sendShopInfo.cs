/*
 * Protobuf-net message that carries a server time, three purchase counts and two lists of
 * reqBuyGoods entries. The ProtoContract and ProtoMember attributes tell protobuf-net how to map
 * each property to its wire tag. Tags 1 to 4 are required scalars, and tags 5 and 6 are repeated.
 */
namespace HeroEraProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="sendShopInfo")]
	public class sendShopInfo : global::ProtoBuf.IExtensible
	{
		private long _serverTime;
		/// <summary>
		/// IsRequired makes protobuf-net write this tag even when the value is 0. TwosComplement
		/// uses a plain varint, so a negative value takes ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="serverTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public long serverTime
		{
			get { return this._serverTime; }
			set { this._serverTime = value; }
		}
		private int _buyGoldNum;
		[global::ProtoBuf.ProtoMember(2, IsRequired=true, Name="buyGoldNum", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int buyGoldNum
		{
			get { return this._buyGoldNum; }
			set { this._buyGoldNum = value; }
		}
		private int _BuyPVEnum;
		[global::ProtoBuf.ProtoMember(3, IsRequired=true, Name="BuyPVEnum", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int BuyPVEnum
		{
			get { return this._BuyPVEnum; }
			set { this._BuyPVEnum = value; }
		}
		private int _BuyPVPnum;
		[global::ProtoBuf.ProtoMember(4, IsRequired=true, Name="BuyPVPnum", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int BuyPVPnum
		{
			get { return this._BuyPVPnum; }
			set { this._BuyPVPnum = value; }
		}
		/// <summary>
		/// There is no setter, so callers and the deserializer add items to this one list instead
		/// of replacing it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<reqBuyGoods> _myselfLimit = new global::System.Collections.Generic.List<reqBuyGoods>();
		[global::ProtoBuf.ProtoMember(5, Name="myselfLimit", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<reqBuyGoods> myselfLimit
		{
			get { return this._myselfLimit; }
		}
		private readonly global::System.Collections.Generic.List<reqBuyGoods> _quanfuLimit = new global::System.Collections.Generic.List<reqBuyGoods>();
		[global::ProtoBuf.ProtoMember(6, Name="quanfuLimit", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<reqBuyGoods> quanfuLimit
		{
			get { return this._quanfuLimit; }
		}
		/// <summary>
		/// Holds tags this class does not declare so they survive a round trip. GetExtensionObject
		/// creates the store only when createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
	
}
