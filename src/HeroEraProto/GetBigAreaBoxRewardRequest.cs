/*
 * Message contracts for claiming a big area's box reward of a given reward type, and for the
 * answer, which holds a result code, a star count and the reward type echoed back. Both request
 * fields are required, so each is written even at its zero value.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace HeroEraProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GetBigAreaBoxRewardRequest")]
	public class GetBigAreaBoxRewardRequest : global::ProtoBuf.IExtensible
	{
		
		private int _big_area_id;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="big_area_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int big_area_id
		{
			get { return _big_area_id; }
			set { _big_area_id = value; }
		}
		
		private global::HeroEraProto.BigAreaRewardType _type;
		
		/// <summary>
		/// The enum travels as its numeric value in field 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::HeroEraProto.BigAreaRewardType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// The optional members are declared ahead of retcode, but field numbers, not declaration
	/// order, decide how the message is laid out on the wire.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GetBigAreaBoxRewardReturn")]
	public class GetBigAreaBoxRewardReturn : global::ProtoBuf.IExtensible
	{
		
		private int _retcode;
		
		/// <summary>
		/// Zero is not written because of the DefaultValue on already_star, and an absent field
		/// reads back as 0.
		/// </summary>
		private int _already_star = default(int);
		/// <summary>
		/// Initialized to big_area_reward_type_common to match the DefaultValue on type. When type
		/// is common it is left off the wire, and this initializer is what brings common back on
		/// the receiving side. If only one of the two changed, an omitted type would decode to a
		/// different value than the one that was sent.
		/// </summary>
		private global::HeroEraProto.BigAreaRewardType _type = global::HeroEraProto.BigAreaRewardType.big_area_reward_type_common;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="already_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int already_star
		{
			get { return _already_star; }
			set { _already_star = value; }
		}
		
		[global::System.ComponentModel.DefaultValue(global::HeroEraProto.BigAreaRewardType.big_area_reward_type_common)]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::HeroEraProto.BigAreaRewardType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
}
