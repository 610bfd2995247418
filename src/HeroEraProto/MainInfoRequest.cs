/*
 * Request message with one required int, time_point, under tag 1. It is always serialized, even as
 * 0, and unknown incoming tags go into extensionObject.
 */
using System;
using ProtoBuf;

namespace HeroEraProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MainInfoRequest")]
  public partial class MainInfoRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Encoded as a plain varint, so a negative value takes ten bytes.
    /// </summary>
    private int _time_point;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"time_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int time_point
    {
      get { return _time_point; }
      set { _time_point = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
