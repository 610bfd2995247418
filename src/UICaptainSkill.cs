/*
 * Lets the player refresh a captain's header skill and keep the result. OnOpen takes the captain's
 * unique id, shows its current skill in the Current slot and clears the Replace slot. Refresh
 * sends a learn request, and the RefreshSkill event later fills the Replace slot with the returned
 * skill id after a short effect. Save sends a save request, and the SaveSkill event moves the
 * saved id into the Current slot and clears Replace. Guide steps advance after the open animation,
 * after each server reply and on closing.
 */
using UnityEngine;

/// <summary>
/// 队长升级技能弹窗
/// </summary>
public class UICaptainSkill : UIWin
{
    /// <summary>
    /// This icon is shown in a slot that has no skill, or whose id has no Skill table row.
    /// </summary>
    public const string kDefaultIcon = "icon_common_headerskill";
    /// <summary>
    /// The number of diamonds needed for a refresh once no free refreshes remain.
    /// </summary>
    private const int kDiamond = 20;
    /// <summary>
    /// Marks an empty skill slot and an unset captain id.
    /// </summary>
    private const int kInvalidID = -1;

    private static readonly string kUICaptainSkillName = "UICaptainSkill/";
    private static readonly string kRefreshButtonName = "RefreshBtn";
    private static readonly string kSaveButtonName = "SaveBtn";
    private static readonly string kRefreshTipsName = "RefreshTips";
    private static readonly string kCloseButtonName = "CloseBtn";

    /// <summary>
    /// These arrays are indexed by SkillType: element 0 names the current-skill widget and element
    /// 1 names the replacement widget.
    /// </summary>
    private static readonly string[] kSkillIcon = new string[] { "CurrentSkillIcon", "ReplaceSkillIcon" };
    private static readonly string[] kSkillName = new string[] { "CurrentSkillName", "ReplaceSkillName" };
    private static readonly string[] kSkillDesc = new string[] { "CurrentSkillDesc", "ReplaceSkillDesc" };
    /// <summary>
    /// Element 0 is the button label used while free refreshes remain; element 1 is the label used
    /// once they run out.
    /// </summary>
    private static readonly string[] kRefreshButtonText = new string[] { "免费刷新", "付费刷新" };

    private enum SkillType
    {
        kCurrent = 0,
        kReplace = 1,
        kCount = 2
    }

    private UIButton _refreshBtn;
    private UIButton _saveBtn;
    private UILabel _refreshTips;
    private UILabel _refreshBtnText;
    private UIButton _closeBtn;

    private UISprite[] _skillIcons = new UISprite[(int)SkillType.kCount];
    private UILabel[] _skillNames = new UILabel[(int)SkillType.kCount];
    private UILabel[] _skillDesc = new UILabel[(int)SkillType.kCount];

    long _currentRecruitID;

    private GameObject skillGainVfx;
    private UILabel tip;

    protected override void OnInit()
    {
        base.OnInit();

        // The listeners are added once per window instance and removed in OnDestroy. Because they
        // outlive closing, the handlers check that the window is shown before touching widgets.
        CSystemEventManager.AddListener(ESystemEventType.RefreshSkill, OnRefreshReturn);
        CSystemEventManager.AddListener(ESystemEventType.SaveSkill, OnSaveReturn);

        for (int i = 0; i < (int)SkillType.kCount; i++)
        {
            _skillIcons[i] = transform.FindChild(kSkillIcon[i]).GetComponent<UISprite>();
            _skillNames[i] = transform.FindChild(kSkillName[i]).GetComponent<UILabel>();
            _skillDesc[i] = transform.FindChild(kSkillDesc[i]).GetComponent<UILabel>();
        }
        _refreshBtn = transform.FindChild(kRefreshButtonName).GetComponent<UIButton>();
        UIEventListener.Get(_refreshBtn.gameObject).onClick = OnRefreshButtonClick;
        _refreshBtnText = _refreshBtn.GetComponentInChildren<UILabel>();
        _refreshTips = transform.FindChild(kRefreshTipsName).GetComponent<UILabel>();
        _refreshTips.gameObject.SetActive(false);

        _saveBtn = transform.FindChild(kSaveButtonName).GetComponent<UIButton>();
        UIEventListener.Get(_saveBtn.gameObject).onClick = OnSaveButtonClick;

        _closeBtn = transform.FindChild(kCloseButtonName).GetComponent<UIButton>();
        UIEventListener.Get(_closeBtn.gameObject).onClick = OnCloseButtonClick;

        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        };

        skillGainVfx = transform.Find("EF_NewSkill").gameObject;
        tip = transform.FindChild("Tip").GetComponent<UILabel>();
    }

    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.RefreshSkill, OnRefreshReturn);
        CSystemEventManager.RemoveListener(ESystemEventType.SaveSkill, OnSaveReturn);
    }

    protected override void OnOpen(params object[] args) //可用参数:从 外部传进来的队长唯一编号
    {
        base.OnOpen(args);
        if (args == null)
        {
            return;
        }

        if (args.Length < 1)
        {
            return;
        }
        // args[0] must be a boxed long. An int boxed as an object throws InvalidCastException on
        // this unboxing.
        _currentRecruitID = (long)args[0];

        skillGainVfx.SetActive(false);
        CheckRemainFreeCount();
        // The current slot is filled only for a valid id. The Replace slot is cleared on every
        // open, so a candidate from an earlier session is not shown.
        if (_currentRecruitID != kInvalidID)
        {
            Hero curHero = MonoSingleton<HeroDataManager>.instance.GetHero(_currentRecruitID);
            ResetSkillStatus(SkillType.kCurrent, curHero.headerSkill);
        }

        ResetSkillStatus(SkillType.kReplace, kInvalidID);
    }
    protected override void OnClose()
    {
        base.OnClose();
        // The id is cleared so no captain stays selected after the window closes.
        _currentRecruitID = kInvalidID;
    }

    private void OnRefreshButtonClick(GameObject o)
    {
        // A 3-second greyed cooldown blocks repeated clicks, and OnRefreshReturn ends it early
        // when the reply arrives.
        if (!Utils.CheckCDWithGray(_refreshBtn.gameObject, 3f))
            return;
        // The request is refused with a tip only when no free refresh remains and the player has
        // fewer than 20 diamonds.
        if (MonoSingleton<HeroDataManager>.instance.RemainRefreshNum <= 0
            && MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.diamond < kDiamond)
        {
            UITipManager.Instance().ShowTip(20003);
            return;
        }
        skillGainVfx.SetActive(false);
        MonoSingleton<HeroDataManager>.instance.SendToServerLearnSkill(_currentRecruitID);
    }

    private void OnRefreshReturn(object obj)
    {
        if (!IsOpen())
        {
            return;
        }

        Utils.StopCDWithGray(_refreshBtn.gameObject);

        // The new-skill effect plays first and the Replace slot is filled 0.8 s later. The window
        // is checked again inside the delay because it may close meanwhile.
        skillGainVfx.SetActive(true);
        Utils.Instance.DelayCall(0.8f, () =>
        {
            if (!IsOpen())
            {
                return;
            }

            // The event payload must be the new skill id boxed as an int.
            int skillID = (int)obj;
            CheckRemainFreeCount();
            ResetSkillStatus(SkillType.kReplace, skillID);
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        });
    }

    private void ResetSkillStatus(SkillType type, int skillid)
    {
        bool hasSkill = skillid != kInvalidID;

        // The slot is reset to the default icon and empty texts first, so an id without a Skill
        // table row leaves the slot blank.
        _skillIcons[(int)type].spriteName = kDefaultIcon;
        _skillNames[(int)type].text = string.Empty;
        _skillDesc[(int)type].text = string.Empty;
        if (hasSkill)
        {
            Property skill = Config.instance.GetRow(Config.Table.Skill, skillid);
            if (skill != null)
            {
                // The quality is the last decimal digit of the skill id, and it picks the name
                // colour. For example, id 1203 gives quality 3.
                int quality = skillid % 10;
                QualityType qt = (QualityType)quality;
                _skillIcons[(int)type].spriteName = skill.GetProperty<string>(PID.Icon, string.Empty);
                _skillNames[(int)type].text = BagGoods.GetColorTextOfQualityType(qt) + Config.Instance.GetTextById(skill.GetProperty<int>(PID.Name));
                _skillDesc[(int)type].text = Config.Instance.GetTextById(skill.GetProperty<int>(PID.Des));
            }
        }
        if (type == SkillType.kReplace)
        {
            // Save is enabled whenever the Replace slot was given a skill id, even one with no
            // table row. The tip text 37122 shows only while the slot is empty.
            Utils.SetButtonEanble(_saveBtn.gameObject, hasSkill);
            tip.text = hasSkill ? string.Empty : Config.instance.GetTextById(37122);
        }
    }

    private void OnSaveButtonClick(GameObject go)
    {
        // A 1-second cooldown throttles save requests.
        if (!Utils.Instance.CheckCDTime(_saveBtn.gameObject, 1.0f))
        {
            return;
        }

        MonoSingleton<HeroDataManager>.instance.SendToServerSaveSkill();
    }

    private void OnSaveReturn(object obj)
    {
        // Unlike the refresh handler, this one checks activeInHierarchy rather than IsOpen.
        if (this.gameObject.activeInHierarchy)
        {
            skillGainVfx.SetActive(false);
            int skillid = (int)obj;
            ResetSkillStatus(SkillType.kCurrent, skillid);
            ResetSkillStatus(SkillType.kReplace, kInvalidID);
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        }
    }

    private void CheckRemainFreeCount()
    {
        // A RemainRefreshNum above zero means the next refresh is free. Otherwise the paid label
        // and the refresh tips are shown.
        bool haveFree = MonoSingleton<HeroDataManager>.instance.RemainRefreshNum > 0;
        if (haveFree)
        {
            _refreshBtnText.text = kRefreshButtonText[0];
            _refreshTips.gameObject.SetActive(false);
        }
        else
        {
            _refreshBtnText.text = kRefreshButtonText[1];
            _refreshTips.gameObject.SetActive(true);
        }
    }

    private void OnCloseButtonClick(GameObject go)
    {
        UIManager.Instance().CloseWindow(this);
        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
    }
}
