using UnityEngine;
using System.Collections.Generic;
using HeroEraProto;

/// <summary>
/// Holds template fields for one heroine entry.
/// </summary>
public class GoddessData
{
    ///<summary>
    /// 后宫等级
    ///</summary>
    public int HaremLevel;
    ///<summary>
    /// 美女模板Id
    ///</summary>
    public int TemplateID;
    ///<summary>
    /// 初始技能Id
    ///</summary>
    public int SkillID;

    ///<summary>
    /// 初始技能Id
    ///</summary>
    public int SecondSkillID;
    ///<summary>
    /// 大头像路径
    ///</summary>
    public string Sprite;
    ///<summary>
    /// 3D模型
    ///</summary>
    public int ModelID;
    ///<summary>
    /// 魅力值
    ///</summary>
    public int DefCharm;
    ///<summary>
    /// 价格
    ///</summary>
    public int Sente;

    ///<summary>
    /// 战斗力
    ///</summary>
    public int AtkBonus;

    ///<summary>
    /// 伤血血减免
    ///</summary>
    public int DamageRelief;

    public string goddessName;

    /// <summary>
    /// List of heroes as defined by the server protocol type. It may be null until assigned.
    /// </summary>
    public List<HeroEraProto.BeautyList> goddessList;
}
