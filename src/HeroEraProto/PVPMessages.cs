/*
 * Declares the protobuf-net contracts for PVP module 28: arena purchases and rewards, the daily
 * kill contest, strength chests and arena battle records. Each one is a plain class whose values
 * protobuf-net reads and writes by their ProtoMember numbers. Requests are built by setting
 * properties before serialization. Replies are filled by protobuf-net, which calls the setters of
 * scalar fields and adds decoded items through the getters of the read-only lists. Each scalar
 * carries a DefaultValue equal to its initializer, so a field holding that value is left off the
 * wire, and a message without it decodes back to the same value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// PVP module (28) messages that the client sends or reads.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// 28/4 reply: arena challenges left and how many were bought today.
	/// </summary>
	[Serializable, ProtoContract(Name=@"BuyArenaCountReturn")]
	public class BuyArenaCountReturn : IExtensible
	{
		/// <summary>
		/// Like every int field here, retcode uses DataFormat.TwosComplement, the plain protobuf
		/// varint. A small non-negative value such as 5 takes one byte after its tag. Any negative
		/// value takes ten bytes, because it is sign-extended to 64 bits first.
		/// </summary>
		private int _retcode = default(int);
		/// <summary>
		/// Because this attribute matches the initializer, a retcode of 0 is not written at all.
		/// The reader finds no field 1 and keeps its own initializer of 0, so an explicit 0 and an
		/// absent field cannot be told apart.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		/// <summary>
		/// The wire carries the field number 2, not the property name or its place in the class.
		/// Renumbering a ProtoMember therefore breaks decoding against a peer that still uses the
		/// old number.
		/// </summary>
		private int _remain_count = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"remain_count", DataFormat = DataFormat.TwosComplement)]
		public int remain_count
		{
			get { return _remain_count; }
			set { _remain_count = value; }
		}
		/// <summary>
		/// As with the other counters, a had_buy_count of 0 is omitted when sending. A reply with
		/// nothing bought decodes with 0 here either way.
		/// </summary>
		private int _had_buy_count = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"had_buy_count", DataFormat = DataFormat.TwosComplement)]
		public int had_buy_count
		{
			get { return _had_buy_count; }
			set { _had_buy_count = value; }
		}
		/// <summary>
		/// Holds any fields received that this contract does not declare, so they are kept and
		/// written back out if the same object is serialized again. It stays null until
		/// protobuf-net asks for it with createIfMissing set.
		/// </summary>
		private IExtension extensionObject;

		/// <summary>
		/// This is an explicit interface implementation, so it is reached only through IExtensible.
		/// Extensible.GetExtensionObject creates the store in extensionObject when createIfMissing
		/// is true and the field is null. Otherwise it returns what is already there, which may be
		/// null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/5: take the arena reward of the day type names.
	/// </summary>
	[Serializable, ProtoContract(Name=@"GetArenaAwardRequest")]
	public class GetArenaAwardRequest : IExtensible
	{
		/// <summary>
		/// TwosComplement writes the enum as a varint of its underlying value. When type equals
		/// yesterday_type_1, nothing is sent for field 1. The request then depends on the receiver
		/// reading a missing field 1 as that same member.
		/// </summary>
		private YesterdayType _type = YesterdayType.yesterday_type_1;
		/// <summary>
		/// The initializer and this attribute must stay equal. If they differ, a fresh object
		/// holding the initializer would be written out, while a decoded message missing field 1
		/// would come back as the initializer rather than the value that was skipped.
		/// </summary>
		[DefaultValue(YesterdayType.yesterday_type_1)]
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public YesterdayType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/5 reply: 0 when the reward was given.
	/// </summary>
	[Serializable, ProtoContract(Name=@"GetArenaAwardReturn")]
	public class GetArenaAwardReturn : IExtensible
	{
		/// <summary>
		/// This is the only field of the reply. An empty message body decodes to retcode 0, exactly
		/// like an explicit 0.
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
	/// 28/6: take the arena winning-streak chest type names.
	/// </summary>
	[Serializable, ProtoContract(Name=@"GetArenaChestRequest")]
	public class GetArenaChestRequest : IExtensible
	{
		/// <summary>
		/// The same omission rule as the award request applies here. A chest type equal to
		/// arane_chest_type_Win_3 is left off the wire, and a decoder without field 1 falls back to
		/// its own default.
		/// </summary>
		private AraneChestType _type = AraneChestType.arane_chest_type_Win_3;
		[DefaultValue(AraneChestType.arane_chest_type_Win_3)]
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public AraneChestType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/6 reply: 0 when the chest was given.
	/// </summary>
	[Serializable, ProtoContract(Name=@"GetArenaChestReturn")]
	public class GetArenaChestReturn : IExtensible
	{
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
	/// 28/7 reply: the state of the daily kill contest and its opponents.
	/// </summary>
	[Serializable, ProtoContract(Name=@"DailyKillListReturn")]
	public class DailyKillListReturn : IExtensible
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
		/// A reply that leaves out field 2 decodes with award_flag set to get_status_Can_Not_Get. A
		/// sender holding that value also writes nothing for it.
		/// </summary>
		private GetStatus _award_flag = GetStatus.get_status_Can_Not_Get;
		[DefaultValue(GetStatus.get_status_Can_Not_Get)]
		[ProtoMember(2, IsRequired = false, Name=@"award_flag", DataFormat = DataFormat.TwosComplement)]
		public GetStatus award_flag
		{
			get { return _award_flag; }
			set { _award_flag = value; }
		}
		private int _yesterday_kill_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"yesterday_kill_num", DataFormat = DataFormat.TwosComplement)]
		public int yesterday_kill_num
		{
			get { return _yesterday_kill_num; }
			set { _yesterday_kill_num = value; }
		}
		/// <summary>
		/// today_max_kill_num and today_cur_kill_num arrive as separate fields 4 and 5. Nothing in
		/// this class ties one to the other, so any comparison between them belongs to the code
		/// that reads the reply.
		/// </summary>
		private int _today_max_kill_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"today_max_kill_num", DataFormat = DataFormat.TwosComplement)]
		public int today_max_kill_num
		{
			get { return _today_max_kill_num; }
			set { _today_max_kill_num = value; }
		}
		private int _today_cur_kill_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired = false, Name=@"today_cur_kill_num", DataFormat = DataFormat.TwosComplement)]
		public int today_cur_kill_num
		{
			get { return _today_cur_kill_num; }
			set { _today_cur_kill_num = value; }
		}
		private int _reflesh_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(6, IsRequired = false, Name=@"reflesh_num", DataFormat = DataFormat.TwosComplement)]
		public int reflesh_num
		{
			get { return _reflesh_num; }
			set { _reflesh_num = value; }
		}
		/// <summary>
		/// The list has no setter, so protobuf-net appends each decoded AraneRankProp through the
		/// getter. Deserializing into an object that already holds entries adds to them instead of
		/// replacing them. Entries keep their wire order, and an empty list writes nothing for
		/// field 7.
		/// </summary>
		private readonly List<AraneRankProp> _data = new List<AraneRankProp>();
		[ProtoMember(7, Name=@"data", DataFormat = DataFormat.Default)]
		public List<AraneRankProp> data
		{
			get { return _data; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/8 reply: the camps of a daily kill battle.
	/// </summary>
	[Serializable, ProtoContract(Name=@"DailyKillChallengeReturn")]
	public class DailyKillChallengeReturn : IExtensible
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
		/// The list is created with the object, so a reply without camps leaves it empty rather
		/// than null. Decoded PVPCampProp items are appended in the order they arrive.
		/// </summary>
		private readonly List<PVPCampProp> _camp = new List<PVPCampProp>();
		[ProtoMember(2, Name=@"camp", DataFormat = DataFormat.Default)]
		public List<PVPCampProp> camp
		{
			get { return _camp; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/9 reply: the actions of the round that followed and the battle's result so far.
	/// </summary>
	[Serializable, ProtoContract(Name=@"PVPWarOperateReturn")]
	public class PVPWarOperateReturn : IExtensible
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
		/// A reply that carries no field 2 decodes with result set to pvp_war_result_Fingting. A
		/// sender whose result equals that member also omits it.
		/// </summary>
		private PVPWarResult _result = PVPWarResult.pvp_war_result_Fingting;
		[DefaultValue(PVPWarResult.pvp_war_result_Fingting)]
		[ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public PVPWarResult result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// Each repeated field 3 entry becomes one WarData, appended in wire order. Reusing an
		/// instance for a second reply keeps the first reply's entries ahead of the new ones.
		/// </summary>
		private readonly List<WarData> _data = new List<WarData>();
		[ProtoMember(3, Name=@"data", DataFormat = DataFormat.Default)]
		public List<WarData> data
		{
			get { return _data; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/10 reply: 0 when the opponent list was bought anew.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UpdateDailyKillListReturn")]
	public class UpdateDailyKillListReturn : IExtensible
	{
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
	/// 28/11 reply: 0 when yesterday's kill reward was given.
	/// </summary>
	[Serializable, ProtoContract(Name=@"GetDailyKillAwardReturn")]
	public class GetDailyKillAwardReturn : IExtensible
	{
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
	/// 28/12 reply: the inspire count and the rankings of each strength chest tier.
	/// </summary>
	[Serializable, ProtoContract(Name=@"StrengthChestListReturn")]
	public class StrengthChestListReturn : IExtensible
	{
		/// <summary>
		/// inspire_num is field 1 here, but StrengthChestInspireReturn carries it as field 2 after
		/// retcode. Field numbers belong to each message, so the two replies must not be edited as
		/// if they shared a layout.
		/// </summary>
		private int _inspire_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"inspire_num", DataFormat = DataFormat.TwosComplement)]
		public int inspire_num
		{
			get { return _inspire_num; }
			set { _inspire_num = value; }
		}
		/// <summary>
		/// One StrengthChestListProp is decoded per repeated field 2 entry and appended in arrival
		/// order. The list stays empty when the reply has none.
		/// </summary>
		private readonly List<StrengthChestListProp> _list = new List<StrengthChestListProp>();
		[ProtoMember(2, Name=@"list", DataFormat = DataFormat.Default)]
		public List<StrengthChestListProp> list
		{
			get { return _list; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/13 reply: the camps of a strength chest battle.
	/// </summary>
	[Serializable, ProtoContract(Name=@"StrengthChestChallengeReturn")]
	public class StrengthChestChallengeReturn : IExtensible
	{
		private int _retcode = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private readonly List<PVPCampProp> _camp = new List<PVPCampProp>();
		[ProtoMember(2, Name=@"camp", DataFormat = DataFormat.Default)]
		public List<PVPCampProp> camp
		{
			get { return _camp; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/14 reply: the inspire count after inspiring.
	/// </summary>
	[Serializable, ProtoContract(Name=@"StrengthChestInspireReturn")]
	public class StrengthChestInspireReturn : IExtensible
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
		/// This is field 2 in this reply, because retcode takes field 1. A 0 is omitted and decodes
		/// back as 0.
		/// </summary>
		private int _inspire_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"inspire_num", DataFormat = DataFormat.TwosComplement)]
		public int inspire_num
		{
			get { return _inspire_num; }
			set { _inspire_num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/15 reply: 0 when the chest was given.
	/// </summary>
	[Serializable, ProtoContract(Name=@"StrengthChestAwardReturn")]
	public class StrengthChestAwardReturn : IExtensible
	{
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
	/// 28/16 reply with the arena battle records.
	/// </summary>
	[Serializable, ProtoContract(Name=@"GetRankWarReportReturn")]
	public class GetRankWarReportReturn : IExtensible
	{
		/// <summary>
		/// This reply has no retcode. An empty message decodes to an empty data list, which is
		/// indistinguishable from a reply that had no records.
		/// </summary>
		private readonly List<WarReport> _data = new List<WarReport>();
		[ProtoMember(1, Name=@"data", DataFormat = DataFormat.Default)]
		public List<WarReport> data
		{
			get { return _data; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/7 request: the hunt list for a time point.
	/// </summary>
	[Serializable, ProtoContract(Name=@"DailyKillListRequest")]
	public class DailyKillListRequest : IExtensible
	{
		/// <summary>
		/// The time_point is sent only when it is non-zero. A value of 0 produces an empty request
		/// body, which the receiver sees as field 1 being absent.
		/// </summary>
		private int _time_point = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"time_point", DataFormat = DataFormat.TwosComplement)]
		public int time_point
		{
			get { return _time_point; }
			set { _time_point = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/8 request: challenge a league of the hunt list.
	/// </summary>
	[Serializable, ProtoContract(Name=@"DailyKillChallengeRequest")]
	public class DailyKillChallengeRequest : IExtensible
	{
		/// <summary>
		/// The league_id is omitted from the body when it is 0, so the receiver sees a request with
		/// no field 1.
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
	/// 28/13 request: fight for a chest of the given type.
	/// </summary>
	[Serializable, ProtoContract(Name=@"StrengthChestChallengeRequest")]
	public class StrengthChestChallengeRequest : IExtensible
	{
		/// <summary>
		/// The league_id is field 1 and type is field 2. Either one is omitted when it is zero, and
		/// a request with both at zero serializes to an empty body.
		/// </summary>
		private int _league_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"league_id", DataFormat = DataFormat.TwosComplement)]
		public int league_id
		{
			get { return _league_id; }
			set { _league_id = value; }
		}
		/// <summary>
		/// default(StrengthChestType) is the enum's zero value. Any type with that underlying value
		/// is not sent, unlike the arena requests above, whose defaults are named members.
		/// </summary>
		private StrengthChestType _type = default(StrengthChestType);
		[DefaultValue(default(StrengthChestType))]
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public StrengthChestType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 28/15 request: take the reward of a chest type.
	/// </summary>
	[Serializable, ProtoContract(Name=@"StrengthChestAwardRequest")]
	public class StrengthChestAwardRequest : IExtensible
	{
		/// <summary>
		/// A request built without setting type carries nothing for field 1. The receiver then
		/// applies its own default for the missing chest type.
		/// </summary>
		private StrengthChestType _type = default(StrengthChestType);
		[DefaultValue(default(StrengthChestType))]
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public StrengthChestType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
