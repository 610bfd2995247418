/*
 * Shows one hero's final skill in a single icon item and sets up that item's left button. OnInit
 * finds the close button and the item, then subscribes UpdateSkill to the UpdateFinalSkill event,
 * and OnDestroy removes that listener. OnOpen stores the hero passed as the first argument and
 * redraws. Every later event redraws from that stored hero. UpdateSkill picks one of several
 * layouts depending on whether the hero has a final skill, has a nonzero onlyID, has the skill
 * active, and holds enough pieces.
 */
using UnityEngine;

public class UIFurySkill : UIWin
{
    GoodsIconItem skillItem;

    Hero hero;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitSkill();
        CSystemEventManager.AddListener(ESystemEventType.UpdateFinalSkill, UpdateSkill);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateFinalSkill, UpdateSkill);
    }

    void InitItem()
    {
        var btnClose = transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(btnClose).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
    }

    void InitSkill()
    {
        var skill = transform.FindChild("Skills/Grid/Item");

        skillItem = skill.GetComponent<GoodsIconItem>();
        skillItem.Init();
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);

        // Without a hero argument nothing is redrawn, and any hero stored by an earlier opening is
        // kept.
        if (args == null || args.Length < 1) return;

        hero = args[0] as Hero;
        UpdateSkill();
    }

    /// <summary>
    /// The unused object parameter lets this method be registered as the event listener. With no
    /// stored hero it does nothing.
    /// </summary>
    void UpdateSkill(object obj = null)
    {
        if (hero == null) return;

        if (hero.FinalSkillID > 0)
        {
            var skill = BagDataManager.instance.Create<SkillPiece>(hero.FinalSkillID);
            // If the skill can't be built, this returns before Open, so the item keeps whatever
            // was drawn last.
            if (skill == null) return;

            skillItem.Open(this);
            skillItem.Icon = skill.icon;
            skillItem.Des = Config.Instance.GetTextById(skill.desID);
            skillItem.Name = BagGoods.GetColorTextOfQualityType(skill.qualityType) + skill.name;
            // The level-requirement text shows only while the skill is inactive. Below, it turns
            // red when hero.lev is under FinalSkillLevLimit.
            skillItem.Info = hero.finalSkillActive ? string.Empty : string.Format(Config.instance.GetTextById(37024), hero.FinalSkillLevLimit);
            var numLabel = skillItem.transform.FindChild("Num").GetComponent<UILabel>();
            numLabel.color = Color.green;
            var info = skillItem.transform.FindChild("Info").GetComponent<UILabel>();
            info.color = Color.green;
            var icon = skillItem.transform.FindChild("Icon").GetComponent<UISprite>();
            // The icon starts gray and is un-grayed only in the branch where the skill is active.
            Utils.Instance.SetGray(icon, true);

            var piece = SkillPiece.GetSkillPiece(hero.FinalSkillID);
            var pieceCount = piece == null ? 0 : piece.count;
            // For example, level 30 with a limit of 30 passes, but level 29 fails.
            var isLevelUpgrade = hero.lev >= hero.FinalSkillLevLimit;

            // A hero whose onlyID is 0 takes the else branch: the piece count is blank and the
            // button is disabled.
            if (hero.onlyID != 0)
            {
                skillItem.Num = hero.finalSkillActive ? string.Empty : string.Format("{0}:{1}/{2}", Config.instance.GetTextById(37021), pieceCount, hero.FinalSkillNumLimit);
                if (hero.finalSkillActive)
                {
                    Utils.Instance.SetGray(icon, false);
                    skillItem.BtnLName = Config.instance.GetTextById(13019);
                    Utils.SetButtonEanble(skillItem.BtnL, false);
                    // Setting onClick to null drops any handler that an earlier redraw attached.
                    UIEventListener.Get(skillItem.BtnL).onClick = null;
                }
                else
                {
                    // With enough pieces (for example 10 with a limit of 10), label 37023 is used.
                    // The button is enabled only when the level is met, and a click sends
                    // hero.onlyID to the server.
                    if (pieceCount >= hero.FinalSkillNumLimit)
                    {
                        if (!isLevelUpgrade) info.color = Color.red;

                        skillItem.BtnLName = Config.instance.GetTextById(37023);
                        Utils.SetButtonEanble(skillItem.BtnL, isLevelUpgrade);
                        UIEventListener.Get(skillItem.BtnL).onClick = (go) => 
                        {
                            HeroDataManager.instance.SendToServerFinalSkill(hero.onlyID);
                        };
                    }
                    else
                    {
                        // With too few pieces, the count turns red and the button is always
                        // enabled. Clicking it closes this window and opens UICollect with the
                        // skill ID.
                        if (!isLevelUpgrade) info.color = Color.red;
                        
                        numLabel.color = Color.red;
                        skillItem.BtnLName = Config.instance.GetTextById(11065);
                        Utils.SetButtonEanble(skillItem.BtnL, true);
                        UIEventListener.Get(skillItem.BtnL).onClick = (go) => 
                        {
                            UIManager.Instance().CloseWindow(this);
                            UIManager.Instance().OpenWindow(WinID.UICollect, null, skill.ID);
                        };
                    }
                }
            }
            else
            {
                skillItem.BtnLName = Config.instance.GetTextById(37023);
                if (!isLevelUpgrade) info.color = Color.red;
                skillItem.Num = string.Empty;
                Utils.SetButtonEanble(skillItem.BtnL, false);
            }
        }
        else
        {
            // When the hero has no final skill, the item shows text 13155 with empty fields and a
            // disabled button.
            skillItem.Open(this);
            skillItem.Des = Config.Instance.GetTextById(13155);
            skillItem.Name = string.Empty;
            skillItem.Info = string.Empty;
            skillItem.Num = string.Empty;
            skillItem.BtnLName = Config.instance.GetTextById(37023);
            Utils.SetButtonEanble(skillItem.BtnL, false);
        }
    }

}
