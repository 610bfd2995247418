/*
 * Declares the protobuf-net contracts for hero messages. These are the Hero record, pushes that
 * carry whole Hero lists or recruit ids, the per-attribute pair UpdateHeroInfo and UpdateHeroData,
 * and small request and reply bodies built around recruit_id. Each property is tied to a fixed
 * wire field number by ProtoMember, so those numbers decide whether old and new bytes still match,
 * not the property names or their order. Every scalar has a DefaultValue equal to its initializer:
 * a field holding that value is left off the wire, and a reader that finds it absent keeps the
 * same value. Each class also implements IExtensible, so field numbers it does not declare are
 * kept in an extension store rather than dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Hero module (16) messages that the client sends, decodes or reads.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// One hero the player owns, as the server sends it; the client's Hero.Init builds its own hero
	/// from it.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Hero")]
	public class Hero : IExtensible
	{
		/// <summary>
		/// recruit_id is the int that SubHero, UpdateHeroData, HeroLock and the requests below use
		/// to name a hero. A Hero with recruit_id 0 writes no field 1, and a reader gets 0 back,
		/// the same as when the field is absent.
		/// </summary>
		private int _recruit_id = default(int);
		/// <summary>
		/// This DefaultValue must stay equal to the initializer above. protobuf-net skips the field
		/// when it equals this value, and a reader that does not find the field keeps the
		/// initializer. If the two differed, a skipped value would read back as the initializer
		/// instead of what was set.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id
		{
			get { return _recruit_id; }
			set { _recruit_id = value; }
		}
		private int _template_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"template_id", DataFormat = DataFormat.TwosComplement)]
		public int template_id
		{
			get { return _template_id; }
			set { _template_id = value; }
		}
		private int _level = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _exp = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		private int _quality = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired = false, Name=@"quality", DataFormat = DataFormat.TwosComplement)]
		public int quality
		{
			get { return _quality; }
			set { _quality = value; }
		}
		private int _header_skill = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(6, IsRequired = false, Name=@"header_skill", DataFormat = DataFormat.TwosComplement)]
		public int header_skill
		{
			get { return _header_skill; }
			set { _header_skill = value; }
		}
		/// <summary>
		/// A bool travels as a varint 0 or 1. A false lock_flag adds no bytes, while true adds two:
		/// tag 0x38 (field 7, varint) and then 0x01.
		/// </summary>
		private bool _lock_flag = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(7, IsRequired = false, Name=@"lock_flag", DataFormat = DataFormat.Default)]
		public bool lock_flag
		{
			get { return _lock_flag; }
			set { _lock_flag = value; }
		}
		/// <summary>
		/// This field works the same way as lock_flag under field 8: true encodes as 0x40 0x01, and
		/// false is not written.
		/// </summary>
		private bool _final_skill_flag = default(bool);
		[DefaultValue(default(bool))]
		[ProtoMember(8, IsRequired = false, Name=@"final_skill_flag", DataFormat = DataFormat.Default)]
		public bool final_skill_flag
		{
			get { return _final_skill_flag; }
			set { _final_skill_flag = value; }
		}
		/// <summary>
		/// This store starts null. GetExtensionObject creates it only when called with
		/// createIfMissing true, which protobuf-net does when decoding meets a field number this
		/// class does not declare. The store then holds those fields, and protobuf-net writes them
		/// out with the object again.
		/// </summary>
		private IExtension extensionObject;

		/// <summary>
		/// This is an explicit interface implementation, so it is reachable only through
		/// IExtensible. The field is passed by ref so that Extensible.GetExtensionObject can store
		/// a newly created extension in it.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/1 push after login: every hero of the player and the captain-skill refreshes left.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SendAllHero")]
	public class SendAllHero : IExtensible
	{
		/// <summary>
		/// The list is read-only and created with the object, so a new message has an empty list,
		/// never null. protobuf-net adds each decoded field-1 entry to it in wire order and removes
		/// no duplicates. An empty list writes nothing.
		/// </summary>
		private readonly List<Hero> _hero = new List<Hero>();
		[ProtoMember(1, Name=@"hero", DataFormat = DataFormat.Default)]
		public List<Hero> hero
		{
			get { return _hero; }
		}
		/// <summary>
		/// A count of 0 is not written, so a message without field 2 and one reporting zero
		/// refreshes left decode the same.
		/// </summary>
		private int _remain_refresh_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"remain_refresh_num", DataFormat = DataFormat.TwosComplement)]
		public int remain_refresh_num
		{
			get { return _remain_refresh_num; }
			set { _remain_refresh_num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/2 push: heroes whose data changed, each sent whole.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UpdateHero")]
	public class UpdateHero : IExtensible
	{
		/// <summary>
		/// Each entry is a complete Hero. A Hero field missing from an entry decodes to its
		/// default, such as level 0 or lock_flag false, and does not mean the old value still
		/// holds. UpdateHeroData instead carries only the attributes that changed.
		/// </summary>
		private readonly List<Hero> _hero = new List<Hero>();
		[ProtoMember(1, Name=@"hero", DataFormat = DataFormat.Default)]
		public List<Hero> hero
		{
			get { return _hero; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/3 push: heroes added to the bag.
	/// </summary>
	[Serializable, ProtoContract(Name=@"AddHero")]
	public class AddHero : IExtensible
	{
		/// <summary>
		/// AddHero, UpdateHero and the list in SendAllHero all use field 1 with Hero elements. The
		/// bytes of one therefore decode as another, and only the type chosen by the reader decides
		/// what the list means.
		/// </summary>
		private readonly List<Hero> _hero = new List<Hero>();
		[ProtoMember(1, Name=@"hero", DataFormat = DataFormat.Default)]
		public List<Hero> hero
		{
			get { return _hero; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/4 push: recruit ids of heroes taken out of the bag.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SubHero")]
	public class SubHero : IExtensible
	{
		/// <summary>
		/// No IsPacked is set, so each id is written as its own field-1 entry. For example, ids 5
		/// and 300 encode as 08 05 08 AC 02, since 300 becomes the varint AC 02.
		/// </summary>
		private readonly List<int> _recruit_id = new List<int>();
		[ProtoMember(1, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public List<int> recruit_id
		{
			get { return _recruit_id; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/5 reply to a hero sale. The client reads no field of it.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SaleHeroReturn")]
	public class SaleHeroReturn : IExtensible
	{
		/// <summary>
		/// With no declared fields, any bytes in this reply end up in the extension store. An
		/// instance with nothing stored serializes to zero bytes.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One changed attribute of a hero: type_id names it, value is its new value.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UpdateHeroInfo")]
	public class UpdateHeroInfo : IExtensible
	{
		/// <summary>
		/// The initializer and DefaultValue are both hero_prop_type_TemplateID. An entry of that
		/// type therefore writes no field 1, and a reader that finds no field 1 reads that type.
		/// Other HeroPropType values go out as the enum's integer in a varint.
		/// </summary>
		private HeroPropType _type_id = HeroPropType.hero_prop_type_TemplateID;
		[DefaultValue(HeroPropType.hero_prop_type_TemplateID)]
		[ProtoMember(1, IsRequired = false, Name=@"type_id", DataFormat = DataFormat.TwosComplement)]
		public HeroPropType type_id
		{
			get { return _type_id; }
			set { _type_id = value; }
		}
		/// <summary>
		/// A new value of 0 is skipped, so such an entry carries only type_id, and the reader fills
		/// in 0.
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
	/// 16/6 push: changed attributes of one hero.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UpdateHeroData")]
	public class UpdateHeroData : IExtensible
	{
		private int _recruit_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id
		{
			get { return _recruit_id; }
			set { _recruit_id = value; }
		}
		/// <summary>
		/// The list holds one nested UpdateHeroInfo per field-2 entry, kept in wire order. Nothing
		/// here merges or checks entries, so the same type_id can appear more than once. An empty
		/// list writes nothing and leaves only recruit_id.
		/// </summary>
		private readonly List<UpdateHeroInfo> _prop = new List<UpdateHeroInfo>();
		[ProtoMember(2, Name=@"prop", DataFormat = DataFormat.Default)]
		public List<UpdateHeroInfo> prop
		{
			get { return _prop; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/7: resolve (break up) a hero.
	/// </summary>
	[Serializable, ProtoContract(Name=@"HeroResolve")]
	public class HeroResolve : IExtensible
	{
		private int _recruit_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id
		{
			get { return _recruit_id; }
			set { _recruit_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/8: make a hero from soul stones; is_select 1 lets the generic soul make up the rest.
	/// </summary>
	[Serializable, ProtoContract(Name=@"HeroCompose")]
	public class HeroCompose : IExtensible
	{
		/// <summary>
		/// item_uid is a long, unlike the int ids elsewhere in this file. As a varint, a positive
		/// uid takes 1 to 9 bytes and a negative one takes 10.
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
		/// is_select is an int flag rather than a bool. The value 0 is skipped, so a request that
		/// sends only item_uid reads back with is_select 0.
		/// </summary>
		private int _is_select = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"is_select", DataFormat = DataFormat.TwosComplement)]
		public int is_select
		{
			get { return _is_select; }
			set { _is_select = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/8 reply: the item id of the hero that was made.
	/// </summary>
	[Serializable, ProtoContract(Name=@"HeroComposeRet")]
	public class HeroComposeRet : IExtensible
	{
		private int _item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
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
	/// 16/9: evolve a hero; recruit_id_del 0 sends no second hero to use up.
	/// </summary>
	[Serializable, ProtoContract(Name=@"HeroEvolveNew")]
	public class HeroEvolveNew : IExtensible
	{
		private int _recruit_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id
		{
			get { return _recruit_id; }
			set { _recruit_id = value; }
		}
		/// <summary>
		/// A value of 0 is the default and is not written, so the request then holds field 1 alone.
		/// </summary>
		private int _recruit_id_del = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"recruit_id_del", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id_del
		{
			get { return _recruit_id_del; }
			set { _recruit_id_del = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/10: level a hero up by feeding it the heroes in req_recruit_id.
	/// </summary>
	[Serializable, ProtoContract(Name=@"HeroSwallow")]
	public class HeroSwallow : IExtensible
	{
		private int _recruit_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id
		{
			get { return _recruit_id; }
			set { _recruit_id = value; }
		}
		/// <summary>
		/// Each hero to feed is its own field-2 entry. For example, feeding heroes 7 and 9 to hero
		/// 3 encodes as 08 03 10 07 10 09. Ids are sent in list order, and duplicates are sent as
		/// given.
		/// </summary>
		private readonly List<int> _req_recruit_id = new List<int>();
		[ProtoMember(2, Name=@"req_recruit_id", DataFormat = DataFormat.TwosComplement)]
		public List<int> req_recruit_id
		{
			get { return _req_recruit_id; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/11 reply to a hero change. The client reads no field of it.
	/// </summary>
	[Serializable, ProtoContract(Name=@"HeroChange")]
	public class HeroChange : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/12 request and 16/13 push: lock (isLock 1) or unlock a hero.
	/// </summary>
	[Serializable, ProtoContract(Name=@"HeroLock")]
	public class HeroLock : IExtensible
	{
		private int _recruit_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id
		{
			get { return _recruit_id; }
			set { _recruit_id = value; }
		}
		/// <summary>
		/// isLock is an int, while Hero.lock_flag is a bool. isLock 1 adds the bytes 10 01 after
		/// recruit_id, while isLock 0 writes nothing and leaves recruit_id alone on the wire.
		/// </summary>
		private int _isLock = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"isLock", DataFormat = DataFormat.TwosComplement)]
		public int isLock
		{
			get { return _isLock; }
			set { _isLock = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/15: roll a new captain skill for a hero.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RefreshCaptainSkillRequest")]
	public class RefreshCaptainSkillRequest : IExtensible
	{
		private int _recruit_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id
		{
			get { return _recruit_id; }
			set { _recruit_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/15 reply: the captain skill rolled, kept until saved.
	/// </summary>
	[Serializable, ProtoContract(Name=@"RefreshCaptainSkillReturn")]
	public class RefreshCaptainSkillReturn : IExtensible
	{
		/// <summary>
		/// A retcode of 0 is not written, so it reads back as 0 whether the sender set it or not.
		/// </summary>
		private int _retcode = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private int _skill_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"skill_id", DataFormat = DataFormat.TwosComplement)]
		public int skill_id
		{
			get { return _skill_id; }
			set { _skill_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/16: keep the captain skill last rolled. No fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SaveCaptainSkillRequest")]
	public class SaveCaptainSkillRequest : IExtensible
	{
		/// <summary>
		/// The request names no hero and no skill, so an instance serializes to zero bytes.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/16 reply: the hero and the captain skill it now has.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SaveCaptainSkillReturn")]
	public class SaveCaptainSkillReturn : IExtensible
	{
		private int _recruit_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id
		{
			get { return _recruit_id; }
			set { _recruit_id = value; }
		}
		private int _skill_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"skill_id", DataFormat = DataFormat.TwosComplement)]
		public int skill_id
		{
			get { return _skill_id; }
			set { _skill_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/17: learn a hero's final skill.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Learn_Final_skill")]
	public class Learn_Final_skill : IExtensible
	{
		private int _recruit_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id
		{
			get { return _recruit_id; }
			set { _recruit_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/17 reply: is_success 1 when the hero learned it.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Learn_Final_skill_Return")]
	public class Learn_Final_skill_Return : IExtensible
	{
		/// <summary>
		/// is_success is an int, and 0 is left off the wire. A reply with is_success 0 and
		/// recruit_id 0 is therefore empty.
		/// </summary>
		private int _is_success = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"is_success", DataFormat = DataFormat.TwosComplement)]
		public int is_success
		{
			get { return _is_success; }
			set { _is_success = value; }
		}
		private int _recruit_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"recruit_id", DataFormat = DataFormat.TwosComplement)]
		public int recruit_id
		{
			get { return _recruit_id; }
			set { _recruit_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 16/18 push: a summoned hero the player already had was turned into a better quality or into
	/// items.
	/// </summary>
	[Serializable, ProtoContract(Name=@"Hero_SystemResolve")]
	public class Hero_SystemResolve : IExtensible
	{
		private int _hero_template = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"hero_template", DataFormat = DataFormat.TwosComplement)]
		public int hero_template
		{
			get { return _hero_template; }
			set { _hero_template = value; }
		}
		/// <summary>
		/// Both quality fields default to 0 and are skipped at 0, so a reader cannot tell an unset
		/// quality from one sent as 0.
		/// </summary>
		private int _old_hero_quality = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"old_hero_quality", DataFormat = DataFormat.TwosComplement)]
		public int old_hero_quality
		{
			get { return _old_hero_quality; }
			set { _old_hero_quality = value; }
		}
		private int _new_hero_quality = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"new_hero_quality", DataFormat = DataFormat.TwosComplement)]
		public int new_hero_quality
		{
			get { return _new_hero_quality; }
			set { _new_hero_quality = value; }
		}
		/// <summary>
		/// get_item_id and get_item_num are also skipped at 0, so a push that carries no item
		/// writes neither field 4 nor field 5.
		/// </summary>
		private int _get_item_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"get_item_id", DataFormat = DataFormat.TwosComplement)]
		public int get_item_id
		{
			get { return _get_item_id; }
			set { _get_item_id = value; }
		}
		private int _get_item_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired = false, Name=@"get_item_num", DataFormat = DataFormat.TwosComplement)]
		public int get_item_num
		{
			get { return _get_item_num; }
			set { _get_item_num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
