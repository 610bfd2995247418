using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Mail module (22) messages that the client sends, decodes or reads.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// One attachment of a mail: a goods id and its amount.
	/// </summary>
	[Serializable, ProtoContract(Name=@"MailAttach")]
	public class MailAttach : IExtensible
	{
		private int _good_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"good_id", DataFormat = DataFormat.TwosComplement)]
		public int good_id
		{
			get { return _good_id; }
			set { _good_id = value; }
		}
		private int _good_num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"good_num", DataFormat = DataFormat.TwosComplement)]
		public int good_num
		{
			get { return _good_num; }
			set { _good_num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A mail from another player (MailListStoC.mail_player). The client reads no field of it.
	/// </summary>
	[Serializable, ProtoContract(Name=@"MailPlayer")]
	public class MailPlayer : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 22/3 push: the number of unread mails.
	/// </summary>
	[Serializable, ProtoContract(Name=@"MailNoReadStoC")]
	public class MailNoReadStoC : IExtensible
	{
		private int _num = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 22/4 push: a new system mail.
	/// </summary>
	[Serializable, ProtoContract(Name=@"MailOneStoC")]
	public class MailOneStoC : IExtensible
	{
		private readonly List<MailSystem> _mail_system = new List<MailSystem>();
		[ProtoMember(1, Name=@"mail_system", DataFormat = DataFormat.Default)]
		public List<MailSystem> mail_system
		{
			get { return _mail_system; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 22/5: delete mails of one type.
	/// </summary>
	[Serializable, ProtoContract(Name=@"MailDeleteCtoS")]
	public class MailDeleteCtoS : IExtensible
	{
		private int _mail_type = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"mail_type", DataFormat = DataFormat.TwosComplement)]
		public int mail_type
		{
			get { return _mail_type; }
			set { _mail_type = value; }
		}
		private readonly List<int> _mail_id = new List<int>();
		[ProtoMember(2, Name=@"mail_id", DataFormat = DataFormat.TwosComplement)]
		public List<int> mail_id
		{
			get { return _mail_id; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 22/5 push: the mails deleted.
	/// </summary>
	[Serializable, ProtoContract(Name=@"MailDeleteStoC")]
	public class MailDeleteStoC : IExtensible
	{
		private readonly List<int> _mail_id = new List<int>();
		[ProtoMember(1, Name=@"mail_id", DataFormat = DataFormat.TwosComplement)]
		public List<int> mail_id
		{
			get { return _mail_id; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 22/6: mark mails of one type as read.
	/// </summary>
	[Serializable, ProtoContract(Name=@"MailReadCtoS")]
	public class MailReadCtoS : IExtensible
	{
		private int _mail_type = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"mail_type", DataFormat = DataFormat.TwosComplement)]
		public int mail_type
		{
			get { return _mail_type; }
			set { _mail_type = value; }
		}
		private readonly List<int> _mail_id = new List<int>();
		[ProtoMember(2, Name=@"mail_id", DataFormat = DataFormat.TwosComplement)]
		public List<int> mail_id
		{
			get { return _mail_id; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 22/7 request and reply: take the attachments of one mail; the reply's mail_id is above 0 when
	/// they were given.
	/// </summary>
	[Serializable, ProtoContract(Name=@"MailGetAttachCtoS")]
	public class MailGetAttachCtoS : IExtensible
	{
		private int _mail_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"mail_id", DataFormat = DataFormat.TwosComplement)]
		public int mail_id
		{
			get { return _mail_id; }
			set { _mail_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
