/*
 * Dungeon requirements: PID.Past asks DunData whether the dungeon ID in the first parameter is
 * passed, and PID.DunID checks whether that ID equals MapScene.selDunID.
 */
using System.Collections.Generic;

/// <summary>
/// 关卡条件验证
/// </summary>
public class DunRequirement : Requirement
{
    static private readonly Dictionary<PID, Verifier> RegVerifiers;

    public DunRequirement() : base(RType.Dun) { }

    static DunRequirement()
    {
        RegVerifiers = new Dictionary<PID, Verifier>();
        RegVerifiers[PID.Past] = VerifyPassed;
        RegVerifiers[PID.DunID] = VerifyCurDunID;
    }

    static private bool VerifyPassed(Property property)
    {
        int dunID = 0;
        if (GetParameter(property, 0, ref dunID))
        {
            return MonoSingleton<DunData>.instance.IsDunPassed(dunID);
        }
        return false;
    }

    static private bool VerifyCurDunID(Property property)
    {
        // Starts at -1, but a failed read returns false before any comparison is made.
        int dunID = -1;
        if (GetParameter(property, 0, ref dunID))
        {
            return MapScene.selDunID == dunID;
        }
        return false;
    }

    override protected Dictionary<PID, Requirement.Verifier> Verifiers
    {
        get { return RegVerifiers; }
    }
}
