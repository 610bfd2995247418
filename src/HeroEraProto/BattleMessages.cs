/*
 * Declares the protobuf-net contracts for battle traffic: requests the client serializes, and
 * replies and pushes it deserializes. WarOperateReturn nests one WarData per action, WarData nests
 * one SkillEffectData per grid, and SkillEffectData nests the EffectData entries for that grid.
 * WarGetMaxHPReturn groups MaxHPInfo entries by camp through CampMaxHPInfo, and WarNpcDrop holds
 * WarDropItem entries. Each class keeps its values in private fields behind properties whose
 * ProtoMember numbers are the wire identity, so the numbers, not the property names, must match
 * the other end. Each class also keeps an extension object, so fields this client does not declare
 * survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Battle messages (module 21, and the war data that the PVP replies of module 28 share) that the client sends, decodes or reads.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// What one action did to one grid: the effects on the unit there and its fury afterwards. Grid 99
	/// stands for the side as a whole.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SkillEffectData")]
	public class SkillEffectData : IExtensible
	{
		/// <summary>
		/// IsRequired is false and the DefaultValue is 0, so protobuf-net leaves this field off the
		/// wire when it is 0, and a decode that finds it absent keeps the initializer's 0. The
		/// initializer and the attribute must stay equal; otherwise a value equal to the attribute
		/// would be skipped and read back as the initializer. Example: camp_id 1, gird_id 0 and
		/// anger_value 50 encode as 08 01 18 32, with gird_id skipped.
		/// </summary>
		private int _camp_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"camp_id", DataFormat = DataFormat.TwosComplement)]
		public int camp_id
		{
			get { return _camp_id; }
			set { _camp_id = value; }
		}
		/// <summary>
		/// TwosComplement writes the int as a plain varint. A negative grid would take ten bytes,
		/// while 99, the whole-side grid, fits in the single byte 63.
		/// </summary>
		private int _gird_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"gird_id", DataFormat = DataFormat.TwosComplement)]
		public int gird_id
		{
			get { return _gird_id; }
			set { _gird_id = value; }
		}
		/// <summary>
		/// Fury after the action. A unit whose fury ends at 0 arrives with no field 3 and reads 0
		/// through the default.
		/// </summary>
		private int _anger_value = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"anger_value", DataFormat = DataFormat.TwosComplement)]
		public int anger_value
		{
			get { return _anger_value; }
			set { _anger_value = value; }
		}
		/// <summary>
		/// This list is get-only and created with the object, so it is never null, and protobuf-net
		/// fills it by appending. Each entry is written as its own length-prefixed field 4 (tag 22)
		/// in list order. An empty list writes nothing.
		/// </summary>
		private readonly List<EffectData> _effect = new List<EffectData>();
		[ProtoMember(4, Name=@"effect", DataFormat = DataFormat.Default)]
		public List<EffectData> effect
		{
			get { return _effect; }
		}
		/// <summary>
		/// Starts null. Extensible.GetExtensionObject creates it only when called with
		/// createIfMissing true, which protobuf-net does when it meets a field number this class
		/// does not declare. The stored data is then written back on serialize.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One action of a battle round: a unit of camp camp_id moves from old_grid_id to new_grid_id and,
	/// with a skill_id above 0, casts it; data lists what it did to each target.
	/// </summary>
	[Serializable, ProtoContract(Name=@"WarData")]
	public class WarData : IExtensible
	{
		/// <summary>
		/// Camp of the acting unit. Like every int field in these messages, it is omitted on the
		/// wire when 0.
		/// </summary>
		private int _camp_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"camp_id", DataFormat = DataFormat.TwosComplement)]
		public int camp_id
		{
			get { return _camp_id; }
			set { _camp_id = value; }
		}
		/// <summary>
		/// Decoded independently of new_grid_id. An absent old_grid_id reads 0 even when
		/// new_grid_id is present, so a grid of 0 cannot be told apart from one that was not sent.
		/// </summary>
		private int _old_grid_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"old_grid_id", DataFormat = DataFormat.TwosComplement)]
		public int old_grid_id
		{
			get { return _old_grid_id; }
			set { _old_grid_id = value; }
		}
		private int _new_grid_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"new_grid_id", DataFormat = DataFormat.TwosComplement)]
		public int new_grid_id
		{
			get { return _new_grid_id; }
			set { _new_grid_id = value; }
		}
		/// <summary>
		/// 0 is also what an absent field decodes to, so an action without a cast sends no field 4
		/// at all.
		/// </summary>
		private int _skill_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"skill_id", DataFormat = DataFormat.TwosComplement)]
		public int skill_id
		{
			get { return _skill_id; }
			set { _skill_id = value; }
		}
		private int _anger_value = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired = false, Name=@"anger_value", DataFormat = DataFormat.TwosComplement)]
		public int anger_value
		{
			get { return _anger_value; }
			set { _anger_value = value; }
		}
		/// <summary>
		/// One SkillEffectData per target, kept in the order received. Decoding into a reused
		/// WarData appends to the old entries instead of replacing them.
		/// </summary>
		private readonly List<SkillEffectData> _data = new List<SkillEffectData>();
		[ProtoMember(6, Name=@"data", DataFormat = DataFormat.Default)]
		public List<SkillEffectData> data
		{
			get { return _data; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 21/1 reply: the npc team the wave starts with.
	/// </summary>
	[Serializable, ProtoContract(Name=@"StartFBWarReturn")]
	public class StartFBWarReturn : IExtensible
	{
		/// <summary>
		/// Omitted when 0, so a reply naming team 0 and an empty reply decode to the same object.
		/// </summary>
		private int _npc_team_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"npc_team_id", DataFormat = DataFormat.TwosComplement)]
		public int npc_team_id
		{
			get { return _npc_team_id; }
			set { _npc_team_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 21/2 and 28/9: move the unit on old_grid_id to new_grid_id; war_type tells the PVP battles
	/// apart.
	/// </summary>
	[Serializable, ProtoContract(Name=@"WarOperateRequest")]
	public class WarOperateRequest : IExtensible
	{
		private int _old_grid_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"old_grid_id", DataFormat = DataFormat.TwosComplement)]
		public int old_grid_id
		{
			get { return _old_grid_id; }
			set { _old_grid_id = value; }
		}
		private int _new_grid_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"new_grid_id", DataFormat = DataFormat.TwosComplement)]
		public int new_grid_id
		{
			get { return _new_grid_id; }
			set { _new_grid_id = value; }
		}
		/// <summary>
		/// protobuf-net skips this field when it equals war_type_FB, the declared default. An FB
		/// request therefore sends only the two grids, and the receiving end gets no field 3 for
		/// it. Any other value goes out as the enum's int, encoded as a varint.
		/// </summary>
		private WarType _war_type = WarType.war_type_FB;
		[DefaultValue(WarType.war_type_FB)]
		[ProtoMember(3, IsRequired = false, Name=@"war_type", DataFormat = DataFormat.TwosComplement)]
		public WarType war_type
		{
			get { return _war_type; }
			set { _war_type = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 21/2 reply: the actions of the round that followed.
	/// </summary>
	[Serializable, ProtoContract(Name=@"WarOperateReturn")]
	public class WarOperateReturn : IExtensible
	{
		/// <summary>
		/// Status of the operation. A value of 0 is not sent, so such a reply carries only its data
		/// records.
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
		/// Each WarData arrives as a separate field 2 record, and the list keeps wire order.
		/// </summary>
		private readonly List<WarData> _data = new List<WarData>();
		[ProtoMember(2, Name=@"data", DataFormat = DataFormat.Default)]
		public List<WarData> data
		{
			get { return _data; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 21/3: bring the unit on a grid back to life.
	/// </summary>
	[Serializable, ProtoContract(Name=@"WarReviveHeroRequest")]
	public class WarReviveHeroRequest : IExtensible
	{
		/// <summary>
		/// The only field. If it is 0, nothing is written and the request goes out as an empty
		/// body.
		/// </summary>
		private int _gird_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"gird_id", DataFormat = DataFormat.TwosComplement)]
		public int gird_id
		{
			get { return _gird_id; }
			set { _gird_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 21/3 reply and push: the grids whose units came back.
	/// </summary>
	[Serializable, ProtoContract(Name=@"WarReviveHeroReturn")]
	public class WarReviveHeroReturn : IExtensible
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
		/// Repeated without IsPacked, so each grid is written as its own tag-and-varint pair: grids
		/// 3 and 5 encode as 10 03 10 05. Decoding appends to this get-only list, and nothing here
		/// removes a grid that appears twice.
		/// </summary>
		private readonly List<int> _gird_id = new List<int>();
		[ProtoMember(2, Name=@"gird_id", DataFormat = DataFormat.TwosComplement)]
		public List<int> gird_id
		{
			get { return _gird_id; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 21/4 push: the wave was won; npc_team_id is the next team.
	/// </summary>
	[Serializable, ProtoContract(Name=@"WarStepWin")]
	public class WarStepWin : IExtensible
	{
		/// <summary>
		/// Omitted when 0, like the team id in StartFBWarReturn.
		/// </summary>
		private int _npc_team_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"npc_team_id", DataFormat = DataFormat.TwosComplement)]
		public int npc_team_id
		{
			get { return _npc_team_id; }
			set { _npc_team_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One item dropped by the unit on a grid.
	/// </summary>
	[Serializable, ProtoContract(Name=@"WarDropItem")]
	public class WarDropItem : IExtensible
	{
		private int _camp_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"camp_id", DataFormat = DataFormat.TwosComplement)]
		public int camp_id
		{
			get { return _camp_id; }
			set { _camp_id = value; }
		}
		private int _gird_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"gird_id", DataFormat = DataFormat.TwosComplement)]
		public int gird_id
		{
			get { return _gird_id; }
			set { _gird_id = value; }
		}
		/// <summary>
		/// item_id and num are plain varints that are absent at 0. An entry with no num field
		/// therefore reads as a count of 0, not 1.
		/// </summary>
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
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
	/// 21/5 push: items dropped by npc units.
	/// </summary>
	[Serializable, ProtoContract(Name=@"WarNpcDrop")]
	public class WarNpcDrop : IExtensible
	{
		/// <summary>
		/// One WarDropItem per dropped item, each carrying its own camp and grid. Several entries
		/// may name the same grid.
		/// </summary>
		private readonly List<WarDropItem> _drop = new List<WarDropItem>();
		[ProtoMember(1, Name=@"drop", DataFormat = DataFormat.Default)]
		public List<WarDropItem> drop
		{
			get { return _drop; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 21/6: ask for the units' hit points before a battle. No fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"WarGetMaxHPRequest")]
	public class WarGetMaxHPRequest : IExtensible
	{
		/// <summary>
		/// With no declared fields, the serialized request is empty unless this extension object
		/// holds data from an earlier decode.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The hit points of the unit on one grid.
	/// </summary>
	[Serializable, ProtoContract(Name=@"MaxHPInfo")]
	public class MaxHPInfo : IExtensible
	{
		private int _gird_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"gird_id", DataFormat = DataFormat.TwosComplement)]
		public int gird_id
		{
			get { return _gird_id; }
			set { _gird_id = value; }
		}
		/// <summary>
		/// Absent when 0, so a missing field reads back as a unit with 0 hit points.
		/// </summary>
		private int _max_hp = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"max_hp", DataFormat = DataFormat.TwosComplement)]
		public int max_hp
		{
			get { return _max_hp; }
			set { _max_hp = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The hit points of the units of one camp (1 the player's side, 2 the enemy's).
	/// </summary>
	[Serializable, ProtoContract(Name=@"CampMaxHPInfo")]
	public class CampMaxHPInfo : IExtensible
	{
		private int _camp_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"camp_id", DataFormat = DataFormat.TwosComplement)]
		public int camp_id
		{
			get { return _camp_id; }
			set { _camp_id = value; }
		}
		/// <summary>
		/// Filled by appending during decode. The entries keep wire order, not grid order.
		/// </summary>
		private readonly List<MaxHPInfo> _hp_info = new List<MaxHPInfo>();
		[ProtoMember(2, Name=@"hp_info", DataFormat = DataFormat.Default)]
		public List<MaxHPInfo> hp_info
		{
			get { return _hp_info; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 21/6 reply: the units' hit points, per camp.
	/// </summary>
	[Serializable, ProtoContract(Name=@"WarGetMaxHPReturn")]
	public class WarGetMaxHPReturn : IExtensible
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
		/// Nested two levels deep: a grid's hit points are found by first choosing the camp record,
		/// then searching its hp_info. Nothing here keeps gird_id unique across camps.
		/// </summary>
		private readonly List<CampMaxHPInfo> _data = new List<CampMaxHPInfo>();
		[ProtoMember(2, Name=@"data", DataFormat = DataFormat.Default)]
		public List<CampMaxHPInfo> data
		{
			get { return _data; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
