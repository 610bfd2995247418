using ProtoBuf;

// Command ids and task states that the client names under HeroEraProto.
namespace HeroEraProto
{
	/// <summary>
	/// Commands of the main-system module (23) that the helper data manager sends and handles.
	/// </summary>
	[ProtoContract(Name=@"CmdType")]
	public enum CmdType
	{
		[ProtoEnum(Name=@"CT_CHANGE_CDK", Value=1)]
		CT_CHANGE_CDK = 1,
		[ProtoEnum(Name=@"CT_UPDATE", Value=2)]
		CT_UPDATE = 2,
		[ProtoEnum(Name=@"CT_SEND_ONE_TEMPLATE_SC", Value=3)]
		CT_SEND_ONE_TEMPLATE_SC = 3,
		[ProtoEnum(Name=@"CT_SEND_ALL_TEMPLATE_SC", Value=4)]
		CT_SEND_ALL_TEMPLATE_SC = 4
	}

	/// <summary>
	/// The main-system module (GeneralCmd, 23) and its promotion and spread commands.
	/// </summary>
	[ProtoContract(Name=@"HeroEra")]
	public enum HeroEra
	{
		[ProtoEnum(Name=@"GetPromotion", Value=17)]
		GetPromotion = 17,
		[ProtoEnum(Name=@"Verifypromotion", Value=18)]
		Verifypromotion = 18,
		[ProtoEnum(Name=@"RequestSpreadInfo", Value=21)]
		RequestSpreadInfo = 21,
		[ProtoEnum(Name=@"RequestSpreadAward", Value=22)]
		RequestSpreadAward = 22,
		[ProtoEnum(Name=@"GeneralCmd", Value=23)]
		GeneralCmd = 23
	}

	/// <summary>
	/// State of a task as TaskPropInfo.task_state carries it; the same numbers as TaskPropType (3 is a
	/// task whose reward was taken).
	/// </summary>
	[ProtoContract(Name=@"TaskState")]
	public enum TaskState
	{
		[ProtoEnum(Name=@"TASK_UNFINISHED", Value=1)]
		TASK_UNFINISHED = 1,
		[ProtoEnum(Name=@"TASK_FINISHED", Value=2)]
		TASK_FINISHED = 2
	}

	/// <summary>
	/// Kind of a task as the Task table's Type column gives it.
	/// </summary>
	[ProtoContract(Name=@"TaskType")]
	public enum TaskType
	{
		[ProtoEnum(Name=@"TASK_COLLECTION", Value=1)]
		TASK_COLLECTION = 1
	}
}
