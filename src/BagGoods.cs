/*
 * Base for every bag goods, plus static helpers that read everything from the goods ID. An ID
 * packs the type as ID / 100000 and the template as (ID / 10) % 10000; the last digit is 1 for
 * equipment and a hero quality type for heroes, as GetID builds them. Name and quality lookups
 * pick the config table by that type, keyed by the full ID or by the template. Subclasses override
 * Init and UpdateState, which BagDataManager calls when goods are created or their count changes.
 */
using UnityEngine;
using Sellelio.Unity.Net.Client;
using System;

/// <summary>
/// 物品基类
/// </summary>
public class BagGoods
{
    /// <summary>
    /// 物品的唯一ID，0代表不是服务器的物品
    /// </summary>
    public long onlyID = 0;
    /// <summary>
    /// 物品ID
    /// </summary>
    public int ID = 0;
    /// <summary>
    /// 模板ID
    /// </summary>
    public int templateID = 0;
    /// <summary>
    /// Merging in BagDataManager adds one per duplicate, starting from this 1.
    /// </summary>
    public int count = 1;//物品数量
    public string name;
    public string icon;
    public int desID;
    public int qualityID;
    public BagGoodsType goodsType;
    public QualityType qualityType;

    #region 必须重写的方法
    /// <summary>
    /// 通过数据初始化物品
    /// </summary>
    /// <param name="data">数据(物品ID或服务器数据结构)</param>
    public virtual void Init(object data)
    {

    }
    /// <summary>
    /// 示例化一个对象
    /// </summary>
    public virtual void Init(int ID)
    {

    }
    /// <summary>
    /// 获取物品介绍信息
    /// </summary>
    public virtual string[] GetInfo()
    {
        // The base info is one empty line.
        string[] infos = new string[] { string.Empty };
        return infos;
    }
    /// <summary>
    /// 改变物品时调用
    /// </summary>
    public virtual void UpdateState()
    {

    }
    #endregion
    public static int GetTemplateIDByID(int ID)
    {
        // Example: 212341 / 10 = 21234, and 21234 % 10000 = 1234.
        int templateID = ID / 10;
        int templateIDCheck = templateID % 10000;
        return templateIDCheck;
    }
    /// <summary>
    /// 通过ID与类型,获取物品实际类型(比如Equip类型包括Equip,排除Equip外的其他袋子的物品)
    /// </summary>
    public static BagGoodsType GetTypeByID(int ID)
    {
        // Example: 212341 / 100000 = 2, which is Equip. IDs below 100000 give Unknown; a leading
        // value with no enum member is still cast through.
        int typeID = ID / 100000;
        if (typeID != 0)
        {
            return (BagGoodsType)typeID;
        }
        return BagGoodsType.Unknown;
    }
    public static string GetItemNameByID(int ID)
    {
        BagGoodsType type = GetTypeByID(ID);
        int goodsNameId = GetTemplateIDByID(ID);
        int id = 0;
        switch (type)
        {
            case BagGoodsType.Prop:
                // Props, data and skill pieces key on the full ID; equipment, pieces, heroes and
                // souls key on the template; gems key on the full ID with the NameID column.
                id = Config.instance.GetColumn<int>(Config.Table.GoodsList, ID, PID.Name, 0);
                break;
            case BagGoodsType.Equip:
                id = Config.instance.GetColumn<int>(Config.Table.EquipTemplate, goodsNameId, PID.Name, 0);
                break;
            case BagGoodsType.Piece:
                id = Config.instance.GetColumn<int>(Config.Table.EquipTemplate, goodsNameId, PID.Name, 0);
                break;
            case BagGoodsType.Gem:
                id = Config.instance.GetColumn<int>(Config.Table.Gem, ID, PID.NameID, 0);
                break;
            case BagGoodsType.Hero:
                id = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, goodsNameId, PID.Name, 0);
                break;
            case BagGoodsType.Soul:
                id = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, goodsNameId, PID.Name, 0);
                // Souls return early, with the hero name followed by text 13003.
                return Config.instance.GetTextById(id) + Config.instance.GetTextById(13003);
            case BagGoodsType.Data:
                id = Config.instance.GetColumn<int>(Config.Table.GoodsList, ID, PID.Name, 0);
                break;
            case BagGoodsType.Rune:
                // Runes and unknown types look up text 0.
                id = 0;
                break;
            case BagGoodsType.SkillPiece:
                id = Config.instance.GetColumn<int>(Config.Table.GoodsList, ID, PID.Name, 0);
                break;
            default:
                break;
        }
        return Config.instance.GetTextById(id);
    }
    /// <summary>
    /// 通过ID与类型,获取物品实际品阶类型
    /// </summary>
    public static QualityType GetQualityTypeByID(int ID)
    {
        int goodsNameId = GetTemplateIDByID(ID);
        BagGoodsType type = GetTypeByID(ID);
        switch (type)
        {
            case BagGoodsType.Prop:
                var qualityType = (QualityType)Config.instance.GetColumn<int>(Config.Table.GoodsList, ID, PID.QualityType, 1);
                return qualityType;
            case BagGoodsType.Equip:
                qualityType = (QualityType)Config.instance.GetColumn<int>(Config.Table.EquipTemplate, goodsNameId, PID.Quality, 1);
                return qualityType;
            case BagGoodsType.Piece:
                qualityType = (QualityType)Config.instance.GetColumn<int>(Config.Table.EquipTemplate, goodsNameId, PID.Quality, 1);
                return qualityType;
            case BagGoodsType.Gem:
                qualityType = (QualityType)Config.instance.GetColumn<int>(Config.Table.Gem, ID, PID.Quality, 1);
                return qualityType;
            case BagGoodsType.Hero:
                // Heroes and souls take two steps: a quality from their own table by full ID, then
                // its type from HeroQuality.
                var quality = Config.Instance.GetColumn<int>(Config.Table.HeroList, ID, PID.Quality, 1);
                qualityType = (QualityType)Config.instance.GetColumn<int>(Config.Table.HeroQuality, quality, PID.Type, 1);
                return qualityType;
            case BagGoodsType.Soul:
                quality = Config.Instance.GetColumn<int>(Config.Table.HeroSoul, ID, PID.Quality, 1);
                qualityType = (QualityType)Config.Instance.GetColumn<int>(Config.Table.HeroQuality, quality, PID.Type, 1);
                return qualityType;
            case BagGoodsType.Data:
                qualityType = (QualityType)Config.instance.GetColumn<int>(Config.Table.GoodsList, ID, PID.QualityType, 1);
                return qualityType;
            case BagGoodsType.Rune:
                qualityType = QualityType.White;
                return qualityType;
            case BagGoodsType.SkillPiece:
                qualityType = (QualityType)Config.instance.GetColumn<int>(Config.Table.GoodsList, ID, PID.QualityType, 1);
                return qualityType;
            default:
                break;
        }
        return QualityType.White;
    }
    /// <summary>
    /// 通过品阶类型,获取物品ID图标
    /// </summary>
    public static string GetIconOfQualityType(QualityType qualityType)
    {
        // Example: a quality value of 3 gives ui_common_quality3.
        return string.Format("ui_common_quality{0}", (int)qualityType);
    }
    /// <summary>
    /// 通过品阶类型,获取物品文字颜色
    /// </summary>
    public static string GetColorTextOfQualityType(QualityType qualityType)
    {
        string color = string.Empty;
        switch (qualityType)
        {
            case QualityType.White:
                // Bracketed hex as used in label text; unknown qualities give an empty string.
                color = "[ffffff]";
                break;
            case QualityType.Green:
                color = "[49da23]";
                break;
            case QualityType.Blue:
                color = "[3cc6f1]";
                break;
            case QualityType.Purple:
                color = "[aa64ff]";
                break;
            case QualityType.Orange:
                color = "[ff681b]";
                break;
            case QualityType.Red:
                color = "[ff0000]";
                break;
            default:
                return string.Empty;
        }
        return color;
    }
    /// <summary>
    /// 通过品阶类型,获取物品文字颜色
    /// </summary>
    public static string GetColorHTMLOfQualityType(QualityType qualityType)
    {
        string color = string.Empty;
        switch (qualityType)
        {
            case QualityType.White:
                // The same colours in #rrggbb form.
                color = "#ffffff";
                break;
            case QualityType.Green:
                color = "#49da23";
                break;
            case QualityType.Blue:
                color = "#3cc6f1";
                break;
            case QualityType.Purple:
                color = "#aa64ff";
                break;
            case QualityType.Orange:
                color = "#ff681b";
                break;
            case QualityType.Red:
                color = "#ff0000";
                break;
            default:
                return string.Empty;
        }
        return color;
    }
    public static string GetProfessionIcon(HeroProfession type)
    {
        return BaseHero.GetProfessionIcon(type);
    }
    public static int GetID(BagGoodsType type, int templateID, int qualityID)
    {
        int ID = 0;
        switch (type)
        {
            case BagGoodsType.Prop:
                {
                    return ID;
                }
            case BagGoodsType.Equip:
                {
                    // Example: template 1234 gives 200000 + 12340 + 1 = 212341, which GetTypeByID
                    // and GetTemplateIDByID take back apart. A template of 10000 or more would
                    // spill into the type digits.
                    ID = (int)type * 100000 + templateID * 10 + 1;
                    return ID;
                }
            case BagGoodsType.Piece:
                {
                    return ID;
                }
            case BagGoodsType.Gem:
                {
                    return ID;
                }
            case BagGoodsType.Hero:
                {
                    int heroQuality = Config.instance.GetColumn<int>(Config.Table.HeroQuality, qualityID, PID.Type, 1);
                    // Hero IDs end in the quality type read for qualityID, so template 1234 with
                    // type 3 gives 400000 + 12340 + 3 = 412343.
                    ID = (int)type * 100000 + templateID * 10 + heroQuality;
                    return ID;
                }
            case BagGoodsType.Soul:
            case BagGoodsType.Data:
            case BagGoodsType.Rune:
            case BagGoodsType.SkillPiece:
            default:
                // Every other type, including props and gems, gives 0.
                return ID;
        }
    }
}
