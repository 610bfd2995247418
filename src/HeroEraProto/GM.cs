/*
 * Declares the GM command contracts for protobuf-net. GmCmdRequest carries a command, a value and
 * an optional num, and GmCmdReturn holds one result code. Both classes keep unknown wire fields in
 * an extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2014-12-26 12:46:34
namespace HeroEraProto
{
	[ProtoContract(Name=@"GmCmdRequest")]
	[Serializable]
	public class GmCmdRequest : IExtensible
	{
		public GmCmdRequest() {}
		
		private GmCmd _cmd = default(GmCmd);
		/// <summary>
		/// Tag 1 is the wire identity shared with the peer, so renumbering it breaks decoding.
		/// Because the field is required, cmd is written even when it equals the enum default.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"cmd", DataFormat = DataFormat.TwosComplement)]
		public GmCmd cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}

		private int _value = default(int);
		[ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = DataFormat.TwosComplement)]
		public int value
		{
			get { return this._value; }
			set { this._value = value; }
		}
		private int _num = default(int);
		/// <summary>
		/// Optional with a default of 0, so a num of 0 is left off the wire and the reader keeps
		/// the initializer's 0.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	[ProtoContract(Name=@"GmCmdReturn")]
	[Serializable]
	public class GmCmdReturn : IExtensible
	{
		public GmCmdReturn() {}
		
		private int _retcode = default(int);
		[ProtoMember(1, IsRequired = true, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

} 
