/*
 * Message contracts for a sweep request against an FB and the result it returns. The request names
 * its target by FB type, area id and FB id plus a sweep mode. All four are required, so each is
 * written even when zero. The reply carries a required result code and a repeated list of
 * FBSweepRewardInfo records. Its optional totals and reason code are left off the wire when they
 * are 0.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace HeroEraProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="UseCDFBBattleRequest")]
	public class UseCDFBBattleRequest : global::ProtoBuf.IExtensible
	{
		
		private global::HeroEraProto.FBType _fb_type;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="fb_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::HeroEraProto.FBType fb_type
		{
			get { return _fb_type; }
			set { _fb_type = value; }
		}
		
		/// <summary>
		/// Together with fb_id below, this picks the target inside the area; both are plain
		/// varints.
		/// </summary>
		private int _area_fb_id;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="area_fb_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int area_fb_id
		{
			get { return _area_fb_id; }
			set { _area_fb_id = value; }
		}
		
		private int _fb_id;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="fb_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int fb_id
		{
			get { return _fb_id; }
			set { _fb_id = value; }
		}
		
		/// <summary>
		/// The sweep mode enum is sent as its numeric value. Which modes exist is set by
		/// FBSweepType.
		/// </summary>
		private global::HeroEraProto.FBSweepType _sweep_type;
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="sweep_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::HeroEraProto.FBSweepType sweep_type
		{
			get { return _sweep_type; }
			set { _sweep_type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="UseCDFBBattleReturn")]
	public class UseCDFBBattleReturn : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// The only required reply field, written even when it is 0.
		/// </summary>
		private int _retcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		/// <summary>
		/// Holds one FBSweepRewardInfo per repeated field 2, in wire order. It is never null and
		/// stays empty when the reply carries none.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::HeroEraProto.FBSweepRewardInfo> _sweep_reward = new global::System.Collections.Generic.List<global::HeroEraProto.FBSweepRewardInfo>();
		[global::ProtoBuf.ProtoMember(2, Name="sweep_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::HeroEraProto.FBSweepRewardInfo> sweep_reward
		{
			get { return _sweep_reward; }
		}
		
		private int _total_prestige = default(int);
		
		/// <summary>
		/// A total of 0 is not written and an absent total reads back as 0, so the receiver cannot
		/// tell a zero total from one that was not sent. total_gold below behaves the same way.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="total_prestige", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int total_prestige
		{
			get { return _total_prestige; }
			set { _total_prestige = value; }
		}
		
		private int _total_gold = default(int);
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="total_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int total_gold
		{
			get { return _total_gold; }
			set { _total_gold = value; }
		}
		
		private int _ret_reason = default(int);
		
		/// <summary>
		/// Follows the same zero-is-omitted rule. Unlike retcode it is optional, so a reply may
		/// carry a result code with no reason.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="ret_reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ret_reason
		{
			get { return _ret_reason; }
			set { _ret_reason = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
}
