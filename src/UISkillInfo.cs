/*
 * Shows a hero's two skills in a window. OnInit finds the two icon slots under Skills/Grid by the
 * child names "0" and "1". Each open takes the hero from the first argument and refills the slots.
 * Slot 0 holds the active skill and slot 1 the passive skill, each filled from the Skill config
 * table.
 */
using UnityEngine;

public class UISkillInfo : UIWin
{
    /// <summary>
    /// Num is the number of icon slots. The grid needs children named 0 to Num-1, each with a
    /// GoodsIconItem.
    /// </summary>
    private const int Num = 2; //技能的图标数量

    private Hero hero;
    private GoodsIconItem[] skills = new GoodsIconItem[Num];

    #region 初始化

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitSkill();
    }
    #endregion

    void InitItem()
    {
        GameObject go = transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(go).onClick = (GameObject uiGo) =>
        {
            UIManager.Instance().CloseWindow(this, showDefaultWin: true);
        };
    }

    void InitSkill()
    {
        Transform t = transform.FindChild("Skills/Grid");
        for (int i = 0; i < Num; ++i)
        {
            Transform skillTransform = t.FindChild(i.ToString());
            skills[i] = skillTransform.GetComponent<GoodsIconItem>();
            skills[i].Init();
        }
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Without an argument, the window keeps the hero and slot contents from its previous open.
        if (args == null || args.Length < 1)
        {
            return;
        }

        // The as cast yields null for a non-Hero argument. UpdateSkill then returns without
        // touching the slots.
        hero = args[0] as Hero;
        UpdateSkill();
    }

    void UpdateSkill()
    {
        if (hero == null)
        {
            return;
        }

        // All slots are cleared first, so a hero without a skill in a slot shows an empty icon,
        // name and description there.
        for (int i = 0; i < Num; ++i)
        {
            skills[i].Icon = string.Empty;
            skills[i].Des = string.Empty;
            skills[i].Name = string.Empty;
        }

        // A skill id of zero or below means no skill of that kind.
        if (hero.ActiveSkill > 0)
        {
            var quality = Config.GetSillQualityTypeByID(hero.ActiveSkill);
            Property skillProperty = Config.instance.GetRow(Config.Table.Skill, hero.ActiveSkill);
            if (skillProperty == null)
            {
                return;
            }

            skills[0].Open(this);
            skills[0].Icon = skillProperty.GetProperty<string>(PID.Icon, string.Empty);
            skills[0].Des = Config.Instance.GetTextById(skillProperty.GetProperty<int>(PID.Des, 0));
            // The name is the quality's color text followed by the localized skill name. A missing
            // name or description id falls back to text id 0.
            skills[0].Name = BagGoods.GetColorTextOfQualityType(quality) + Config.Instance.GetTextById(skillProperty.GetProperty<int>(PID.Name, 0));
        }

        if (hero.PassiveSkill > 0)
        {
            var quality = Config.GetSillQualityTypeByID(hero.PassiveSkill);
            Property skillProperty = Config.instance.GetRow(Config.Table.Skill, hero.PassiveSkill);
            if (skillProperty == null)
            {
                return;
            }

            skills[1].Open(this);
            skills[1].Icon = skillProperty.GetProperty<string>(PID.Icon, string.Empty);
            skills[1].Des = Config.Instance.GetTextById(skillProperty.GetProperty<int>(PID.Des, 0));
            skills[1].Name = BagGoods.GetColorTextOfQualityType(quality) + Config.Instance.GetTextById(skillProperty.GetProperty<int>(PID.Name, 0));
        }
    }

}
