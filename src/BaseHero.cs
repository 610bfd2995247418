/*
 * Builds and caches the per-template, per-quality hero data that Hero objects read. GetBaseHero
 * looks in a static dictionary keyed by ToCrossID. On a miss, Creat fills a new instance from the
 * HeroTemplate, Career, HeroAttributes and HeroQuality tables and stores it, so every caller
 * asking for the same pair shares one object. If a table row is missing, Creat logs an error and
 * returns null without caching anything, so the next request for that pair reads the tables again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseHero
{

    /// <summary>
    /// Private, so instances are made only through Creat, which GetBaseHero calls.
    /// </summary>
    BaseHero() { }
    /// <summary>
    /// 英雄类基础数据
    /// </summary>
    static Dictionary<int, BaseHero> baseHeros = new Dictionary<int, BaseHero>();
    /// <summary>
    /// Returns the cached entry or builds a new one. Callers must handle null, which comes back
    /// whenever Creat hits a missing row.
    /// </summary>
    public static BaseHero GetBaseHero(int templateID, int qualityID)
    {
        BaseHero hero;
        if (baseHeros.TryGetValue(ToCrossID(templateID, qualityID), out hero))
            return hero;
        return Creat(templateID, qualityID);
    }
    static int ToCrossID(int id1, int id2)
    {
        // Packs the template into the upper 16 bits and the quality into the lower ones: template
        // 3 with quality 2 gives (3 << 16) + 2 = 196610. Keys stay distinct only while id2 lies in
        // 0..65535.
        return (id1 << 16) + id2;
    }
    static BaseHero Creat(int templateID, int qualityID)
    {
        BaseHero hero = new BaseHero();
        hero.ID = BagGoods.GetID(BagGoodsType.Hero, templateID, qualityID);
        hero.templateID = templateID;
        hero.qualityID = qualityID;
        hero.goodsType = BagGoodsType.Hero;
        hero.count = 1;
        // The template row must exist, because every later field depends on it. Without it the
        // half-built hero is dropped and null is returned.
        Property row = Config.instance.GetRow(Config.Table.HeroTemplate, hero.templateID);
        if (row == null)
        {
            Main.LogError(string.Format("Hero : {0} is no configed in table HeroTemplate", hero.templateID));
            return null;
        }
        hero.resID = row.GetProperty<int>(PID.Resource, 0);
        hero.desID = row.GetProperty<int>(PID.Des, 0);
        int nameID = row.GetProperty<int>(PID.Name, 0);
        hero.name = Config.instance.GetTextById(nameID);
        // The icon name is the resource id as text, so resID 1203 gives the icon "1203".
        hero.icon = hero.resID.ToString();

        hero.profession = (HeroProfession)row.GetProperty<int>(PID.Class, 0);
        hero.professionDesID = Config.instance.GetColumn<int>(Config.Table.Career, (int)hero.profession, PID.DesID, 0);
		// Guardian, Warrior, Hunter and Rogue attack physically. Every other profession value,
		// including any not named here, falls to magical.
		if (hero.profession == HeroProfession.Guardian ||
			hero.profession == HeroProfession.Warrior ||
			hero.profession == HeroProfession.Hunter ||
			hero.profession == HeroProfession.Rogue )
        {
			hero.attackType = HeroAttackType.Phy;
		}
		else
		{
			hero.attackType = HeroAttackType.Mag; 
		}
		
        hero.maxQualityID = row.GetProperty<int>(PID.MaxQuality, 0);
        hero.furySkill = row.GetProperty<int>(PID.FinalSkill, 0);
        hero.activeSkill = row.GetProperty<int>(PID.HeroSkill, 0);
        hero.passiveSkill = row.GetProperty<int>(PID.TalentSkill, 0);
        // Without a Chance column the array holds a single 0, so GetChancesByType still looks up
        // chance id 0 once.
        hero.chanceArray = row.GetProperty<int[]>(PID.Chance, new int[1]);
        hero.hit = row.GetProperty<int>(PID.Hit, 0);
        hero.dodge = row.GetProperty<int>(PID.Dodge, 0);
        hero.bash = row.GetProperty<int>(PID.Bash, 0);
        hero.deBash = row.GetProperty<int>(PID.DeBash, 0);
        hero.parry = row.GetProperty<int>(PID.Parry, 0);
        hero.deparry = row.GetProperty<int>(PID.Deparry, 0);
        hero.bashDamage = row.GetProperty<int>(PID.BashDamage, 0);
        hero.bashTreatment = row.GetProperty<int>(PID.BashTreatment, 0);
        hero.parryDamage = row.GetProperty<int>(PID.ParryDamage, 0);
        // Any non-zero Type marks an active hero, which later fixes maxLev and command.
        hero.activeHero = row.GetProperty<int>(PID.Type, 0) == 0 ? false : true;
        hero.finalSkillLevLimit = row.GetProperty<int>(PID.FinalSkillActivateLevel, 0);
        hero.finalSkillNumLimit = row.GetProperty<int>(PID.FinalSkillActivateItemNum, 0);
        hero.finalSkillID = row.GetProperty<int>(PID.FinalSkillActivateItemID, 0);
        // Base stats and per-level steps come from the row for this profession and quality, not
        // from the template. Heroes that share a profession and quality therefore grow
        // identically.
        Property temp = Config.instance.GetRow(Config.Table.HeroAttributes, (int)hero.profession, hero.qualityID);
        if (temp == null)
        {
            Main.LogError(string.Format("Hero : {0}, {1} is no configed in table HeroAttributes", (int)hero.profession, hero.qualityID));
            return null;
        }
        hero.hp = temp.GetProperty<int>(PID.HP, 0);
        hero.phyAttack = temp.GetProperty<int>(PID.PhyAttack, 0);
        hero.magAttack = temp.GetProperty<int>(PID.MagAttack, 0);
        hero.phyDefence = temp.GetProperty<int>(PID.PhyDefence, 0);
        hero.magDefence = temp.GetProperty<int>(PID.MagDefence, 0);
        hero.hpStep = temp.GetProperty<int>(PID.HpStep, 0);
        hero.phyAttackStep = temp.GetProperty<int>(PID.PhyAttackStep, 0);
        hero.magAttackStep = temp.GetProperty<int>(PID.MagAttackStep, 0);
        hero.phyDefenceStep = temp.GetProperty<int>(PID.PhyDefenceStep, 0);
        hero.magDefenceStep = temp.GetProperty<int>(PID.MagDefenceStep, 0);
        temp = Config.instance.GetRow(Config.Table.HeroQuality, hero.qualityID);
        if (temp == null)
        {
            Main.LogError(string.Format("Hero : {0} is no configed in table HeroQuality", hero.qualityID));
            return null;
        }
        hero.qualityType = (QualityType)temp.GetProperty<int>(PID.Type, 0);
        // Active heroes skip the quality table for level cap and command and get 99 for both.
        hero.maxLev = hero.activeHero ? 99 : temp.GetProperty<int>(PID.MaxHeroLevel, 0);
        hero.command = hero.activeHero ? 99 : temp.GetProperty<int>(PID.NeedCommand, 0);
        hero.goldFactor = temp.GetProperty<int>(PID.SaleGoldFactor, 0);
        hero.splitCount = temp.GetProperty<int>(PID.SplitSoulNum, 0);
        hero.evolveGold = temp.GetProperty<int>(PID.EvolveNeedGold, 0);
        hero.qualityPerformance = temp.GetProperty<int>(PID.LevelShow, 0);
        hero.summonNum = temp.GetProperty<int>(PID.SummonNum, 0);
        // Reached only after every lookup succeeded. The key is absent here because GetBaseHero
        // checked it just before calling Creat.
        baseHeros.Add(ToCrossID(templateID, qualityID), hero);
        return hero;
    }
    /// <summary>
    /// Maps a profession to its UI sprite name. Values without a case give an empty string.
    /// </summary>
    public static string GetProfessionIcon(HeroProfession type)
    {
        switch (type)
        {
            case HeroProfession.Guardian: return "ui_face_guardian";
            case HeroProfession.Warrior: return "ui_face_warrior";
            case HeroProfession.Hunter: return "ui_face_hunter";
            case HeroProfession.Mage: return "ui_face_mage";
            case HeroProfession.Paladin: return "ui_face_paladin";
            case HeroProfession.Rogue: return "ui_face_rogue";
            case HeroProfession.Priest: return "ui_face_priest";
            case HeroProfession.Shaman: return "ui_face_shaman";
            case HeroProfession.Warlock: return "ui_face_warlock";
            default: return string.Empty;
        }
    }
    /// <summary>
    /// Bag goods id from BagGoods.GetID for the hero type, template and quality, which Hero copies
    /// into its own ID.
    /// </summary>
    public int ID;
    public int templateID;
    public string name;
    public string icon;
    public int qualityID;
    public QualityType qualityType;
    public BagGoodsType goodsType;
    public int count = 1;
    public HeroProfession profession;//职业
	public HeroAttackType attackType;//攻击类型
    public int professionDesID;
    public int resID;
    public int desID;
    public int maxQualityID;
    public int activeSkill;
    public int passiveSkill;
    public int[] chanceArray;

    //基础属性
    public int hit;
    public int dodge;
    public int bash;
    public int deBash;
    public int parry;
    public int deparry;
    public int bashDamage;
    public int bashTreatment;
    public int parryDamage;
    public bool activeHero;
    //每等级成长属性
    public int hp;
    public int phyAttack;
    public int phyDefence;
    public int magAttack;
    public int magDefence;
    //每等级步长		
    public int hpStep;
    public int phyAttackStep;
    public int phyDefenceStep;
    public int magAttackStep;
    public int magDefenceStep;

    //成长属性
    public int maxLev;
    public int command;
    public int goldFactor;
    public int splitCount;
    public int summonNum;
    public int evolveGold;
    public int qualityPerformance;
    public int furySkill;
    public int finalSkillLevLimit;
    public int finalSkillNumLimit;
    public int finalSkillID;
}
