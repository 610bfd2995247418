/*
 * Applies precomputed effect results to their targets without an attacker. It first updates fury
 * for the triggering grid, then plays each target's hit, and finishes after a delay that grows
 * with the number of effects played. Entries that carry a charisma change only update the battle's
 * charisma values and are not played as hits.
 */
using HeroEraProto;
using System;
using System.Collections.Generic;

public class CBattleSpecialEffectAction : CBattleActionBase
{
	const float kCompleteAttackTime = 0;

	CampType camp;
	int grid;
	List<SkillEffectData> targetList;
	int furyValue;
	/// <summary>
	///  特殊效果提交table的构造
	/// </summary>
	/// <param name="_grid"> 触发格子id</param>
	/// <param name="_targetList">提交的数据list</param>
	/// <param name="furyVal">主角怒气值</param>
	public CBattleSpecialEffectAction(CampType _camp, int _grid, List<SkillEffectData> _targetList, int furyVal )
	{
		camp = _camp;
		grid = _grid;
		targetList = _targetList;
		furyValue = furyVal;
	}

    protected override void DoExecute(VoidCallback cb)
    {
        // Unlike the skill action, fury is updated before any target is processed; grid 99 skips
        // it.
        if (grid != 99)
        {
            Entity o = Battle.Instance.GetEntityOrBoss(grid, camp);
            if (o != null) o.UpdateFuryValue(furyValue);
        }

		if (targetList == null) {
			OnEnd(kCompleteAttackTime, cb);
			return;
		}
        
        try
        {
			float total = 0;
            for (int i = 0; i < targetList.Count; ++i)
            {
                // An entry holding a charisma effect is skipped whole, along with any other
                // effects it carries.
                if (IsCharismaChanged(targetList[i]))
                {
                    continue;
                }

				Entity entity = Battle.Instance.GetEntityOrBoss(targetList[i].gird_id, (CampType)targetList[i].camp_id);
				if (entity != null)
				{
					entity.OnHit(null, targetList[i], string.Empty, 1, 0);
					// Only entities that were found add their effect count to the wait.
					total += targetList[i].effect.Count;
				}
				else
				{
					Main.LogError("Fail to get the entity. Grid : {0}, Camp : {1}", targetList[i].gird_id, (CampType)targetList[i].camp_id);
				}
            }
			// Waits 0.25 s per played effect plus 0.3 s. For example, targets with 3 and 1 effects
			// give 4 * 0.25 + 0.3 = 1.3 s.
			OnEnd(total * 0.25f + 0.3f, cb);
            
        }
        catch (Exception ex)
        {
            OnEnd(kCompleteAttackTime, cb);
            Main.LogException(ex);
        }
    }


    private bool IsCharismaChanged(SkillEffectData effectData)
    {
        if (effectData == null && effectData.gird_id != 99)
        {
            return false;
        }

        for (int j = 0; j < effectData.effect.Count; j++)
        {
            EffectData data = effectData.effect[j];
            if (data.skill_effect_type == (int)BattleEffectType.BET_PLAYER_ATTR && data.id == (int)eRoleAttr.eRoleAttrCharismatic)
            {
                if (effectData.camp_id == 1)
                {
                    // The new value comes from cur_hp: camp_id 1 sets CharismaValue, and any other
                    // camp sets EnemyCharismaValue.
                    Battle.Instance.CharismaValue = data.cur_hp;
                }
                else
                {
                    Battle.Instance.EnemyCharismaValue = data.cur_hp;
                }
                return true;
            }
        }
        return false;
    }
}
