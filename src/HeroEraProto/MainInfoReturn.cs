/*
 * Reply message holding a required retcode and a repeated list of PVPHallLeagueProp under tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace HeroEraProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MainInfoReturn")]
  public partial class MainInfoReturn : global::ProtoBuf.IExtensible
  {
    private int _retcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int retcode
    {
      get { return _retcode; }
      set { _retcode = value; }
    }
    /// <summary>
    /// The list is created once and never replaced, and deserialization appends each tag-2 element
    /// to it. An empty list is sent as no bytes at all, so a reply with no entries reads back with
    /// an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PVPHallLeagueProp> _data = new global::System.Collections.Generic.List<PVPHallLeagueProp>();
    [global::ProtoBuf.ProtoMember(2, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PVPHallLeagueProp> data
    {
      get { return _data; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
