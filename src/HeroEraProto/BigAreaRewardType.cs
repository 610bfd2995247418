/*
 * Protocol Buffers enum of two reward types, common and elite, serialized as 1 and 2.
 */
namespace HeroEraProto {
    [global::ProtoBuf.ProtoContract(Name=@"BigAreaRewardType")]
    public enum BigAreaRewardType
    {
            
      /// <summary>
      /// Zero is unused here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"big_area_reward_type_common", Value=1)]
      big_area_reward_type_common = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"big_area_reward_type_elite", Value=2)]
      big_area_reward_type_elite = 2
    }
}
