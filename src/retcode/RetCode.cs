/*
 * Defines protobuf-net messages for a tips payload. TipsData pairs a required tips_id with an
 * optional TipsParamReturn, which holds an index and two parameter lists, one of ParamInt and one
 * of ParamString. ParamInt and ParamString share tags 1 and 2 for pos and type. They differ only
 * in whether tag 3 is an int or a string. The classes only carry these values and do no
 * processing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace retcode
{
	[Serializable, ProtoContract(Name=@"ParamInt")]
	public class ParamInt : IExtensible
	{
		private int _pos;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"pos")]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		private int _type;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"type")]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _param;
		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"param")]
		public int param
		{
			get { return _param; }
			set { _param = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"ParamString")]
	public class ParamString : IExtensible
	{
		private int _pos;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"pos")]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		private int _type;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"type")]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private string _param;
		/// <summary>
		/// Uses the same tag 3 as ParamInt.param but is length-delimited instead of a varint, so
		/// the two types are not interchangeable on the wire at this field.
		/// </summary>
		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.Default, Name=@"param")]
		public string param
		{
			get { return _param; }
			set { _param = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"TipsParamReturn")]
	public class TipsParamReturn : IExtensible
	{
		/// <summary>
		/// Declared before index but numbered 2. protobuf-net writes members in tag order, so index
		/// (tag 1) precedes both lists in the output.
		/// </summary>
		private readonly List<retcode.ParamInt> _param_int_arr = new List<retcode.ParamInt>();
		[ProtoMember(2, DataFormat = DataFormat.Default, Name=@"param_int_arr")]
		public List<retcode.ParamInt> param_int_arr
		{
			get { return _param_int_arr; }
		}
  
		private readonly List<retcode.ParamString> _param_string_arr = new List<retcode.ParamString>();
		[ProtoMember(3, DataFormat = DataFormat.Default, Name=@"param_string_arr")]
		public List<retcode.ParamString> param_string_arr
		{
			get { return _param_string_arr; }
		}
  
		/// <summary>
		/// Required, so an index of 0 is written even when both lists are empty.
		/// </summary>
		private int _index;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"index")]
		public int index
		{
			get { return _index; }
			set { _index = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"TipsData")]
	public class TipsData : IExtensible
	{
		private int _tips_id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"tips_id")]
		public int tips_id
		{
			get { return _tips_id; }
			set { _tips_id = value; }
		}
		/// <summary>
		/// Optional message field that starts null; when it is null, nothing is written for tag 2.
		/// Reading a message without it leaves tips_param null, so callers must check it before
		/// touching its lists.
		/// </summary>
		private retcode.TipsParamReturn _tips_param = null;
		[DefaultValue(null)]
		[ProtoMember(2, IsRequired = false, DataFormat = DataFormat.Default, Name=@"tips_param")]
		public retcode.TipsParamReturn tips_param
		{
			get { return _tips_param; }
			set { _tips_param = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
