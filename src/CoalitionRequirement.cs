/*
 * League requirements: PID.Level compares the league level and PID.FightingPower compares the
 * formation's TeamPower against the first parameter, both through Compare. A missing parameter
 * fails.
 */
using System.Collections.Generic;

/// <summary>
/// 联盟条件验证
/// </summary>
public class CoalitionRequirement : Requirement
{
    /// <summary>
    /// Static PID-to-verifier table shared by all instances.
    /// </summary>
    static private readonly Dictionary<PID, Verifier> RegVerifiers;

    public CoalitionRequirement() : base(RType.Coalition) { }

    static CoalitionRequirement()
    {
        RegVerifiers = new Dictionary<PID, Verifier>();
        RegVerifiers[PID.Level] = VerifyLevel;
        RegVerifiers[PID.FightingPower] = VerifyFightingPower;
    }

    static private bool VerifyLevel(Property property)
    {
        int level = 0;
        if (GetParameter(property, 0, ref level))
        {
            int curLevel = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level;
            return Compare(property, curLevel, level);
        }
        return false;
    }

    static private bool VerifyFightingPower(Property property)
    {
        int level = 0;
        if (GetParameter(property, 0, ref level))
        {
            // The parameter is read into level, but here it acts as a power threshold checked
            // against FormationDataManager's TeamPower.
            int curLevel = MonoSingleton<FormationDataManager>.instance.TeamPower;
            return Compare(property, curLevel, level);
        }
        return false;
    }

    override protected Dictionary<PID, Requirement.Verifier> Verifiers
    {
        get { return RegVerifiers; }
    }
}
