using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Login (module 1) and league account (module 3) messages that the client sends, decodes or reads.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// 1/1: the client's version, sent to the login server before logging in (platform mode only).
	/// </summary>
	[Serializable, ProtoContract(Name=@"GetVersionRequest")]
	public class GetVersionRequest : IExtensible
	{
		private string _client_version = "";
		[DefaultValue("")]
		[ProtoMember(1, IsRequired = false, Name=@"client_version", DataFormat = DataFormat.Default)]
		public string client_version
		{
			get { return _client_version; }
			set { _client_version = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 1/1 reply: the server's version; the client compares its first five characters with its own.
	/// </summary>
	[Serializable, ProtoContract(Name=@"GetVersionReturn")]
	public class GetVersionReturn : IExtensible
	{
		private string _server_version = "";
		[DefaultValue("")]
		[ProtoMember(1, IsRequired = false, Name=@"server_version", DataFormat = DataFormat.Default)]
		public string server_version
		{
			get { return _server_version; }
			set { _server_version = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 1/2 reply to UserLonginRequest. On retcode 0 the client reconnects to server_ip:server_port and
	/// passes user_id and time_key on to LeagueLoginRequest.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UserLonginReturn")]
	public class UserLonginReturn : IExtensible
	{
		private int _retcode = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private string _server_ip = "";
		[DefaultValue("")]
		[ProtoMember(2, IsRequired = false, Name=@"server_ip", DataFormat = DataFormat.Default)]
		public string server_ip
		{
			get { return _server_ip; }
			set { _server_ip = value; }
		}
		private int _server_port = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name=@"server_port", DataFormat = DataFormat.TwosComplement)]
		public int server_port
		{
			get { return _server_port; }
			set { _server_port = value; }
		}
		private int _user_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
		public int user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private long _time_key = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(5, IsRequired = false, Name=@"time_key", DataFormat = DataFormat.TwosComplement)]
		public long time_key
		{
			get { return _time_key; }
			set { _time_key = value; }
		}
		private string _user_name = "";
		[DefaultValue("")]
		[ProtoMember(6, IsRequired = false, Name=@"user_name", DataFormat = DataFormat.Default)]
		public string user_name
		{
			get { return _user_name; }
			set { _user_name = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 1/3 push: the account is barred; the text is shown to the player before the client logs in
	/// again.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ForbidEndTime")]
	public class ForbidEndTime : IExtensible
	{
		private string _forbid_endtime = "";
		[DefaultValue("")]
		[ProtoMember(1, IsRequired = false, Name=@"forbid_endtime", DataFormat = DataFormat.Default)]
		public string forbid_endtime
		{
			get { return _forbid_endtime; }
			set { _forbid_endtime = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 3/3 push: changed league stats, one UpdateLeagueInfo per stat.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UpdateLeagueData")]
	public class UpdateLeagueData : IExtensible
	{
		private readonly List<UpdateLeagueInfo> _update_info = new List<UpdateLeagueInfo>();
		[ProtoMember(1, Name=@"update_info", DataFormat = DataFormat.Default)]
		public List<UpdateLeagueInfo> update_info
		{
			get { return _update_info; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 3/4 push: the account needs an activation code; the client opens the code window. No fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"InputActivationCode")]
	public class InputActivationCode : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 3/5: the activation code the player typed.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ActivationCodeRequest")]
	public class ActivationCodeRequest : IExtensible
	{
		private string _activation_code = "";
		[DefaultValue("")]
		[ProtoMember(1, IsRequired = false, Name=@"activation_code", DataFormat = DataFormat.Default)]
		public string activation_code
		{
			get { return _activation_code; }
			set { _activation_code = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 3/5 reply: 0 when the code was accepted, otherwise a tip id.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ActivationCodeReturn")]
	public class ActivationCodeReturn : IExtensible
	{
		private int _retcode = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 3/6 push: play-time limit for young players; online_seconds is the time already played today.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UnAdultInfo")]
	public class UnAdultInfo : IExtensible
	{
		private int _type = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _online_seconds = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"online_seconds", DataFormat = DataFormat.TwosComplement)]
		public int online_seconds
		{
			get { return _online_seconds; }
			set { _online_seconds = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
