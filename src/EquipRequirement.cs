/*
 * Equipment requirements keyed by PID: the count of equips of a quality, the summed equipment
 * levels and the number of Equip goods in the bag are each compared with the first parameter
 * through Compare.
 */
using System.Collections.Generic;

/// <summary>
/// 装备条件验证
/// </summary>
public class EquipRequirement : Requirement
{
    /// <summary>
    /// Static PID-to-verifier table, filled once by the static constructor.
    /// </summary>
    static private readonly Dictionary<PID, Verifier> RegVerifiers;

    public EquipRequirement() : base(RType.Equip) { }

    static EquipRequirement()
    {
        RegVerifiers = new Dictionary<PID, Verifier>();
        RegVerifiers[PID.CountOfQuality] = VerifyQuality;
        RegVerifiers[PID.Level] = VerifyLevel;
        RegVerifiers[PID.Damascene] = VerifyDamascene;
        RegVerifiers[PID.Enchanting] = VerifyEnchanting;
        RegVerifiers[PID.Count] = VerifyCount;
    }

    static private bool VerifyQuality(Property property)
    {
        int quality = 0;
        int colorType = 0;
        // colorType comes from GetTargetParam and must lie in 0..6 before it is cast to
        // QualityType. For example, a target of 7 fails without counting anything.
        if (GetParameter(property, 0, ref quality) && GetTargetParam(property, ref colorType) && colorType >= 0 && colorType < 7)
        {
            return Compare(property, Equip.GetEquipsCount((QualityType)colorType), quality);
        }
        return false;
    }

    static private bool VerifyLevel(Property property)
    {
        int level = 0;
        if (GetParameter(property, 0, ref level))
        {
            return Compare(property, Equip.GetEquipsLvSum(), level);
        }
        return false;
    }

    static private bool VerifyDamascene(Property property)
    {
        return false;
    }

    static private bool VerifyEnchanting(Property property)
    {
        return false;
    }

    static private bool VerifyCount(Property property)
    {
        int count = 0;
        if (GetParameter(property, 0, ref count))
        {
            // The current value is the length of the bag's Equip goods list.
            return Compare(property, MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip).Count, count);
        }
        return false;
    }

    override protected Dictionary<PID, Requirement.Verifier> Verifiers
    {
        get { return RegVerifiers; }
    }
}
