/*
 * Defines data-only message classes that protobuf-net serializes by reading their ProtoContract
 * and ProtoMember attributes, which map each property to a numbered wire field. Single values are
 * read and written through get/set properties. Repeated fields are readonly lists created with
 * each object, so callers add items to them rather than replace them. PVPCampProp holds
 * PVPUnitProp entries and StrengthChestListProp holds AraneRankProp entries, while the award
 * request and its reply carry the same two enum-typed fields. Each class also implements
 * IExtensible, so fields this code does not declare survive a read and a later write, and none
 * holds logic beyond storage, so properties can be set in any order.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace HeroEraProto {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Request_SpreadInfo_Ret")]
  public partial class Request_SpreadInfo_Ret : global::ProtoBuf.IExtensible {
    public Request_SpreadInfo_Ret() {}
    
    /// <summary>
    /// Field 1 with the Default format, so the string goes on the wire length-prefixed as UTF-8,
    /// and IsRequired means protobuf-net writes it even when it is empty.
    /// </summary>
    private string _spread_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spread_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string spread_code {
      get { return _spread_code; }
      set { _spread_code = value; }
    }
    /// <summary>
    /// With TwosComplement the int is a plain varint. For example, 5 is written as the key byte
    /// 0x10 (field 2 shifted left three bits, wire type 0) followed by 0x05, while any negative
    /// value takes ten bytes.
    /// </summary>
    private int _spread_num;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spread_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spread_num {
      get { return _spread_num; }
      set { _spread_num = value; }
    }
    /// <summary>
    /// Repeated fields have no setter and their lists are never null. Deserializing appends into
    /// the existing list, so an object that is reused keeps its old items unless it is cleared
    /// first.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _spread_num_flag = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// IsPacked is not set, so each element goes out as its own tagged varint: three items cost
    /// three key bytes plus their values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"spread_num_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> spread_num_flag {
      get { return _spread_num_flag; }
    }
  
    /// <summary>
    /// Nothing here ties this list's length to spread_num_flag or to the other lists. They are
    /// separate wire fields, and any pairing by index is up to the code that fills and reads them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _leaguelev_num = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(4, Name=@"leaguelev_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> leaguelev_num {
      get { return _leaguelev_num; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _leaguelev_num_flag = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(5, Name=@"leaguelev_num_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> leaguelev_num_flag {
      get { return _leaguelev_num_flag; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _leagueviplev_num = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"leagueviplev_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> leagueviplev_num {
      get { return _leagueviplev_num; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _leagueviplev_num_flag = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(7, Name=@"leagueviplev_num_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> leagueviplev_num_flag {
      get { return _leagueviplev_num_flag; }
    }
  
    /// <summary>
    /// This is the only required single int among the league fields, and it sits between repeated
    /// fields. The tag number, not the position in the class, is what decides its identity on the
    /// wire.
    /// </summary>
    private int _leaguepayrmb_num;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"leaguepayrmb_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaguepayrmb_num {
      get { return _leaguepayrmb_num; }
      set { _leaguepayrmb_num = value; }
    }
    /// <summary>
    /// Field 9 is the last declared tag. A new member needs an unused number, because reusing one
    /// would make peers misread the data.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _leaguepayrmb_num_flag = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(9, Name=@"leaguepayrmb_num_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> leaguepayrmb_num_flag {
      get { return _leaguepayrmb_num_flag; }
    }
  
    /// <summary>
    /// Holds fields read from the stream that match no declared tag, so that they are written back
    /// on reserialization. It stays null until the serializer asks for it with createIfMissing set
    /// to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so it is reachable only through the IExtensible interface.
    /// Extensible.GetExtensionObject fills the ref field lazily, so a call with false can return
    /// null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Request_SpreadAward")]
  public partial class Request_SpreadAward : global::ProtoBuf.IExtensible {
    public Request_SpreadAward() {}
    
    /// <summary>
    /// Enum fields with TwosComplement are written as the varint of their underlying integer value,
    /// so renumbering enum members changes what goes on the wire.
    /// </summary>
    private Condition_type _condition_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"condition_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Condition_type condition_type {
      get { return _condition_type; }
      set { _condition_type = value; }
    }
    /// <summary>
    /// This is field 2 here but field 3 in Request_SpreadAward_Ret, where recode takes tag 1, so
    /// the two classes cannot be parsed as each other even though they share property names.
    /// </summary>
    private Condition_Branch _condition;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"condition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Condition_Branch condition {
      get { return _condition; }
      set { _condition = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Request_SpreadAward_Ret")]
  public partial class Request_SpreadAward_Ret : global::ProtoBuf.IExtensible {
    public Request_SpreadAward_Ret() {}
    
    /// <summary>
    /// Required int at tag 1, written even when zero, so a reader always receives an explicit
    /// value.
    /// </summary>
    private int _recode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"recode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int recode {
      get { return _recode; }
      set { _recode = value; }
    }
    /// <summary>
    /// Same type and property name as in the request, but with tag 2. Code copying between the two
    /// classes must do so property by property, not by reusing the bytes.
    /// </summary>
    private Condition_type _condition_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"condition_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Condition_type condition_type {
      get { return _condition_type; }
      set { _condition_type = value; }
    }
    private Condition_Branch _condition;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"condition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Condition_Branch condition {
      get { return _condition; }
      set { _condition = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPHallLeagueProp")]
  public partial class PVPHallLeagueProp : global::ProtoBuf.IExtensible {
    public PVPHallLeagueProp() {}
    
    /// <summary>
    /// Every field of this class is required, so each of the seven is written on every
    /// serialization, including zeros and the league_name string.
    /// </summary>
    private int _ranking;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking {
      get { return _ranking; }
      set { _ranking = value; }
    }
    /// <summary>
    /// Stored and returned as it is, with no trimming or length check in this class.
    /// </summary>
    private string _league_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"league_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string league_name {
      get { return _league_name; }
      set { _league_name = value; }
    }
    private int _league_lvl;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"league_lvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_lvl {
      get { return _league_lvl; }
      set { _league_lvl = value; }
    }
    private int _template_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id {
      get { return _template_id; }
      set { _template_id = value; }
    }
    private int _quality;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality {
      get { return _quality; }
      set { _quality = value; }
    }
    private int _league_id;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"league_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_id {
      get { return _league_id; }
      set { _league_id = value; }
    }
    private int _league_icon;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"league_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_icon {
      get { return _league_icon; }
      set { _league_icon = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StrengthChestListProp")]
  public partial class StrengthChestListProp : global::ProtoBuf.IExtensible {
    public StrengthChestListProp() {}
    
    /// <summary>
    /// The types of the first two fields are enums that are written as varints; the list holds
    /// nested messages.
    /// </summary>
    private StrengthChestType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public StrengthChestType type {
      get { return _type; }
      set { _type = value; }
    }
    private GetStatus _status;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public GetStatus status {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// With the Default format each AraneRankProp is written as a length-prefixed sub-message under
    /// tag 3, repeated once per element.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AraneRankProp> _data = new global::System.Collections.Generic.List<AraneRankProp>();
    [global::ProtoBuf.ProtoMember(3, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AraneRankProp> data {
      get { return _data; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPUnitProp")]
  public partial class PVPUnitProp : global::ProtoBuf.IExtensible {
    public PVPUnitProp() {}
    
    /// <summary>
    /// template_id and quality appear with the same names in PVPHallLeagueProp but with different
    /// tags, 1 and 2 here versus 4 and 5 there.
    /// </summary>
    private int _template_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id {
      get { return _template_id; }
      set { _template_id = value; }
    }
    private int _quality;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality {
      get { return _quality; }
      set { _quality = value; }
    }
    /// <summary>
    /// Required, so it is always written even when zero.
    /// </summary>
    private int _gird_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"gird_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gird_id {
      get { return _gird_id; }
      set { _gird_id = value; }
    }
    private int _hp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hp {
      get { return _hp; }
      set { _hp = value; }
    }
    /// <summary>
    /// Optional, with a default of false, so protobuf-net writes it only when it is true. A reader
    /// therefore cannot tell an absent flag from one sent as false.
    /// </summary>
    private bool _final_skill_flag;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"final_skill_flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool final_skill_flag {
      get { return _final_skill_flag; }
      set { _final_skill_flag = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPCampProp")]
  public partial class PVPCampProp : global::ProtoBuf.IExtensible {
    public PVPCampProp() {}
    
    /// <summary>
    /// Required tag 1, written as the varint of the enum's underlying value.
    /// </summary>
    private CampType _camp_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"camp_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CampType camp_id {
      get { return _camp_id; }
      set { _camp_id = value; }
    }
    /// <summary>
    /// Nested PVPUnitProp messages, each length-prefixed under tag 2. An empty list writes nothing
    /// for this field.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PVPUnitProp> _unit = new global::System.Collections.Generic.List<PVPUnitProp>();
    [global::ProtoBuf.ProtoMember(2, Name=@"unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PVPUnitProp> unit {
      get { return _unit; }
    }
  
    /// <summary>
    /// Optional with a default of 0, so a value of 0 is not written and comes back as 0 from the
    /// field initializer. A non-zero value such as 7 costs a key byte plus one varint byte.
    /// </summary>
    private int _beauty_id = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"beauty_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int beauty_id {
      get { return _beauty_id; }
      set { _beauty_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ArenaChallengeRequest")]
  public partial class ArenaChallengeRequest : global::ProtoBuf.IExtensible {
    public ArenaChallengeRequest() {}
    
    /// <summary>
    /// The only payload of this request, and required, so even a league_id of 0 is sent explicitly.
    /// </summary>
    private int _league_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"league_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_id {
      get { return _league_id; }
      set { _league_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyArenaCountRequest")]
  public partial class BuyArenaCountRequest : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No declared fields, so an instance serializes to an empty message unless the extension
    /// object holds fields carried over from an earlier read.
    /// </summary>
    public BuyArenaCountRequest() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  #endregion
  
}

#endregion Designer generated code
