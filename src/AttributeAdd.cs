/// <summary>
/// 属性加成
/// </summary>
public class AttributeAdd
{
    /// <summary>
    /// Scale for percent effects: a value of 1500 adds 1500 / 10000 = 0.15 to a multiplier, so 1
    /// becomes 1.15.
    /// </summary>
    const float k = 10000f;
    /// <summary>
    /// Multipliers rather than additions. They hold 0 until Reset sets them to 1, so Reset must run
    /// before Add if a multiplier is to start from the base value.
    /// </summary>
    public float hpPercent;
    public float phyAttackPercent;
    public float phyDefencePercent;
    public float magAttackPercent;
    public float magDefencePercent;

    /// <summary>
    /// Flat additions in whole units, summed straight from each effect value.
    /// </summary>
    public int hp;
    public int phyAttack;
    public int phyDefence;
    public int magAttack;
    public int magDefence;
    public int hit;
    public int dodge;
    public int bash;
    public int deBash;
    public int parry;
    public int deparry;

    /// <summary>
    /// Add sums these raw, without dividing by k, so a bash damage value of 1500 adds 1500 here.
    /// </summary>
    public int bashDamage;
    public int bashTreatment;
    public int parryDamage;

    /// <summary>
    /// Returns every multiplier to 1 and every flat sum to 0. Add only accumulates, so call this
    /// before summing a fresh set of effects.
    /// </summary>
    public void Reset()
    {
        hpPercent = 1;
        phyAttackPercent = 1;
        phyDefencePercent = 1;
        magAttackPercent = 1;
        magDefencePercent = 1;
        hp = 0;
        phyAttack = 0;
        phyDefence = 0;
        magAttack = 0;
        magDefence = 0;
        hit = 0;
        dodge = 0;
        bash = 0;
        deBash = 0;
        parry = 0;
        deparry = 0;
        bashDamage = 0;
        bashTreatment = 0;
        parryDamage = 0;
    }
    /// <summary>
    /// 添加加成数值
    /// </summary>
    public void Add(int effectID, int value)
    {
        // effectID is cast to the protocol's effect enum; an ID with no case here leaves every
        // field unchanged. Values add, so repeated or negative effects stack: +2000 then -500 on a
        // percent field gives 1 + 0.2 - 0.05 = 1.15.
        switch ((HeroEraProto.BuffEffectType)effectID)
        {
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Phy_Attack_Percent:
                phyAttackPercent += value / k;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Phy_Defence_Percent:
                phyDefencePercent += value / k;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Mag_Attack_Percent:
                magAttackPercent += value / k;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Mag_Defence_Percent:
                magDefencePercent += value / k;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Max_HP_Percent:
                hpPercent += value / k;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Max_HP:
                hp += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Phy_Attack:
                phyAttack += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Phy_Defence:
                phyDefence += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Mag_Attack:
                magAttack += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Mag_Defence:
                magDefence += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Hit:
                hit += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Dodge:
                dodge += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Bash:
                bash += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_DeBash:
                deBash += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_DeParry:
                deparry += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Parry:
                parry += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Bash_Damage_Percent:
                bashDamage += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Parry_Damage_Percent:
                parryDamage += value;
                break;
            // Combined effects apply the same value to both the physical and the magic field, with
            // the same scaling as their single forms.
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Phy_Mag_Attack:
                this.phyAttack += value;
                this.magAttack += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Phy_Mag_Attack_Percent:
                this.phyAttackPercent += value / k;
                this.magAttackPercent += value / k;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Phy_Mag_Defence:
                this.phyDefence += value;
                this.magDefence += value;
                break;
            case HeroEraProto.BuffEffectType.buff_effect_type_Change_Basic_Phy_Mag_Defence_Percent:
                this.phyDefencePercent += value / k;
                this.magDefencePercent += value / k;
                break;
        }
    }
}
