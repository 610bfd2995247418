/*
 * Protocol-buffer contracts for ranking replies, read through protobuf-net. Each list message
 * carries its rows as repeated field 1, and each row type maps its properties to tags 1, 2, 3 and
 * so on. When decoding, the serializer calls the setters only for fields present on the wire, so
 * an absent field keeps its initializer value, an empty string or 0. Fields these contracts do not
 * declare go into the extension object, so re-serializing a message keeps them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Ranking module (14) messages that the client decodes or reads.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// One row of the league level ranking.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RankLev")]
	public class RankLev : IExtensible
	{
		/// <summary>
		/// Starts as an empty string to match DefaultValue, so a name the server omits reads as ""
		/// rather than null. protobuf-net also leaves any value equal to this default out of the
		/// output.
		/// </summary>
		private string _league_name = "";
		[DefaultValue("")]
		[ProtoMember(1, IsRequired = false, Name=@"league_name", DataFormat = DataFormat.Default)]
		public string league_name
		{
			get { return _league_name; }
			set { _league_name = value; }
		}
		private string _league_yihui = "";
		[DefaultValue("")]
		[ProtoMember(2, IsRequired = false, Name=@"league_yihui", DataFormat = DataFormat.Default)]
		public string league_yihui
		{
			get { return _league_yihui; }
			set { _league_yihui = value; }
		}
		/// <summary>
		/// TwosComplement writes lev as a plain varint: 300 takes the two bytes AC 02, while any
		/// negative value takes ten bytes because it is sign-extended to 64 bits.
		/// </summary>
		private int _lev = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"lev", DataFormat = DataFormat.TwosComplement)]
		public int lev
		{
			get { return _lev; }
			set { _lev = value; }
		}
		/// <summary>
		/// Holds unknown fields; stays null until protobuf-net calls the explicit interface method
		/// below with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 14/1 reply: the league level ranking, best first.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_RankLev_List_ToC")]
	public class Send_RankLev_List_ToC : IExtensible
	{
		/// <summary>
		/// Readonly with only a getter: protobuf-net appends each decoded row to this existing list
		/// in wire order. The list keeps the order the server sent, is never null, and is empty
		/// when the reply has no rows.
		/// </summary>
		private readonly List<RankLev> _elem = new List<RankLev>();
		[ProtoMember(1, Name=@"elem", DataFormat = DataFormat.Default)]
		public List<RankLev> elem
		{
			get { return _elem; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One row of the goddess ranking.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RankMeiren")]
	public class RankMeiren : IExtensible
	{
		private string _league_name = "";
		[DefaultValue("")]
		[ProtoMember(1, IsRequired = false, Name=@"league_name", DataFormat = DataFormat.Default)]
		public string league_name
		{
			get { return _league_name; }
			set { _league_name = value; }
		}
		private int _meirenlev = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"meirenlev", DataFormat = DataFormat.TwosComplement)]
		public int meirenlev
		{
			get { return _meirenlev; }
			set { _meirenlev = value; }
		}
		private int _jiewei = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"jiewei", DataFormat = DataFormat.TwosComplement)]
		public int jiewei
		{
			get { return _jiewei; }
			set { _jiewei = value; }
		}
		/// <summary>
		/// Same name and type as RankErena.attack but a different tag, 4 here against 3 there, so
		/// each row type must be read with its own contract.
		/// </summary>
		private int _attack = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"attack", DataFormat = DataFormat.TwosComplement)]
		public int attack
		{
			get { return _attack; }
			set { _attack = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 14/2 reply: the goddess ranking, best first.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Meiren_List_ToC")]
	public class Send_Meiren_List_ToC : IExtensible
	{
		/// <summary>
		/// Filled the same way as Send_RankLev_List_ToC.elem, appended in wire order and never
		/// null.
		/// </summary>
		private readonly List<RankMeiren> _elem = new List<RankMeiren>();
		[ProtoMember(1, Name=@"elem", DataFormat = DataFormat.Default)]
		public List<RankMeiren> elem
		{
			get { return _elem; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One row of the power ranking (Send_Arena_List_ToC).
	/// </summary>
	[Serializable, ProtoContract(Name=@"RankErena")]
	public class RankErena : IExtensible
	{
		private string _league_name = "";
		[DefaultValue("")]
		[ProtoMember(1, IsRequired = false, Name=@"league_name", DataFormat = DataFormat.Default)]
		public string league_name
		{
			get { return _league_name; }
			set { _league_name = value; }
		}
		private string _league_yihui = "";
		[DefaultValue("")]
		[ProtoMember(2, IsRequired = false, Name=@"league_yihui", DataFormat = DataFormat.Default)]
		public string league_yihui
		{
			get { return _league_yihui; }
			set { _league_yihui = value; }
		}
		private int _attack = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"attack", DataFormat = DataFormat.TwosComplement)]
		public int attack
		{
			get { return _attack; }
			set { _attack = value; }
		}
		private IExtension extensionObject;

		/// <summary>
		/// Shares the extensionObject field with the serializer by reference, so an object created
		/// on the first call is reused by later ones.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
