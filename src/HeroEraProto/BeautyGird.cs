/*
 * Protocol Buffers enum with a single member whose wire value is 99.
 */
namespace HeroEraProto {
    [global::ProtoBuf.ProtoContract(Name=@"BeautyGird")]
    public enum BeautyGird
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"beauty_gird_99", Value=99)]
      beauty_gird_99 = 99
    }
}
