/*
 * Shows a popup with the player's league details: a formatted text block, VIP digits, role
 * portrait and title icon, plus a vigor cooldown line. InitItem runs once from OnInit. It finds
 * the widgets, appends the league id to the id label, loads the text templates and subscribes to
 * cooldown and title events, then draws once through OnNobilityLevelChanged. ShowLeageuInfo builds
 * the main text into str, and ShowLeaguePveTime extends str with the countdown, so str has to be
 * built first.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILeagueInfo : UIWin
{
    public UILeagueInfo()
    {
    }

    private Transform hTransform; // 本部件的Transform
    private GameObject info; //详细信息
    private UILabel infoUILabel;
    private List<UISprite> iconList = new List<UISprite>();
    private string infoText; // 信息文本
    private string infoTimeText; //信息文本

    private GameObject showVip_;
    private UISprite spriteVipNum1_;
    private UISprite spriteVipNum2_;
    private UISprite spriteNobilityIcon;

    private UISprite roleIcon;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    private void InitItem()
    {
        UILabel myID = this.transform.FindChild("pop/MyID").GetComponent<UILabel>();
        // Appends to the label's existing text; this runs once per OnInit, so the id is added a
        // single time.
        myID.text += CPlayerDataManger.Instance().leagueBasicInfo.league_id;

        hTransform = transform;
        GameObject pop = CUtilityFunction.GetGameObjectFindChild(hTransform, "pop");
        GameObject closeBtn = pop.transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(closeBtn).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(this);
        };

        info = CUtilityFunction.GetGameObjectFindChild(pop, "info");

        roleIcon = pop.transform.FindChild("Role").GetComponent<UISprite>();

        infoUILabel = CUtilityFunction.GetUILabelFindChild(info, "label");

        showVip_ = CUtilityFunction.GetGameObjectFindChild(pop, "show_vip");
        spriteVipNum1_ = CUtilityFunction.GetUISpriteFindChild(showVip_, "sprite_vip_num1");
        spriteVipNum2_ = CUtilityFunction.GetUISpriteFindChild(showVip_, "sprite_vip_num2");

        spriteNobilityIcon = this.transform.Find("pop/info/sprites/SpriteNobility").GetComponent<UISprite>();

        CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_TIME_UPGRADE, OnServerSendDownTime);
        infoText = Config.instance.GetTextById(12102);
        infoTimeText = Config.instance.GetTextById(12106);
        CPlayerDataManger.instance.actionNobilityLevelChanged += this.OnNobilityLevelChanged;

        // Draws immediately so the popup has content before the first title change or opening.
        this.OnNobilityLevelChanged();
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_TIME_UPGRADE, OnServerSendDownTime);
        CPlayerDataManger.instance.actionNobilityLevelChanged -= this.OnNobilityLevelChanged;
    }

    public void OnServerSendDownTime(object obj)
    {
        // Ignored while the popup is inactive; OnOpen recomputes the countdown through
        // ShowLeageuInfo.
        if (!gameObject.activeSelf)
        {
            return;
        }
        ShowLeaguePveTime();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);

        ShowLeageuInfo();
    }

    void ShowLeaguePveTime()
    {
        // Refreshes the stored cooldown before reading it, so the minutes reflect the current
        // moment.
        CPlayerDataManger.Instance().UpdatePveCDTime();
        int downTime = CPlayerDataManger.Instance().leagueBasicInfo.pve_cd_time;

         int curVigor = CPlayerDataManger.Instance().leagueBasicInfo.pve_energy;
        int vip = CPlayerDataManger.Instance().leagueBasicInfo.vip_level;
        int maxVigor = Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, vip, PID.TiliMax, 0);
        // The countdown is shown only while a cooldown runs and vigor is below the VIP cap.
        // Otherwise the label keeps the text last written to it.
        if (downTime > 0 && curVigor < maxVigor)
        {
            // Minutes are integer seconds divided by 60 plus one, e.g. 125 seconds gives 3, and
            // exactly 60 gives 2.
            infoUILabel.text = str + string.Format(infoTimeText, downTime / 60 + 1);
        }
    }

    public int MaxLeagueLevelID
    {
        get
        {
            // The number of ID entries in the prestige table serves as the highest level; equality
            // with league_level selects the max-level layout below.
            List<int> columns = Config.instance.GetColumn<int>(Config.Table.LeaguePrestige, PID.ID, null);
            if (null == columns)
            {
                UnityEngine.Debug.LogError("wrong title table");
            }

            return columns.Count;
        }
    }

    string str;
    void ShowLeageuInfo()
    {
        HeroEraProto.LeagueBasicInfo league = CPlayerDataManger.instance.leagueBasicInfo;
        int nobilityId = CPlayerDataManger.instance.leagueBasicInfo.title_level;
        // A title level of 0 is looked up as 1 for both the title name and the icon.
        if (nobilityId == 0)
        {
            nobilityId = 1;
        }
        // 称号
        string title = string.Empty;
        // Below level 20 a fixed text replaces the table title.
        if (CPlayerDataManger.instance.leagueBasicInfo.league_level < 20)//君主为20级
        {
            title = Config.Instance.GetTextById(36984);
        }
        else
        {
            int titleID = Config.instance.GetColumn<int>(Config.Table.Title, nobilityId, PID.NameID, 0);
            title = Config.instance.GetTextById(titleID).ToString();
        }

        string leaguetLevel = string.Empty;
        string leaguetPrestige = string.Empty;
        string leaguetPrestigeUp = string.Empty;
        // 最大等级
        if (MaxLeagueLevelID == league.league_level)
        {
            infoText = Config.instance.GetTextById(36990);
            leaguetLevel = Config.Instance.GetTextById(13107);
            leaguetPrestige = Config.Instance.GetTextById(13107);
            leaguetPrestigeUp = string.Empty;
        }
        else
        {
            infoText = Config.instance.GetTextById(12102);
            leaguetLevel = league.league_level.ToString();
            leaguetPrestige = league.prestige.ToString();
            leaguetPrestigeUp = Config.Instance.GetColumn<int>(Config.Table.LeaguePrestige, league.league_level, PID.LevelUpPrestige, 0).ToString();
        }

        // 信息格式化
        str = string.Format(infoText,
                    new object[]{ 
                        league.league_name, league.league_level, leaguetPrestige,
                        leaguetPrestigeUp,title, league.diamond, league.gold,
                        FormationDataManager.instance.TeamCommand, CPlayerDataManger.instance.CommandMax,
                        FormationDataManager.instance.TeamPower, league.pve_energy, 
                        Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, league.vip_level, PID.TiliMax, 0),
                        CPlayerDataManger.instance.NextMax
                    });
        infoUILabel.text = str;
        infoUILabel.font.verticalSpacing = 8;

        SetVipNum(league.vip_level);

        // Runs after str is set, since the countdown line is appended to it.
        ShowLeaguePveTime();

        // Unity's object test skips the portrait when the Role child is missing or destroyed.
        if (roleIcon)
            roleIcon.spriteName = CPlayerDataManger.instance.RoleIcon;

        spriteNobilityIcon.spriteName = Config.instance.GetColumn<string>(Config.Table.Title, nobilityId, PID.Icon, string.Empty);
    }

    void SetVipNum(int level)
    {
        // Level 0 hides the whole VIP group. Level 15 shows tex_font_1_36 and tex_font_5_36; level
        // 4 shows tex_font_4_36 with the second sprite disabled.
        if (level == 0)
        {
            showVip_.SetActive(false);
            return;
        }
        string spriteNameLeft = "tex_font_" + (level / 10) + "_36";
        showVip_.SetActive(true);
        if (level > 9)
        {
            spriteVipNum2_.enabled  = true;
            string spriteNameRight = "tex_font_" + (level % 10) + "_36";
            spriteVipNum2_.spriteName = spriteNameRight;
        }
        else
        {
            spriteNameLeft = "tex_font_" + (level % 10) + "_36";
            spriteVipNum2_.enabled = false;
        }
        spriteVipNum1_.spriteName = spriteNameLeft;
    }

    private void OnNobilityLevelChanged()
    {
        // Rebuilds the full text, because the title appears both in the formatted block and as the
        // icon.
        this.ShowLeageuInfo();
    }
}
