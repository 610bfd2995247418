/*
 * Declares three protobuf-net messages around RequstChangeHero: the request naming an item ID, a
 * reply holding an is_succuss int, and an UpdateChangerNum push with an item count. Each has one
 * required int under tag 1, so their payloads are byte-identical for equal values, and only the
 * expected type tells them apart.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2014-10-27 15:18:34
namespace HeroEraProto
{
	[ProtoContract(Name=@"RequstChangeHero")]
	[Serializable]
	public class RequstChangeHero : IExtensible
	{
		public RequstChangeHero() {}
		
		private int _item_id = default(int);
		[ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	[ProtoContract(Name=@"RequstChangeHeroRet")]
	[Serializable]
	public class RequstChangeHeroRet : IExtensible
	{
		public RequstChangeHeroRet() {}
		
		private int _is_succuss = default(int);
		/// <summary>
		/// An int rather than a bool, so values other than 0 and 1 can be carried; this class gives
		/// none of them a meaning.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"is_succuss", DataFormat = DataFormat.TwosComplement)]
		public int is_succuss
		{
			get { return _is_succuss; }
			set { _is_succuss = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	[ProtoContract(Name=@"UpdateChangerNum")]
	[Serializable]
	public class UpdateChangerNum : IExtensible
	{
		public UpdateChangerNum() {}
		
		private int _item_num = default(int);
		/// <summary>
		/// Required, so a count of 0 is still written and reaches the receiver.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"item_num", DataFormat = DataFormat.TwosComplement)]
		public int item_num
		{
			get { return _item_num; }
			set { _item_num = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

}
