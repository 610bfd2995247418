/*
 * Represents one owned hero. It wraps a shared BaseHero for its template and quality and adds
 * per-instance level, experience, lock and skill flags taken from a server hero record.
 * Init(object) resolves the BaseHero, copies its shared fields onto the BagGoods members, and then
 * computes current stats and power in that order, since CountPower reads the stats that
 * CountSkillBuffAdd writes. Init(int) and the two Simulate methods build a record and run the same
 * path, and CompareTo orders heroes for sorting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameSocket.Marshal;

public class Hero : BagGoods,System.IComparable
{
    /// <summary>
    /// Stays null when Init returns early, and the pass-through properties below dereference it.
    /// </summary>
    public BaseHero baseHero;
    public int headerSkill;

    //导出变量
    public int lev;
    public int exp;
    public bool locked;
	public int power;
	public int hp;
	public int phyAttack;
	public int phyDefence;
	public int magAttack;
	public int magDefence;
	public bool finalSkillActive;
	/// <summary>
	/// Percent bonuses gathered from the passive skill. They are reset and refilled on each
	/// CountSkillBuffAdd and read by CountPower.
	/// </summary>
	protected AttributeAdd attribute = new AttributeAdd();

    public Hero() { }
    public Hero(HeroEraProto.Hero data)
    {
        Init(data);
    }
    public override void Init(object param)
    {
        try
        {
            HeroEraProto.Hero hero = param as HeroEraProto.Hero;
            // A null or wrong-typed argument, or a missing BaseHero, leaves every field at its
            // previous value. Any exception is logged rather than thrown.
            if (hero == null)
                return;
            baseHero = BaseHero.GetBaseHero(hero.template_id, hero.quality);
            if (baseHero == null)
                return;
            onlyID = hero.recruit_id;
            ID = baseHero.ID;
            templateID = baseHero.templateID;
            count = baseHero.count;
            name = baseHero.name; 
            icon = baseHero.icon; 
            desID = baseHero.desID;		
            qualityID = baseHero.qualityID;
            qualityType = baseHero.qualityType;
            goodsType = baseHero.goodsType;		
		    finalSkillActive = hero.final_skill_flag;
            headerSkill = hero.header_skill;
            exp = hero.exp;
            lev = hero.level;
            locked = hero.lock_flag;
			// Stats must be computed before power, because CountPower reads hp, phyAttack and the
			// other stats set here.
			CountSkillBuffAdd();
            CountPower();
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }
    public override void Init(int id)
    {
        try
        {
            ID = id;
            HeroEraProto.Hero hero = new HeroEraProto.Hero();
            // Builds a record for a hero the player does not own: no recruit id and no experience.
            // Quality and level come from the HeroList row and each defaults to 1 when absent.
            hero.recruit_id = 0;
            hero.template_id = GetTemplateIDByID(id);
            hero.exp = 0;
            hero.header_skill = 0;
            hero.lock_flag = false;
            hero.final_skill_flag = false;
            int quality = Config.Instance.GetColumn<int>(Config.Table.HeroList, id, PID.Quality, 1);//初始化英雄相关数据   图鉴 
            int level = Config.Instance.GetColumn<int>(Config.Table.HeroList, id, PID.Level, 1);
            hero.level = level;
            hero.quality = quality;
            // Goes through the record path so that stats and power are computed the same way as
            // for server heroes.
            Init(hero);
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }
    /// <summary>
    /// Returns a separate hero one quality higher with the same level and experience, for
    /// previewing evolution; this hero is unchanged. Quality is capped: at quality 3 with
    /// MaxQualityID 5 the copy gets 4, and at 5 it stays 5.
    /// </summary>
    public Hero SimulateEvolveHero()
    {
        Hero evolveHero = new Hero(new HeroEraProto.Hero()
        {
            recruit_id = (int)onlyID,
            template_id = templateID,
            lock_flag = locked,
	        final_skill_flag = finalSkillActive,
            quality = Mathf.Min(qualityID + 1, MaxQualityID),
            level = lev,
            exp = exp,
            header_skill = headerSkill
        });
        return evolveHero;
    }
    /// <summary>
    /// Preview copy at the HeroDataManager top level, or at the current level if that is already
    /// higher. Quality and experience stay the same.
    /// </summary>
    public Hero SimulateUpgradeHero()
    {
        Hero upgradeHero = new Hero(new HeroEraProto.Hero()
        {
            recruit_id = (int)onlyID,
            template_id = templateID,
            lock_flag = locked,
            final_skill_flag = finalSkillActive,
            quality = qualityID,
            level = Mathf.Max(lev, MonoSingleton<HeroDataManager>.instance.TopLev),//升级顶到顶级
            exp = exp,
            header_skill = headerSkill
        });
        return upgradeHero;
    }

    /// <summary>
    /// 比较 优先级大的在前
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public int CompareTo(object obj)
    {
        try
        {
            //先判断资质
            Hero hero = obj as Hero;
            // A null or non-Hero argument makes this hero sort first.
            if (hero == null)
                return -1;
            // Order is higher qualityType first, then higher level, then higher experience, each
            // compared as other-against-this to get descending order. Full ties fall back to
            // ascending onlyID. Between levels 10 and 12, the level-12 hero sorts first.
            if (qualityType == hero.qualityType)
            {
                //资质相同判断等级
                if (lev == hero.lev)
                {
                    //等级相同判断经验（和升级有关）
                    if (exp == hero.exp)
                    {
                        //经验相同 比较其ID(服务器发来的)
                        return onlyID.CompareTo(hero.onlyID);
                    }
                    return hero.exp.CompareTo(exp);
                }
                return hero.lev.CompareTo(lev);
            }
            return hero.qualityType.CompareTo(qualityType);
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
    }
    public override string[] GetInfo()
    {
        string[] info = new string[]{
            GetColorTextOfQualityType(qualityType) + name,
            Config.instance.GetTextById(desID)
        };
        return info;
    }
    #region 提取自BaseHero
    public int ResID
    {
        get
        {
            // These pass-through getters read the shared BaseHero, so they change only when a
            // later Init replaces it.
            return baseHero.resID;
        }
    }
    public int Command
    {
        get
        {
            return baseHero.command;
        }
    }
    public HeroProfession Profession
    {
        get
        {
            return baseHero.profession;
        }
    }
	public HeroAttackType AttackType{
        get{
            return baseHero.attackType;
        }
    }
    public int ProfessionDesID
    {
        get
        {
            return baseHero.professionDesID;
        }
    }
    public int QualityPerformance
    {
        get
        {
            return baseHero.qualityPerformance;
        }
    }
    public int MaxQualityID
    {
        get
        {
            return baseHero.maxQualityID;
        }
    }
    public int MaxLev
    {
        get
        {
            return baseHero.maxLev;
        }
    }
    public int SplitCount
    {
        get
        {
            return baseHero.splitCount;
        }
    }
    public int ActiveSkill
    {
        get
        {
            return baseHero.activeSkill;
        }
    }
    public int PassiveSkill
    {
        get
        {
            return baseHero.passiveSkill;
        }
    }
    public int FurySkill
    {
        get
        {
            return baseHero.furySkill;
        }
    }
    public bool ActiveHero
    {
        get
        {
            return baseHero.activeHero;
        }
    }
    public int FinalSkillLevLimit
    {
        get
        {
            return baseHero.finalSkillLevLimit;
        }
    }
    public int FinalSkillNumLimit
    {
        get
        {
            return baseHero.finalSkillNumLimit;
        }
    }
    public int FinalSkillID
    {
        get
        {
            return baseHero.finalSkillID;
        }
    }
    public int SummonNum
    {
        get
        {
            return baseHero.summonNum;
        }
    }
    #endregion

    #region 成长公式
    /// <summary>
    /// Growth is linear from level 1: base hp 1000 with step 50 gives 1000 at level 1 and 1000 + 50
    /// * 9 = 1450 at level 10. The other four stats follow the same rule.
    /// </summary>
    public int GetBaseHp()
    {
        return baseHero.hp + baseHero.hpStep * (lev - 1);
    }
    public int GetBasePhyAttack()
    {
        return baseHero.phyAttack + baseHero.phyAttackStep * (lev - 1);
    }

    public int GetBasePhyDefence()
    {
        return baseHero.phyDefence + baseHero.phyDefenceStep * (lev - 1);
    }

    public int GetBaseMagAttack()
    {
        return baseHero.magAttack + baseHero.magAttackStep * (lev - 1);
    }
    public int GetBaseMagDefence()
    {
        return baseHero.magDefence + baseHero.magDefenceStep * (lev - 1);
    }
    #endregion

    private void CountSkillBuffAdd()//计算技能加成
    {
        // Current stats are the plain growth values. The skill bonus is not added to them but kept
        // in attribute for CountPower.
        hp = GetBaseHp();
        phyAttack = GetBasePhyAttack();
        phyDefence = GetBasePhyDefence();
        magAttack = GetBaseMagAttack();
        magDefence = GetBaseMagDefence();
        attribute.Reset();
        // Only the passive skill contributes, with one effect id and value. A skill without a buff
        // leaves attribute in its reset state.
        BuffConfig buff = BuffHelper.GetSkillBuff(PassiveSkill);
        if (buff != null)
        {
            attribute.Add(buff.effectID, buff.effectValue);
        }
    }

    /// <summary>
    /// 战斗力
    /// </summary>
	void CountPower()
	{
        // Each stat is scaled by its percent bonus from attribute. Defences are weighted 0.5 and
        // hp 0.11 relative to the attacks.
        double power1 = phyAttack * attribute.phyAttackPercent
            + magAttack * attribute.magAttackPercent
            + phyDefence * attribute.phyDefencePercent * 0.5f
            + magDefence * attribute.magDefencePercent * 0.5f
            + hp * attribute.hpPercent * 0.11f;
		// Secondary stats move the factor around fixed offsets, with the sum divided by 10000.
		// With hit 9500, bash 500, bashDamage 15000, parryDamage 5000 and the rest 0, the factor
		// is exactly 1. Raising hit to 9600 adds 100 * 0.3 / 10000, giving 1.003. bashTreatment
		// takes no part.
		double ratePower = 1.0f + ((baseHero.hit - 9500f) * 0.3f + baseHero.dodge * 0.3f +
			(baseHero.bash - 500) * 0.12f + baseHero.deBash * 0.12f +
				baseHero.parry * 0.15f + baseHero.deparry * 0.15f +
					(baseHero.bashDamage - 15000) * 0.01f +
						(baseHero.parryDamage - 5000) * 0.01f) / 10000.0f;
        // The product is truncated toward zero, not rounded.
        power = (int)(power1 * ratePower);
    }
    /// <summary>
    /// 得到机会 获得英雄索引（上阵界面 + 装备机会）
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, List<int>> GetChancesByType(ChanceType chanceType)
    {
        // Keys are chance ids from the hero's chanceArray, and a repeated id overwrites its
        // earlier list.
        Dictionary<int, List<int>> datas = new Dictionary<int, List<int>>();
        foreach (var chanceID in baseHero.chanceArray)
        {
            Property property = Config.instance.GetRow(Config.Table.HeroChance, chanceID);
            // Chance ids without a HeroChance row, rows of another type, and rows without a HeroID
            // list are all skipped.
            if (property == null)
                continue;
            int type = property.GetProperty<int>(PID.Type, 0);
            if (type == (int)chanceType)
            {
                int[] ids = property.GetProperty<int[]>(PID.HeroID);
                if (ids == null)
                    continue;
                List<int> IDs = new List<int>();
                foreach (var id in ids)
                {
						if(chanceType == ChanceType.Hero)
						{
							// Ids become bag goods ids at quality 1. Chance types other than Hero
							// and Equip leave an empty list under their key.
							IDs.Add(BagGoods.GetID(BagGoodsType.Hero, id, 1));
						}
						else if (chanceType == ChanceType.Equip)
						{
							IDs.Add(BagGoods.GetID(BagGoodsType.Equip, id, 1));
						}

                }
                datas[chanceID] = IDs;
            }
        }
        return datas;
    }
}
