/*
 * Task requirements backed by DayGuideDataManager. Count compares MainTaskFetchNum with parameter
 * 0 using the compare symbol. Past and Doing pass parameter 0 as a chapter ID to JudgeTaskFinish
 * and JudgeTaskDoing and return the answer directly.
 */
using System.Collections.Generic;

public class TaskRequirement : Requirement
{
	static readonly Dictionary<PID, Verifier> RegVerifiers;

	public TaskRequirement()
		: base (RType.Task)
	{
	}

	static TaskRequirement()
	{
		RegVerifiers = new Dictionary<PID, Verifier>();

		RegVerifiers[PID.Count] = VerifyFetchNum;
		RegVerifiers[PID.Past] = VerifyPassed;
		RegVerifiers[PID.Doing] = VerifyDoing;
	}

	static bool VerifyFetchNum(Property property)
	{
		int rCount = 0;
		if (GetParameter(property, 0, ref rCount))
			return Compare(property, MonoSingleton<DayGuideDataManager>.instance.MainTaskFetchNum, rCount);
		return false;
	}

	static bool VerifyPassed(Property property)
	{
		int rChapterID = 0;
		if (GetParameter(property, 0, ref rChapterID))
			return MonoSingleton<DayGuideDataManager>.instance.JudgeTaskFinish(rChapterID);
		return false;
	}

	static bool VerifyDoing(Property property)
	{
		int rChapterID = 0;
		if (GetParameter(property, 0, ref rChapterID))
			return MonoSingleton<DayGuideDataManager>.instance.JudgeTaskDoing(rChapterID);
		return false;
	}

	protected override Dictionary<PID, Verifier> Verifiers
	{
		get { return RegVerifiers; }
	}
}
