/*
 * Request message with a single required int, time_point, under tag 1. protobuf-net always writes
 * it, even when it is 0, and keeps any unknown incoming tags in extensionObject.
 */
using System;
using ProtoBuf;

namespace HeroEraProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ArenaChallengeListRequest")]
  public partial class ArenaChallengeListRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Sent as a plain varint, and no range check is made here.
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
