/*
 * Declares the mail and CDK message contracts serialized with protobuf-net. A client send request
 * carries a type, a recipient and a title, plus optional content, voice and image. A list request
 * is keyed by mail type. A server push carries the unclaimed count, and a CDK redemption request
 * holds one string. Each class is a plain data holder whose tags, not property order, define the
 * wire layout, and each keeps unknown fields through IExtensible.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2015-03-12 15:33:57
namespace HeroEraProto
{
	//发邮件
	[ProtoContract(Name=@"MailSendCtoS")]
	[Serializable]
	public class MailSendCtoS : IExtensible
	{
                
		public MailSendCtoS() {}
                
		private int _mail_type = default(int);
		[ProtoMember(1, IsRequired = true, Name=@"mail_type", DataFormat = DataFormat.TwosComplement)]
		public int mail_type
		{
			get { return _mail_type; }
			set { _mail_type = value; }
		}

		private int _receive_id = default(int);
		[ProtoMember(2, IsRequired = true, Name=@"receive_id", DataFormat = DataFormat.TwosComplement)]
		public int receive_id
		{
			get { return _receive_id; }
			set { _receive_id = value; }
		}

		/// <summary>
		/// Has no initializer, so title stays null until assigned, unlike the optional string
		/// fields below, which start as an empty string.
		/// </summary>
		private string _title;
		[ProtoMember(3, IsRequired = true, Name=@"title", DataFormat = DataFormat.Default)]
		public string title
		{
			get { return _title; }
			set { _title = value; }
		}
		private string _content = "";
		/// <summary>
		/// The empty-string initializer matches DefaultValue, so an unset or empty content is
		/// omitted when serialized and reads back as an empty string rather than null. Voice and
		/// image follow the same rule.
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(4, IsRequired = false, Name=@"content", DataFormat = DataFormat.Default)]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}
		private string _voice = "";
		[DefaultValue("")]
		[ProtoMember(5, IsRequired = false, Name=@"voice", DataFormat = DataFormat.Default)]
		public string voice
		{
			get { return _voice; }
			set { _voice = value; }
		}
		private string _image = "";
		[DefaultValue("")]
		[ProtoMember(6, IsRequired = false, Name=@"image", DataFormat = DataFormat.Default)]
		public string image
		{
			get { return _image; }
			set { _image = value; }
		}
		/// <summary>
		/// Holds fields the contract does not know. Extensible.GetExtensionObject creates it
		/// lazily, only when createIfMissing is true, so a message from a newer peer keeps those
		/// fields when it is reserialized.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	//获取邮件列表
	[ProtoContract(Name=@"MailRequestListCtoS")]
	[Serializable]
	public class MailRequestListCtoS : IExtensible
	{
                
		public MailRequestListCtoS() {}
                
		private int _mail_type = default(int);
		[ProtoMember(1, IsRequired = true, Name=@"mail_type", DataFormat = DataFormat.TwosComplement)]
		public int mail_type
		{
			get { return _mail_type; }
			set { _mail_type = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	//通知未领取邮件个数
	[ProtoContract(Name=@"MailUpdateNumToC")]
	[Serializable]
	public class MailUpdateNumToC : IExtensible
	{
                
		public MailUpdateNumToC() {}
                
		private int _mail_num = default(int);
		[ProtoMember(1, IsRequired = true, Name=@"mail_num", DataFormat = DataFormat.TwosComplement)]
		public int mail_num
		{
			get { return _mail_num; }
			set { _mail_num = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	//兑换CDK
	[ProtoContract(Name=@"ChangeCDKCtoS")]
	[Serializable]
	public class ChangeCDKCtoS : IExtensible
	{
                
		public ChangeCDKCtoS() {}
                
		/// <summary>
		/// Null until set, the same as title in MailSendCtoS. Tag 1 is the only field this message
		/// carries.
		/// </summary>
		private string _cdk;
		[ProtoMember(1, IsRequired = true, Name=@"cdk", DataFormat = DataFormat.Default)]
		public string cdk
		{
			get { return _cdk; }
			set { _cdk = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

}
