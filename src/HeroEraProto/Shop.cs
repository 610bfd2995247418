/*
 * Declares six protobuf-net messages, all of int fields except one string. Every field is marked
 * required, so each is written on serialization even when it is 0 or empty. The classes share no
 * state and call nothing on each other. Each holds its own extension object, created only on
 * demand, which keeps fields whose tags this contract does not declare.
 */
using System;
using ProtoBuf;

namespace HeroEraProto
{
	[Serializable, ProtoContract(Name=@"updateBuyNumInfo")]
	public class updateBuyNumInfo : IExtensible
	{
		private int _type;
		/// <summary>
		/// Plain varint encoding: a negative value such as -1 is sign-extended and takes ten bytes,
		/// while 0 to 127 take one byte.
		/// </summary>
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"type")]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _num;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"num")]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private IExtension extensionObject;

		/// <summary>
		/// Returns the stored extension and creates it only when createIfMissing is true. With
		/// false and no unknown fields read, it returns null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"updateLimitNumInfo")]
	public class updateLimitNumInfo : IExtensible
	{
		private int _type;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"type")]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _shopid;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"shopid")]
		public int shopid
		{
			get { return _shopid; }
			set { _shopid = value; }
		}
		private int _num;
		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"num")]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Field numbering starts at shopid here, so tag 1 means shopid in this message but type in
	/// updateBuyNumInfo.
	/// </summary>
	[Serializable, ProtoContract(Name=@"reqBuyGoods")]
	public class reqBuyGoods : IExtensible
	{
		private int _shopid;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"shopid")]
		public int shopid
		{
			get { return _shopid; }
			set { _shopid = value; }
		}
		private int _num;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"num")]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"retBuyGoods")]
	public class retBuyGoods : IExtensible
	{
		private int _type;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"type")]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Carries only a shopid. ReqBuyDiamondRet below repeats shopid as tag 1 and adds tags 2 and 3.
	/// A ReqBuyDiamond reader given a ReqBuyDiamondRet body would read shopid and keep tags 2 and 3
	/// in its extension object.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqBuyDiamond")]
	public class ReqBuyDiamond : IExtensible
	{
		private int _shopid;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"shopid")]
		public int shopid
		{
			get { return _shopid; }
			set { _shopid = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"ReqBuyDiamondRet")]
	public class ReqBuyDiamondRet : IExtensible
	{
		private int _shopid;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"shopid")]
		public int shopid
		{
			get { return _shopid; }
			set { _shopid = value; }
		}
		private int _nrmb;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"nrmb")]
		public int nrmb
		{
			get { return _nrmb; }
			set { _nrmb = value; }
		}
		/// <summary>
		/// Written as a length-prefixed UTF-8 string under tag 3. Unlike the int fields, its unset
		/// value is null rather than 0.
		/// </summary>
		private string _orderid;
		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.Default, Name=@"orderid")]
		public string orderid
		{
			get { return _orderid; }
			set { _orderid = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
