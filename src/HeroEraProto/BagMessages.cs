/*
 * Declares protobuf-net contracts for the bag: item stacks, gems, equipment and pieces, plus the
 * pushes and requests that change them. Record classes such as CommonItemProp, EquipPropS1 and
 * ChipProp appear as repeated elements in the list pushes and are also sent alone as single-item
 * pushes; EquipPropS1 in turn nests StoneItemInfo. Items carry a 64-bit item_uid and an int
 * item_id, both varints, so a change push sends the uid together with the changed values. Each
 * class keeps undeclared fields in an extension store and holds no logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Bag, equipment, piece and gem messages (module 18) that the client sends, decodes or reads.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// One stack of common items (props, skill books, souls); also the 18/13 and 18/38 push of a single
	/// new stack.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CommonItemProp")]
	public class CommonItemProp : IExtensible
	{
		/// <summary>
		/// 64-bit uid as a varint under tag 0x08, so uid 300 becomes 08 AC 02. A uid of 0 equals
		/// the default and is left out, so a decoded 0 cannot be told apart from an absent uid.
		/// </summary>
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		/// <summary>
		/// Fields 2 and 3 are 32-bit varints, each omitted when 0. A num of 3 writes 18 03.
		/// </summary>
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private IExtension extensionObject;

		/// <summary>
		/// Lets protobuf-net keep unknown fields in extensionObject, so they are written back if
		/// this record is encoded again.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/1 and 18/37 push after login: all common items, or all skill books.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_CommonItem_ToC")]
	public class Send_CommonItem_ToC : IExtensible
	{
		/// <summary>
		/// Each stack is a nested, length-delimited record under tag 0x0A, and protobuf-net appends
		/// every record it reads to this list. The list is created with the object and has no
		/// setter, so it is never null, and a push with no stacks decodes to an empty list.
		/// </summary>
		private readonly List<CommonItemProp> _common_item_arr = new List<CommonItemProp>();
		[ProtoMember(1, Name=@"common_item_arr", DataFormat = DataFormat.Default)]
		public List<CommonItemProp> common_item_arr
		{
			get { return _common_item_arr; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One gem; also the 18/34 push of a single new gem.
	/// </summary>
	[Serializable, ProtoContract(Name=@"StoneItemInfo")]
	public class StoneItemInfo : IExtensible
	{
		/// <summary>
		/// Same type and number as item_uid and item_id in CommonItemProp, so a gem record and the
		/// first two fields of a stack record encode identically.
		/// </summary>
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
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
	/// One piece of equipment with its level, the team position wearing it and the gems set in it; also
	/// the 18/14 push of a single new piece.
	/// </summary>
	[Serializable, ProtoContract(Name=@"EquipPropS1")]
	public class EquipPropS1 : IExtensible
	{
		/// <summary>
		/// Fields 1 to 3 match CommonItemProp in number and type. Equipment bytes decoded as
		/// CommonItemProp therefore keep uid, id and num, and leave lev, pos and the stones in its
		/// extension store.
		/// </summary>
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		/// <summary>
		/// Level on field 4. A level of 0 is not sent.
		/// </summary>
		private int _lev = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"lev", DataFormat = DataFormat.TwosComplement)]
		public int lev
		{
			get { return _lev; }
			set { _lev = value; }
		}
		/// <summary>
		/// Team position on field 5. A piece decoded without field 5 reads as position 0, the same
		/// as one sent with 0.
		/// </summary>
		private int _pos = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		/// <summary>
		/// Field 6 is length-delimited (tag 0x32), and each gem is a nested StoneItemInfo record. A
		/// piece with no gems writes nothing here, and the deserializer fills the readonly list in
		/// place.
		/// </summary>
		private readonly List<StoneItemInfo> _stone_arr = new List<StoneItemInfo>();
		[ProtoMember(6, Name=@"stone_arr", DataFormat = DataFormat.Default)]
		public List<StoneItemInfo> stone_arr
		{
			get { return _stone_arr; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/2 push after login: all equipment.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Equips_ToC")]
	public class Send_Equips_ToC : IExtensible
	{
		/// <summary>
		/// One nested EquipPropS1 per piece under tag 0x0A. Each element may carry its own
		/// stone_arr, so a decode builds two levels of lists.
		/// </summary>
		private readonly List<EquipPropS1> _equips_arr = new List<EquipPropS1>();
		[ProtoMember(1, Name=@"equips_arr", DataFormat = DataFormat.Default)]
		public List<EquipPropS1> equips_arr
		{
			get { return _equips_arr; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/15 push of a rune. The client reads no field of it.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RuneProp")]
	public class RuneProp : IExtensible
	{
		/// <summary>
		/// With no declared members, any fields in a rune payload land in this extension store and
		/// are written back if the object is encoded again.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/3 push of the runes. The client reads no field of it.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Runes_ToC")]
	public class Send_Runes_ToC : IExtensible
	{
		/// <summary>
		/// As with RuneProp, the whole payload is kept only in the extension store.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/4 push: the new count of one item stack.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_ItemChangeNum_ToC")]
	public class Send_ItemChangeNum_ToC : IExtensible
	{
		/// <summary>
		/// Fields 1 to 3 have the same numbers and types as CommonItemProp, so these bytes decode
		/// as either class.
		/// </summary>
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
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
	/// 18/5 push: the new level of one piece of equipment.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_ItemChangeLev_ToC")]
	public class Send_ItemChangeLev_ToC : IExtensible
	{
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		/// <summary>
		/// lev is on field 2 here but on field 4 in EquipPropS1, so copy values between the two by
		/// property, not by field number.
		/// </summary>
		private int _lev = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"lev", DataFormat = DataFormat.TwosComplement)]
		public int lev
		{
			get { return _lev; }
			set { _lev = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/6 push of an item's experience. The client reads no field of it.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_ItemChangeExp_ToC")]
	public class Send_ItemChangeExp_ToC : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/7 push: one item taken out of the bag.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_DeleteItem_ToC")]
	public class Send_DeleteItem_ToC : IExtensible
	{
		/// <summary>
		/// uid and item_id on fields 1 and 2 match CommonItemProp. Send_Delete_ArrItem_ToC uses
		/// this class for each of its entries.
		/// </summary>
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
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
	/// 18/9: use one item.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_UseItem_ToS")]
	public class Send_UseItem_ToS : IExtensible
	{
		/// <summary>
		/// A single long on field 1, the same layout as Send_Compose_Chip_ToC. An item_uid of 0
		/// encodes to zero bytes.
		/// </summary>
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/11: sell items of one kind.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_SellItem_ToS")]
	public class Send_SellItem_ToS : IExtensible
	{
		/// <summary>
		/// item_type on field 1 applies to the whole request, while every uid in the list below is
		/// sent under field 2.
		/// </summary>
		private int _item_type = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"item_type", DataFormat = DataFormat.TwosComplement)]
		public int item_type
		{
			get { return _item_type; }
			set { _item_type = value; }
		}
		/// <summary>
		/// Repeated without IsPacked, so each uid gets its own tag 0x10: uids 5 and 6 encode as 10
		/// 05 10 06. There is no setter, so callers add uids to the existing list. An empty list
		/// sends only item_type.
		/// </summary>
		private readonly List<long> _item_uid = new List<long>();
		[ProtoMember(2, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public List<long> item_uid
		{
			get { return _item_uid; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One item gained, as shown in the preview window.
	/// </summary>
	[Serializable, ProtoContract(Name=@"GainItemTips")]
	public class GainItemTips : IExtensible
	{
		/// <summary>
		/// item_id and num on fields 1 and 2. A record with both at 0 still counts as one entry
		/// when written inside item_arr, as a zero-length nested record.
		/// </summary>
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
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
	/// 18/12 push: items gained from opening a bag; type is the kind of bag opened, num the seconds the
	/// preview stays open.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_GainItemTips_ToC")]
	public class Send_GainItemTips_ToC : IExtensible
	{
		/// <summary>
		/// type is on field 1, the list on field 2 and num on field 3. protobuf-net writes them in
		/// number order, but a protobuf reader accepts them in any order, even with item_arr
		/// elements interleaved among the others.
		/// </summary>
		private int _type = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private readonly List<GainItemTips> _item_arr = new List<GainItemTips>();
		[ProtoMember(2, Name=@"item_arr", DataFormat = DataFormat.Default)]
		public List<GainItemTips> item_arr
		{
			get { return _item_arr; }
		}
		/// <summary>
		/// A num of 0 is omitted, so a push without field 3 reads as 0 seconds.
		/// </summary>
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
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
	/// One stack of pieces and how often it was robbed; also the 18/18 push of a single new stack.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ChipProp")]
	public class ChipProp : IExtensible
	{
		/// <summary>
		/// Fields 1 to 3 repeat the CommonItemProp layout, and grab_num adds field 4. A ChipProp
		/// decoded as CommonItemProp keeps grab_num only in that class's extension store.
		/// </summary>
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		/// <summary>
		/// Varint on field 4, tag 0x20. A count of 0 is not sent.
		/// </summary>
		private int _grab_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"grab_num", DataFormat = DataFormat.TwosComplement)]
		public int grab_num
		{
			get { return _grab_num; }
			set { _grab_num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/16 push after login: all pieces.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Chips_ToC")]
	public class Send_Chips_ToC : IExtensible
	{
		/// <summary>
		/// One nested ChipProp per stack. Like the other list pushes, the readonly list fills in
		/// place and decodes empty when the push has no entries.
		/// </summary>
		private readonly List<ChipProp> _chip_arr = new List<ChipProp>();
		[ProtoMember(1, Name=@"chip_arr", DataFormat = DataFormat.Default)]
		public List<ChipProp> chip_arr
		{
			get { return _chip_arr; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/17 push: the new rob count of one stack of pieces.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_ItemChangeGrabNum_ToC")]
	public class Send_ItemChangeGrabNum_ToC : IExtensible
	{
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		/// <summary>
		/// grab_num is on field 2 here but on field 4 in ChipProp, so copy it by property rather
		/// than by number.
		/// </summary>
		private int _grab_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"grab_num", DataFormat = DataFormat.TwosComplement)]
		public int grab_num
		{
			get { return _grab_num; }
			set { _grab_num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/19 push: the generic soul count.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Common_Soul_ToC")]
	public class Send_Common_Soul_ToC : IExtensible
	{
		/// <summary>
		/// The only field. A count of 0 leaves the push empty on the wire, and it decodes back as
		/// 0.
		/// </summary>
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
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
	/// One piece of equipment and the team position that now wears it.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Equip_Pos")]
	public class Equip_Pos : IExtensible
	{
		/// <summary>
		/// Same layout as Send_Use_Equip_ToS: a long uid on field 1 and an int pos on field 2.
		/// Either class can read the other's bytes.
		/// </summary>
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		private int _pos = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/20 push: equipment that changed hands.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Equip_Pos_ToC")]
	public class Send_Equip_Pos_ToC : IExtensible
	{
		/// <summary>
		/// Each change is a nested Equip_Pos record. One push can move several pieces, and they
		/// decode in the order they were written.
		/// </summary>
		private readonly List<Equip_Pos> _pos_change = new List<Equip_Pos>();
		[ProtoMember(1, Name=@"pos_change", DataFormat = DataFormat.Default)]
		public List<Equip_Pos> pos_change
		{
			get { return _pos_change; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/21: put a piece of equipment on the hero at a team position.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Use_Equip_ToS")]
	public class Send_Use_Equip_ToS : IExtensible
	{
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		/// <summary>
		/// pos on field 2 is omitted when 0, so a request for position 0 carries only the uid.
		/// </summary>
		private int _pos = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/22 and 18/26: strengthen a piece of equipment; num 10 asks for ten levels, 0 for as many as
	/// possible.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Streng_Equip_ToS")]
	public class Send_Streng_Equip_ToS : IExtensible
	{
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		/// <summary>
		/// A num of 0 equals the default and is not written, so the request for as many levels as
		/// possible encodes only item_uid, and a decoder reads the missing field as 0. num 10
		/// writes 10 0A after the uid.
		/// </summary>
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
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
	/// 18/23 push: the result of one strengthening.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Streng_Equip_ToC")]
	public class Send_Streng_Equip_ToC : IExtensible
	{
		/// <summary>
		/// Fields 1 to 3 share numbers and types with the first three fields of
		/// Send_One_Streng_Equip_ToC. That reply's bytes decode here, with fields 4 to 7 kept in
		/// the extension store.
		/// </summary>
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		private int _lev = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"lev", DataFormat = DataFormat.TwosComplement)]
		public int lev
		{
			get { return _lev; }
			set { _lev = value; }
		}
		/// <summary>
		/// up_lev on field 3. Like lev, it is left off the wire when 0.
		/// </summary>
		private int _up_lev = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"up_lev", DataFormat = DataFormat.TwosComplement)]
		public int up_lev
		{
			get { return _up_lev; }
			set { _up_lev = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/24 request and push: make an item from a stack of pieces.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Compose_Chip_ToC")]
	public class Send_Compose_Chip_ToC : IExtensible
	{
		/// <summary>
		/// A uid of 0 produces a zero-byte message, indistinguishable on the wire from an empty
		/// one.
		/// </summary>
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/25 push: several items taken out of the bag.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_Delete_ArrItem_ToC")]
	public class Send_Delete_ArrItem_ToC : IExtensible
	{
		/// <summary>
		/// Each entry is a full Send_DeleteItem_ToC, written as a nested record under tag 0x0A with
		/// its own uid and item_id. An empty list encodes to zero bytes.
		/// </summary>
		private readonly List<Send_DeleteItem_ToC> _item = new List<Send_DeleteItem_ToC>();
		[ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
		public List<Send_DeleteItem_ToC> item
		{
			get { return _item; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 18/26 reply: the result of strengthening several times: the tries made, how many were critical,
	/// the levels gained and the money and diamonds spent.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Send_One_Streng_Equip_ToC")]
	public class Send_One_Streng_Equip_ToC : IExtensible
	{
		private long _item_uid = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(1, IsRequired = false, Name=@"item_uid", DataFormat = DataFormat.TwosComplement)]
		public long item_uid
		{
			get { return _item_uid; }
			set { _item_uid = value; }
		}
		private int _lev = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"lev", DataFormat = DataFormat.TwosComplement)]
		public int lev
		{
			get { return _lev; }
			set { _lev = value; }
		}
		private int _up_lev = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"up_lev", DataFormat = DataFormat.TwosComplement)]
		public int up_lev
		{
			get { return _up_lev; }
			set { _up_lev = value; }
		}
		/// <summary>
		/// num, baoji, nmoney and ndiamond on fields 4 to 7 are separate varints, each left out
		/// when 0. A run with a baoji of 0 therefore sends no field 5.
		/// </summary>
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private int _baoji = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired = false, Name=@"baoji", DataFormat = DataFormat.TwosComplement)]
		public int baoji
		{
			get { return _baoji; }
			set { _baoji = value; }
		}
		private int _nmoney = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(6, IsRequired = false, Name=@"nmoney", DataFormat = DataFormat.TwosComplement)]
		public int nmoney
		{
			get { return _nmoney; }
			set { _nmoney = value; }
		}
		/// <summary>
		/// An ndiamond up to 127 encodes as tag 0x38 plus one byte. A value of 128 needs two bytes,
		/// 80 01, and a negative value takes ten.
		/// </summary>
		private int _ndiamond = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(7, IsRequired = false, Name=@"ndiamond", DataFormat = DataFormat.TwosComplement)]
		public int ndiamond
		{
			get { return _ndiamond; }
			set { _ndiamond = value; }
		}
		/// <summary>
		/// Keeps any field numbered above 7 from the wire, so it survives when this reply is
		/// encoded again.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
