/*
 * Declares the VIP reward contracts: an empty info request, an info reply with a daily flag and a
 * list of levels, a fetch request naming a reward type and level, and a fetch reply with a code,
 * type and level. The fetch reply carries type and lvl again under tags 2 and 3, one higher than
 * in the request.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2014-09-25 18:34:14
namespace HeroEraProto
{
	//vip领奖信息
	[ProtoContract(Name=@"VipRewardInfoRequest")]
	[Serializable]
	public class VipRewardInfoRequest : IExtensible
	{
		public VipRewardInfoRequest() {}
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
    }


	[ProtoContract(Name=@"VipRewardInfoReturn")]
	[Serializable]
	public class VipRewardInfoReturn : IExtensible
	{
		public VipRewardInfoReturn() {}
		
		private bool _is_fetch = default(bool);             //每日是否可领取
		/// <summary>
		/// Declared next to is_fetch but bound to tag 2 through the lvl property. It is readonly,
		/// so decoding appends into it, and an empty list stays empty, never null.
		/// </summary>
		private readonly List<int> _lvl = new List<int>();
		/// <summary>
		/// A bool uses DataFormat.Default, a one-byte varint of 0 or 1. The field is required, so
		/// false is still written.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"is_fetch", DataFormat = DataFormat.Default)]
		public bool is_fetch
		{
			get { return _is_fetch; }
			set { _is_fetch = value; }
		}
		[ProtoMember(2, Name=@"lvl", DataFormat = DataFormat.TwosComplement)]
		public List<int> lvl
		{
			get { return _lvl; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	//领取vip奖励
	[ProtoContract(Name=@"FetchVipRewardRequest")]
	[Serializable]
	public class FetchVipRewardRequest : IExtensible
	{
		public FetchVipRewardRequest() {}
		
		private int _type = default(int);             //100是每日奖励， 200是等级奖励
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _lvl = default(int);             //等级奖励时，领取哪一级的奖励，每日奖励填0
		/// <summary>
		/// Optional with a default of 0. For a daily request with type 100 and lvl 0, only tag 1 is
		/// written, and the receiver reads lvl as 0.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"lvl", DataFormat = DataFormat.TwosComplement)]
		public int lvl
		{
			get { return _lvl; }
			set { _lvl = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	[ProtoContract(Name=@"FetchVipRewardReturn")]
	[Serializable]
	public class FetchVipRewardReturn : IExtensible
	{
		public FetchVipRewardReturn() {}
		
		private int _ret_code = default(int);             //返回成功与否
		[ProtoMember(1, IsRequired = true, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		private int _type = default(int);             //100是每日奖励， 200是等级奖励
		/// <summary>
		/// Unlike in the request, type is optional here, so a reply whose type and lvl are both 0
		/// carries only ret_code on the wire.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _lvl = default(int);             //等级奖励时，领取哪一级的奖励，每日奖励填0
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"lvl", DataFormat = DataFormat.TwosComplement)]
		public int lvl
		{
			get { return _lvl; }
			set { _lvl = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

}
