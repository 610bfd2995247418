/*
 * Declares two server-to-client hero messages for protobuf-net. One updates a single hero by ID
 * with an optional quality value, and the other sends a whole list of hero IDs.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2015-01-26 19:05:12
namespace HeroEraProto
{
	//更新英雄
	[ProtoContract(Name=@"SendOneHeroTempStoC")]
	[Serializable]
	public class SendOneHeroTempStoC : IExtensible
	{
		public SendOneHeroTempStoC() {}
		
		private int _hero_temp = default(int);             //更新英雄的ID
		[ProtoMember(1, IsRequired = true, Name=@"hero_temp", DataFormat = DataFormat.TwosComplement)]
		public int hero_temp
		{
			get { return _hero_temp; }
			set { _hero_temp = value; }
		}
		private int _hero_pinzi = default(int);             //英雄品质
		/// <summary>
		/// Optional with a default of 0, so a zero quality is not written and the reader sees the
		/// initializer's 0.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"hero_pinzi", DataFormat = DataFormat.TwosComplement)]
		public int hero_pinzi
		{
			get { return _hero_pinzi; }
			set { _hero_pinzi = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	//下发英雄ID列表
	[ProtoContract(Name=@"SendAllHeroTempStoC")]
	[Serializable]
	public class SendAllHeroTempStoC : IExtensible
	{
		public SendAllHeroTempStoC() {}
		
		/// <summary>
		/// A readonly list exposed without a setter, which protobuf-net fills in place. An empty
		/// list serializes to nothing and decodes back as an empty list, never null.
		/// </summary>
		private readonly List<int> _hero_temp = new List<int>();
		[ProtoMember(1, Name=@"hero_temp", DataFormat = DataFormat.TwosComplement)]
		public List<int> hero_temp
		{
			get { return _hero_temp; }
		}

		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

}
