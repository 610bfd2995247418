/*
 * Protocol-buffer message contracts, read and written by protobuf-net, for asking about one big
 * area and getting back its detail entries plus two star totals. The request carries only the area
 * id. The reply pairs a repeated list of AreaFBDetailProp with two optional counters. Each class
 * keeps a lazily created extension object so that fields it does not declare survive a
 * read-and-write round trip.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace HeroEraProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BigAreaFBDetailDataRequest")]
	public class BigAreaFBDetailDataRequest : global::ProtoBuf.IExtensible
	{
		
		private int _big_area_id;
		
		/// <summary>
		/// Marked required, so protobuf-net writes it even when it is 0. TwosComplement makes it a
		/// plain varint, where a negative id costs ten bytes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="big_area_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int big_area_id
		{
			get { return _big_area_id; }
			set { _big_area_id = value; }
		}
		/// <summary>
		/// Starts null. Extensible.GetExtensionObject creates it only when createIfMissing is true,
		/// and it holds unrecognised fields met while reading.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BigAreaFBDetailDataReturn")]
	public class BigAreaFBDetailDataReturn : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Readonly and get-only, so it is never null. protobuf-net fills this existing list by
		/// adding one entry each time field 1 repeats, and an empty list puts nothing on the wire.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::HeroEraProto.AreaFBDetailProp> _area_fb_detial = new global::System.Collections.Generic.List<global::HeroEraProto.AreaFBDetailProp>();
		[global::ProtoBuf.ProtoMember(1, Name="area_fb_detial", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::HeroEraProto.AreaFBDetailProp> area_fb_detial
		{
			get { return _area_fb_detial; }
		}
		
		private int _common_already_star = default(int);
		
		/// <summary>
		/// With DefaultValue 0 and IsRequired false, a value of 0 is skipped when writing and the
		/// initializer gives 0 back when the field is absent. A zero count and a missing one
		/// therefore decode the same, and elite_already_star below follows the same rule.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="common_already_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int common_already_star
		{
			get { return _common_already_star; }
			set { _common_already_star = value; }
		}
		
		private int _elite_already_star = default(int);
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="elite_already_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int elite_already_star
		{
			get { return _elite_already_star; }
			set { _elite_already_star = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
}
