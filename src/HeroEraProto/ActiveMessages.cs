using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Activeness module (27) messages that the client sends or reads.
// Fields are those the client uses; new messages number their fields 1, 2, 3... in field order.
namespace HeroEraProto
{
	/// <summary>
	/// 27/1 reply: the activeness points, whether each of the three reward tiers was taken, and the
	/// progress of each activeness task.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ActiveInfoReturn")]
	public class ActiveInfoReturn : IExtensible
	{
		private int _active = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"active", DataFormat = DataFormat.TwosComplement)]
		public int active
		{
			get { return _active; }
			set { _active = value; }
		}
		private readonly List<bool> _reward = new List<bool>();
		[ProtoMember(2, Name=@"reward", DataFormat = DataFormat.Default)]
		public List<bool> reward
		{
			get { return _reward; }
		}
		private readonly List<ActiveInfo> _active_info = new List<ActiveInfo>();
		[ProtoMember(3, Name=@"active_info", DataFormat = DataFormat.Default)]
		public List<ActiveInfo> active_info
		{
			get { return _active_info; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 27/2 push: the new activeness points (0 leaves them as they are) and the tasks whose progress
	/// changed.
	/// </summary>
	[Serializable, ProtoContract(Name=@"UpdateActiveInfo")]
	public class UpdateActiveInfo : IExtensible
	{
		private int _active = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"active", DataFormat = DataFormat.TwosComplement)]
		public int active
		{
			get { return _active; }
			set { _active = value; }
		}
		private readonly List<ActiveInfo> _active_info = new List<ActiveInfo>();
		[ProtoMember(2, Name=@"active_info", DataFormat = DataFormat.Default)]
		public List<ActiveInfo> active_info
		{
			get { return _active_info; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 27/3: take the reward of one tier (1 to 3).
	/// </summary>
	[Serializable, ProtoContract(Name=@"FetchActiveRequest")]
	public class FetchActiveRequest : IExtensible
	{
		private int _reward_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"reward_id", DataFormat = DataFormat.TwosComplement)]
		public int reward_id
		{
			get { return _reward_id; }
			set { _reward_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 27/3 reply: the tier taken, on ret_code 0.
	/// </summary>
	[Serializable, ProtoContract(Name=@"FetchActiveReturn")]
	public class FetchActiveReturn : IExtensible
	{
		private int _ret_code = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = DataFormat.TwosComplement)]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		private int _reward_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"reward_id", DataFormat = DataFormat.TwosComplement)]
		public int reward_id
		{
			get { return _reward_id; }
			set { _reward_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 27/4: take the reward of one activeness task.
	/// </summary>
	[Serializable, ProtoContract(Name=@"FetchActiveTaskRequest")]
	public class FetchActiveTaskRequest : IExtensible
	{
		private int _task_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(1, IsRequired = false, Name=@"task_id", DataFormat = DataFormat.TwosComplement)]
		public int task_id
		{
			get { return _task_id; }
			set { _task_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
