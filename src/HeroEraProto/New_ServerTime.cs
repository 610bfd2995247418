/*
 * Declares the server-time exchange. ServerTimeRequest is empty, so its presence alone is the
 * request, and ServerTimeReturn answers with the server time and an optional open time.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2014-09-02 11:24:22
namespace HeroEraProto
{
	/// <summary>
	/// 请求服务器时间
	/// </summary>
	[ProtoContract(Name=@"ServerTimeRequest")]
	[Serializable]
	public class ServerTimeRequest : IExtensible
	{
		/// <summary>
		/// Has no fields, so it serializes to zero bytes; only extension data could add content.
		/// </summary>
		public ServerTimeRequest() {}
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
    }


	[ProtoContract(Name=@"ServerTimeReturn")]
	[Serializable]
	public class ServerTimeReturn : IExtensible
	{
		public ServerTimeReturn() {}
		
		private int _serv_time = default(int);             //服务器时间
		[ProtoMember(1, IsRequired = true, Name=@"serv_time", DataFormat = DataFormat.TwosComplement)]
		public int serv_time
		{
			get { return _serv_time; }
			set { _serv_time = value; }
		}

		private int _open_time = default(int);             //开服时间
		/// <summary>
		/// Optional with a default of 0, so an open_time of 0 is not written and decodes as 0. The
		/// order of the attributes does not matter to protobuf-net.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"open_time", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int open_time
		{
			get { return _open_time; }
			set { _open_time = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

} 
