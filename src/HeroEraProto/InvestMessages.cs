/*
 * Declares the protobuf-net contracts for four parallel investments: diamond, goddess, gem and
 * hero. Each kind has an empty info request, an info reply with the same four fields, and a fetch
 * reply with ret_code and fetch_id. One buy request and reply cover all four kinds through
 * buy_type. The four info replies share field numbers and types, as do the four fetch replies, so
 * their bytes decode interchangeably and only the type the reader picks tells the investments
 * apart. Every scalar is optional with a DefaultValue equal to its initializer, so zeros and false
 * never reach the wire.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

// Investment module (31) messages that the client sends or reads.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// 31/1: ask for the state of the diamond investment. No fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqDiamondInvestInfo")]
	public class ReqDiamondInvestInfo : IExtensible
	{
		/// <summary>
		/// With no declared fields, a new instance serializes to an empty payload, so the request
		/// type is the whole content.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/1 reply: whether the diamond investment was bought, whether today's return was taken and the
	/// last return taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RetDiamondInvestInfo")]
	public class RetDiamondInvestInfo : IExtensible
	{
		/// <summary>
		/// ret_code is written only when nonzero. A reply whose field 1 is missing reads back as 0.
		/// </summary>
		private int _ret_code = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		/// <summary>
		/// if_buy travels as a varint 0 or 1, and false is skipped. A reply with ret_code 0, both
		/// flags false and last_fetch_id 0 therefore serializes to zero bytes.
		/// </summary>
		private bool _if_buy = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(2, IsRequired = false, Name=@"if_buy", DataFormat = DataFormat.Default)]
		public bool if_buy
		{
			get { return _if_buy; }
			set { _if_buy = value; }
		}
		/// <summary>
		/// A true if_fetch encodes as 18 01 (field 3, varint), while false writes nothing.
		/// </summary>
		private bool _if_fetch = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(3, IsRequired = false, Name=@"if_fetch", DataFormat = DataFormat.Default)]
		public bool if_fetch
		{
			get { return _if_fetch; }
			set { _if_fetch = value; }
		}
		/// <summary>
		/// Field 4 goes out as tag 20 followed by the id as a varint, so id 12 gives 20 0C. An id
		/// of 0 is not written and reads as 0, the same as an absent field.
		/// </summary>
		private int _last_fetch_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"last_fetch_id", DataFormat = DataFormat.TwosComplement)]
		public int last_fetch_id
		{
			get { return _last_fetch_id; }
			set { _last_fetch_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/2 reply: the diamond investment return taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RetFetchDiamondInvest")]
	public class RetFetchDiamondInvest : IExtensible
	{
		private int _ret_code = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		/// <summary>
		/// fetch_id is field 2 here but last_fetch_id is field 4 in the info reply, so the two
		/// replies do not decode as each other. fetch_id 12 encodes as 10 0C.
		/// </summary>
		private int _fetch_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"fetch_id", DataFormat = DataFormat.TwosComplement)]
		public int fetch_id
		{
			get { return _fetch_id; }
			set { _fetch_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/3: ask for the state of the goddess investment. No fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqBeautyInvestInfo")]
	public class ReqBeautyInvestInfo : IExtensible
	{
		/// <summary>
		/// This request has the same empty shape as ReqDiamondInvestInfo, so both serialize to
		/// identical empty payloads.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/3 reply: whether the goddess investment was bought, whether today's return was taken and the
	/// last return taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RetBeautyInvestInfo")]
	public class RetBeautyInvestInfo : IExtensible
	{
		/// <summary>
		/// The numbering and defaults match RetDiamondInvestInfo field for field, so a goddess
		/// reply's bytes decode as a diamond reply and the other way round.
		/// </summary>
		private int _ret_code = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		private bool _if_buy = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(2, IsRequired = false, Name=@"if_buy", DataFormat = DataFormat.Default)]
		public bool if_buy
		{
			get { return _if_buy; }
			set { _if_buy = value; }
		}
		private bool _if_fetch = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(3, IsRequired = false, Name=@"if_fetch", DataFormat = DataFormat.Default)]
		public bool if_fetch
		{
			get { return _if_fetch; }
			set { _if_fetch = value; }
		}
		private int _last_fetch_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"last_fetch_id", DataFormat = DataFormat.TwosComplement)]
		public int last_fetch_id
		{
			get { return _last_fetch_id; }
			set { _last_fetch_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/4 reply: the goddess investment return taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RetFetchBeautyInvest")]
	public class RetFetchBeautyInvest : IExtensible
	{
		/// <summary>
		/// The layout matches RetFetchDiamondInvest: ret_code in field 1 and fetch_id in field 2,
		/// both skipped at 0.
		/// </summary>
		private int _ret_code = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		private int _fetch_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"fetch_id", DataFormat = DataFormat.TwosComplement)]
		public int fetch_id
		{
			get { return _fetch_id; }
			set { _fetch_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/5: ask for the state of the gem investment. No fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqGemInvestInfo")]
	public class ReqGemInvestInfo : IExtensible
	{
		/// <summary>
		/// The gem info request also carries no fields and serializes to zero bytes.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/5 reply: whether the gem investment was bought, whether today's return was taken and the last
	/// return taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RetGemInvestInfo")]
	public class RetGemInvestInfo : IExtensible
	{
		/// <summary>
		/// ret_code here follows the same rule as in the other info replies: it is written only
		/// when nonzero.
		/// </summary>
		private int _ret_code = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		private bool _if_buy = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(2, IsRequired = false, Name=@"if_buy", DataFormat = DataFormat.Default)]
		public bool if_buy
		{
			get { return _if_buy; }
			set { _if_buy = value; }
		}
		private bool _if_fetch = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(3, IsRequired = false, Name=@"if_fetch", DataFormat = DataFormat.Default)]
		public bool if_fetch
		{
			get { return _if_fetch; }
			set { _if_fetch = value; }
		}
		/// <summary>
		/// last_fetch_id uses the same field 4 as in the other three info replies. If the fetch id
		/// is 0, neither it nor a false flag is written.
		/// </summary>
		private int _last_fetch_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"last_fetch_id", DataFormat = DataFormat.TwosComplement)]
		public int last_fetch_id
		{
			get { return _last_fetch_id; }
			set { _last_fetch_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/6 reply: the gem investment return taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RetFetchGemInvest")]
	public class RetFetchGemInvest : IExtensible
	{
		/// <summary>
		/// ret_code and fetch_id are again fields 1 and 2, so a gem fetch reply is byte-compatible
		/// with the other three fetch replies.
		/// </summary>
		private int _ret_code = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		private int _fetch_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"fetch_id", DataFormat = DataFormat.TwosComplement)]
		public int fetch_id
		{
			get { return _fetch_id; }
			set { _fetch_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/7: ask for the state of the hero investment. No fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqHeroInvestInfo")]
	public class ReqHeroInvestInfo : IExtensible
	{
		/// <summary>
		/// The hero info request has no fields, like the other three info requests.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/7 reply: whether the hero investment was bought, whether today's return was taken and the
	/// last return taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RetHeroInvestInfo")]
	public class RetHeroInvestInfo : IExtensible
	{
		/// <summary>
		/// The hero info reply shares the four-field layout of the other info replies. A reply with
		/// all defaults is empty on the wire.
		/// </summary>
		private int _ret_code = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		private bool _if_buy = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(2, IsRequired = false, Name=@"if_buy", DataFormat = DataFormat.Default)]
		public bool if_buy
		{
			get { return _if_buy; }
			set { _if_buy = value; }
		}
		private bool _if_fetch = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(3, IsRequired = false, Name=@"if_fetch", DataFormat = DataFormat.Default)]
		public bool if_fetch
		{
			get { return _if_fetch; }
			set { _if_fetch = value; }
		}
		private int _last_fetch_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"last_fetch_id", DataFormat = DataFormat.TwosComplement)]
		public int last_fetch_id
		{
			get { return _last_fetch_id; }
			set { _last_fetch_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/8 reply: the hero investment return taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RetFetchHeroInvest")]
	public class RetFetchHeroInvest : IExtensible
	{
		/// <summary>
		/// In the hero fetch reply, a ret_code or fetch_id of 0 is skipped and read back as 0.
		/// </summary>
		private int _ret_code = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		private int _fetch_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"fetch_id", DataFormat = DataFormat.TwosComplement)]
		public int fetch_id
		{
			get { return _fetch_id; }
			set { _fetch_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/9: buy one investment; buy_type is the investment's kind plus 1.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqBuyInvest")]
	public class ReqBuyInvest : IExtensible
	{
		/// <summary>
		/// Adding 1 makes every kind, kind 0 included, give a nonzero buy_type, so field 1 is
		/// always written. For example, kind 0 sends buy_type 1 as 08 01 and kind 3 sends 08 04. A
		/// buy_type of 0 would be skipped and leave the request empty.
		/// </summary>
		private int _buy_type = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"buy_type", DataFormat = DataFormat.TwosComplement)]
		public int buy_type
		{
			get { return _buy_type; }
			set { _buy_type = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 31/9 reply: the investment bought.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RetBuyInvest")]
	public class RetBuyInvest : IExtensible
	{
		/// <summary>
		/// A ret_code of 0 is not written and reads back as 0.
		/// </summary>
		private int _ret_code = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		/// <summary>
		/// buy_type is field 2 here but field 1 in ReqBuyInvest, so the request and the reply are
		/// not byte-compatible. A buy_type of 0 in the reply is skipped and reads back as 0.
		/// </summary>
		private int _buy_type = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"buy_type", DataFormat = DataFormat.TwosComplement)]
		public int buy_type
		{
			get { return _buy_type; }
			set { _buy_type = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
