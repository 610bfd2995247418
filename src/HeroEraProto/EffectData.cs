/*
 * Defines a protobuf-net message of five int fields. Fields 1 and 2 are written on every
 * serialization, while fields 3 to 5 are left off the wire when they hold 0. A reader therefore
 * sees 0 both for a value that is absent and for one that is zero.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace HeroEraProto
{
	[Serializable, ProtoContract(Name=@"EffectData")]
	public class EffectData : IExtensible
	{
		private int _skill_effect_type;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"skill_effect_type")]
		public int skill_effect_type
		{
			get { return _skill_effect_type; }
			set { _skill_effect_type = value; }
		}
		private int _id;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"id")]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// Optional with default 0: a value of 0 is not serialized, and a missing field
		/// deserializes to the 0 set here. The same rule holds for round and cur_hp.
		/// </summary>
		private int _value = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, DataFormat = DataFormat.TwosComplement, Name=@"value")]
		public int value
		{
			get { return _value; }
			set { _value = value; }
		}
		private int _round = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, DataFormat = DataFormat.TwosComplement, Name=@"round")]
		public int round
		{
			get { return _round; }
			set { _round = value; }
		}
		private int _cur_hp = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired = false, DataFormat = DataFormat.TwosComplement, Name=@"cur_hp")]
		public int cur_hp
		{
			get { return _cur_hp; }
			set { _cur_hp = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
