/*
 * Message with six required fields under tags 1 to 6, each wrapped by a property without checks.
 * Every field is written on serialization, including false bools and zero ints.
 */
using System;
using ProtoBuf;

namespace HeroEraProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WarReport")]
  public partial class WarReport : global::ProtoBuf.IExtensible
  {
    private string _league_name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"league_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string league_name
    {
      get { return _league_name; }
      set { _league_name = value; }
    }
    /// <summary>
    /// Stored as a 32-bit int sent as a varint, and this class applies no unit or epoch to it.
    /// </summary>
    private int _time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    /// <summary>
    /// Under the Default format, a bool goes over the wire as a varint 0 or 1.
    /// </summary>
    private bool _challenge;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"challenge", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool challenge
    {
      get { return _challenge; }
      set { _challenge = value; }
    }
    /// <summary>
    /// rank_before and rank_now are independent fields, and nothing here compares them or ties them
    /// to win_flag.
    /// </summary>
    private int _rank_before;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rank_before", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank_before
    {
      get { return _rank_before; }
      set { _rank_before = value; }
    }
    private int _rank_now;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rank_now", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank_now
    {
      get { return _rank_now; }
      set { _rank_now = value; }
    }
    private bool _win_flag;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"win_flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool win_flag
    {
      get { return _win_flag; }
      set { _win_flag = value; }
    }
    /// <summary>
    /// Keeps tags this class does not know, so they survive a read and re-write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
