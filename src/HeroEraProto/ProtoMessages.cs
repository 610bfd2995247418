/*
 * Defines the protobuf-net wire contracts for a set of message classes: parameterless request
 * classes and reply classes that carry status codes, counters, flags and one list. Each property
 * maps to a numbered protobuf field through its ProtoMember tag, and the serializer reads and
 * writes the private backing field through that property. Every class implements IExtensible with
 * a private extensionObject slot, so field numbers a class does not declare are kept when a
 * message is read and written out again when it is re-serialized. Members marked IsRequired are
 * always written, even when zero. Optional members with a DefaultValue are left off the wire when
 * they hold that default, so a receiver cannot tell a zero or false apart from a missing field.
 */
namespace HeroEraProto
{
  /// <summary>
  /// FetchLoginRewardRequest declares no fields, so a fresh instance serializes to zero bytes. The
  /// message is only a signal; everything it means comes from how the transport identifies it. The
  /// ProtoContract Name is the message name protobuf-net uses for this type, independent of the C#
  /// class name.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"FetchLoginRewardRequest")]
  [global::System.Serializable]
  public class FetchLoginRewardRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds unknown-field data for this instance. It stays null until protobuf-net asks for it
    /// with createIfMissing set, which happens when deserialization meets a field number this class
    /// does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    public FetchLoginRewardRequest() {}

    /// <summary>
    /// This is an explicit interface implementation, so the hook is reachable only through
    /// IExtensible. Extensible.GetExtensionObject fills extensionObject through the ref when it is
    /// null and createIfMissing is true. Otherwise it returns the current value, which may be null
    /// for a message that never held unknown fields.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The reply has a single status field, so it is the smallest non-empty message shape in this
  /// namespace: two bytes on the wire for a zero code.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"FetchLoginRewardReturn")]
  [global::System.Serializable]
  public class FetchLoginRewardReturn : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public FetchLoginRewardReturn() {}

    private int _ret_code;

    /// <summary>
    /// Field 1 uses varint wire type, giving a key byte of (1 &lt;&lt; 3) | 0 = 0x08. Because it is
    /// required, a code of 0 is still sent as 08 00. TwosComplement writes negative ints as plain
    /// 64-bit varints, so -1 becomes 08 followed by ten bytes, eleven in all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// RankRewardInfoReq, like every request class here, has no fields of its own and encodes to an
  /// empty payload.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RankRewardInfoReq")]
  [global::System.Serializable]
  public class RankRewardInfoReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RankRewardInfoReq() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This reply pairs a required rank with an optional flag. An instance with rank 0 and is_fetch
  /// false encodes to just 08 00.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RankRewardInfoRet")]
  [global::System.Serializable]
  public class RankRewardInfoRet : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RankRewardInfoRet() {}

    private int _rank;

    /// <summary>
    /// rank is required at field 1, so its key and value are written even for 0. A rank of 3
    /// encodes as 08 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get
      {
        return _rank;
      }
      set
      {
        _rank = value;
      }
    }

    private bool _is_fetch;

    /// <summary>
    /// is_fetch is optional at field 2 with a default of false. false is omitted entirely, and true
    /// is written as key 0x10 followed by 01. If a received message lacks field 2, _is_fetch keeps
    /// its initial false.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"is_fetch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_fetch
    {
      get
      {
        return _is_fetch;
      }
      set
      {
        _is_fetch = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// FetchRankRewardReq carries nothing, so any extension data is the only content it could
  /// re-emit.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"FetchRankRewardReq")]
  [global::System.Serializable]
  public class FetchRankRewardReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public FetchRankRewardReq() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// FetchRankRewardRet has the same single-field layout as FetchLoginRewardReturn. The two produce
  /// identical bytes for the same code, so the receiver must know the message type from outside the
  /// payload.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"FetchRankRewardRet")]
  [global::System.Serializable]
  public class FetchRankRewardRet : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public FetchRankRewardRet() {}

    private int _ret_code;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// FirstRechargeInfoReq is another fieldless request whose serialized form is empty.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"FirstRechargeInfoReq")]
  [global::System.Serializable]
  public class FirstRechargeInfoReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public FirstRechargeInfoReq() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = @"FirstRechargeInfoRet")]
  [global::System.Serializable]
  public class FirstRechargeInfoRet : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public FirstRechargeInfoRet() {}

    private bool _is_fetch;

    /// <summary>
    /// Here is_fetch is required at field 1, unlike the optional flag in RankRewardInfoRet. false
    /// is therefore written explicitly as 08 00, and true as 08 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"is_fetch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_fetch
    {
      get
      {
        return _is_fetch;
      }
      set
      {
        _is_fetch = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// FetchFirstRewardReq holds no data; its constructor and extension hook are the whole class.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"FetchFirstRewardReq")]
  [global::System.Serializable]
  public class FetchFirstRewardReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public FetchFirstRewardReq() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// FetchFirstRewardRet has only a required status code at field 1, with the same encoding rules
  /// as the other ret_code members.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"FetchFirstRewardRet")]
  [global::System.Serializable]
  public class FetchFirstRewardRet : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public FetchFirstRewardRet() {}

    private int _ret_code;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// ReqRandFbInfo sends no parameters, and a new instance serializes to zero bytes.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"ReqRandFbInfo")]
  [global::System.Serializable]
  public class ReqRandFbInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public ReqRandFbInfo() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Only ret_code is required. The four int fields at numbers 2 to 5 are omitted when zero. For
  /// example, ret_code 0, fb_id 7 and the rest 0 encode to 08 00 10 07, four bytes. A receiver
  /// reading that sees item_id, item_num and left_time as 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetRandFbInfo")]
  [global::System.Serializable]
  public class RetRandFbInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetRandFbInfo() {}

    private int _ret_code;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    private int _fb_id;

    /// <summary>
    /// fb_id is field 2 with key 0x10. Because its DefaultValue is 0, a value of 0 is never sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fb_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fb_id
    {
      get
      {
        return _fb_id;
      }
      set
      {
        _fb_id = value;
      }
    }

    private int _item_id;

    /// <summary>
    /// item_id is field 3, and its key byte is (3 &lt;&lt; 3) | 0 = 0x18.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_id
    {
      get
      {
        return _item_id;
      }
      set
      {
        _item_id = value;
      }
    }

    private int _item_num;

    /// <summary>
    /// item_num is field 4 with key 0x20. A zero count is skipped on write, just like the other
    /// optional ints.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_num
    {
      get
      {
        return _item_num;
      }
      set
      {
        _item_num = value;
      }
    }

    private int _left_time;

    /// <summary>
    /// left_time is field 5 with key 0x28. It is a plain int with no unit in the contract, so
    /// sender and receiver must agree on its meaning elsewhere.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_time
    {
      get
      {
        return _left_time;
      }
      set
      {
        _left_time = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// ReqHappyWorldInfo carries no fields, so only the message type conveys the request.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"ReqHappyWorldInfo")]
  [global::System.Serializable]
  public class ReqHappyWorldInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public ReqHappyWorldInfo() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = @"RetHappyWorldInfo")]
  [global::System.Serializable]
  public class RetHappyWorldInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetHappyWorldInfo() {}

    private int _act_id;

    /// <summary>
    /// act_id is required at field 1, so even an act_id of 0 is written as 08 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int act_id
    {
      get
      {
        return _act_id;
      }
      set
      {
        _act_id = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both fields are required and always sent. For example, gain_diamond 300 and is_fetch false
  /// encode as 08 AC 02 10 00, five bytes, because 300 needs a two-byte varint.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetFirstRechargeMoreInfo")]
  [global::System.Serializable]
  public class RetFirstRechargeMoreInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetFirstRechargeMoreInfo() {}

    private int _gain_diamond;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"gain_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gain_diamond
    {
      get
      {
        return _gain_diamond;
      }
      set
      {
        _gain_diamond = value;
      }
    }

    private bool _is_fetch;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"is_fetch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_fetch
    {
      get
      {
        return _is_fetch;
      }
      set
      {
        _is_fetch = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// All three ints are required, so even an all-zero instance is six bytes: 08 00 10 00 18 00.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetSingleRechargeInfo")]
  [global::System.Serializable]
  public class RetSingleRechargeInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetSingleRechargeInfo() {}

    private int _charge_num;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"charge_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charge_num
    {
      get
      {
        return _charge_num;
      }
      set
      {
        _charge_num = value;
      }
    }

    private int _fetch_num;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"fetch_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_num
    {
      get
      {
        return _fetch_num;
      }
      set
      {
        _fetch_num = value;
      }
    }

    /// <summary>
    /// fetch_time is an int32 varint. Values up to 2^28 - 1 (268435456 - 1) fit in four bytes, and
    /// anything from 268435456 upward needs five.
    /// </summary>
    private int _fetch_time;

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"fetch_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_time
    {
      get
      {
        return _fetch_time;
      }
      set
      {
        _fetch_time = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This class has the same field numbers and types as RetSingleRechargeInfo, with only the name
  /// of field 1 differing. Equal values therefore give byte-identical encodings, and a payload of
  /// one parses as the other.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetTotalRechargeInfo")]
  [global::System.Serializable]
  public class RetTotalRechargeInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetTotalRechargeInfo() {}

    private int _total_charge_num;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"total_charge_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_charge_num
    {
      get
      {
        return _total_charge_num;
      }
      set
      {
        _total_charge_num = value;
      }
    }

    private int _fetch_num;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"fetch_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_num
    {
      get
      {
        return _fetch_num;
      }
      set
      {
        _fetch_num = value;
      }
    }

    private int _fetch_time;

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"fetch_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_time
    {
      get
      {
        return _fetch_time;
      }
      set
      {
        _fetch_time = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = @"RetMoreRechargeInfo")]
  [global::System.Serializable]
  public class RetMoreRechargeInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The list is created once with the instance and is readonly, so buy_info is never null.
    /// Because the property has no setter, protobuf-net adds decoded entries to this existing list.
    /// Deserializing onto an instance that already holds entries appends to them rather than
    /// replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BuyItemInfo> _buy_info = new global::System.Collections.Generic.List<BuyItemInfo>();

    /// <summary>
    /// The list field has no IsRequired, so an empty list writes nothing. Each element is written
    /// as its own field-1 entry in list order. DataFormat.Default keeps them unpacked, and entries
    /// come back in the order they were written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = @"buy_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BuyItemInfo> buy_info
    {
      get
      {
        return _buy_info;
      }
    }

    public RetMoreRechargeInfo() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// All three ints are required. A zero-valued instance is six bytes, with fields 1 to 3 written
  /// in tag order.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetContinueRechargeInfo")]
  [global::System.Serializable]
  public class RetContinueRechargeInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetContinueRechargeInfo() {}

    private int _continue_days;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"continue_days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int continue_days
    {
      get
      {
        return _continue_days;
      }
      set
      {
        _continue_days = value;
      }
    }

    private int _fetch_days;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"fetch_days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_days
    {
      get
      {
        return _fetch_days;
      }
      set
      {
        _fetch_days = value;
      }
    }

    private int _continue_time;

    /// <summary>
    /// continue_time is required at field 3 with key 0x18. Like the other ints it is a plain
    /// varint, so a negative value costs ten bytes after the key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"continue_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int continue_time
    {
      get
      {
        return _continue_time;
      }
      set
      {
        _continue_time = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Two required ints at fields 1 and 2. The same layout recurs in RetCycleRechargeInfo and
  /// RetCycleConsumeInfo, so equal values encode identically across all three classes.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetTotalConsumeInfo")]
  [global::System.Serializable]
  public class RetTotalConsumeInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetTotalConsumeInfo() {}

    private int _total_consume;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"total_consume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_consume
    {
      get
      {
        return _total_consume;
      }
      set
      {
        _total_consume = value;
      }
    }

    private int _fetch_num;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"fetch_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_num
    {
      get
      {
        return _fetch_num;
      }
      set
      {
        _fetch_num = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// ReqFetchSingleRecharge has no fields; a new instance serializes to nothing.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"ReqFetchSingleRecharge")]
  [global::System.Serializable]
  public class ReqFetchSingleRecharge : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public ReqFetchSingleRecharge() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This reply pairs a required status with an optional count. When fetch_num is 0 the message is
  /// only the ret_code entry. For example, ret_code 5 with fetch_num 0 is 08 05.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetFetchSingleRecharge")]
  [global::System.Serializable]
  public class RetFetchSingleRecharge : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetFetchSingleRecharge() {}

    private int _ret_code;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    private int _fetch_num;

    /// <summary>
    /// fetch_num is optional with a default of 0. A zero count and a missing field look the same to
    /// the receiver, which leaves _fetch_num at 0 in both cases.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fetch_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fetch_num
    {
      get
      {
        return _fetch_num;
      }
      set
      {
        _fetch_num = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// ReqFetchTotalRecharge is another parameterless request with an empty encoding.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"ReqFetchTotalRecharge")]
  [global::System.Serializable]
  public class ReqFetchTotalRecharge : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public ReqFetchTotalRecharge() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// RetFetchTotalRecharge has the same field numbers and optional rule as RetFetchSingleRecharge,
  /// so their bytes match for equal values.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetFetchTotalRecharge")]
  [global::System.Serializable]
  public class RetFetchTotalRecharge : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetFetchTotalRecharge() {}

    private int _ret_code;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    private int _fetch_num;

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fetch_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_num
    {
      get
      {
        return _fetch_num;
      }
      set
      {
        _fetch_num = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// ReqFetchContinueRecharge carries no data beyond its type.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"ReqFetchContinueRecharge")]
  [global::System.Serializable]
  public class ReqFetchContinueRecharge : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public ReqFetchContinueRecharge() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = @"RetFetchContinueRecharge")]
  [global::System.Serializable]
  public class RetFetchContinueRecharge : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetFetchContinueRecharge() {}

    private int _ret_code;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    private int _fetch_days;

    /// <summary>
    /// fetch_days is optional at field 2 with key 0x10 and is dropped when 0. A reply with ret_code
    /// 0 and fetch_days 0 is therefore just 08 00.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fetch_days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_days
    {
      get
      {
        return _fetch_days;
      }
      set
      {
        _fetch_days = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// ReqFetchTotalConsume declares nothing and encodes to an empty payload.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"ReqFetchTotalConsume")]
  [global::System.Serializable]
  public class ReqFetchTotalConsume : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public ReqFetchTotalConsume() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// RetFetchTotalConsume has a required status at field 1 and an optional fetch_num at field 2
  /// that is omitted when 0, the same layout as the other fetch replies.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetFetchTotalConsume")]
  [global::System.Serializable]
  public class RetFetchTotalConsume : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetFetchTotalConsume() {}

    private int _ret_code;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    private int _fetch_num;

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fetch_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_num
    {
      get
      {
        return _fetch_num;
      }
      set
      {
        _fetch_num = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// ReqFetchFirstMore holds no fields; only the extension slot can carry data.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"ReqFetchFirstMore")]
  [global::System.Serializable]
  public class ReqFetchFirstMore : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public ReqFetchFirstMore() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// RetFetchFirstMore has a status code only, so its smallest encoding is 08 00.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetFetchFirstMore")]
  [global::System.Serializable]
  public class RetFetchFirstMore : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetFetchFirstMore() {}

    private int _ret_code;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// total_charge_num and fetch_num are both required. An instance with 1000 and 2 encodes as 08 E8
  /// 07 10 02, five bytes.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetCycleRechargeInfo")]
  [global::System.Serializable]
  public class RetCycleRechargeInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetCycleRechargeInfo() {}

    private int _total_charge_num;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"total_charge_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_charge_num
    {
      get
      {
        return _total_charge_num;
      }
      set
      {
        _total_charge_num = value;
      }
    }

    private int _fetch_num;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"fetch_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_num
    {
      get
      {
        return _fetch_num;
      }
      set
      {
        _fetch_num = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// ReqFetchCycleRecharge is an empty request, and a fresh instance writes zero bytes.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"ReqFetchCycleRecharge")]
  [global::System.Serializable]
  public class ReqFetchCycleRecharge : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public ReqFetchCycleRecharge() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The reply's required ret_code is always sent. Its fetch_num follows the optional,
  /// omit-when-zero rule.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetFetchCycleRecharge")]
  [global::System.Serializable]
  public class RetFetchCycleRecharge : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetFetchCycleRecharge() {}

    private int _ret_code;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    private int _fetch_num;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fetch_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fetch_num
    {
      get
      {
        return _fetch_num;
      }
      set
      {
        _fetch_num = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// RetCycleConsumeInfo has two required ints at fields 1 and 2, so the zero instance still costs
  /// four bytes: 08 00 10 00.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"RetCycleConsumeInfo")]
  [global::System.Serializable]
  public class RetCycleConsumeInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetCycleConsumeInfo() {}

    private int _total_consume_num;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"total_consume_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_consume_num
    {
      get
      {
        return _total_consume_num;
      }
      set
      {
        _total_consume_num = value;
      }
    }

    private int _fetch_num;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"fetch_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fetch_num
    {
      get
      {
        return _fetch_num;
      }
      set
      {
        _fetch_num = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// ReqFetchCycleConsume has no members of its own, so it encodes to an empty payload.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"ReqFetchCycleConsume")]
  [global::System.Serializable]
  public class ReqFetchCycleConsume : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public ReqFetchCycleConsume() {}

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = @"RetFetchCycleConsume")]
  [global::System.Serializable]
  public class RetFetchCycleConsume : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    public RetFetchCycleConsume() {}

    private int _ret_code;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret_code
    {
      get
      {
        return _ret_code;
      }
      set
      {
        _ret_code = value;
      }
    }

    private int _fetch_num;

    /// <summary>
    /// fetch_num is field 2 and is omitted when 0. A value of 130 needs two varint bytes and is
    /// written as 10 82 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fetch_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fetch_num
    {
      get
      {
        return _fetch_num;
      }
      set
      {
        _fetch_num = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
