/*
 * Hero progress checks tied to the formation unit currently selected in FormationDataManager. The
 * Upgrade and Evolve contexts fail when no parameter is configured or no unit is selected.
 */
using System.Collections.Generic;

public class HeroRequirement : Requirement
{
	static readonly Dictionary<PID, Verifier> RegVerifiers;

	public HeroRequirement()
		: base (RType.Hero)
	{
	}

	static HeroRequirement()
	{
		RegVerifiers = new Dictionary<PID, Verifier>();

		RegVerifiers[PID.Level] = VerifyLevel;
		RegVerifiers[PID.Quality] = VerifyQuality;
		RegVerifiers[PID.Upgrade] = VerifyUpgrade;
		RegVerifiers[PID.Evolve] = VerifyEvolve;
	}

	static bool VerifyLevel(Property property)
	{
		return false;
	}

	static bool VerifyQuality(Property property)
	{
		return false;
	}

	static bool VerifyUpgrade(Property property)
	{
		// Parameter 0 must be present, but the result depends only on the selected unit and
		// GetEatHeroNum. For example, level 29 of MaxLev 30 with 3 heroes available gives true.
		int rIsUpped = 0;
		if (GetParameter(property, 0, ref rIsUpped))
		{
			FormationUnit unit = MonoSingleton<FormationDataManager>.instance.GetSelectedFormationUnit();
			if (unit != null)
				return (unit.lev < unit.MaxLev) && MonoSingleton<HeroDataManager>.instance.GetEatHeroNum() > 0;
		}
		return false;
	}

	static bool VerifyEvolve(Property property)
	{
		int rIsEvoluted = 0;
		if (GetParameter(property, 0, ref rIsEvoluted))
		{
			FormationUnit unit = MonoSingleton<FormationDataManager>.instance.GetSelectedFormationUnit();
			if (unit != null)
				return MonoSingleton<HeroDataManager>.instance.GetHeroEvolveCondition(unit) == HeroItemTips.None;
		}
		return false;
	}

	protected override Dictionary<PID, Verifier> Verifiers
	{
		get { return RegVerifiers; }
	}
}
