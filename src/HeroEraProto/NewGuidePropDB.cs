/*
 * Declares NewGuidePropDB, the protobuf-net contract for new-player guide progress: a repeated
 * list of step values plus an optional if_old flag.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2014-09-19 17:37:25
namespace HeroEraProto
{
	//新手引导
	//newguide.proto
	[ProtoContract(Name=@"NewGuidePropDB")]
	[Serializable]
	public class NewGuidePropDB : IExtensible
	{
		public NewGuidePropDB() {}
		
		private int _if_old = default(int);             //没有存储，显示为0，1有存储
		/// <summary>
		/// Getter-only and readonly, so deserialization adds decoded steps into this list, and
		/// reading into an existing instance appends to the steps it already holds. The list is not
		/// packed, so each step is written with its own tag.
		/// </summary>
		private readonly List<int> _step = new List<int>();
		[ProtoMember(1, Name=@"step", DataFormat = DataFormat.TwosComplement)]
		public List<int> step
		{
			get { return _step; }
		}

		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"if_old", DataFormat = DataFormat.TwosComplement)]
		public int if_old
		{
			get { return _if_old; }
			set { _if_old = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

}
