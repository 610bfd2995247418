/*
 * A hero unit whose stats come from its hero template row and that row's skill entries. On death
 * it changes the model state, stops moving, plays a death sequence and spawns a tombstone model
 * once. While the hero is dead, Idle shows the tombstone and Run and WinAction hide it; revive,
 * fight end and despawn each call Despawn on it. Enemy heroes face 180 degrees about Y.
 * ShowTextSeq shows a speech bubble sequence above the hero, turned toward the main camera. A
 * static flag records when the bubble resource fails to load.
 */
using UnityEngine;

public class EntityHero : Entity
{
    public override bool FurySkillActive 
    {
        get
        {
            // The fury skill counts as active if either the formation unit's flag or
            // ExternFurySkill is set.
            return (this.FormationUnit != null && this.FormationUnit.finalSkillActive) || this.ExternFurySkill;
        }
    }

    public override void SetBaseInfo(int id, int classid, int maxhp = 0, int templateID = 0, QualityType qualityType = QualityType.White)
    {
        // The base class is passed 0 for hp. Both max and current hp are then set here from maxhp,
        // so the hero starts at full health.
        base.SetBaseInfo(id, classid, 0);

        Property hero = Config.Instance.GetRow(Config.Table.HeroTemplate, templateID);
        int heroSkillId = hero.GetProperty<int>(PID.HeroSkill, 0);
        this.maxHp = maxhp;
        this.CurHp = maxhp;

        this.Occup = (HeroProfession)hero.GetProperty<int>(PID.Class);
        this.HeroQualityType = qualityType;

        // The column defaults differ: the normal skill type falls back to 1 and the fury range to
        // 0, while the normal range and fury type use the call's own default.
        this.initRangeID = Config.instance.GetColumn<int>(Config.Table.Skill, heroSkillId, PID.Range);
        this.initSkillType = Config.instance.GetColumn<int>(Config.Table.Skill, heroSkillId, PID.Type, 1);

        // When the template has no FinalSkill, the fury skill reuses the normal skill's ID.
        int furySkill = hero.GetProperty<int>(PID.FinalSkill, heroSkillId);
        this.furyRangeID = Config.instance.GetColumn<int>(Config.Table.Skill, furySkill, PID.Range, 0);
        this.furySkillType = Config.instance.GetColumn<int>(Config.Table.Skill, furySkill, PID.Type);
		
        // 隐藏模型
        SetModelState(false);
    }

    /// <summary>
    /// 跑动
    /// </summary>
    public override void Run()
    {
        if (!IsDead)
        {
            base.Run();
        }
        else
        {
            SetTombstone(false);
        }
    }

    /// <summary>
    /// 胜利动作
    /// </summary>
    public override void WinAction()
    {
        base.WinAction();
        if (!IsDead)
        {
            // The win1 clip is preferred and attack1 is the fallback, with idle1 passed as the
            // follow-up clip in both cases.
            if (HasClip(EAnimationClip.win1))
            {
                PlayAnimation(EAnimationClip.win1, EAnimationClip.idle1);
            }
            else
            {
                PlayAnimation(EAnimationClip.attack1, EAnimationClip.idle1);
            }
        }
        else
        {
            SetTombstone(false);
        }
    }

    /// <summary>
    /// Only the tombstone is despawned here.
    /// </summary>
    protected override void OnDespawn()
    {
        if (tombstone != null)
        {
            tombstone.Despawn();
        }
    }

    /// <summary>
    /// 战斗结束
    /// </summary>
    public override void OnFightEnd()
    {
        if (tombstone != null)
        {
            tombstone.Despawn();
        }
    }

    /// <summary>
    /// 待机
    /// </summary>
    public override void Idle()
    {
        if (!IsDead)
        {
            base.Idle();
        }
        else
        {
            SetTombstone(true);
        }
    }

    /// <summary>
    /// 死亡
    /// </summary>
    protected override void Die()
    {
        base.Die();

        // Buffs are removed after the base death handling has run.
        RemoveBuffs();

        // 在设置完动画后, 关闭model
        // 透明度
        SetModelState(true);

        // 模型停止移动
        IsMovable = false;

        // 死亡特效
        SequencerPlay.PlaySeq("SeqDie", "@", GamePoolType.Battle, this.transform);

        // 墓碑
        if (tombstone != null)
        {
            // A tombstone already held is not spawned again.
            return;
        }

        // Model 10999 is spawned asynchronously under the hero. The callback stores it, turns it
        // to the hero's facing and shows it.
        Model.Spawn(10999, this.transform, GamePoolType.Unreuseable, (model1) =>
        {
            tombstone = model1;

            if (tombstone != null)
            {
                tombstone.transform.localEulerAngles = EulerAngles;
            }

            SetTombstone(true);
        });
    }

    /// <summary>
    /// 复活
    /// </summary>
    protected override void ReLife()
    {
        // Reviving resets fury to the configured initial value and refreshes the header before the
        // tombstone is removed and the model restored.
        FuryValue = FurySkillConfig.InitializeValue;
        UpdateHeader(true, true, true);

        // 墓碑
        if (tombstone)
        {
            tombstone.Despawn();
        }

        SetModelState(false);

        // 血条, 怒气条 显示
        this.Grid.ShowHud(true);

        // 重置模型可以移动的状态
        this.IsMovable = true;
    }

    public override Grid Grid 
    {
        set
        {
            base.Grid = value;
            // The facing is reapplied every time the hero is placed on a grid.
            transform.localEulerAngles = EulerAngles;
        }
    }

    public override Vector3 EulerAngles
    {
        get
        {
            return Camp == HeroEraProto.CampType.camp_type_Enemy ? new Vector3(0, 180, 0) : new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// 武将发言
    /// </summary>
    /// <param name="active"></param>
    public override void ShowTextSeq(bool active)
    {
        // ResourceExist is static, so once the bubble fails to load for one hero, no hero tries
        // again.
        if (!ResourceExist)
        {
            return;
        }

        // Only two cases act: activating with no bubble starts one, and deactivating with a bubble
        // stops it. Activating while a bubble already shows does nothing.
        if (curText == null && !active)
        {
            return;
        }

        if (active && curText == null)
        {
            SequencerPlay.PlaySysSeq("SeqBubbleTip", null, transform, () =>
            {
                // Clearing curText when the sequence ends lets the next activation start a new
                // bubble.
                curText = null;
            }, (sequencer) =>
            {
                curText = sequencer;

                if (curText)
                {
                    // The bubble is placed Tall units above the HUD root and turned toward the
                    // camera. It is then pulled 5 units toward the camera, and its local Euler
                    // angles are finally replaced with the hero's facing.
                    curText.transform.position = this.Grid.HudRoot.position + new Vector3(0, this.Tall, 0);
                    curText.transform.LookAt(Camera.main.transform);
                    curText.transform.position += (Camera.main.transform.position - curText.transform.position).normalized * 5;
                    curText.transform.localEulerAngles = this.EulerAngles;
                }
                else
                {
                    ResourceExist = false;
                }
            }, false);
        }
        else if (!active && curText)
        {
            curText.Stop();
        }
    }

    private static bool ResourceExist = true;

    /// <summary>
    /// 显示墓碑
    /// </summary>
    private void SetTombstone(bool active)
    {
        // Nothing happens until the tombstone has been spawned.
        if (tombstone == null)
        {
            return;
        }

        tombstone.SetActive(active);
    }

    // Members
    private USSequencer curText;

    // 墓碑
    private Model tombstone;
}
