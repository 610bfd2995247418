/*
 * Formation requirements read FormationDataManager.CurrentFormation, where empty slots are null.
 * They test the occupied-slot count, occupied positions, professions, hero chances, whether an
 * off-formation hero could still join, whether the header unit's first equip slot is empty, and
 * whether SelectMember is zero. Each verifier reads the property's first parameter and returns
 * false when it is missing. Some use that value as a threshold or position; others only need it to
 * exist.
 */
using System.Collections.Generic;

/// <summary>
/// 阵型条件验证
/// </summary>
public class FormationRequirement : Requirement
{
    /// <summary>
    /// Static PID-to-verifier table filled once by the static constructor.
    /// </summary>
    static private readonly Dictionary<PID, Verifier> RegVerifiers;

    public FormationRequirement() : base(RType.Formation) { }

    static FormationRequirement()
    {
        RegVerifiers = new Dictionary<PID, Verifier>();
        RegVerifiers[PID.Count] = VerifyCount;
        RegVerifiers[PID.Pos] = VerifyPos;
        RegVerifiers[PID.Profession] = VerifyProfession;
        RegVerifiers[PID.Chance] = VerifyChance;
        RegVerifiers[PID.CanOnFormation] = VerifyCanOnFormation;
        RegVerifiers[PID.DressEquip] = VerifyDressEquip;
        RegVerifiers[PID.SelectNum] = VerifySelectNum;
    }

    static private bool VerifyCount(Property property)
    {
        int curCount = 0;
        // Null entries are empty slots and are skipped. For example, five slots with two nulls
        // give curCount 3.
        foreach (var item in MonoSingleton<FormationDataManager>.instance.CurrentFormation)
        {
            if (item != null)
            {
                curCount++;
            }
        }

        int count = 0;
        if (GetParameter(property, 0, ref count))
        {
            return Compare(property, curCount, count);
        }
        return false;
    }

    static private bool VerifyPos(Property property)
    {
        int pos = -1;
        // Passes when any occupied slot has a battlePos equal to the parameter; -1 is only the
        // initial value.
        if (GetParameter(property, 0, ref pos))
        {
            foreach (var item in MonoSingleton<FormationDataManager>.instance.CurrentFormation)
            {
                if (item != null && item.battlePos == pos)
                {
                    return true;
                }
            }
        }
        return false;
    }

    static private bool VerifyProfession(Property property)
    {
        int profession = -1;
        if (GetParameter(property, 0, ref profession))
        {
            foreach (var item in MonoSingleton<FormationDataManager>.instance.CurrentFormation)
            {
                // The first unit whose battlePos equals the parameter decides the result:
                // Guardian, Warrior, Paladin or Rogue pass, and any other profession fails.
                if (item != null && item.battlePos == profession)
                {
                    switch (item.Profession)
                    {
                        case HeroProfession.Guardian:
                        case HeroProfession.Warrior:
                        case HeroProfession.Paladin:
                        case HeroProfession.Rogue:
                            {
                                return true;
                            }
                        default:
                            {
                                return false;
                            }
                    }
                }
            }
        }
        return false;
    }

    static private bool VerifyChance(Property property)
    {
        int chance = 0;
        if (GetParameter(property, 0, ref chance))
        {
            foreach (var item in MonoSingleton<FormationDataManager>.instance.CurrentFormation)
            {
                // Passes as soon as any occupied slot has at least one entry in heroChancesID.
                if (item != null && item.heroChancesID.Count > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //检查是否可出战
    static private bool VerifyCanOnFormation(Property property)
    {
        int isFormation = 0;
        if (GetParameter(property, 0, ref isFormation))
        {
            // The check only goes on when GetNotFormationIndex returns at least one index; with
            // none, it fails.
            List<int> indexs = MonoSingleton<FormationDataManager>.instance.GetNotFormationIndex();
            if (indexs.Count > 0)
            {
                //狂战士帕宁族卡特琳娜秘境嫦娥三生劫
                int[] filteredHero = { 2247, 2248, 2249, 2250 };
                foreach (Hero hero in HeroDataManager.instance.HeroList)
                {
                    if (FormationDataManager.instance.OnFormation(hero.onlyID))
                    {
                        continue;
                    }
                    else
                    {
                        // The first off-formation hero that passes CheckCondition decides the
                        // result. One of the listed template IDs fails the check, any other hero
                        // passes, and later heroes are not examined.
                        if (FormationDataManager.instance.CheckCondition(null, hero, false))
                        {
                            foreach (var filteredID in filteredHero)
                            {
                                if (hero.templateID == filteredID)
                                {
                                    return false;
                                }
                            }
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    //检查是否有未装备装备英雄
    static private bool VerifyDressEquip(Property property)
    {
        int isDress = 0;
        if (GetParameter(property, 0, ref isDress))
        {
            FormationUnit formationHeader = MonoSingleton<FormationDataManager>.instance.GetFormationHeader();
            // Needs a header unit with a non-empty Equips array. The check passes only when slot 0
            // of that array is null.
            if (formationHeader != null && formationHeader.Equips != null && formationHeader.Equips.Length > 0)
            {
                if(formationHeader.Equips[0] == null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    static private bool VerifySelectNum(Property property)
    {
        int selectNum = 0;
        if (GetParameter(property, 0, ref selectNum))
        {
            // The parameter must exist, but the test itself looks only at whether SelectMember is
            // zero.
            return FormationDataManager.instance.SelectMember == 0;
        }
        return false;
    }

    override protected Dictionary<PID, Requirement.Verifier> Verifiers
    {
        get { return RegVerifiers; }
    }
}
