/*
 * Exposes one skill's settings as read-through properties over a privately held SkillConfig, which
 * ReadSkill fills from BattleResource.GetVFX. Until a lookup succeeds, every property reads a
 * default SkillConfig. A failed lookup clears HasConfig but keeps whatever was loaded before.
 */
using System.Collections.Generic;

public class AttackContext
{
    /// <summary>
    /// SkillConfig is a value type, since ReadSkill unwraps it from a nullable, so this field is a
    /// private copy. The totalCombo and attackAnim setters change only this context's copy.
    /// </summary>
    private SkillConfig SkillCfg;
    public readonly List<Grid> ResponGrids = new List<Grid>();

    public AttackType attackType
    {
        get { return SkillCfg.attackType; }
    }

    public string prepareEffect
    {
        get { return SkillCfg.prepareEffect; }
    }


    public string attackEffect
    {
        get { return SkillCfg.attackEffect; }
    }

    public string strongMagic
    {
        get { return SkillCfg.strongMagic; }
    }

    public bool IsFurySkill
    {
        // True when strongMagic passes Entity.IsValidEffectStr, checked again on each read.
        get { return Entity.IsValidEffectStr(strongMagic); }
    }

    public string underAttackEffect
    {
        get { return SkillCfg.underAttackEffect; }
    }
    public int totalCombo
    {
        get { return SkillCfg.totalCombo; }
        set { SkillCfg.totalCombo = value; }
    }

    public string onHitMusic
    {
        get { return SkillCfg.onHitMusic; }
    }

    public string onPrepareMusic
    {
        get { return SkillCfg.onPrepareMusic; }
    }

    public string onAttackMusic
    {
        get { return SkillCfg.onAttackMusic; }
    }

    public int range
    {
        get { return SkillCfg.range; }
    }

    public int skill
    {
        get { return SkillCfg.skill; }
    }

    public string skillName
    {
        get { return SkillCfg.skillName; }
    }

    public EAnimationClip attackAnim
    {
        get { return SkillCfg.attackAnim; }
        set { SkillCfg.attackAnim = value; }
    }

    public bool HasConfig
    {
        get; private set;
    }
    public SkillConfig? ReadSkill(int skillID)
    {
        var val = BattleResource.GetVFX(skillID);
        HasConfig = val.HasValue;
        if (HasConfig)
        {
            SkillCfg = val.Value;
        }
        return val;
    }
}
