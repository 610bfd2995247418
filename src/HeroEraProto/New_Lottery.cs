/*
 * Declares the lottery contracts for protobuf-net. A client draw request names a LotteryType, and
 * the reply echoes that type with the LotteryItem entries won. Two single-value server pushes
 * carry friend points and an ntime value. LotteryItem is the only nested message and appears
 * solely inside ClientLotteryToC.items. Every class keeps unrecognized fields through IExtensible.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2014-10-17 18:21:38
namespace HeroEraProto
{
	[ProtoContract(Name=@"ClientLotteryToS")]
	[Serializable]
	public class ClientLotteryToS : IExtensible
	{
		public ClientLotteryToS() {}
		
		private LotteryType _types = default(LotteryType);
		/// <summary>
		/// An enum member encoded with TwosComplement is sent as its underlying integer in a
		/// varint, so changing the enum numbering on one side alone changes what the other side
		/// reads.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"types", DataFormat = DataFormat.TwosComplement)]
		public LotteryType types
		{
			get { return _types; }
			set { _types = value; }
		}
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
    }


	[ProtoContract(Name=@"LotteryItem")]
	[Serializable]
	public class LotteryItem : IExtensible
	{
		/// <summary>
		/// One item-and-count pair. Both fields are required, so each entry always carries item_id
		/// and num, even when they are zero.
		/// </summary>
		public LotteryItem() {}
		
		private int _item_id = default(int);
		[ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}

		private int _num = default(int);
		[ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	[ProtoContract(Name=@"ClientLotteryToC")]
	[Serializable]
	public class ClientLotteryToC : IExtensible
	{
		public ClientLotteryToC() {}
		
		private LotteryType _types = default(LotteryType);
		[ProtoMember(1, IsRequired = true, Name=@"types", DataFormat = DataFormat.TwosComplement)]
		public LotteryType types
		{
			get { return _types; }
			set { _types = value; }
		}

		/// <summary>
		/// A repeated embedded message under tag 2, with each LotteryItem written as its own
		/// length-delimited entry. Decoding appends to this readonly list, so an empty draw result
		/// leaves it empty rather than null.
		/// </summary>
		private readonly List<LotteryItem> _items = new List<LotteryItem>();
		[ProtoMember(2, Name=@"items", DataFormat = DataFormat.Default)]
		public List<LotteryItem> items
		{
			get { return _items; }
		}

		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	[ProtoContract(Name=@"UpdateFriendPointToC")]
	[Serializable]
	public class UpdateFriendPointToC : IExtensible
	{
		public UpdateFriendPointToC() {}
		
		private int _point = default(int);
		/// <summary>
		/// A required varint under tag 1, so a point value of 0 is still sent.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"point", DataFormat = DataFormat.TwosComplement)]
		public int point
		{
			get { return _point; }
			set { _point = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	[ProtoContract(Name=@"UpdateFreeTimerToC")]
	[Serializable]
	public class UpdateFreeTimerToC : IExtensible
	{
		public UpdateFreeTimerToC() {}
		
		private int _ntime = default(int);
		/// <summary>
		/// Same shape as point: one required int, written even when it is 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"ntime", DataFormat = DataFormat.TwosComplement)]
		public int ntime
		{
			get { return _ntime; }
			set { _ntime = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

} 
