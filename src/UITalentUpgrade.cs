/*
 * Shows one goddess-talent node in a window of three skill slots, with upgrade and reset buttons
 * and labels for remaining points and owned crystals. OnInit finds the child widgets by name once,
 * wires click handlers that send learn, upgrade and reset requests, and subscribes to the talent
 * update event. OnOpen, and each GODDESS_TALENT_UPDATE while the window is open, pass the node to
 * OnNodeUpdate. OnNodeUpdate records the node level, fills each slot through Slot.SetProperty and
 * recomputes the cost tips. The click handlers read currentNodeLv when clicked, so they act on
 * whichever node was drawn last.
 */
using UnityEngine;
using GameCmd;
using evdevan.DataAccess;

public class UITalentUpgrade : UIWin
{
    /// <summary>
    /// Holds the widgets of one skill slot, filled by InitilizeComs from the child objects named
    /// "Slot0" to "Slot2".
    /// </summary>
    class Slot
    {
        public GameObject gameObject;
        public UISprite Icon;
        public UILabel Name;
        public UILabel Level;
        public UILabel LevelTxt;
        public UILabel Desc;
        public UIButton Learn;
        public UILabel Tip;

        /// <summary>
        /// Draws the skill in one of three states. Learned shows the level and a max-level or
        /// upgrade tip. Learnable shows the Learn button, but only when the node is not learned and
        /// its talent is opened. Otherwise the slot is greyed through SetButtonColor(false). The
        /// effect for upgrade plays in the learned state only.
        /// </summary>
        public void SetProperty(GoddessTalent.TalentSkill skill, bool hasNotLearned, bool hasTalentOpened, bool upgrade)
        {
            var prop = skill.GetProperty();
            // Slots are reused for every node drawn, so a missing property blanks each field and
            // hides Learn rather than leaving the previous skill's values on screen.
            if (prop == null)
            {
                Main.LogError("Invalid Property.");
                Icon.spriteName = string.Empty;
                Desc.text = string.Empty;
                Tip.text = string.Empty;
                Learn.gameObject.SetActive(false);
                Level.text = string.Empty;
                Name.text = string.Empty;
                return;
            }
			
            Icon.spriteName = prop.GetProperty<string>(PID.Icon);
            Desc.text = Config.GetLanguageWithArgs(prop.GetProperty<int>(PID.Des), 
                BuffHelper.GetEffectDesc(prop.GetProperty<int>(PID.ID)));
            Name.text = Config.GetLanguageWithArgs(prop.GetProperty<int>(PID.Name));

            // Cleared first because the branches below set it only for max level or a verified
            // upgrade; a learned skill in neither case ends with an empty tip.
            Tip.text = string.Empty;
            if (skill.HasLearned)
            {
                Learn.gameObject.SetActive(false);
               
                Level.text = skill.Level.ToString();
                Level.gameObject.SetActive(true);
                LevelTxt.gameObject.SetActive(true);

                if (skill.IsMaxLevel)
                {
                    // The string from ToHexString goes in front of the text to tint the tip red;
                    // the upgrade tip below is tinted green the same way.
                    Tip.text = Color.red.ToHexString() + Config.instance.GetTextById(UITalentUpgrade.kMaxLvTipID);
                }
                else if (skill.VerifyLevelUpgrade)
                {
                    Tip.text = Color.green.ToHexString() + Config.instance.GetTextById(UITalentUpgrade.kUpgradeTipID);
                }

                Utils.SetButtonColor(gameObject, true);

                // True only when called from the update event, so opening the window draws the
                // slot without the effect.
                if (upgrade)
                {
                    Magic.PlayMagic("herocombin", "@", Icon.transform, GamePoolType.UIMagic, 0.0f, null, null);
                }
            }
            else if (hasNotLearned && hasTalentOpened)
            {
                Learn.gameObject.SetActive(true);
                Level.gameObject.SetActive(false);
                LevelTxt.gameObject.SetActive(false);
                Utils.SetButtonColor(gameObject, true);
            }
            else
            {
                Learn.gameObject.SetActive(false);
                Level.gameObject.SetActive(false);
                LevelTxt.gameObject.SetActive(false);
                Utils.SetButtonColor(gameObject, false);
            }
        }
    }

    /// <summary>
    /// Child object names looked up by InitilizeComs; kTip is found both inside each slot and under
    /// the Upgrade and Reset buttons.
    /// </summary>
    const string kSlotName      = "Slot";
    const string kSlotIcon      = "Icon";
    const string kSlotLv        = "Lv";
    const string kSlotLvBg      = "LVbg";
    const string kSlotDesc      = "Desc";
    const string kSlotLearn     = "Learn";

    const string kTip           = "Tip";
    const string kRemain        = "Remain";
    const string kUpgrade       = "Upgrade";
    const string kReset         = "Reset";
    const string kName          = "Name";
    const string kClose         = "Close";
    const string kCrystal       = "Crystal";
    const string kTitle         = "Title";

    const int    kUpgradeTipID  = 36026; //体系已可突破升级
    const int    kMaxLvTipID    = 13107; //已达当前体系突破最大等级
    const int    kConsumeGoldTipID = 36011;//需要消耗金币:
    const int    kConsumeDiamondTipID = 36012;//需要消耗神石：
    const int    kRemainTipID          = 36010; //剩余神格数量：{0}
    const int    kConsumeResetTipID    = 36085; //需要消耗钻石：{0}
    const int    kCompensationTipID    = 36025; //本次重置成功，返回消耗的{0}
    const int    kCrystalTipID         = 36013; //拥有的神石数量：
    const int    kTitleTipID           = 36027; //强化神格Lv{0}

    const int    kResetTip = 37114; // 你确定要重置当前体系的神格么？

    UILabel      lblTitle;
    UIButton     btnUpgrade;
    UILabel      lblUpgradeTip;
    UIButton     btnReset;
    UILabel      lblResetTip;
    UILabel      lblRemainTip;
    Transform    btnClose;
    UILabel      lblCrystalTip;

    /// <summary>
    /// OpenLevel of the node last drawn; it is the key for Learn, Upgrade, Reset and the
    /// remaining-point lookup.
    /// </summary>
    int currentNodeLv = 0;

    /// <summary>
    /// Fixed at three, matching the loops in InitilizeComs and InitilizeComEvents.
    /// </summary>
    readonly Slot[] slots = new Slot[3];

    /// <summary>
    /// Widgets must be found before InitilizeComEvents attaches handlers to them.
    /// </summary>
    protected override void OnInit()
    {
        InitilizeComs();
        InitilizeComEvents();
        InitilizeUIEvents();
    }

    protected override void OnOpen(object[] args)
    {
        // Expects exactly one argument, the node; any other count logs an error and leaves the
        // window showing its previous contents.
        if (args.Length != 1)
        {
            Main.LogError("Got invalid parameters on open.");
            return;
        }

        // The as cast gives null for any other type, which OnNodeUpdate logs and ignores.
        OnNodeUpdate(args[0] as GoddessTalent.TalentNode, false);
    }

    void OnNodeUpdate(GoddessTalent.TalentNode node, bool upgrade)
    {
        if (node == null)
        {
            Main.LogError("Got invalid parameters on open.");
            return;
        }

        this.currentNodeLv = node.OpenLevel;

        this.lblTitle.text = Config.GetLanguageWithArgs(kTitleTipID, this.currentNodeLv);

        bool hasNotLearned = !node.HasLearned;
        // Costs below are looked up for skillLv + 1, the next level: a node at level 3 shows the
        // cost of level 4.
        int skillLv = node.Level;
        int i = 0;
        // i is captured by the lambda and incremented per skill, so slots fill from index 0 in the
        // order ForEach yields skills.
        node.ForEach((skill) =>
        {
            slots[i++].SetProperty(skill, hasNotLearned, node.HasTalentOpened, upgrade);
        });

        // Both tips are cleared before recomputing because the diamond text is appended with +=.
        this.lblUpgradeTip.text = string.Empty;
        this.lblResetTip.text = string.Empty;

        this.lblCrystalTip.text = Config.GetLanguageWithArgs(kCrystalTipID, GoddessTalent.Instance.TalentCrystals);

        // Upgrade and reset stay hidden until the node has been learned.
        if (hasNotLearned)
        {
            this.btnUpgrade.gameObject.SetActive(false);
            this.btnReset.gameObject.SetActive(false);
        }
        else
        {
            this.btnUpgrade.gameObject.SetActive(true);
            this.btnReset.gameObject.SetActive(true);

            // At max level the button is disabled and no cost is computed, leaving the upgrade tip
            // empty.
            if (node.IsMaxLevel)
            {
                Utils.SetButtonEanble(this.btnUpgrade.gameObject, false);
            }
            else
            {
                Utils.SetButtonEanble(this.btnUpgrade.gameObject, true);

                var gold = GoddessTalent.GetGoldExpend(skillLv + 1);
                // A zero or negative cost adds no gold line.
                if (gold > 0)
                {
                    this.lblUpgradeTip.text = Config.GetLanguageWithArgs(kConsumeGoldTipID, gold);
                }

                var diamond = GoddessTalent.GetDiamondExpend(skillLv + 1);
                // Three cases by crystals owned. With none, the consume-diamond text is used. With
                // enough, text 36029 gets the cost. Otherwise text 36030 gets the owned count and
                // the shortfall: a cost of 50 with 20 crystals passes 20 and 30.
                if (diamond > 0)
                {
                    int userCrystals = GoddessTalent.Instance.TalentCrystals;
                    if (userCrystals <= 0)
                    {
                        this.lblUpgradeTip.text += Config.GetLanguageWithArgs(kConsumeDiamondTipID, diamond);
                    }
                    else if (userCrystals >= diamond)
                    {
                        this.lblUpgradeTip.text += Config.GetLanguageWithArgs(36029, diamond);
                    }
                    else
                    {
                        this.lblUpgradeTip.text += Config.GetLanguageWithArgs(36030, 
                            userCrystals, diamond - userCrystals);
                    }
                }
            }

            // The reset cost is SumDiamondExpend(1, skillLv) halved with integer division, so a
            // sum of 25 shows 12; a result of 0 leaves the reset tip empty.
            var resetExpend = GoddessTalent.SumDiamondExpend(1, skillLv) / 2;
            if (resetExpend > 0)
            {
                this.lblResetTip.text = Config.GetLanguageWithArgs(kConsumeResetTipID, resetExpend);
            }
        }

        // Shown whether or not the node is learned, using the level recorded above.
        var remainPoints = GoddessTalent.Instance.GetRemainTalentPoints(this.currentNodeLv);

        this.lblRemainTip.text = Config.GetLanguageWithArgs(kRemainTipID, remainPoints);
    }

    protected override void OnClose()
    {

    }

    void InitilizeComs()
    {
        for (int i = 0; i < 3; i++)
        {
            var slot = transform.FindChild(kSlotName + i);
            slots[i] = new Slot();
            slots[i].gameObject = slot.gameObject;
            slots[i].Icon = slot.FindChild(kSlotIcon).GetComponent<UISprite>();
            slots[i].Name = slot.FindChild(kName).GetComponent<UILabel>();
            slots[i].Level = slot.FindChild(kSlotLv).GetComponent<UILabel>();
            slots[i].LevelTxt = slot.FindChild(kSlotLvBg).GetComponent<UILabel>();
            slots[i].Desc = slot.FindChild(kSlotDesc).GetComponent<UILabel>();
            slots[i].Learn = slot.FindChild(kSlotLearn).GetComponent<UIButton>();
            slots[i].Tip = slot.FindChild(kTip).GetComponent<UILabel>();
        }

        btnUpgrade = transform.FindChild(kUpgrade).GetComponent<UIButton>();
        // Each button's tip label is a child of that button, not of the window root.
        lblUpgradeTip = btnUpgrade.transform.FindChild(kTip).GetComponent<UILabel>();
        lblUpgradeTip.text = string.Empty;

        btnReset = transform.FindChild(kReset).GetComponent<UIButton>();
        lblResetTip = btnReset.transform.FindChild(kTip).GetComponent<UILabel>();
        lblResetTip.text = string.Empty;

        lblRemainTip = transform.FindChild(kRemain).GetComponent<UILabel>();
        lblCrystalTip = transform.FindChild(kCrystal).GetComponent<UILabel>();

        // Kept as a Transform and null-checked before its handler is attached.
        btnClose = transform.FindChild(kClose);
        lblTitle = transform.FindChild(kTitle).GetComponent<UILabel>();
    }

    void InitilizeComEvents()
    {
        for (int i = 0; i < 3; i++)
        {
            // Copied into a fresh local each iteration so every closure keeps its own slot number
            // instead of the final value of i.
            int slot = i + 1;/* Net msg's slot starting from 1 */
            UIEventListener.Get(slots[i].Learn.gameObject).onClick = (go) =>
            {
                GoddessTalent.Instance.Learn(this.currentNodeLv, slot);
            };
        }

        UIEventListener.Get(btnUpgrade.gameObject).onClick = (go) =>
        {
            GoddessTalent.Instance.Upgrade(this.currentNodeLv);
        };

        UIEventListener.Get(btnReset.gameObject).onClick = (go) =>
        {
            // Reset is sent only after the confirmation callback reports true.
            UITipManager.Instance().ShowTip(kResetTip, (b) =>
                {
                    if (b)
                    {
                        GoddessTalent.Instance.Reset(this.currentNodeLv);
                    }
                });
        };

        if (btnClose != null)
        {
            UIEventListener.Get(btnClose.gameObject).onClick = (go) =>
            {
                UIManager.Instance().CloseWindow(this);
            };
        }
    }

    void InitilizeUIEvents()
    {
        // Removed again in OnDestroy.
        CSystemEventManager.AddListener(ESystemEventType.GODDESS_TALENT_UPDATE, OnTalentNodeUpdate);
    }

    void OnTalentNodeUpdate(object o)
    {
        // Updates that arrive while closed are dropped; the next OnOpen redraws from its argument.
        if (IsOpen())
        {
            // Show the upgrade tips on good update.
            OnNodeUpdate(o as GoddessTalent.TalentNode, true);
        }
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.GODDESS_TALENT_UPDATE, OnTalentNodeUpdate);
    }
}
