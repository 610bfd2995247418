/*
 * Defines one protobuf-net message with ten required fields under tags 1 to 10, and
 * ArenaChallengeListReturn carries it as repeated entries under tag 14. Each property wraps a
 * private field without checks, so reading and writing go straight through the fields. Tags this
 * class does not know are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace HeroEraProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AraneRankProp")]
  public partial class AraneRankProp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This field is required, so tag 1 is written even when the value is 0. The wire uses a plain
    /// varint rather than zigzag, so a negative value costs ten bytes.
    /// </summary>
    private int _ranking;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking
    {
      get { return _ranking; }
      set { _ranking = value; }
    }
    private int _league_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"league_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_id
    {
      get { return _league_id; }
      set { _league_id = value; }
    }
    /// <summary>
    /// This is the only string member, written as a length-prefixed UTF-8 field under tag 3.
    /// </summary>
    private string _league_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"league_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string league_name
    {
      get { return _league_name; }
      set { _league_name = value; }
    }
    private int _league_lvl;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"league_lvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_lvl
    {
      get { return _league_lvl; }
      set { _league_lvl = value; }
    }
    private int _template_id;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int template_id
    {
      get { return _template_id; }
      set { _template_id = value; }
    }
    private int _quality;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    private int _power;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }
    /// <summary>
    /// The value is carried as a raw int, and this class applies no enum or bit layout to it.
    /// </summary>
    private int _flag;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int flag
    {
      get { return _flag; }
      set { _flag = value; }
    }
    private int _title_lvl;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"title_lvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int title_lvl
    {
      get { return _title_lvl; }
      set { _title_lvl = value; }
    }
    private int _league_icon;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"league_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_icon
    {
      get { return _league_icon; }
      set { _league_icon = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not know. protobuf-net fills it while reading and
    /// writes its contents back out, so a round trip keeps data this class has no member for.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The store is created lazily, and only when createIfMissing is true; otherwise null can come
    /// back when no unknown fields were seen.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
