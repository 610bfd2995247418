/*
 * Declares the heartbeat request and reply contracts, each carrying one required tick under tag 1.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2014-12-11 17:21:44
namespace HeroEraProto
{
	/// <summary>
	/// 10080  心跳 
	/// </summary>
	[ProtoContract(Name=@"ReqHeartBeat")]
	[Serializable]
	public class ReqHeartBeat : IExtensible
	{
		public ReqHeartBeat() {}
		
		private int _tick = default(int);             //时间片的ID
		/// <summary>
		/// Required, so tick is written even when it is 0. TwosComplement means a plain varint, so
		/// a negative tick takes ten bytes on the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"tick", DataFormat = DataFormat.TwosComplement)]
		public int tick
		{
			get { return _tick; }
			set { _tick = value; }
		}
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
    }


	[ProtoContract(Name=@"RetHeartBeat")]
	[Serializable]
	public class RetHeartBeat : IExtensible
	{
		public RetHeartBeat() {}
		
		private int _tick = default(int);
		/// <summary>
		/// Uses the same tag and type as ReqHeartBeat.tick, so the two messages share an identical
		/// wire layout.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"tick", DataFormat = DataFormat.TwosComplement)]
		public int tick
		{
			get { return _tick; }
			set { _tick = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

} 
