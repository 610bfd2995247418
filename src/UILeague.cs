/*
 * Shows the player's league header (name, level, diamonds, gold, vigor against its VIP cap, a
 * prestige fill bar, VIP digits, title badge, team power and a card-type icon) and opens other
 * windows when these are tapped. OnInit wires the click handlers and subscribes to league,
 * formation and title-change events. OnDestroy removes the same subscriptions. The isFirstTimeSyn
 * flag is shared by the diamond, gold and vigor setters: OnOpen raises it so the first refresh
 * writes plain numbers, and UpdateLeagueInfo lowers it so later event-driven changes animate
 * through Utils.DynamicSetNum.
 */
using System;
using UnityEngine;

public class UILeague : UIWin
{
    public UISprite Header;
    public UILabel LeagueName;
    public UILabel LeagueLevel;
    public UILabel Diamonds;
    public UILabel Golds;
    public UILabel Vigor;
    public UISprite Nobility;
    public UILabel FightingPower;
    public UISprite ExpSlider;
    public GameObject VipListener;
    public Transform GratisIcon;
    public Transform MonthlyIcon;
    public UISprite VipNumLeft;
    public UISprite VipNumRight;

    /// <summary>
    /// Scale captured once in InitItem and passed to DynamicSetNum for the diamond label; gold and
    /// vigor keep their own captured scales.
    /// </summary>
    private Vector3 diamondSize;
    /// <summary>
    /// Starts at 0, matching the "0" text InitItem writes, so a first value of 0 can be skipped by
    /// the setter without leaving a wrong label.
    /// </summary>
    private int _diamond;
    public int Diamond
    {
        set
        {
            // An unchanged value does nothing, so reopening with the same count keeps the label as
            // it was last drawn.
            if (value != _diamond)
            {
                // Animates from the stored old count to the new one only after the first sync of
                // this opening; the first sync just writes the number.
                if (!isFirstTimeSyn)
                {
                    Utils.DynamicSetNum(Diamonds, diamondSize, _diamond, value); // 动态设置钻石
                }
                else
                {
                    Diamonds.text = value.ToString();
                }
                _diamond = value;
            }
        }
    }

    private Vector3 goldSize;
    private int _gold;
    public int Gold
    {
        set
        {
            if (value != _gold)
            {
                if (!isFirstTimeSyn)
                {
                    Utils.DynamicSetNum(Golds, goldSize, _gold, value); // 动态设置金币
                }
                else
                {
                    Golds.text = value.ToString();
                }
                _gold = value;
            }
        }
    }

    /// <summary>
    /// Starts at -1 so the first assignment, even 0, always differs from it and writes the label.
    /// </summary>
    private int vigorValue = -1;
    private Vector3 vigorTextSize;
    public int VigorValue
    {
        set
        {
            if (value != vigorValue)
            {
                HeroEraProto.LeagueBasicInfo league = CPlayerDataManger.Instance().leagueBasicInfo;
                int vipLevel = league.vip_level;
                if (!isFirstTimeSyn)
                {
                    Utils.DynamicSetNum(Vigor, vigorTextSize, vigorValue, value, 1f, 10, 0, "/"); // 动态设置体力
                }
                else
                {
                    // First sync writes current/max directly, e.g. 45 and a VIP cap of 120 give
                    // "45/120".
                    Vigor.text = value.ToString() + "/" + Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, vipLevel, PID.TiliMax, -1);
                }
                vigorValue = value;
            }
        }
    }

    public int VipNum
    {
        set
        {
            // Two-digit levels use two sprites: 12 gives left tex_font_1_36 and right
            // tex_font_2_36. For 7, the left name is replaced by tex_font_7_36 and the right
            // sprite is hidden. Level 0 still shows a digit here.
            string spriteNameLeft = "tex_font_" + (value / 10) + "_36";
            if (value > 9)
            {
                VipNumRight.enabled = true;
                string spriteNameRight = "tex_font_" + (value % 10) + "_36";
                VipNumRight.spriteName = spriteNameRight;
            }
            else
            {
                spriteNameLeft = "tex_font_" + (value % 10) + "_36";
                VipNumRight.enabled = false;
            }
            VipNumLeft.spriteName = spriteNameLeft;
        }
    }

    public int FightingPowerValue
    {
        set
        {
            // Zero or negative power leaves the label blank instead of showing 0.
            if (value > 0)
            {
                FightingPower.text = value.ToString();
            }
            else
            {
                FightingPower.text = string.Empty;
            }
        }
    }

    private void InitItem()
    {
        Diamonds.text = "0";
        Golds.text = "0";
        FightingPower.text = "0";
        Vigor.text = string.Empty;
        // Scales are read before any setter runs, so the animations start from the layout sizes.
        diamondSize = Diamonds.transform.localScale;
        goldSize = Golds.transform.localScale;
        vigorTextSize = Vigor.transform.localScale;
        UIEventListener.Get(VipListener).onClick = delegate(GameObject go)
        {
            // request ,wait for result then open ui vip 
            Vip.Instance.TryRequestRewardInfo(delegate()
            {
                UIManager.Instance().OpenWindow(WinID.UIVip);
                return;
            });
            return;
        };

        // Each label's parent object is the tap target, so the whole widget around the text
        // responds.
        UIEventListener.Get(LeagueName.transform.parent.gameObject).onClick = delegate(GameObject go)
        {
            UIManager.Instance().OpenWindow(WinID.UILeagueInfo);
        };

        UIEventListener.Get(Golds.transform.parent.gameObject).onClick = this.OnClickGold;

        UIEventListener.Get(Diamonds.transform.parent.gameObject).onClick = this.OnClickDiamond;

        UIEventListener.Get(Vigor.transform.parent.gameObject).onClick = this.OnClickVigor;

        // Title changes redraw the badge even when no league event fires.
        CPlayerDataManger.instance.actionNobilityLevelChanged += this.OnNobilityLevelChanged;
    }

    private void UpdateVipType()
    {
        GratisIcon.gameObject.SetActive(false);
        MonthlyIcon.gameObject.SetActive(false);
        // A positive monthly expiry wins. Only the monthly icon shows then, the free icon shows
        // only without it, and with neither both stay hidden.
        if (TimeSpan.FromSeconds(Vip.MonthlyCardExpiry).TotalSeconds > 0)
        {
            MonthlyIcon.gameObject.SetActive(true);
        }
        else if (Vip.VGratisLevel > 0)
        {
            GratisIcon.gameObject.SetActive(true);
        }
    }

    protected override void OnInit()
    {
        InitItem();
        InitNetwork();
    }

    bool isFirstTimeSyn = true;
    protected override void OnOpen(object[] args)
    {
        // Raised on every opening, so the first refresh after reopening writes values without
        // animation.
        isFirstTimeSyn = true;
        UpdateLeagueInfo(null);
        FightingPowerValue = FormationDataManager.instance.TeamPower;
    }

    void InitNetwork()
    {
        CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_FINISH_UPGRADE, UpdateLeagueInfo);
        CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, UpdateLeagueInfo);
        CSystemEventManager.AddListener(ESystemEventType.FormationUpdate, OnFormationUpdate);
	}

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_FINISH_UPGRADE, UpdateLeagueInfo);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, UpdateLeagueInfo);
        CSystemEventManager.RemoveListener(ESystemEventType.FormationUpdate, OnFormationUpdate);
        CPlayerDataManger.instance.actionNobilityLevelChanged -= this.OnNobilityLevelChanged;
    }

    void OnFormationUpdate(object obj)
    {
        // Changes while the header is hidden are ignored. OnOpen reads team power again, so the
        // label catches up on the next opening.
        if (gameObject.activeInHierarchy)
        {
            FightingPowerValue = FormationDataManager.instance.TeamPower;
        }
    }

    void UpdateLeagueInfo(object obj)
    {
        HeroEraProto.LeagueBasicInfo league = CPlayerDataManger.Instance().leagueBasicInfo;
        LeagueName.text = league.league_name;
        LeagueLevel.text = league.league_level.ToString();
        // These setters run while isFirstTimeSyn is still set, so during OnOpen they write text
        // directly.
        Diamond = league.diamond;
        Gold = league.gold;

        Header.spriteName = CPlayerDataManger.instance.RoleIcon;
		
        VigorValue = league.pve_energy;
		
        // The fill is current prestige over the level-up requirement, e.g. 300 of 1200 gives 0.25.
        int prestige = Config.Instance.GetColumn<int>(Config.Table.LeaguePrestige, league.league_level, PID.LevelUpPrestige, 0);
        this.ExpSlider.fillAmount = (float)league.prestige / prestige;

        VipNum = league.vip_level;

        // Cleared only after all setters ran, so later event-driven updates take the animated
        // path.
        isFirstTimeSyn = false;

        this.OnNobilityLevelChanged();

        this.UpdateVipType();
    }


    void OnClickGold(GameObject go)
    {
        // Resolves the shop entry for a fixed item id. It opens the buy window with that entry
        // while LimitNum is positive, and otherwise shows a tip. OnClickVigor follows the same
        // pattern for another item.
        var id = ShopDataManager.instance.GetShopIDByID(600001);
        if (ShopDataManager.instance.LimitNum(id) > 0)
        {
            UIManager.Instance().OpenWindow(WinID.UIBuy, null, new object[] { id });
        }
        else
        {
            UITipManager.Instance().ShowTip(1621);
        }
    }

    void OnClickVigor(GameObject go)
    {
 	    var id = ShopDataManager.instance.GetShopIDByID(600003);
        if (ShopDataManager.instance.LimitNum(id) > 0)
        {
            UIManager.Instance().OpenWindow(WinID.UIBuy, null, new object[] { id });
        }
        else
        {
            UITipManager.Instance().ShowTip(1621);
        }
    }

    void OnClickDiamond(GameObject go)
    {
        UIManager.Instance().OpenWindow(WinID.UICharge);
    }

    private void OnNobilityLevelChanged()
    {
        // A title with no icon text hides the badge rather than showing an empty sprite.
        string spriteName = Config.instance.GetColumn<string>(Config.Table.Title, CPlayerDataManger.instance.leagueBasicInfo.title_level, PID.Icon, string.Empty);
        if (string.IsNullOrEmpty(spriteName))
        {
            Nobility.enabled = false;
        }
        else
        {
            Nobility.enabled = true;
            this.Nobility.spriteName = spriteName;
        }
    }
}
