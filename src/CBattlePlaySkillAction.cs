/*
 * Launches a skill from the entity at grid in camp against the given targets. It then applies the
 * attacker's fury value and hands control back through the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using HeroEraProto;

/// <summary>
/// 实际播放的的技能
/// </summary>
public class CBattlePlaySkillAction : CBattleActionBase
{
    CampType camp;
    int grid;
    int skillID;
	List<SkillEffectData> targetList;
    int furyValue;
    public CBattlePlaySkillAction(CampType _camp, int grid, int _skID, List<SkillEffectData> _targetList, int furyVal)
    {
        this.camp = _camp;
        this.skillID = _skID;
        this.grid = grid;
        this.targetList = _targetList;
        this.furyValue = furyVal;
    }

     protected override void DoExecute(VoidCallback cb)
    {

        // Completion step shared by both paths: it updates fury on the entity or boss at grid,
        // skipped when grid is 99, and then calls cb.
        VoidCallback onLauchSkillOver = delegate()
        {
            if (grid != 99)
            {
				Entity o = Battle.Instance.GetEntityOrBoss(grid, camp);
                if (o != null) o.UpdateFuryValue(furyValue);
            } 
            if (cb != null) cb();
        };
        var e = Battle.Instance.GetEntity(grid, camp);
        if (e == null)
        {
             Main.LogError("Can't not find the attacker. Grid : {0}, Camp : {1}", grid, camp);
            // With no attacker, the fury update and the callback still run, immediately.
            OnEnd(0, onLauchSkillOver);
        }
        else
        {
            e.LaunchSkill(skillID, targetList, onLauchSkillOver);
        }
       
     }

}
