/*
 * Summon requirement with one Count context, which compares parameter 0 with a value derived from
 * the time since the last free summon.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using DateTime = System.DateTime;

public class SummonRequirement : Requirement
{
    static readonly Dictionary<PID, Verifier> RegVerifiers;

    public SummonRequirement()
        : base (RType.Summon)
    {
    }

    static SummonRequirement()
    {
        RegVerifiers = new Dictionary<PID, Verifier>();

        RegVerifiers[PID.Count] = VerifyCount;
    }

    static bool VerifyCount(Property property)
    {
        int param = 0;
        if (GetParameter(property, 0, ref param))
        {
            double surplus = CGameTimer.Instance().GameCurTime - (double)(MonoSingleton<HeroDataManager>.instance.LastFreeSummonTime + 0x7080);       // 推进8小时
            // The cast applies to surplus before the division, so this is integer division
            // truncating toward zero. A surplus of 300000 gives 2, and any surplus strictly
            // between -144000 and 144000 gives 0.
            int value = (int)surplus / 144000;

            return Compare(property, value, param);
        }
        return false;
    }

    protected override Dictionary<PID, Verifier> Verifiers
    {
        get { return RegVerifiers; }
    }
}
