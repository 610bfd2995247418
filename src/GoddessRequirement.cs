/*
 * Goddess requirement checks, registered under three contexts. Count compares BeautyDataManager's
 * Charm, Level compares HaremLevel, and SumOfTalentLv compares GoddessTalent's SumTalentLevels.
 * Each one is compared against parameter 0 using the row's compare symbol, and each fails when
 * parameter 0 is absent.
 */
using System.Collections.Generic;

public class GoddessRequirement : Requirement
{
	static readonly Dictionary<PID, Verifier> RegVerifiers;

	/// <summary>
	/// RType.Min shares the value 0 with RType.Goddess, so this handler sits at index 0 of the
	/// RequirementsVerify table.
	/// </summary>
	public GoddessRequirement()
		: base (RType.Min)
	{
	}

	static GoddessRequirement()
	{
		RegVerifiers = new Dictionary<PID, Verifier>();

        RegVerifiers[PID.Count] = VerifyCount;
        RegVerifiers[PID.Level] = VerifyLevel;
        RegVerifiers[PID.SumOfTalentLv] = VerifyTalent;
	}

    static bool VerifyCount(Property property)
    {
        int rCount = 0;
        if (GetParameter(property, 0, ref rCount))
            return Compare(property, MonoSingleton<BeautyDataManager>.instance.Charm, rCount);
        return false;
    }

    static bool VerifyLevel(Property property)
    {
        int rLevel = 0;
        if (GetParameter(property, 0, ref rLevel))
            return Compare(property, MonoSingleton<BeautyDataManager>.instance.HaremLevel, rLevel);
        return false;
    }

    static bool VerifyTalent(Property property)
    {
        int rSum = 0;
        if (GetParameter(property, 0, ref rSum))
            return Compare(property, GoddessTalent.Instance.SumTalentLevels, rSum);
        return false;
    }

	protected override Dictionary<PID, Verifier> Verifiers
	{
		get { return RegVerifiers; }
	}
}
