/*
 * Defines protobuf-net messages around a three-int record. TaskPropInfo holds the record, two
 * messages carry lists of it, one carries a single task_id, and TaskDataRequest has no fields at
 * all. The list messages expose only getters over lists created with the object, so deserializing
 * adds items to that list instead of replacing it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace HeroEraProto
{
	[Serializable, ProtoContract(Name=@"TaskPropInfo")]
	public class TaskPropInfo : IExtensible
	{
		/// <summary>
		/// All three fields are required, so the serialized output carries each of them even when
		/// it is 0.
		/// </summary>
		private int _task_id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"task_id")]
		public int task_id
		{
			get { return _task_id; }
			set { _task_id = value; }
		}
		private int _task_state;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"task_state")]
		public int task_state
		{
			get { return _task_state; }
			set { _task_state = value; }
		}
		private int _cur_num;
		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"cur_num")]
		public int cur_num
		{
			get { return _cur_num; }
			set { _cur_num = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// With no declared fields, the serialized body is zero bytes unless the extension object holds
	/// unknown fields read earlier.
	/// </summary>
	[Serializable, ProtoContract(Name=@"TaskDataRequest")]
	public class TaskDataRequest : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"SendAllTaskInfo")]
	public class SendAllTaskInfo : IExtensible
	{
		/// <summary>
		/// Each element is written as a separate length-delimited field 1 entry, in list order.
		/// </summary>
		private readonly List<HeroEraProto.TaskPropInfo> _task_info = new List<HeroEraProto.TaskPropInfo>();
		[ProtoMember(1, DataFormat = DataFormat.Default, Name=@"task_info")]
		public List<HeroEraProto.TaskPropInfo> task_info
		{
			get { return _task_info; }
		}
  
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"FetchTaskRewardRequest")]
	public class FetchTaskRewardRequest : IExtensible
	{
		private int _task_id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name=@"task_id")]
		public int task_id
		{
			get { return _task_id; }
			set { _task_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	[Serializable, ProtoContract(Name=@"UpdateTaskInfo")]
	public class UpdateTaskInfo : IExtensible
	{
		/// <summary>
		/// Same type and tag as SendAllTaskInfo's list, so the bytes of one parse as the other. An
		/// empty list writes nothing.
		/// </summary>
		private readonly List<HeroEraProto.TaskPropInfo> _task_info = new List<HeroEraProto.TaskPropInfo>();
		[ProtoMember(1, DataFormat = DataFormat.Default, Name=@"task_info")]
		public List<HeroEraProto.TaskPropInfo> task_info
		{
			get { return _task_info; }
		}
  
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
