/*
 * Declares the protobuf-net contracts for friend traffic: requests keyed by league_id that the
 * client serializes, and replies and pushes it deserializes. Several messages share the enums
 * UpdateType, FriendType, GiftType, BuyType and ReqType. A field holding its declared enum default
 * is omitted from the wire, so its absence reads back as that default. The pushes
 * UpdateFriendInfoReturn and UpdateReqInfo carry one UpdateType for a whole list of FriendInfoProp
 * or ReqInfoProp entries. Every class keeps an extension object, so undeclared fields survive a
 * round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Friend module (9) messages that the client sends, decodes or reads.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// 9/11 reply: a league was taken off the list named by del_type.
	/// </summary>
	[Serializable, ProtoContract(Name=@"DeleteReturn")]
	public class DeleteReturn : IExtensible
	{
		/// <summary>
		/// A removal from the FRIEND_TYPE_FRIEND list arrives without field 1 and still reads
		/// FRIEND_TYPE_FRIEND through the initializer. Keep the initializer and the DefaultValue
		/// attribute the same, or that case would decode differently.
		/// </summary>
		private FriendType _del_type = FriendType.FRIEND_TYPE_FRIEND;
		[DefaultValue(FriendType.FRIEND_TYPE_FRIEND)]
		[ProtoMember(1, IsRequired = false, Name=@"del_type", DataFormat = DataFormat.TwosComplement)]
		public FriendType del_type
		{
			get { return _del_type; }
			set { _del_type = value; }
		}
		/// <summary>
		/// Varint, and omitted when 0.
		/// </summary>
		private int _league_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"league_id", DataFormat = DataFormat.TwosComplement)]
		public int league_id
		{
			get { return _league_id; }
			set { _league_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/12: give energy to a friend.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqPresent")]
	public class ReqPresent : IExtensible
	{
		/// <summary>
		/// The only field. A league_id of 0 serializes to an empty body.
		/// </summary>
		private int _league_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"league_id", DataFormat = DataFormat.TwosComplement)]
		public int league_id
		{
			get { return _league_id; }
			set { _league_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/12 reply and push: energy given to or by a friend; add_like_lvl is added to the friendship.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqPresentReturn")]
	public class ReqPresentReturn : IExtensible
	{
		/// <summary>
		/// When gift_type equals GIFT_TYPE_CDN_FETCH, field 1 is left off. A reply without it
		/// therefore means that type, not an unknown one.
		/// </summary>
		private GiftType _gift_type = GiftType.GIFT_TYPE_CDN_FETCH;
		[DefaultValue(GiftType.GIFT_TYPE_CDN_FETCH)]
		[ProtoMember(1, IsRequired = false, Name=@"gift_type", DataFormat = DataFormat.TwosComplement)]
		public GiftType gift_type
		{
			get { return _gift_type; }
			set { _gift_type = value; }
		}
		/// <summary>
		/// Likewise omitted when it is UPDATE_REQ_TYPE_ADD. It is decoded independently of
		/// gift_type.
		/// </summary>
		private UpdateType _update_type = UpdateType.UPDATE_REQ_TYPE_ADD;
		[DefaultValue(UpdateType.UPDATE_REQ_TYPE_ADD)]
		[ProtoMember(2, IsRequired = false, Name=@"update_type", DataFormat = DataFormat.TwosComplement)]
		public UpdateType update_type
		{
			get { return _update_type; }
			set { _update_type = value; }
		}
		private int _league_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"league_id", DataFormat = DataFormat.TwosComplement)]
		public int league_id
		{
			get { return _league_id; }
			set { _league_id = value; }
		}
		/// <summary>
		/// An amount to add to the stored friendship, unlike UpdateLikeLev.value, whose summary
		/// calls it the new level. An absent field reads 0, which adds nothing.
		/// </summary>
		private int _add_like_lvl = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"add_like_lvl", DataFormat = DataFormat.TwosComplement)]
		public int add_like_lvl
		{
			get { return _add_like_lvl; }
			set { _add_like_lvl = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/13: take the energy a friend gave.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqFetch")]
	public class ReqFetch : IExtensible
	{
		/// <summary>
		/// The friend whose energy is taken. A value of 0 is not sent.
		/// </summary>
		private int _league_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"league_id", DataFormat = DataFormat.TwosComplement)]
		public int league_id
		{
			get { return _league_id; }
			set { _league_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/13 reply: the friend whose energy was taken.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqFetchReturn")]
	public class ReqFetchReturn : IExtensible
	{
		/// <summary>
		/// Echoes the league so the reply can be matched to its request. A reply without field 1
		/// reads 0.
		/// </summary>
		private int _league_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"league_id", DataFormat = DataFormat.TwosComplement)]
		public int league_id
		{
			get { return _league_id; }
			set { _league_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/14: buy a larger limit of the kind buy_type names.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqBuyMaxLimit")]
	public class ReqBuyMaxLimit : IExtensible
	{
		/// <summary>
		/// A request for BUY_FRIEND_MAX_LIMIT sends no field at all, because that is the declared
		/// default.
		/// </summary>
		private BuyType _buy_type = BuyType.BUY_FRIEND_MAX_LIMIT;
		[DefaultValue(BuyType.BUY_FRIEND_MAX_LIMIT)]
		[ProtoMember(1, IsRequired = false, Name=@"buy_type", DataFormat = DataFormat.TwosComplement)]
		public BuyType buy_type
		{
			get { return _buy_type; }
			set { _buy_type = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/14 reply: the limit bought and how many times it was bought.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqBuyMaxLimitReturn")]
	public class ReqBuyMaxLimitReturn : IExtensible
	{
		private BuyType _buy_type = BuyType.BUY_FRIEND_MAX_LIMIT;
		[DefaultValue(BuyType.BUY_FRIEND_MAX_LIMIT)]
		[ProtoMember(1, IsRequired = false, Name=@"buy_type", DataFormat = DataFormat.TwosComplement)]
		public BuyType buy_type
		{
			get { return _buy_type; }
			set { _buy_type = value; }
		}
		/// <summary>
		/// How many times the limit has been bought. An absent field reads 0.
		/// </summary>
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

	/// <summary>
	/// 9/15 push: friends added, changed or removed.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UpdateFriendInfoReturn")]
	public class UpdateFriendInfoReturn : IExtensible
	{
		/// <summary>
		/// Applies to every entry in friend_info, so one push cannot mix additions and removals. An
		/// absent field means UPDATE_REQ_TYPE_ADD.
		/// </summary>
		private UpdateType _type = UpdateType.UPDATE_REQ_TYPE_ADD;
		[DefaultValue(UpdateType.UPDATE_REQ_TYPE_ADD)]
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public UpdateType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// The list is never null. Decoding appends one FriendInfoProp per field 2 record, in wire
		/// order.
		/// </summary>
		private readonly List<FriendInfoProp> _friend_info = new List<FriendInfoProp>();
		[ProtoMember(2, Name=@"friend_info", DataFormat = DataFormat.Default)]
		public List<FriendInfoProp> friend_info
		{
			get { return _friend_info; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/17: ask for a league's details.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqLookDetailInfo")]
	public class ReqLookDetailInfo : IExtensible
	{
		/// <summary>
		/// league_id and league_name are independent optional fields. Either may be left at its
		/// default and is then not sent; nothing here requires both.
		/// </summary>
		private int _league_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"league_id", DataFormat = DataFormat.TwosComplement)]
		public int league_id
		{
			get { return _league_id; }
			set { _league_id = value; }
		}
		private string _league_name = "";
		[DefaultValue("")]
		[ProtoMember(2, IsRequired = false, Name=@"league_name", DataFormat = DataFormat.Default)]
		public string league_name
		{
			get { return _league_name; }
			set { _league_name = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/17 reply: the league's details.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LookDetailInfoReturn")]
	public class LookDetailInfoReturn : IExtensible
	{
		/// <summary>
		/// Stays null when the reply has no field 1. The initializer is null, and protobuf-net
		/// creates the LeagueInfoProp only when it meets the field, so readers must check for null.
		/// </summary>
		private LeagueInfoProp _info = null;
		[DefaultValue(null)]
		[ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
		public LeagueInfoProp info
		{
			get { return _info; }
			set { _info = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/18 push: friend requests added, changed or removed; req_type tells requests received from
	/// requests sent.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UpdateReqInfo")]
	public class UpdateReqInfo : IExtensible
	{
		/// <summary>
		/// One change type for every entry in info. An absent field means UPDATE_REQ_TYPE_ADD.
		/// </summary>
		private UpdateType _type = UpdateType.UPDATE_REQ_TYPE_ADD;
		[DefaultValue(UpdateType.UPDATE_REQ_TYPE_ADD)]
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public UpdateType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Omitted when it is REQ_TYPE_FROM, so a push about received requests usually carries no
		/// field 2.
		/// </summary>
		private ReqType _req_type = ReqType.REQ_TYPE_FROM;
		[DefaultValue(ReqType.REQ_TYPE_FROM)]
		[ProtoMember(2, IsRequired = false, Name=@"req_type", DataFormat = DataFormat.TwosComplement)]
		public ReqType req_type
		{
			get { return _req_type; }
			set { _req_type = value; }
		}
		/// <summary>
		/// Entries are appended on decode in wire order. Each one gets the type and req_type set
		/// above.
		/// </summary>
		private readonly List<ReqInfoProp> _info = new List<ReqInfoProp>();
		[ProtoMember(3, Name=@"info", DataFormat = DataFormat.Default)]
		public List<ReqInfoProp> info
		{
			get { return _info; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/20 push: the new friendship level with one friend.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UpdateLikeLev")]
	public class UpdateLikeLev : IExtensible
	{
		private int _league_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"league_id", DataFormat = DataFormat.TwosComplement)]
		public int league_id
		{
			get { return _league_id; }
			set { _league_id = value; }
		}
		/// <summary>
		/// Inside the setter, value is the implicit setter parameter, not this property, so _value
		/// = value stores the incoming number. An absent field reads as level 0.
		/// </summary>
		private int _value = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
		public int value
		{
			get { return _value; }
			set { _value = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/21: accept every friend request. No fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReqAgreeAllApp")]
	public class ReqAgreeAllApp : IExtensible
	{
		/// <summary>
		/// No declared fields, so the request serializes to zero bytes unless extension data was
		/// stored.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 9/21 reply: how many requests were accepted.
	/// </summary>
	[Serializable, ProtoContract(Name=@"AgreeAllAppReturn")]
	public class AgreeAllAppReturn : IExtensible
	{
		/// <summary>
		/// Count of accepted requests. 0 is not sent, so a reply with no fields means none were
		/// accepted.
		/// </summary>
		private int _nSucNum = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"nSucNum", DataFormat = DataFormat.TwosComplement)]
		public int nSucNum
		{
			get { return _nSucNum; }
			set { _nSucNum = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
