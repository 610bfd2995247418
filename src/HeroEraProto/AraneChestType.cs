/*
 * Protocol Buffers enum of chest types; each attribute pins the name and wire value used when
 * serializing.
 */
namespace HeroEraProto {
    [global::ProtoBuf.ProtoContract(Name=@"AraneChestType")]
    public enum AraneChestType
    {
            
      /// <summary>
      /// Numbering starts at 1, so the default enum value 0 matches no member.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"arane_chest_type_Win_3", Value=1)]
      arane_chest_type_Win_3 = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"arane_chest_type_Win_5", Value=2)]
      arane_chest_type_Win_5 = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"arane_chest_type_Win_10", Value=3)]
      arane_chest_type_Win_10 = 3
    }
}
