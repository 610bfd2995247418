/*
 * Declares protobuf-net message contracts; each class only holds data behind property accessors
 * and has no logic of its own. The serializer matches members by their ProtoMember tag numbers,
 * not by property names, so changing a tag changes the wire format while renaming a property does
 * not. Required members are always written, and optional members with a DefaultValue are left out
 * when they equal it. The two get-only lists in SendBeautyInfoToC nest BeautySkillInfo and
 * BeautyList messages. Every class implements IExtensible, so fields it does not declare are kept
 * in its extensionObject and written back on the next serialization.
 */
namespace HeroEraProto
{
  using System;
  using ProtoBuf;
  using System.Collections.Generic;
  using System.ComponentModel;
  using ProtoBuf.Meta;
  /// <summary>
  /// Both members are required, so both are written even when zero. For example, left_second = 300
  /// becomes key byte 0x08 followed by varint bytes 0xAC 0x02, and alreay_num = 0 still costs key
  /// 0x10 plus a single 0x00 byte.
  /// </summary>
  [Serializable, ProtoContract(Name=@"RetWealthInfo")]
  public class RetWealthInfo : IExtensible
  {
    private int _left_second;
    private int _alreay_num;
    private IExtension extensionObject;
    
    /// <summary>
    /// TwosComplement writes the int as a plain varint. Values 0 to 127 take one byte, but a
    /// negative value is sign-extended to 64 bits and takes ten bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"left_second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_second
    {
      get { return _left_second; }
      set { _left_second = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"alreay_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int alreay_num
    {
      get { return _alreay_num; }
      set { _alreay_num = value; }
    }

    /// <summary>
    /// Gives protobuf-net the store for fields this contract does not declare. When createIfMissing
    /// is true, the helper creates that store in extensionObject the first time it is needed;
    /// otherwise it returns the current value, which stays null until unknown data arrives.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Declares no members, so its payload is empty unless unknown fields were kept in
  /// extensionObject. Protobuf bytes carry no type name, so the receiver must already know it is
  /// reading this contract.
  /// </summary>
  [Serializable, ProtoContract(Name=@"ReqWealthBet")]
  public class ReqWealthBet : IExtensible
  {
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Unlike RetWealthInfo, only ret_code is required here. A reply whose other two fields are zero
  /// encodes as two bytes when ret_code is between 0 and 127, for example 0x08 0x05 for a code of
  /// 5.
  /// </summary>
  [Serializable, ProtoContract(Name=@"RetWealthBet")]
  public class RetWealthBet : IExtensible
  {
    private int _ret_code;
    private int _alreay_num;
    private int _diamond;
    private IExtension extensionObject;
    
    /// <summary>
    /// A negative ret_code, such as -1, is written as ten varint bytes under TwosComplement, so
    /// that reply grows from two bytes to eleven.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get { return _ret_code; }
      set { _ret_code = value; }
    }
    
    /// <summary>
    /// DefaultValue(0) together with IsRequired = false makes the writer omit alreay_num when it is
    /// 0. A reader that finds no tag 2 leaves the field at 0, so an explicit zero and an absent
    /// value cannot be told apart.
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(2, IsRequired = false, Name=@"alreay_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int alreay_num
    {
      get { return _alreay_num; }
      set { _alreay_num = value; }
    }
    
    /// <summary>
    /// diamond follows the same rule under tag 3: setting it to 0 drops it from the output instead
    /// of sending a zero.
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(3, IsRequired = false, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int diamond
    {
      get { return _diamond; }
      set { _diamond = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Element type of SendBeautyInfoToC.skillinfo. Each instance is written there as a
  /// length-prefixed nested message that holds its two required ints.
  /// </summary>
  [Serializable, ProtoContract(Name=@"BeautySkillInfo")]
  public class BeautySkillInfo : IExtensible
  {
    private int _skill_id;
    private int _skill_lev;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill_id
    {
      get { return _skill_id; }
      set { _skill_id = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"skill_lev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill_lev
    {
      get { return _skill_lev; }
      set { _skill_lev = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Element type of SendBeautyInfoToC.meireninfo, nested the same way as BeautySkillInfo. Both
  /// ints are required, so every element has a body of at least four bytes before its tag and
  /// length prefix are added.
  /// </summary>
  [Serializable, ProtoContract(Name=@"BeautyList")]
  public class BeautyList : IExtensible
  {
    private int _meiren_id;
    private int _limit_timer;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"meiren_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int meiren_id
    {
      get { return _meiren_id; }
      set { _meiren_id = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"limit_timer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int limit_timer
    {
      get { return _limit_timer; }
      set { _limit_timer = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Combines five required ints, two optional ints and two repeated nested messages, using tags 1
  /// through 9. The lists at tags 6 and 9 may hold any number of elements, including none.
  /// </summary>
  [Serializable, ProtoContract(Name=@"SendBeautyInfoToC")]
  public class SendBeautyInfoToC : IExtensible
  {
    private int _hougong_lev;
    private int _beauty_id;
    private int _current_friend;
    private int _first_love;
    private int _limit_time;
    private int _skillmoney;
    private int _jiewei_lev;
    /// <summary>
    /// Readonly and created inline, so skillinfo is never null and has no setter. protobuf-net
    /// fills it by adding elements, so reading into an instance that already holds items appends to
    /// them rather than replacing them.
    /// </summary>
    private readonly List<BeautySkillInfo> _skillinfo = new List<BeautySkillInfo>();

    /// <summary>
    /// meireninfo is owned the same way: callers change it in place, for example with Add or Clear,
    /// because no new list can be assigned.
    /// </summary>
    private readonly List<BeautyList> _meireninfo = new List<BeautyList>();

    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"hougong_lev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hougong_lev
    {
      get { return _hougong_lev; }
      set { _hougong_lev = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"beauty_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beauty_id
    {
      get { return _beauty_id; }
      set { _beauty_id = value; }
    }
    
    [ProtoMember(3, IsRequired = true, Name=@"current_friend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int current_friend
    {
      get { return _current_friend; }
      set { _current_friend = value; }
    }
    
    [ProtoMember(4, IsRequired = true, Name=@"first_love", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int first_love
    {
      get { return _first_love; }
      set { _first_love = value; }
    }
    
    [ProtoMember(5, IsRequired = true, Name=@"limit_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int limit_time
    {
      get { return _limit_time; }
      set { _limit_time = value; }
    }
    
    /// <summary>
    /// A repeated member has no IsRequired flag. An empty list writes nothing, and each element is
    /// written as its own length-prefixed tag-6 record, so three skills yield three tag-6 records.
    /// </summary>
    [ProtoMember(6, Name=@"skillinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<BeautySkillInfo> skillinfo
    {
      get { return _skillinfo; }
    }
    
    /// <summary>
    /// skillmoney is optional here under tag 7 but required in LearnTianfuToC under tag 3. Tag
    /// numbers are scoped to each message, so the two never clash on the wire.
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(7, IsRequired = false, Name=@"skillmoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillmoney
    {
      get { return _skillmoney; }
      set { _skillmoney = value; }
    }
    
    /// <summary>
    /// jiewei_lev, optional at tag 8, is omitted when it is 0, so a reader sees the same 0 whether
    /// tag 8 was missing or sent.
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(8, IsRequired = false, Name=@"jiewei_lev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jiewei_lev
    {
      get { return _jiewei_lev; }
      set { _jiewei_lev = value; }
    }
    
    /// <summary>
    /// Declared after the optional members but numbered 9. The serializer orders members by tag
    /// rather than by their position in the source, so moving this property does not change the
    /// bytes.
    /// </summary>
    [ProtoMember(9, Name=@"meireninfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<BeautyList> meireninfo
    {
      get { return _meireninfo; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// BeautyChanmianToC and BeautyChanmianToS share one layout: a single required beauty_id at tag
  /// 1. The same id therefore produces identical bytes for both, and only the contract the reader
  /// chooses decides which class is built.
  /// </summary>
  [Serializable, ProtoContract(Name=@"BeautyChanmianToC")]
  public class BeautyChanmianToC : IExtensible
  {
    private int _beauty_id;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"beauty_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beauty_id
    {
      get { return _beauty_id; }
      set { _beauty_id = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [Serializable, ProtoContract(Name=@"BeautyChanmianToS")]
  public class BeautyChanmianToS : IExtensible
  {
    private int _beauty_id;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"beauty_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beauty_id
    {
      get { return _beauty_id; }
      set { _beauty_id = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Uses tags 1 and 2 for first_love and limit_time, which SendBeautyInfoToC holds at tags 4 and
  /// 5. Because the numbers differ, raw bytes of one message do not decode into the matching fields
  /// of the other.
  /// </summary>
  [Serializable, ProtoContract(Name=@"BeautyTiaodouToC")]
  public class BeautyTiaodouToC : IExtensible
  {
    private int _first_love;
    private int _limit_time;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"first_love", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int first_love
    {
      get { return _first_love; }
      set { _first_love = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"limit_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int limit_time
    {
      get { return _limit_time; }
      set { _limit_time = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A single required ncount. UpdateNCountToC has the same one-int layout at tag 1, so their
  /// payloads are byte-for-byte alike for equal counts.
  /// </summary>
  [Serializable, ProtoContract(Name=@"BeautyChongxingToS")]
  public class BeautyChongxingToS : IExtensible
  {
    private int _ncount;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"ncount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ncount
    {
      get { return _ncount; }
      set { _ncount = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [Serializable, ProtoContract(Name=@"BeautyChongxingToC")]
  public class BeautyChongxingToC : IExtensible
  {
    /// <summary>
    /// is_success is an int rather than a bool, so any int passes through the serializer unchanged;
    /// nothing in this class limits it to 0 or 1.
    /// </summary>
    private int _is_success;
    private int _current_friend;
    private int _hougong_lev;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"is_success", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int is_success
    {
      get { return _is_success; }
      set { _is_success = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"current_friend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int current_friend
    {
      get { return _current_friend; }
      set { _current_friend = value; }
    }
    
    [ProtoMember(3, IsRequired = true, Name=@"hougong_lev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hougong_lev
    {
      get { return _hougong_lev; }
      set { _hougong_lev = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// LearnTianfuToS and ResLearnTianfuToS both carry only a required skill_id at tag 1, so their
  /// payloads match for the same id.
  /// </summary>
  [Serializable, ProtoContract(Name=@"LearnTianfuToS")]
  public class LearnTianfuToS : IExtensible
  {
    private int _skill_id;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill_id
    {
      get { return _skill_id; }
      set { _skill_id = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// All three members are required, so every instance writes three keyed varints, even when a
  /// value is zero.
  /// </summary>
  [Serializable, ProtoContract(Name=@"LearnTianfuToC")]
  public class LearnTianfuToC : IExtensible
  {
    private int _skill_id;
    private int _skill_lev;
    private int _skillmoney;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill_id
    {
      get { return _skill_id; }
      set { _skill_id = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"skill_lev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill_lev
    {
      get { return _skill_lev; }
      set { _skill_lev = value; }
    }
    
    [ProtoMember(3, IsRequired = true, Name=@"skillmoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillmoney
    {
      get { return _skillmoney; }
      set { _skillmoney = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [Serializable, ProtoContract(Name=@"ResLearnTianfuToS")]
  public class ResLearnTianfuToS : IExtensible
  {
    private int _skill_id;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill_id
    {
      get { return _skill_id; }
      set { _skill_id = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Its money field is named skill_money at tag 2, while LearnTianfuToC uses skillmoney at tag 3.
  /// Names never reach the wire, so only the tag matters when decoding.
  /// </summary>
  [Serializable, ProtoContract(Name=@"ResLearnTianfuToC")]
  public class ResLearnTianfuToC : IExtensible
  {
    private int _skill_id;
    private int _skill_money;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill_id
    {
      get { return _skill_id; }
      set { _skill_id = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"skill_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill_money
    {
      get { return _skill_money; }
      set { _skill_money = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A single required jiewei_lev. In SendBeautyInfoToC the same name is optional at tag 8 and is
  /// dropped when zero, but here it is always written.
  /// </summary>
  [Serializable, ProtoContract(Name=@"BeautyJinjieToC")]
  public class BeautyJinjieToC : IExtensible
  {
    private int _jiewei_lev;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"jiewei_lev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jiewei_lev
    {
      get { return _jiewei_lev; }
      set { _jiewei_lev = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [Serializable, ProtoContract(Name=@"UpdateNCountToC")]
  public class UpdateNCountToC : IExtensible
  {
    private int _ncount;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"ncount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ncount
    {
      get { return _ncount; }
      set { _ncount = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// GetCDTimeRequest and DeleteCDTimeRequest each carry only a required type at tag 1. Both return
  /// messages also carry type, alongside their own field.
  /// </summary>
  [Serializable, ProtoContract(Name=@"GetCDTimeRequest")]
  public class GetCDTimeRequest : IExtensible
  {
    private int _type;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [Serializable, ProtoContract(Name=@"GetCDTimeReturn")]
  public class GetCDTimeReturn : IExtensible
  {
    private int _type;
    private int _end_time;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    
    /// <summary>
    /// end_time is a 32-bit int written as a varint. This class sets no unit or range for it, and
    /// any int value round-trips unchanged.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int end_time
    {
      get { return _end_time; }
      set { _end_time = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [Serializable, ProtoContract(Name=@"DeleteCDTimeRequest")]
  public class DeleteCDTimeRequest : IExtensible
  {
    private int _type;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [Serializable, ProtoContract(Name=@"DeleteCDTimeReturn")]
  public class DeleteCDTimeReturn : IExtensible
  {
    private int _retcode;
    private int _type;
    private IExtension extensionObject;
    
    /// <summary>
    /// In this message retcode is tag 1 and type is tag 2, while DeleteCDTimeRequest puts type at
    /// tag 1. Each message numbers its own fields independently.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int retcode
    {
      get { return _retcode; }
      set { _retcode = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Holds a channel number, an optional receiver and required content under the consecutive tags
  /// 1, 2 and 3.
  /// </summary>
  [Serializable, ProtoContract(Name=@"ChatMsgCtoS")]
  public class ChatMsgCtoS : IExtensible
  {
    private int _nChannel;
    /// <summary>
    /// Initialized to the same value as its DefaultValue. A message built without setting
    /// szReceiver therefore leaves tag 2 out of the output, and a read without tag 2 keeps this
    /// initial value.
    /// </summary>
    private string _szReceiver = "";

    /// <summary>
    /// Has no initializer, so szContent is null until assigned, even though tag 3 is marked
    /// required.
    /// </summary>
    private string _szContent;

    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"nChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nChannel
    {
      get { return _nChannel; }
      set { _nChannel = value; }
    }
    
    [DefaultValue("")]
    [ProtoMember(2, IsRequired = false, Name=@"szReceiver", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string szReceiver
    {
      get { return _szReceiver; }
      set { _szReceiver = value; }
    }
    
    [ProtoMember(3, IsRequired = true, Name=@"szContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string szContent
    {
      get { return _szContent; }
      set { _szContent = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries a channel, a 64-bit uidSender, the szSender string and the content, and all four are
  /// required.
  /// </summary>
  [Serializable, ProtoContract(Name=@"ChatMsgStoC")]
  public class ChatMsgStoC : IExtensible
  {
    private int _nChannel;
    /// <summary>
    /// A long under TwosComplement is a 64-bit varint: ids up to 127 take one byte, and the largest
    /// positive ids take nine.
    /// </summary>
    private long _uidSender;
    private string _szSender;
    private string _szContent;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"nChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nChannel
    {
      get { return _nChannel; }
      set { _nChannel = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"uidSender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long uidSender
    {
      get { return _uidSender; }
      set { _uidSender = value; }
    }
    
    [ProtoMember(3, IsRequired = true, Name=@"szSender", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string szSender
    {
      get { return _szSender; }
      set { _szSender = value; }
    }
    
    /// <summary>
    /// szContent uses tag 5, and no member claims tag 4. A tag-4 field sent by a peer maps to no
    /// property, so it is kept in extensionObject and written back if this instance is serialized
    /// again.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name=@"szContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string szContent
    {
      get { return _szContent; }
      set { _szContent = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Both members are required. Unlike ChatMsgStoC, szContent here sits at tag 2, not tag 5.
  /// </summary>
  [Serializable, ProtoContract(Name=@"BroadMsgStoC")]
  public class BroadMsgStoC : IExtensible
  {
    private int _nChannel;
    private string _szContent;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"nChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nChannel
    {
      get { return _nChannel; }
      set { _nChannel = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name=@"szContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string szContent
    {
      get { return _szContent; }
      set { _szContent = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A single required reason_code. Any int is passed through without a range check, and a negative
  /// value costs ten bytes.
  /// </summary>
  [Serializable, ProtoContract(Name=@"DisconnectNotify")]
  public class DisconnectNotify : IExtensible
  {
    private int _reason_code;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"reason_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reason_code
    {
      get { return _reason_code; }
      set { _reason_code = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Seven required members: six ints and one string. Because none is optional, every instance
  /// writes all seven keys, even when the ints are zero.
  /// </summary>
  [Serializable, ProtoContract(Name=@"FirstWinnerInfo")]
  public class FirstWinnerInfo : IExtensible
  {
    private int _league_id;
    private string _league_name;
    private int _league_level;
    private int _header_template_id;
    private int _header_quality;
    private int _header_level;
    private int _league_icon;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"league_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_id
    {
      get { return _league_id; }
      set { _league_id = value; }
    }
    
    /// <summary>
    /// league_name is written as a length-prefixed UTF-8 string. As a reference with no
    /// initializer, it starts null until assigned.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"league_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string league_name
    {
      get { return _league_name; }
      set { _league_name = value; }
    }
    
    [ProtoMember(3, IsRequired = true, Name=@"league_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_level
    {
      get { return _league_level; }
      set { _league_level = value; }
    }
    
    [ProtoMember(4, IsRequired = true, Name=@"header_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int header_template_id
    {
      get { return _header_template_id; }
      set { _header_template_id = value; }
    }
    
    [ProtoMember(5, IsRequired = true, Name=@"header_quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int header_quality
    {
      get { return _header_quality; }
      set { _header_quality = value; }
    }
    
    [ProtoMember(6, IsRequired = true, Name=@"header_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int header_level
    {
      get { return _header_level; }
      set { _header_level = value; }
    }
    
    [ProtoMember(7, IsRequired = true, Name=@"league_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_icon
    {
      get { return _league_icon; }
      set { _league_icon = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Only fb_id is required; star, remain_times and buy_count are optional with default 0. An entry
  /// with fb_id 12 and the other fields zero therefore encodes as just 0x08 0x0C.
  /// </summary>
  [Serializable, ProtoContract(Name=@"FBProp")]
  public class FBProp : IExtensible
  {
    private int _fb_id;
    private int _star;
    private int _remain_times;
    private int _buy_count;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"fb_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fb_id
    {
      get { return _fb_id; }
      set { _fb_id = value; }
    }
    
    [DefaultValue((int)0)]
    [ProtoMember(2, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    
    /// <summary>
    /// remain_times and buy_count behave like star: a zero is never sent, so a count that drops to
    /// 0 reaches the reader only as an absent field that reads back as 0.
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(3, IsRequired = false, Name=@"remain_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remain_times
    {
      get { return _remain_times; }
      set { _remain_times = value; }
    }
    
    [DefaultValue((int)0)]
    [ProtoMember(4, IsRequired = false, Name=@"buy_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buy_count
    {
      get { return _buy_count; }
      set { _buy_count = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
