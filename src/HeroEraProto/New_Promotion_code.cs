/*
 * Declares the activation-code messages. RetPromotion_Code and GetPromotion_CodeRward each carry
 * one required code string under tag 1, and GetPromotion_CodeRward_ret returns an integer under
 * the same tag. The two string messages therefore have identical wire layouts and differ only by
 * the type the receiver decodes into.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2015-01-13 15:28:32
namespace HeroEraProto
{
	//激活码礼包信息
	[ProtoContract(Name=@"RetPromotion_Code")]
	[Serializable]
	public class RetPromotion_Code : IExtensible
	{
		public RetPromotion_Code() {}
		
		private string _code;             //激活码只能是 数字 字母
		/// <summary>
		/// Starts null. No check in this class enforces the character rule stated beside the field,
		/// so any string can be assigned and serialized.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = DataFormat.Default)]
		public string code
		{
			get { return _code; }
			set { _code = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	[ProtoContract(Name=@"GetPromotion_CodeRward")]
	[Serializable]
	public class GetPromotion_CodeRward : IExtensible
	{
		public GetPromotion_CodeRward() {}
		
		private string _code;
		[ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = DataFormat.Default)]
		public string code
		{
			get { return _code; }
			set { _code = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	[ProtoContract(Name=@"GetPromotion_CodeRward_ret")]
	[Serializable]
	public class GetPromotion_CodeRward_ret : IExtensible
	{
		public GetPromotion_CodeRward_ret() {}
		
		private int _code = default(int);
		/// <summary>
		/// Has the same tag and name as the string code fields but is encoded as a varint int, so
		/// the two reply shapes must not be confused when decoding.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = DataFormat.TwosComplement)]
		public int code
		{
			get { return _code; }
			set { _code = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

} 
