/*
 * Protocol Buffers enum for an activity's sign state; each ProtoEnum attribute fixes the name and
 * wire number written to messages.
 */
namespace HeroEraProto {
    [global::ProtoBuf.ProtoContract(Name=@"ActivitySign")]
    public enum ActivitySign
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_NO_SIGN", Value=0)]
      ACTIVITY_NO_SIGN = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_ALREADY_SIGN", Value=1)]
      ACTIVITY_ALREADY_SIGN = 1
    }
}
