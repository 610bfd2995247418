/*
 * Reply message that pairs a required retcode with a list of AraneRankProp entries and a set of
 * optional counters and GetStatus flags. protobuf-net orders output by tag rather than by
 * declaration, so data is declared second but, being tag 14, is written last. Each optional member
 * carries a DefaultValue that matches its field initializer. A value equal to that default is left
 * off the wire, and an absent field reads back as the same value, so both ends agree without
 * spending bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace HeroEraProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ArenaChallengeListReturn")]
  public partial class ArenaChallengeListReturn : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This is the only required member, so it is written even when it is 0.
    /// </summary>
    private int _retcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int retcode
    {
      get { return _retcode; }
      set { _retcode = value; }
    }
    /// <summary>
    /// The list is readonly with no setter: it exists from construction, and deserialization
    /// appends each incoming element to it. Merging a second message into an existing instance
    /// therefore adds to the old entries instead of replacing them. The list is not packed, so each
    /// entry is a separate length-prefixed tag-14 field, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AraneRankProp> _data = new global::System.Collections.Generic.List<AraneRankProp>();
    [global::ProtoBuf.ProtoMember(14, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AraneRankProp> data
    {
      get { return _data; }
    }
  
    /// <summary>
    /// default(int) is 0, so a win_num of 0 is not written, and an absent tag 2 leaves it at 0.
    /// </summary>
    private int _win_num = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"win_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int win_num
    {
      get { return _win_num; }
      set { _win_num = value; }
    }
    /// <summary>
    /// The field starts at get_status_Can_Not_Get, and the DefaultValue names the same member, so
    /// that status is omitted on write. The enum goes over the wire as the varint of its underlying
    /// number.
    /// </summary>
    private GetStatus _win_3_flag = GetStatus.get_status_Can_Not_Get;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"win_3_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(GetStatus.get_status_Can_Not_Get)]
    public GetStatus win_3_flag
    {
      get { return _win_3_flag; }
      set { _win_3_flag = value; }
    }
    private GetStatus _win_5_flag = GetStatus.get_status_Can_Not_Get;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"win_5_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(GetStatus.get_status_Can_Not_Get)]
    public GetStatus win_5_flag
    {
      get { return _win_5_flag; }
      set { _win_5_flag = value; }
    }
    private GetStatus _win_10_flag = GetStatus.get_status_Can_Not_Get;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"win_10_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(GetStatus.get_status_Can_Not_Get)]
    public GetStatus win_10_flag
    {
      get { return _win_10_flag; }
      set { _win_10_flag = value; }
    }
    /// <summary>
    /// remain_count and had_buy_count follow the same 0-default rule, so the receiver cannot tell a
    /// sent 0 from a missing field.
    /// </summary>
    private int _remain_count = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"remain_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int remain_count
    {
      get { return _remain_count; }
      set { _remain_count = value; }
    }
    private int _had_buy_count = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"had_buy_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int had_buy_count
    {
      get { return _had_buy_count; }
      set { _had_buy_count = value; }
    }
    /// <summary>
    /// award_rank_1 to award_rank_3 each pair with the award_status of the same suffix, under tags
    /// 8 and 9, 10 and 11, and 12 and 13. The class itself neither links nor checks these pairs.
    /// </summary>
    private int _award_rank_1 = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"award_rank_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int award_rank_1
    {
      get { return _award_rank_1; }
      set { _award_rank_1 = value; }
    }
    private GetStatus _award_status_1 = GetStatus.get_status_Can_Not_Get;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"award_status_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(GetStatus.get_status_Can_Not_Get)]
    public GetStatus award_status_1
    {
      get { return _award_status_1; }
      set { _award_status_1 = value; }
    }
    private int _award_rank_2 = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"award_rank_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int award_rank_2
    {
      get { return _award_rank_2; }
      set { _award_rank_2 = value; }
    }
    private GetStatus _award_status_2 = GetStatus.get_status_Can_Not_Get;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"award_status_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(GetStatus.get_status_Can_Not_Get)]
    public GetStatus award_status_2
    {
      get { return _award_status_2; }
      set { _award_status_2 = value; }
    }
    private int _award_rank_3 = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"award_rank_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int award_rank_3
    {
      get { return _award_rank_3; }
      set { _award_rank_3 = value; }
    }
    private GetStatus _award_status_3 = GetStatus.get_status_Can_Not_Get;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"award_status_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(GetStatus.get_status_Can_Not_Get)]
    public GetStatus award_status_3
    {
      get { return _award_status_3; }
      set { _award_status_3 = value; }
    }
    /// <summary>
    /// Unknown tags land here and are written back on serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
