/*
 * Reply message with a required retcode, two repeated nested lists of PVPCampProp and WarData
 * under tags 2 and 3, and an optional win_league_id. Both lists are readonly and are filled by
 * appending during deserialization. An unset win_league_id reads as 0, and a value of 0 is not
 * written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace HeroEraProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ArenaChallengeReturn")]
  public partial class ArenaChallengeReturn : global::ProtoBuf.IExtensible
  {
    private int _retcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int retcode
    {
      get { return _retcode; }
      set { _retcode = value; }
    }
    /// <summary>
    /// Each element is its own length-prefixed field under tag 2. An empty list produces no bytes,
    /// so the receiver sees an empty list rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PVPCampProp> _camp = new global::System.Collections.Generic.List<PVPCampProp>();
    [global::ProtoBuf.ProtoMember(2, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PVPCampProp> camp
    {
      get { return _camp; }
    }
  
    private readonly global::System.Collections.Generic.List<WarData> _data = new global::System.Collections.Generic.List<WarData>();
    [global::ProtoBuf.ProtoMember(3, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WarData> data
    {
      get { return _data; }
    }
  
    /// <summary>
    /// This field is optional with a default of 0, so a value of 0 cannot be told apart from an
    /// absent field.
    /// </summary>
    private int _win_league_id = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"win_league_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int win_league_id
    {
      get { return _win_league_id; }
      set { _win_league_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
