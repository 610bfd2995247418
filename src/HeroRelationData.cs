/*
 * Rebuilds the list of bonds to show for one hero and marks which of them are active.
 * UpdateRelationData clears the shared list and fills it with hero-type bonds, then equip-type
 * bonds, from the hero's chance tables. Only after that does it check requirements, because the
 * checks walk that list. Every requirement starts ungained. A hero requirement counts once the
 * formation manager reports its template, and an equip requirement once the item is dressed on
 * this hero's formation unit.
 */
using System.Collections.Generic;

/// <summary>
/// 英雄关系数据，记录当前英雄的关联羁绊数据
/// </summary>
public class HeroRelationData : MonoSingleton<HeroRelationData>
{
    // 需要显示的羁绊列表
    public List<RelationData> listRelationData = new List<RelationData>();

    public void UpdateRelationData(Hero hero)
    {
        // Clearing first makes each call rebuild from scratch. Each RelationData is new, so
        // isActive, which is only ever set to true, starts out false.
        listRelationData.Clear();

        CreateRelationsFromHero(hero);
        CheckAvailableRelation(hero);
    }

    private void CreateRelationsFromHero(Hero hero)
    {
        // Each dictionary maps a bond ID to the goods template IDs it requires.
        Dictionary<int, List<int>> chances_Hero = hero.GetChancesByType(ChanceType.Hero);
        Dictionary<int, List<int>> chances_Equip = hero.GetChancesByType(ChanceType.Equip);

        foreach (var chance in chances_Hero)
        {
            RelationData data = new RelationData();
            ReadRelationDataFromConfig(chance.Key, data, ChanceType.Hero);

            foreach (var needID in chance.Value)
            {
               NeedObjData needObjData = new NeedObjData();
               needObjData.goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(needID);
               needObjData.isGained = false;
               data.listObjeData.Add(needObjData);
            }

            listRelationData.Add(data);
        }

        // Equip bonds are appended after all hero bonds, so hero bonds come first in the list.
        foreach (var chance in chances_Equip)
        {
            RelationData data = new RelationData();
            ReadRelationDataFromConfig(chance.Key, data, ChanceType.Equip);

            foreach (var needID in chance.Value)
            {
                NeedObjData needObjData = new NeedObjData();
                needObjData.goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(needID);
                needObjData.isGained = false;
                data.listObjeData.Add(needObjData);
            }

            listRelationData.Add(data);
        }
    }

    /// <summary>
    /// 从配置表中读取羁绊显示信息
    /// </summary>
    private void ReadRelationDataFromConfig( int id, RelationData rd, ChanceType type )
    {
        // The name and description columns hold text IDs resolved through GetTextById, while the
        // icon column is used as a string directly.
        rd.id = id;
        rd.name = Config.instance.GetTextById(Config.instance.GetColumn<int>(Config.Table.HeroChance, id, PID.Name));
        rd.prop = Config.instance.GetTextById(Config.instance.GetColumn<int>(Config.Table.HeroChance, id, PID.Des));
        rd.icon = Config.instance.GetColumn<string>(Config.Table.HeroChance, id, PID.Icon);
        rd.type = type;
    }

    /// <summary>
    /// 检查羁绊需求是否满足
    /// </summary>
    private void CheckAvailableRelation(Hero hero)
    {
        // 检查英雄关系需求的英雄
        foreach (var rd in listRelationData)
        {
            // 不是英雄类型的不进行检查
            if (rd.type != ChanceType.Hero)
                continue;

            foreach (var needObj in rd.listObjeData)
            {
                // Hero requirements are matched by template ID against the formation manager, not
                // against the viewed hero's own data.
                if ( MonoSingleton<FormationDataManager>.instance.OnFormationByTemplateID(needObj.goods.templateID))
                {
                    needObj.isGained = true;
                }
            }

            UpdateRelationActive(rd);
        }

        // 检查装备羁绊的装备是否被穿上
        FormationUnit unit = MonoSingleton<FormationDataManager>.instance.GetFormationUnit(hero.onlyID);
        // Without a formation unit for this hero, no equip requirement is checked, so every equip
        // bond stays inactive.
        if (unit != null)
        {
            foreach (var rd in listRelationData)
            {
                // 不是装备类型的不进行检查
                if (rd.type != ChanceType.Equip)
                    continue;

                foreach (var needObj in rd.listObjeData)
                {
                    // Dressing is judged on this hero's formation unit only.
                    if (Equip.JudgeEquipDressed(unit, needObj.goods.templateID))
                    { 
                        needObj.isGained = true;
                    }
                }

                UpdateRelationActive(rd);
            }
        }

    }

    /// <summary>
    /// 根据所有需求是否已经备齐来确定该羁绊是否已经激活
    /// </summary>
    /// <param name="data"></param>
    private void UpdateRelationActive(RelationData data)
    {
        // A bond is active only when every requirement is gained, and one with an empty
        // requirement list counts as active. The flag is never cleared here.
        bool isActive = true;
        foreach (var needObj in data.listObjeData)
        {
            if (!needObj.isGained)
            {
                isActive = false;
                break;
            }
        }
        if (isActive)
        {
            data.isActive = true;
        }
    }

    /// <summary>
    /// One required goods entry and whether the hero currently meets it.
    /// </summary>
    public class NeedObjData
    {
        /// <summary>
        /// 羁绊条件物品
        /// </summary>
        public BagGoods goods;

        /// <summary>      
        /// 已获得条件物品
        /// </summary>
        public bool isGained;
    }

    /// <summary>
    /// Display data for one bond, read from the HeroChance table, plus its requirement entries.
    /// </summary>
    public class RelationData
    {
        /// <summary>
        /// 羁绊ID
        /// </summary>
        public int id;

        /// <summary>
        /// 羁绊名称
        /// </summary>
        public string name;

        /// <summary>
        /// 属性加成描述
        /// </summary>
        public string prop;

        /// <summary>
        /// 羁绊图标
        /// </summary>
        public string icon;

        /// <summary>
        /// 条件类型
        /// </summary>
        public ChanceType type;

        /// <summary>
        /// 是否已经激活
        /// </summary>
        public bool isActive;

        /// <summary>
        /// 需求的羁绊条件物品
        /// </summary>
        public List<NeedObjData> listObjeData = new List<NeedObjData>();
    }
}
