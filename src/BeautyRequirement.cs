/*
 * Goddess requirements: PID.Upgrade passes when Prop.flowerCount reaches BeautyDataManager's
 * NeedFlower, and PID.Valid passes when a TemplateID other than -1 is set.
 */
using System.Collections.Generic;

/// <summary>
/// 女神条件验证
/// </summary>
public class BeautyRequirement : Requirement
{
    static private readonly Dictionary<PID, Verifier> RegVerifiers;

    public BeautyRequirement() : base(RType.Beauty) { }

    static BeautyRequirement()
    {
        RegVerifiers = new Dictionary<PID, Verifier>();
        RegVerifiers[PID.Upgrade] = VerifyUpgrade;
        RegVerifiers[PID.Valid] = VerifyValid;
    }

    static private bool VerifyUpgrade(Property property)
    {
        int cost = 0;
        if (GetParameter(property, 0, ref cost))
        {
            return Prop.flowerCount >= MonoSingleton<BeautyDataManager>.Instance().NeedFlower;
        }
        // Fails whenever the first parameter cannot be read, as VerifyValid also does.
        return false;
    }

    static private bool VerifyValid(Property property)
    {
        int state = 0;
        if (GetParameter(property, 0, ref state))
        {
            // A TemplateID of -1 means no goddess is currently set.
            return MonoSingleton<BeautyDataManager>.instance.TemplateID != -1;
        }
        return false;
    }

    override protected Dictionary<PID, Requirement.Verifier> Verifiers
    {
        get { return RegVerifiers; }
    }
}
