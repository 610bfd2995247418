/*
 * Holds a protobuf-net message with a required integer league icon (field 1) and a required league
 * name (field 2), keeping any unrecognised wire fields in an extension object.
 */
namespace HeroEraProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CreateLeagueRequest")]
  public class CreateLeagueRequest : global::ProtoBuf.IExtensible
  {
    public CreateLeagueRequest() {}
    
    private int _league_icon;
    /// <summary>
    /// TwosComplement writes a plain varint, so negative icon values take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"league_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int league_icon
    {
      get { return _league_icon; }
      set { _league_icon = value; }
    }
    private string _league_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"league_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string league_name
    {
      get { return _league_name; }
      set { _league_name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The extension store is created lazily, only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
