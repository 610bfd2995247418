/*
 * Message contracts for hero formations: the unit and formation shapes, full and partial formation
 * pushes, and request/reply pairs for moving a hero, saving a whole formation, taking a slot out
 * and choosing a leader, plus a league and friend info record. A FormationUnit places one
 * recruited hero by team index and FB index. A Formation groups a list of units under an id, and
 * the push, change, save and leader messages all reuse these two types. Replies put a required
 * retcode in field 1 and attach optional units or values, which are null or 0 when absent.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace HeroEraProto
{
	/// <summary>
	/// All three fields are required, so a unit at team index 0 and FB index 0 still writes every
	/// field. A decoded unit always has three ints and no null member.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="FormationUnit")]
	public class FormationUnit : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Names the hero this unit places. ChangeFormationRequest and SetLeaderRequest use the
		/// same hero_recruit_id field to pick a hero.
		/// </summary>
		private int _hero_recruit_id;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="hero_recruit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hero_recruit_id
		{
			get { return _hero_recruit_id; }
			set { _hero_recruit_id = value; }
		}
		
		/// <summary>
		/// Together with fb_index below, this sets where the hero sits. Both are plain varints, so
		/// negative values cost ten bytes.
		/// </summary>
		private int _team_index;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="team_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int team_index
		{
			get { return _team_index; }
			set { _team_index = value; }
		}
		
		private int _fb_index;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="fb_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int fb_index
		{
			get { return _fb_index; }
			set { _fb_index = value; }
		}
		/// <summary>
		/// Starts null and is created on demand by Extensible.GetExtensionObject. It keeps fields
		/// this contract does not declare, so they survive a read-and-write pass.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// One formation: a required id and a repeated list of FormationUnit entries.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Formation")]
	public class Formation : global::ProtoBuf.IExtensible
	{
		
		private int _formation_id;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="formation_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int formation_id
		{
			get { return _formation_id; }
			set { _formation_id = value; }
		}
		
		/// <summary>
		/// Appended to on read, with one FormationUnit per repeated field 2. An empty formation
		/// writes only its id.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::HeroEraProto.FormationUnit> _unit = new global::System.Collections.Generic.List<global::HeroEraProto.FormationUnit>();
		[global::ProtoBuf.ProtoMember(2, Name="unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::HeroEraProto.FormationUnit> unit
		{
			get { return _unit; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// Has the same wire shape as UpdateFormation, a repeated list of Formation in field 1.
	/// Contract names are not encoded in protocol-buffer bytes, so the bytes of one decode equally
	/// as the other, and the bytes alone cannot tell them apart.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SendAllFormation")]
	public class SendAllFormation : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Get-only and never null. Each Formation is written as a length-prefixed sub-message, one
		/// per list entry.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::HeroEraProto.Formation> _formation = new global::System.Collections.Generic.List<global::HeroEraProto.Formation>();
		[global::ProtoBuf.ProtoMember(1, Name="formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::HeroEraProto.Formation> formation
		{
			get { return _formation; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// Moves a hero. hero_recruit_id picks the hero and new_index_id gives the target index, and
	/// both are required, so a move to index 0 is still sent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ChangeFormationRequest")]
	public class ChangeFormationRequest : global::ProtoBuf.IExtensible
	{
		
		private int _hero_recruit_id;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="hero_recruit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hero_recruit_id
		{
			get { return _hero_recruit_id; }
			set { _hero_recruit_id = value; }
		}
		
		private int _new_index_id;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="new_index_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int new_index_id
		{
			get { return _new_index_id; }
			set { _new_index_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ChangeFormationReturn")]
	public class ChangeFormationReturn : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Written even when 0, so the reply always states its result.
		/// </summary>
		private int _retcode;
		
		/// <summary>
		/// Null until set. Because of DefaultValue(null) on unit, a null unit is not written and an
		/// absent field 2 leaves this null, so callers must check it before reading its fields.
		/// </summary>
		private global::HeroEraProto.FormationUnit _unit = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::HeroEraProto.FormationUnit unit
		{
			get { return _unit; }
			set { _unit = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// Carries the same repeated Formation list as SendAllFormation, and the wire bytes of the two
	/// are interchangeable.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="UpdateFormation")]
	public class UpdateFormation : global::ProtoBuf.IExtensible
	{
		
		private readonly global::System.Collections.Generic.List<global::HeroEraProto.Formation> _formation = new global::System.Collections.Generic.List<global::HeroEraProto.Formation>();
		[global::ProtoBuf.ProtoMember(1, Name="formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::HeroEraProto.Formation> formation
		{
			get { return _formation; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// Sends one whole Formation to be stored, with its id and every unit in a single message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SaveFormationRequest")]
	public class SaveFormationRequest : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Required. The Formation is nested as a length-prefixed sub-message in field 1, and its
		/// own unit list travels inside it.
		/// </summary>
		private global::HeroEraProto.Formation _data;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::HeroEraProto.Formation data
		{
			get { return _data; }
			set { _data = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// Has only a result code. The saved formation is not echoed back in this message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SaveFormationReturn")]
	public class SaveFormationReturn : global::ProtoBuf.IExtensible
	{
		
		private int _retcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// Asks for the unit at one index to be taken out of its team.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="OutTeamFormationRequest")]
	public class OutTeamFormationRequest : global::ProtoBuf.IExtensible
	{
		
		private int _index_id;
		
		/// <summary>
		/// Uses field number 2 and leaves 1 unused. The other side must also read index_id from
		/// field 2, or it will see no index at all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="index_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int index_id
		{
			get { return _index_id; }
			set { _index_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="OutTeamFormationReturn")]
	public class OutTeamFormationReturn : global::ProtoBuf.IExtensible
	{
		
		private int _retcode;
		
		/// <summary>
		/// Written only when non-zero, so a reply without field 2 reads as index 0.
		/// </summary>
		private int _index = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int index
		{
			get { return _index; }
			set { _index = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// Names the hero to make leader by its hero_recruit_id, a required field written even when 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SetLeaderRequest")]
	public class SetLeaderRequest : global::ProtoBuf.IExtensible
	{
		
		private int _hero_recruit_id;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="hero_recruit_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hero_recruit_id
		{
			get { return _hero_recruit_id; }
			set { _hero_recruit_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SetLeaderReturn")]
	public class SetLeaderReturn : global::ProtoBuf.IExtensible
	{
		
		private int _retcode;
		
		/// <summary>
		/// Both units start null and are sent only when set. A reply may therefore carry
		/// leader_unit, other_unit, both or neither, and callers check each one for null.
		/// </summary>
		private global::HeroEraProto.FormationUnit _leader_unit = null;
		
		private global::HeroEraProto.FormationUnit _other_unit = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="leader_unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::HeroEraProto.FormationUnit leader_unit
		{
			get { return _leader_unit; }
			set { _leader_unit = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="other_unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::HeroEraProto.FormationUnit other_unit
		{
			get { return _other_unit; }
			set { _other_unit = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// A record of league and display values for one entry. Only league_id is required. Every other
	/// field is skipped on write when it holds its default and restored to that default on read.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="FriendInfoProp")]
	public class FriendInfoProp : global::ProtoBuf.IExtensible
	{
		
		private int _league_id;
		
		private int _like_lvl = default(int);
		
		/// <summary>
		/// Starts as string.Empty to match DefaultValue(""). An empty name is not written, and an
		/// absent one reads back as an empty string rather than null.
		/// </summary>
		private string _league_name = string.Empty;
		
		private int _league_lvl = default(int);
		
		private int _template_id = default(int);
		
		private int _quality = default(int);
		
		private int _level = default(int);
		
		private int _logout_time = default(int);
		
		private int _title_lvl = default(int);
		
		private int _league_icon = default(int);
		/// <summary>
		/// Required field 1, written even when 0, so every record carries its league id.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="league_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int league_id
		{
			get { return _league_id; }
			set { _league_id = value; }
		}
		
		/// <summary>
		/// This and the remaining int fields default to 0, so a record holding only league_id
		/// decodes with zero for each of them.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="like_lvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int like_lvl
		{
			get { return _like_lvl; }
			set { _like_lvl = value; }
		}
		
		/// <summary>
		/// Uses DataFormat.Default, which for a string means UTF-8 bytes behind a length prefix.
		/// </summary>
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="league_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string league_name
		{
			get { return _league_name; }
			set { _league_name = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="league_lvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int league_lvl
		{
			get { return _league_lvl; }
			set { _league_lvl = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int template_id
		{
			get { return _template_id; }
			set { _template_id = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int quality
		{
			get { return _quality; }
			set { _quality = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="logout_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int logout_time
		{
			get { return _logout_time; }
			set { _logout_time = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="title_lvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int title_lvl
		{
			get { return _title_lvl; }
			set { _title_lvl = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="league_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int league_icon
		{
			get { return _league_icon; }
			set { _league_icon = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
}
