/*
 * Declares protobuf-net messages built around PvpShopItem, which pairs an item_id with a
 * PvpShopItemState enum, plus several messages that return an int retcode. Four classes declare no
 * fields and serialize to an empty body. The others mix required fields, written even at 0 or
 * false, with optional ones that are skipped at their default. ReturnTitleInfo nests a list of
 * PvpShopItem, and ReturnFreshPvpShop carries a plain list of ints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace HeroEraProto
{
	[Serializable, ProtoContract(Name=@"PvpShopItem")]
	public class PvpShopItem : IExtensible
	{
		private int _item_id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"item_id")]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		/// <summary>
		/// The enum is written as a varint of its underlying integer. Because the field is
		/// required, a zero-valued state is still written.
		/// </summary>
		private HeroEraProto.PvpShopItemState _state;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"state")]
		public HeroEraProto.PvpShopItemState state
		{
			get { return _state; }
			set { _state = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// No declared fields: serialization writes zero bytes unless unknown fields were kept in the
	/// extension object. ReqFetchReward, ReqUpgradeTitle and ReqFreshPvpShop behave the same way.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqTitleInfo")]
	public class ReqTitleInfo : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"ReturnTitleInfo")]
	public class ReturnTitleInfo : IExtensible
	{
		/// <summary>
		/// A bool is encoded as a one-byte varint, 0 or 1. Because the field is required, false is
		/// sent explicitly rather than omitted.
		/// </summary>
		private bool _bFetch;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default, Name=@"bFetch")]
		public bool bFetch
		{
			get { return _bFetch; }
			set { _bFetch = value; }
		}
		private int _pvp_conquest;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"pvp_conquest")]
		public int pvp_conquest
		{
			get { return _pvp_conquest; }
			set { _pvp_conquest = value; }
		}
		/// <summary>
		/// Required here, whereas ReturnFreshPvpShop declares its fresh_num optional. This one is
		/// therefore sent even at 0.
		/// </summary>
		private int _fresh_num;
		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"fresh_num")]
		public int fresh_num
		{
			get { return _fresh_num; }
			set { _fresh_num = value; }
		}
		/// <summary>
		/// Getter-only list created with the object. protobuf-net fills it by adding each decoded
		/// PvpShopItem, so merging into a reused instance keeps the earlier items in front.
		/// </summary>
		private readonly List<HeroEraProto.PvpShopItem> _shop_item = new List<HeroEraProto.PvpShopItem>();
		[ProtoMember(4, DataFormat = DataFormat.Default, Name=@"shop_item")]
		public List<HeroEraProto.PvpShopItem> shop_item
		{
			get { return _shop_item; }
		}
  
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"ReqFetchReward")]
	public class ReqFetchReward : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Tag 1 carries retcode here, as it does in ReturnUpgradeTitle, ReturnFreshPvpShop and
	/// ReturnPvpExchange. Code that reads only retcode can therefore treat these messages with one
	/// field layout.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReturnFetchReward")]
	public class ReturnFetchReward : IExtensible
	{
		private int _retcode;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"retcode")]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"ReqUpgradeTitle")]
	public class ReqUpgradeTitle : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"ReturnUpgradeTitle")]
	public class ReturnUpgradeTitle : IExtensible
	{
		private int _retcode;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"retcode")]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"ReqFreshPvpShop")]
	public class ReqFreshPvpShop : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"ReturnFreshPvpShop")]
	public class ReturnFreshPvpShop : IExtensible
	{
		private int _retcode;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"retcode")]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		/// <summary>
		/// Repeated ints without IsPacked: each value is written as its own tag 2 varint. Three ids
		/// cost three one-byte keys plus their varints.
		/// </summary>
		private readonly List<int> _item_id = new List<int>();
		[ProtoMember(2, DataFormat = DataFormat.TwosComplement, Name=@"item_id")]
		public List<int> item_id
		{
			get { return _item_id; }
		}
  
		/// <summary>
		/// Optional with default 0: a count of 0 is left off the wire, so a reader cannot tell it
		/// apart from a message without field 3.
		/// </summary>
		private int _fresh_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, DataFormat = DataFormat.TwosComplement, Name=@"fresh_num")]
		public int fresh_num
		{
			get { return _fresh_num; }
			set { _fresh_num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"ReqPvpExchange")]
	public class ReqPvpExchange : IExtensible
	{
		private int _item_id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"item_id")]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"ReturnPvpExchange")]
	public class ReturnPvpExchange : IExtensible
	{
		private int _retcode;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"retcode")]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		/// <summary>
		/// Optional, unlike retcode. When item_id is 0 only retcode reaches the wire: for example,
		/// retcode 5 with item_id 0 encodes as the two bytes 0x08 0x05.
		/// </summary>
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement, Name=@"item_id")]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// A single required int, so a conquest of 0 is still written, as the bytes 0x08 0x00.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReturnUpdateConquest")]
	public class ReturnUpdateConquest : IExtensible
	{
		private int _conquest;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"conquest")]
		public int conquest
		{
			get { return _conquest; }
			set { _conquest = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
