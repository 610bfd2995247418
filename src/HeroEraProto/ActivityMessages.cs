/*
 * Declares protobuf-net contracts for the activity module's requests and replies. Each class is a
 * set of properties that the ProtoBuf serializer reads and writes by the numbers in their
 * ProtoMember attributes, not by property name. Scalar fields are optional with a 0 or false
 * default, so a field left unset decodes the same as one set to that default. Each class
 * implements IExtensible and keeps fields it does not declare in an extension store, so they are
 * written back when the object is encoded again. No class holds logic or shared state: a caller
 * fills a new instance and serializes it, or receives one from the deserializer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Activity module (30) messages that the client sends or reads: daily sign-in, the seven-day gift, online, level and login rewards.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// 30/1 reply: the days signed this month and whether today is signed.
	/// </summary>
	[Serializable, ProtoContract(Name=@"EveryDaySignInfoReturn")]
	public class EveryDaySignInfoReturn : IExtensible
	{
		/// <summary>
		/// Day count under field 1. protobuf-net skips writing it while it equals the DefaultValue
		/// of 0, so a count of 0 adds no bytes. A count of 5 is written as tag 0x08 then 0x05.
		/// </summary>
		private int _total_sign_day = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"total_sign_day", DataFormat = DataFormat.TwosComplement)]
		public int total_sign_day
		{
			get { return _total_sign_day; }
			set { _total_sign_day = value; }
		}
		/// <summary>
		/// Encoded as a varint 0 or 1 under tag 0x10. False matches the default and is left out, so
		/// an absent field reads back as false.
		/// </summary>
		private bool _if_sign = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(2, IsRequired = false, Name=@"if_sign", DataFormat = DataFormat.Default)]
		public bool if_sign
		{
			get { return _if_sign; }
			set { _if_sign = value; }
		}
		/// <summary>
		/// Store for fields found on the wire that this class does not declare. It stays null until
		/// the Extensible helper is called with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;

		/// <summary>
		/// Explicit interface member, reachable only through an IExtensible reference. It returns
		/// null when no store exists and createIfMissing is false; otherwise it creates the store
		/// on first use and keeps it in extensionObject.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 30/2 reply: 0 when today was signed, otherwise a tip id.
	/// </summary>
	[Serializable, ProtoContract(Name=@"EveryDayTodaySignReturn")]
	public class EveryDayTodaySignReturn : IExtensible
	{
		/// <summary>
		/// Plain varint under TwosComplement. A 0 result is not written at all, while a negative
		/// value such as -1 takes ten bytes because its sign extends across the full 64-bit varint.
		/// </summary>
		private int _retcode = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 30/5 reply: the days of the seven-day gift taken so far and whether today's was taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SevenDayPresntInfoReturn")]
	public class SevenDayPresntInfoReturn : IExtensible
	{
		/// <summary>
		/// Field numbers only need to be unique inside one message. Reusing 1 for retcode here, as
		/// in the other replies, does not tie the classes together on the wire.
		/// </summary>
		private int _retcode = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		/// <summary>
		/// Field 2, tag 0x10. A value of 7 encodes as 10 07, while 0 is omitted and decodes back as
		/// 0.
		/// </summary>
		private int _total_fetch_day = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"total_fetch_day", DataFormat = DataFormat.TwosComplement)]
		public int total_fetch_day
		{
			get { return _total_fetch_day; }
			set { _total_fetch_day = value; }
		}
		/// <summary>
		/// Field 3, tag 0x18, written only when true.
		/// </summary>
		private bool _if_fetch = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(3, IsRequired = false, Name=@"if_fetch", DataFormat = DataFormat.Default)]
		public bool if_fetch
		{
			get { return _if_fetch; }
			set { _if_fetch = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 30/6: take today's seven-day gift. No fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SevenDayFetchRequest")]
	public class SevenDayFetchRequest : IExtensible
	{
		/// <summary>
		/// With no declared fields, an instance encodes to zero bytes unless its extension store
		/// holds data.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 30/6 reply: the days of the seven-day gift taken so far.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SevenDayFetchReturn")]
	public class SevenDayFetchReturn : IExtensible
	{
		private int _retcode = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		/// <summary>
		/// Same number and type as total_fetch_day in SevenDayPresntInfoReturn, so the two replies
		/// agree on fields 1 and 2.
		/// </summary>
		private int _total_fetch_day = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"total_fetch_day", DataFormat = DataFormat.TwosComplement)]
		public int total_fetch_day
		{
			get { return _total_fetch_day; }
			set { _total_fetch_day = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 30/7 reply: the prayer count and the state of its two rewards.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ContinueSignReturn")]
	public class ContinueSignReturn : IExtensible
	{
		/// <summary>
		/// Count as a varint on field 1. ContinueTodaySignReturn carries its count on field 2
		/// instead, so values must be moved between the two classes by property, not by field
		/// number.
		/// </summary>
		private int _current_count = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"current_count", DataFormat = DataFormat.TwosComplement)]
		public int current_count
		{
			get { return _current_count; }
			set { _current_count = value; }
		}
		/// <summary>
		/// bFirst and bSecond travel on separate field numbers. Either may be true while the other
		/// is false and left off the wire.
		/// </summary>
		private bool _bFirst = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(2, IsRequired = false, Name=@"bFirst", DataFormat = DataFormat.Default)]
		public bool bFirst
		{
			get { return _bFirst; }
			set { _bFirst = value; }
		}
		private bool _bSecond = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(3, IsRequired = false, Name=@"bSecond", DataFormat = DataFormat.Default)]
		public bool bSecond
		{
			get { return _bSecond; }
			set { _bSecond = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 30/8 reply: the new prayer count and the item it gave (0 for none).
	/// </summary>
	[Serializable, ProtoContract(Name=@"ContinueTodaySignReturn")]
	public class ContinueTodaySignReturn : IExtensible
	{
		private int _retcode = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private int _current_count = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"current_count", DataFormat = DataFormat.TwosComplement)]
		public int current_count
		{
			get { return _current_count; }
			set { _current_count = value; }
		}
		/// <summary>
		/// Field 3. Because the default is 0, a reply that leaves out item_id decodes exactly like
		/// one that reports 0.
		/// </summary>
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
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
	/// 30/9 reply: the online reward next due and the seconds until it is.
	/// </summary>
	[Serializable, ProtoContract(Name=@"OnlineRewardInfoReturn")]
	public class OnlineRewardInfoReturn : IExtensible
	{
		private int _retcode = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		/// <summary>
		/// Uses the same number and type as fetch_id in OnlineRewardFetchReturn, so both replies
		/// decode the id the same way.
		/// </summary>
		private int _fetch_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"fetch_id", DataFormat = DataFormat.TwosComplement)]
		public int fetch_id
		{
			get { return _fetch_id; }
			set { _fetch_id = value; }
		}
		/// <summary>
		/// Seconds as a signed int. Nothing in the class bounds it, so a negative value decodes
		/// unchanged and a 0 is not sent.
		/// </summary>
		private int _left_time = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"left_time", DataFormat = DataFormat.TwosComplement)]
		public int left_time
		{
			get { return _left_time; }
			set { _left_time = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 30/10 reply: the online reward taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"OnlineRewardFetchReturn")]
	public class OnlineRewardFetchReturn : IExtensible
	{
		private int _retcode = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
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
	/// 30/11 reply: the level rewards already taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LvlRewardInfoReturn")]
	public class LvlRewardInfoReturn : IExtensible
	{
		/// <summary>
		/// Readonly and getter-only, so the list is never null and is filled in place. protobuf-net
		/// appends each decoded id, so reading into an instance that already holds ids adds to
		/// them. Without IsPacked every id gets its own tag: ids 3 and 7 encode as 08 03 08 07, and
		/// an empty list writes nothing.
		/// </summary>
		private readonly List<int> _id = new List<int>();
		[ProtoMember(1, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public List<int> id
		{
			get { return _id; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 30/12: take one level reward.
	/// </summary>
	[Serializable, ProtoContract(Name=@"FetchLvlRewardRequest")]
	public class FetchLvlRewardRequest : IExtensible
	{
		/// <summary>
		/// The request's only field. A fetch_id of 0 is the default, so it produces a zero-byte
		/// message.
		/// </summary>
		private int _fetch_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"fetch_id", DataFormat = DataFormat.TwosComplement)]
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
	/// 30/12 reply: the level reward taken, on ret_code 0.
	/// </summary>
	[Serializable, ProtoContract(Name=@"FetchLvlRewardReturn")]
	public class FetchLvlRewardReturn : IExtensible
	{
		/// <summary>
		/// Named ret_code, unlike the retcode of the other replies. Only the number 1 reaches the
		/// wire, so the spelling does not affect decoding.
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
	/// 30/13 reply: whether the login reward was taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LoginRewardInfoReturn")]
	public class LoginRewardInfoReturn : IExtensible
	{
		/// <summary>
		/// Field 1, tag 0x08, sent only when true. A reply with no bytes for it therefore reads as
		/// false.
		/// </summary>
		private bool _is_fetch = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(1, IsRequired = false, Name=@"is_fetch", DataFormat = DataFormat.Default)]
		public bool is_fetch
		{
			get { return _is_fetch; }
			set { _is_fetch = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One goods id and the number bought (RetMoreRechargeInfo.buy_info).
	/// </summary>
	[Serializable, ProtoContract(Name=@"BuyItemInfo")]
	public class BuyItemInfo : IExtensible
	{
		/// <summary>
		/// buy_id and buy_num sit on fields 1 and 2 as varints. A record with both at 0 encodes to
		/// zero bytes, yet it still counts as one element of any list it is written in.
		/// </summary>
		private int _buy_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"buy_id", DataFormat = DataFormat.TwosComplement)]
		public int buy_id
		{
			get { return _buy_id; }
			set { _buy_id = value; }
		}
		private int _buy_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"buy_num", DataFormat = DataFormat.TwosComplement)]
		public int buy_num
		{
			get { return _buy_num; }
			set { _buy_num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
