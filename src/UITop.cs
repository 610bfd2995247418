/*
 * Three NGUI windows built on UIWin: a leaderboard with three ranking tabs, a panel of
 * star-threshold treasure boxes for the selected dungeon zone, and a VIP level and privilege
 * screen. Each window finds its child widgets by path in OnInit and subscribes to
 * CSystemEventManager events that it unsubscribes from in OnDestroy. On open, and again whenever a
 * subscribed event fires, it refreshes its widgets from the singleton data stores (TopDataManager,
 * DunData, Vip). The treasure window rebuilds its box list from templates on every refresh, and a
 * confirmed reward claim fires the same event that triggers that rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Leaderboard window whose tabs each drive one UIPage; every row is filled through OnItemLoad, and
/// the rank shown comes from the row object's name.
/// </summary>
public class UITop : UIWin
{
    UILabel title;
    UILabel tabName;
    UILabel me;
    UITab tab;

    /// <summary>
    /// Indexed by the integer value of UITopType, so only the enum values 0 to 2 have a slot here.
    /// </summary>
    UIPage[] itemPages = new UIPage[3];
    /// <summary>
    /// Kept between opens: an open without arguments switches back to whichever tab was requested
    /// last.
    /// </summary>
    string tabIndex = string.Empty;

    /// <summary>
    /// Set when the window is opened in the mode that shows only the power tab; the close handler
    /// reads it to restore the hidden tabs.
    /// </summary>
    bool IsPvp = false;

    GameObject TabLevel;
    GameObject TabBeauty;

    #region unity

    /// <summary>
    /// InitItem and InitTab must both finish before any event can reach OnUpdatePage, because that
    /// handler uses tab.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitTab();

        // All three ranking events go to the same handler, which redraws whichever tab is current
        // instead of the tab the event refers to.
        CSystemEventManager.AddListener(ESystemEventType.EN_Power_Update, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.EN_Grade_Update, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.EN_Beauty_Update, OnUpdatePage);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Power_Update, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Grade_Update, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Beauty_Update, OnUpdatePage);
    }

    void InitItem()
    {
        GameObject close = transform.FindChild("Close").gameObject;
        // Closing a window opened in single-tab mode shows the other tabs again, so the next
        // normal open has all tabs.
        UIEventListener.Get(close).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(this);

            if (IsPvp)
            {
                IsPvp = false;
                Reset();
            }
        };

        tabName = transform.FindChild("TabName").GetComponent<UILabel>();
        me = transform.FindChild("Me").GetComponent<UILabel>();

        // Kept so OnlyShowAthletics and Reset can switch these two tab buttons on and off.
        TabLevel = transform.FindChild("Tab/Grade").gameObject;
        TabBeauty = transform.FindChild("Tab/Beauty").gameObject;
    }

    /// <summary>
    /// Connects each tab item to its page by parsing the item's GameObject name as a UITopType, so
    /// those names must match the enum names exactly.
    /// </summary>
    void InitTab()
    {
        tab = GetComponent<UITab>();
        if (!tab)
        {
            Main.LogError("tab is null");
            return;
        }

        tab.Init();
        // Power is the default tab, used when no other tab has been selected.
        tab.DefaultTab = UITopType.Power.ToString();

        // 遍历所有page
        foreach (WinItem item in tab.Items)
        {
            // Enum.Parse throws for a name that is not a UITopType member; the catch logs the
            // exception and moves on, so one badly named item does not stop the other pages from
            // loading.
            try
            {
                // page名
                UITopType type = (UITopType)System.Enum.Parse(typeof(UITopType), item.name);

                UIPage page = item as UIPage;
                if (!page)
                {
                    Main.LogError(string.Format("there is no page named {0}", item.name));
                    continue;
                }

                page.Init();
                page.gameObject.SetActive(false);
                page.OnItemLoad = OnItemLoad;

                // A page stays inactive until its tab is opened, and every page shares OnItemLoad
                // to fill its rows.
                itemPages[(int)type] = page;
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                continue;
            }
        }

        // The handler is attached only after itemPages is filled, so a tab switch never finds an
        // empty slot for a valid page.
        tab.onSwitchTab = onSwitchTab;
    }


    /// <summary>
    /// args[0] is a UITopType that selects the tab; an optional args[1] equal to 0 turns on
    /// single-tab mode.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        tab.Open(this);

        if (args != null && args.Length > 0)
        {
            tabIndex = ((UITopType)args[0]).ToString();

            // A second argument other than 0 leaves the tab set as it is. The cast to int throws
            // if that argument is not a boxed int.
            if (args.Length > 1 && (int)args[1] == 0)
            {
                IsPvp = true;
                OnlyShowAthletics();
            }
        }

        // Runs on every open, so the selected page is requested and redrawn even when the tab was
        // already current.
        tab.SwitchTo(tabIndex);
    }


    /// <summary>
    /// For the chosen tab, sends the ranking request, opens the page and loads whatever data
    /// TopDataManager holds right now. The update events registered in OnInit run this method again
    /// through OnUpdatePage.
    /// </summary>
    void onSwitchTab(UITab.TabItem tabItem)
    {
        UITopType index = UITab.ToIndex<UITopType>(tabItem);
        // Max is the sentinel value meaning no valid tab, so there is no page to show.
        if (index == UITopType.Max)
        {
            return;
        }

        UIPage page = itemPages[(int)index];
        page.GoToPage(0); // 回顶部

        // The three cases are alike except for which request is sent and which cached list and own
        // position are shown.
        switch (index)
        {
            case UITopType.Power:
                MonoSingleton<TopDataManager>.instance.LeaguePowerReq();
                page.Open(this);
                page.SetData(MonoSingleton<TopDataManager>.instance.PowerInfo);
                SetPosInfo(MonoSingleton<TopDataManager>.instance.PowerPos);
                break;
            case UITopType.Grade:
                MonoSingleton<TopDataManager>.instance.LeagueLevReq();
                page.Open(this);
                page.SetData(MonoSingleton<TopDataManager>.instance.LevInfo);
                SetPosInfo(MonoSingleton<TopDataManager>.instance.LevPos);
                break;
            case UITopType.Beauty:
                MonoSingleton<TopDataManager>.instance.LeagueBeautyReq();
                page.Open(this);
                page.SetData(MonoSingleton<TopDataManager>.instance.BeautyInfo);
                SetPosInfo(MonoSingleton<TopDataManager>.instance.BeautyPos);
                break;
        }
    }

    /// <summary>
    /// A positive position shows the configured label followed by the rank; with pos = 5 the text
    /// is the label text, a colon, then 5. Zero or a negative value shows the alternative text
    /// instead.
    /// </summary>
    void SetPosInfo(int pos)
    {
        if (pos > 0)
        {
            me.text = string.Format("{0}:{1}", Config.instance.GetTextById(32044), pos);
        }
        else
        {
            me.text = Config.instance.GetTextById(32045);
        }
    }
    
    /// <summary>
    /// Row callback from UIPage; the row type is chosen from the current tab, not from the type of
    /// data.
    /// </summary>
    void OnItemLoad(Transform item, object data)
    {
        TopItem cItem = item.GetComponent<TopItem>();
        // tab.Current gives the tab type, so all rows on a page are cast to the same protobuf
        // message.
        UITopType type = UITab.ToIndex<UITopType>(tab.Current);
        
        switch (type)
        {
            case UITopType.Power:
                // The column header is set again for each loaded row, so it always matches the tab
                // whose rows are drawn last.
                tabName.text = "排名          名称           议会              战斗力";
                HeroEraProto.RankErena powerData = data as HeroEraProto.RankErena;
                LoadItem(powerData, cItem);
                break;

            case UITopType.Grade:
                tabName.text = "排名           名称                 议会          联盟等级";
                HeroEraProto.RankLev levData = data as HeroEraProto.RankLev;
                LoadItem(levData, cItem);
                break;

            case UITopType.Beauty:
                tabName.text = "排名              名称                          等级";
                HeroEraProto.RankMeiren beautyData = data as HeroEraProto.RankMeiren;
                LoadItem(beautyData, cItem);
                break;

        }
    }

    /// <summary>
    /// The three LoadItem overloads share one rank rule: the row GameObject's name is parsed as a
    /// zero-based index and 1 is added. A row named "0" shows rank 1, and a name that does not
    /// parse leaves index 0, which also gives rank 1.
    /// </summary>
    void LoadItem(HeroEraProto.RankErena powerData, TopItem cItem)
    {
        if (powerData == null || cItem == null) return;

        cItem.Open(this);
        int index = 0;
        int.TryParse(cItem.gameObject.name, out index);
        index += 1;

        cItem.ShowColor = SetColor(index);
        cItem.Num = index.ToString();
        cItem.Name = powerData.league_name;
        // A null council name becomes an empty string so the label gets a value it can display.
        cItem.Congress = powerData.league_yihui == null ? string.Empty : powerData.league_yihui;
        cItem.Power = powerData.attack.ToString();

    }

    /// <summary>
    /// Same as the power row, except the last column shows the level.
    /// </summary>
    void LoadItem(HeroEraProto.RankLev levData, TopItem cItem)
    {
        if(levData == null || cItem == null) return;

        cItem.Open(this);
        int index = 0;
        int.TryParse(cItem.gameObject.name, out index);
        index += 1;

        cItem.ShowColor = SetColor(index);
        cItem.Num = index.ToString();
        cItem.Name = levData.league_name;
        cItem.Congress = levData.league_yihui == null ? string.Empty : levData.league_yihui;
        cItem.Level = levData.lev.ToString();
    }

    /// <summary>
    /// Rows on this tab have no council column; the level, stage and power fields are filled
    /// instead.
    /// </summary>
    void LoadItem(HeroEraProto.RankMeiren beautyData, TopItem cItem)
    {
        if (beautyData == null || cItem == null) return;

        cItem.Open(this);
        int index = 0;
        int.TryParse(cItem.gameObject.name, out index);
        index += 1;

        cItem.ShowColor = SetColor(index);
        cItem.Num = index.ToString();
        cItem.Name = beautyData.league_name;
        cItem.Level = beautyData.meirenlev.ToString();
        cItem.Stage = beautyData.jiewei.ToString();
        cItem.Power = beautyData.attack.ToString();
    }

    /// <summary>
    /// Ranks 1 to 5 each get their own tint and every other rank is drawn white; for example rank 4
    /// returns (0, 1, 1).
    /// </summary>
    Color SetColor(int rank)
    {
        switch (rank)
        {
            case 1:
                return new Color(1.0f, 0.13333334f, 0.13333334f);
            case 2:
                return new Color(1.0f, 1.0f, 0.19215687f);
            case 3:
                return new Color(1.0f, 0.58431375f, 1.0f);
            case 4:
                return new Color(0f, 1.0f, 1.0f);
            case 5:
                return new Color(0f, 1.0f, 0.0f);
            default:
                return new Color(1.0f, 1.0f, 1.0f);
        }
    }

    /// <summary>
    /// Ignores events while the window is hidden or before any tab is selected, then redraws the
    /// current tab by calling the tab-switch handler directly.
    /// </summary>
    void OnUpdatePage(object obj)
    {
        if (gameObject.activeInHierarchy && tab.Current != null)
        {
            onSwitchTab(tab.Current);
        }
    }
    
    /// <summary>
    /// Hides the level and beauty tab buttons, leaving only the power tab available.
    /// </summary>
    void OnlyShowAthletics()
    {
        NGUITools.SetActive(TabLevel, false);
        NGUITools.SetActive(TabBeauty, false);
    }

    /// <summary>
    /// Undoes OnlyShowAthletics; only the close handler calls it, and only in single-tab mode.
    /// </summary>
    void Reset()
    {
        NGUITools.SetActive(TabLevel, true);
        NGUITools.SetActive(TabBeauty, true);
    }
    #endregion Unity
}




/// <summary>
/// Shows the normal and elite treasure boxes of MapScene.selZoneID, each state drawn differently,
/// and handles the confirm-then-claim flow for one box.
/// </summary>
public class UITreasureBox : UIWin
{
    GameObject goNormalItemTemplate;
    GameObject goEliteItemTemplate;
    UILabel labelNormalValue;
    UILabel labelEliteValue;
    GameObject goNormalBoxRoot;
    GameObject goEliteBoxRoot;
    /// <summary>
    /// True only during the first UpdateDisplay after an open, so the box grids scroll to the
    /// latest claimed box once but not on refreshes triggered by events.
    /// </summary>
    bool isFirstOpen;

    #region unity

    protected override void OnInit()
    {
        base.OnInit();

        InitItem();
    }

    /// <summary>
    /// Finds the template and container objects that UpdateDisplay clones into and clears.
    /// </summary>
    void InitItem()
    {
        goNormalItemTemplate = transform.Find("Normal/ItemTemplate").gameObject;
        goEliteItemTemplate = transform.Find("Elite/ItemTemplate").gameObject;
        UIEventListener.Get(transform.Find("BntClose").gameObject).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(this);
        };
        labelNormalValue = transform.Find("Normal/value").GetComponent<UILabel>();
        labelEliteValue = transform.Find("Elite/value").GetComponent<UILabel>();
        goNormalBoxRoot = transform.Find("Normal/Box").gameObject;
        goEliteBoxRoot = transform.Find("Elite/Box").gameObject;

        // The event is raised after a claim succeeds, and its handler rebuilds both grids.
        CSystemEventManager.AddListener(ESystemEventType.EN_DUN_TREASURE_BOX_UPDATE, OnUpdateTreasureBox);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_DUN_TREASURE_BOX_UPDATE, OnUpdateTreasureBox);
    }

    /// <summary>
    /// isFirstOpen must be set before UpdateDisplay so that the first draw scrolls the grids.
    /// </summary>
    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);

        isFirstOpen = true;

        UpdateDisplay();
    }

    /// <summary>
    /// Rebuilds both box rows from the zone's treasure lists. Each box is named by its list index
    /// so click handlers can map it back, and the star total is shown against each box's needed
    /// stars.
    /// </summary>
    void UpdateDisplay()
    {
        // DestroyImmediate removes the child at once, so childCount falls on each pass; a deferred
        // Destroy would leave the count unchanged and this loop would never end.
        while (goNormalBoxRoot.transform.childCount > 0)
        {
            DestroyImmediate(goNormalBoxRoot.transform.GetChild(0).gameObject);
        }
        while (goEliteBoxRoot.transform.childCount > 0)
        {
            DestroyImmediate(goEliteBoxRoot.transform.GetChild(0).gameObject);
        }

        int boxCounter = 0;
        int goToIndex = 0;
        // The dictionary indexer throws if the selected zone has no entry.
        ZoneItem item = MonoSingleton<DunData>.instance.dictZoneID2Data[MapScene.selZoneID];
        int starCount = MonoSingleton<DunData>.instance.GetTotalStarsInZone(MapScene.selZoneID, DunType.EN_EACT_NORMAL_COPY);

        // Only the first box in the available state gets an active button and a claim handler, so
        // boxes are claimed in list order.
        bool isFirstAvailable = true;
        foreach (TreasureData data in item.listNoramlTreasure)
        {
            GameObject goBox = (GameObject)Instantiate(goNormalItemTemplate);
            goBox.transform.parent = goNormalBoxRoot.transform;
            // The name is the box's index in the list; the click handlers parse it back with
            // int.Parse to find the TreasureData.
            goBox.name = boxCounter.ToString();
            goBox.SetActive(true);
            goBox.transform.localPosition = Vector3.zero;
            goBox.transform.localScale = Vector3.one;
            // A box that cannot be claimed yet still gets a click handler; RequestGotTreasureBox
            // shows its rewards and star progress with the claim condition false.
            if (data.state == TreausreState.TS_NOT_AVAILABLE)
            {
                Utils.SetButtonEanble(goBox.transform.Find("box").GetComponent<UISprite>().gameObject, false);
                goBox.transform.Find("box").GetComponent<UISprite>().spriteName = "jing1";
                goBox.transform.Find("tip").GetComponent<UILabel>().text = string.Format("{0}/{1}", starCount, data.needStar);
                UIEventListener.Get(goBox).onClick = delegate(GameObject go)
                {
                    RequestGotTreasureBox(int.Parse(go.name), 1);
                };
            }
            else if (data.state == TreausreState.TS_AVAILABEL)
            {
                // Available boxes after the first are disabled and get no handler, so they wait
                // until the earlier box is claimed.
                goBox.transform.Find("box").GetComponent<UISprite>().spriteName = "jing1";
                goBox.transform.Find("tip").GetComponent<UILabel>().text = string.Format("{0}/{1}", starCount, data.needStar);
                if (isFirstAvailable)
                {
                    Utils.SetButtonEanble(goBox.transform.Find("box").GetComponent<UISprite>().gameObject, true);
                    UIEventListener.Get(goBox).onClick = delegate(GameObject go)
                    {
                        RequestGotTreasureBox(int.Parse(go.name), 1);
                    };
                    isFirstAvailable = false;
                }
                else
                {
                    Utils.SetButtonEanble(goBox.transform.Find("box").GetComponent<UISprite>().gameObject, false);
                }
            }
            else if (data.state == TreausreState.TS_GOT)
            {
                // A claimed box shows the alternative sprite and text and gets no click handler.
                Utils.SetButtonEanble(goBox.transform.Find("box").GetComponent<UISprite>().gameObject, true);
                goBox.transform.Find("box").GetComponent<UISprite>().spriteName = "jing2";
                goBox.transform.Find("tip").GetComponent<UILabel>().text = Config.instance.GetTextById(18024);
                // Remembers the position after the last claimed box. With states claimed, claimed,
                // available the value ends at 2.
                goToIndex = boxCounter + 1;
            }

            ++boxCounter;
        }
        goNormalBoxRoot.GetComponent<UIGrid>().Reposition();
        // If no box has been claimed the value stays 0 and becomes 1, so the grid is aimed at its
        // first item.
        if (goToIndex == 0) goToIndex = 1;
        if (isFirstOpen)
        {
            goNormalBoxRoot.GetComponent<UIGrid>().GoToItem(UIGrid.Arrangement.Horizontal, goToIndex, goNormalBoxRoot.transform.childCount);
        }
        // Resets the counters so the elite row is numbered and scrolled on its own, starting again
        // at 0.
        boxCounter = 0;
        goToIndex = 0;
        isFirstAvailable = true;

        // The elite row is compared against the star total from elite dungeons, not the normal
        // total.
        int starCountElite = MonoSingleton<DunData>.instance.GetTotalStarsInZone(MapScene.selZoneID, DunType.EN_EACT_ELITE_COPY);
        foreach (TreasureData data in item.listEliteTreasure)
        {
            GameObject goBox = (GameObject)Instantiate(goEliteItemTemplate);
            goBox.transform.parent = goEliteBoxRoot.transform;
            goBox.name = boxCounter.ToString();
            goBox.SetActive(true);
            goBox.transform.localPosition = Vector3.zero;
            goBox.transform.localScale = Vector3.one;
            if (data.state == TreausreState.TS_NOT_AVAILABLE)
            {
                Utils.SetButtonEanble(goBox.transform.Find("box").GetComponent<UISprite>().gameObject, false);
                goBox.transform.Find("box").GetComponent<UISprite>().spriteName = "jing1";
                goBox.transform.Find("tip").GetComponent<UILabel>().text = string.Format("{0}/{1}", starCountElite, data.needStar);
                UIEventListener.Get(goBox).onClick = delegate(GameObject go)
                {
                    RequestGotTreasureBox(int.Parse(go.name), 2);
                };
            }
            else if (data.state == TreausreState.TS_AVAILABEL)
            {
                goBox.transform.Find("box").GetComponent<UISprite>().spriteName = "jing1";
                goBox.transform.Find("tip").GetComponent<UILabel>().text = string.Format("{0}/{1}", starCountElite, data.needStar);
                if (isFirstAvailable)
                {
                    Utils.SetButtonEanble(goBox.transform.Find("box").GetComponent<UISprite>().gameObject, true);
                    UIEventListener.Get(goBox).onClick = delegate(GameObject go)
                    {
                        RequestGotTreasureBox(int.Parse(go.name), 2);
                    };
                    isFirstAvailable = false;
                }
                else
                {
                    Utils.SetButtonEanble(goBox.transform.Find("box").GetComponent<UISprite>().gameObject, false);
                }
            }
            else if (data.state == TreausreState.TS_GOT)
            {
                Utils.SetButtonEanble(goBox.transform.Find("box").GetComponent<UISprite>().gameObject, true);
                goBox.transform.Find("box").GetComponent<UISprite>().spriteName = "jing2";
                goBox.transform.Find("tip").GetComponent<UILabel>().text = Config.instance.GetTextById(18024);
                goToIndex = boxCounter + 1;
            }

            ++boxCounter;
        }
        goEliteBoxRoot.GetComponent<UIGrid>().Reposition();
        if (goToIndex == 0) goToIndex = 1;
        if (isFirstOpen)
        {
            goEliteBoxRoot.GetComponent<UIGrid>().GoToItem(UIGrid.Arrangement.Horizontal, goToIndex, goEliteBoxRoot.transform.childCount);
        }

        // The total star labels are written after both rows are built.
        labelNormalValue.text = starCount.ToString();
        labelEliteValue.text = starCountElite.ToString();
        // Cleared so that later refreshes from the update event keep the current scroll position.
        isFirstOpen = false;
    }
    #endregion Unity

    #region message handlers

    /// <summary>
    /// Rebuilds everything, so box states and star totals always come from the current DunData.
    /// </summary>
    void OnUpdateTreasureBox(object go)
    {
        UpdateDisplay();
    }

    #endregion message handlers

    #region requests

    /// <summary>
    /// type 1 selects the normal list and type 2 the elite list. Opens the reward preview window
    /// for the box at index, and sends the claim only if the player confirms and has enough stars.
    /// </summary>
    void RequestGotTreasureBox(int index, int type)
    {
        ZoneItem item = MonoSingleton<DunData>.instance.dictZoneID2Data[MapScene.selZoneID];
        List<TreasureData> listTreasure = null;
        DunType dunType = DunType.EN_EACT_NORMAL_COPY;
        if (type == 1)
        {
            listTreasure = item.listNoramlTreasure;
            dunType = DunType.EN_EACT_NORMAL_COPY;
        }
        else if (type == 2)
        {
            listTreasure = item.listEliteTreasure;
            dunType = DunType.EN_EACT_ELITE_COPY;
        }
        else
        {
            Main.LogError("wrong type");
        }
        if (index >= listTreasure.Count)
        {
            Main.LogError("wrong index");
        }

        // The star total is read again here, so the condition reflects the data at click time and
        // not at draw time.
        int curStars = MonoSingleton<DunData>.instance.GetTotalStarsInZone(MapScene.selZoneID, dunType);
        bool condition = curStars >= listTreasure[index].needStar;
        ShowBagOpenInfo showBagOpenInfo = new ShowBagOpenInfo(listTreasure[index].listReward,
            18113, 18035, 12103, 0, 0, condition);
        // These two values fill the preview title; with 12 stars against 15 needed, condition is
        // false and the title receives 12 and 15.
        showBagOpenInfo.titleInfoParam = new int[] { curStars, listTreasure[index].needStar };

        // The callback's message is a bool for the player's choice; the claim request is sent only
        // when it is true and condition also holds.
        UIManager.Instance().OpenWindow(WinID.UIGoods, delegate(object message)
        {
            bool sure = (bool)message;
            if (sure && condition)
            {
                MonoSingleton<DunData>.instance.SendDungeonGetRewardToServer(MapScene.selZoneID, dunType, delegate()
                {
                    // The server callback raises the update event, which leads to
                    // OnUpdateTreasureBox and a full rebuild with the new box states.
                    CSystemEventManager.Invoke(ESystemEventType.EN_DUN_TREASURE_BOX_UPDATE, null);
                });
            }
        }, showBagOpenInfo);
    }
    #endregion requests
}



/// <summary>
/// VIP screen: the header shows the current and next level as digit sprites, experience progress, a
/// trial countdown and recharge and monthly-card tips; below it a sorted grid holds one VipGrid per
/// level.
/// </summary>
public class UIVip : UIWin
{
    const string kTitle = "Title";
    const string kHeader = "Header";
    const string kContent = "Content";
    const string kVip = "VIP";
    const string kVipGrid = "VipGrid";
    const string kFromLv = "FromLv";
    const string kBtnRecharge = "btnRecharge";
    const string kToLv = "ToLv";
    const string kHeaderExp = "pbExp";
    const string kHeaderLblExp = "lblExp";
    const string kSideExp = "pbSideExp";
    const string kLevelSpLvL = "spLevelL";
    const string kLevelSpLvR = "spLevelR";
    const string kCountDown = "lblCountdowm";
    const string kMonthlyCard = "lblMonthlyCardTip";
    const string kRecharge = "lblRecharge";
    const string kBtnClose = "BtnClose";

    /// <summary>
    /// Text IDs passed to Config for the countdown, monthly-card and recharge tips.
    /// </summary>
    const int kExperienceCountDownTipID = 36911;
    const int kMonthlyCardTipID = 36910;
    const int kMonthlyCardCountDownTipID = 36912;
    const int kRechargeTipID = 12213;

    #region fields

    private UISprite spFromLvL;
    private UISprite spFromLvR;
    private UISprite spToLvL;
    private UISprite spToLvR;

    private UISlider headerExp;
    private UILabel lblExp;

    private UISprite spVipLvL;
    private UISprite spVipLvR;

    private UILabel lblMonthlyCard;
    private UILabel lblCountdown;
    private UILabel lblRecharge;

    private UIGrid uig;
    /// <summary>
    /// One entry per level 1 to MaxLevel, stored at index level - 1 and filled by InitGridTemplate.
    /// </summary>
    private VipGrid[] privileges;

    private UICenterOnChild centerOnChild;

    #endregion fields

    #region public functions

    /// <summary>
    /// Draws a level of up to two digits with two sprites: level / 10 on the left and level % 10 on
    /// the right. Level 12 uses digits 1 and 2. Level 7 shows only digit 7 on the left sprite,
    /// unless aa is true, in which case it shows 0 and 7. A level above Vip.MaxLevel hides both
    /// sprites.
    /// </summary>
    public static void SetVipLevel(UISprite numLeft, UISprite numRight, int level, bool aa = false)
    {
        if (level > Vip.MaxLevel)
        {
            numLeft.gameObject.SetActive(false);
            numRight.gameObject.SetActive(false);
            return;
        }
        int tempL = level / 10;
        int tempR = level % 10;

        // A single-digit level without aa puts its digit on the left sprite and hides the right
        // one, so that one digit takes the left sprite's place.
        if (tempL == 0 && !aa)
        {
            numLeft.gameObject.SetActive(true);
            numRight.gameObject.SetActive(false);
            numLeft.spriteName = string.Format("tex_font_{0}_36", tempR);
        }
        else
        {
            numLeft.gameObject.SetActive(true);
            numRight.gameObject.SetActive(true);
            numLeft.spriteName = string.Format("tex_font_{0}_36", tempL);
            numRight.spriteName = string.Format("tex_font_{0}_36", tempR);
        }
    }
    #endregion public functions

    #region private functions

    #region ui initilize

    /// <summary>
    /// InitHeader must run before InitGridTemplate, because it allocates the privileges array that
    /// the grid setup fills.
    /// </summary>
    protected override void OnInit()
    {
        InitHeader();
        InitGridTemplate();

        InitListeners();
    }


    void InitListeners()
    {
        CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, RefreshVIP);
    }

    /// <summary>
    /// Static because it is the registered event handler; it finds the open instance through
    /// UIManager and refreshes it without moving the scroll position.
    /// </summary>
    public static void RefreshVIP(object o)
    {
        UIVip vip = UIManager.GetUI<UIVip>();
        if (vip != null && vip.IsOpen())
        {
            vip.RefreshUI(false);
        }
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, RefreshVIP);
    }

    void InitHeader()
    {
        // Sized to MaxLevel, so index i holds the grid for level i + 1.
        privileges = new VipGrid[Vip.MaxLevel];

        Transform headerTs = transform.Find(kHeader);

        UIEventListener.Get(headerTs.Find(kBtnRecharge).gameObject).onClick = delegate(GameObject go)
        {
            UIManager.Instance().OpenWindow(WinID.UICharge);
        };

        Transform vipTs = headerTs.Find(kVip);
        spVipLvL = vipTs.Find(kLevelSpLvL).GetComponent<UISprite>();
        spVipLvR = vipTs.Find(kLevelSpLvR).GetComponent<UISprite>();

        Transform fromTs = headerTs.Find(kFromLv);
        spFromLvL = fromTs.Find(kLevelSpLvL).GetComponent<UISprite>();
        spFromLvR = fromTs.Find(kLevelSpLvR).GetComponent<UISprite>();

        Transform toTs = headerTs.Find(kToLv);
        spToLvL = toTs.Find(kLevelSpLvL).GetComponent<UISprite>();
        spToLvR = toTs.Find(kLevelSpLvR).GetComponent<UISprite>();

        headerExp = headerTs.Find(kHeaderExp).GetComponent<UISlider>();
        lblExp = headerExp.transform.Find(kHeaderLblExp).GetComponent<UILabel>();

        lblCountdown = headerTs.Find(kCountDown).GetComponent<UILabel>();
        lblMonthlyCard = headerTs.Find(kMonthlyCard).GetComponent<UILabel>();
        lblRecharge = headerTs.Find(kRecharge).GetComponent<UILabel>();

        UIEventListener.Get(transform.Find(kBtnClose).gameObject).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(WinID.UIVip);
        };
    }

    /// <summary>
    /// Refreshes only when FromOpen is set, and scrolls to the player's level by default.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        if (FromOpen)
        {
            RefreshUI();
        }
    }

    /// <summary>
    /// reset to last Level
    /// </summary>
    void RefreshUI(bool gotoLast = true)
    {
        // The main badge always shows two digits (aa is true), while the from/to labels drop a
        // leading zero. At max level the to-label gets MaxLevel + 1, which SetVipLevel hides.
        SetVipLevel(spVipLvL, spVipLvR, Vip.VipLevel, true);
        SetVipLevel(spFromLvL, spFromLvR, Vip.VipLevel, false);
        SetVipLevel(spToLvL, spToLvR, Vip.VipLevel + 1, false);

        // At or above max level the bar is full and shows current exp over itself, because no next
        // level exists to read a requirement from.
        if (Vip.VipLevel >= Vip.MaxLevel)
        {
            headerExp.sliderValue = 1;
            lblExp.text = string.Format("{0}/{1}", Vip.VipExp, Vip.VipExp);
        }
        else
        {
            Property next = Vip.GetExpCfg(Vip.VipLevel + 1);
            int reqExp = next.GetProperty<int>(PID.VipExp);
            // The float cast stops integer division from dropping the fraction: 300 exp against a
            // requirement of 1200 sets the slider to 0.25 and the label to 300/1200.
            headerExp.sliderValue = (float)Vip.VipExp / reqExp;
            lblExp.text = string.Format("{0}/{1}", Vip.VipExp, reqExp);
        }

        // The expiry is in seconds; 90000 seconds gives 1 day and 1 hour for the format arguments.
        // The countdown is shown only when a trial level exists and time remains.
        TimeSpan expiry = TimeSpan.FromSeconds(Vip.VGratisExpiry);
        if (Vip.VGratisLevel > 0 && expiry.TotalSeconds > 0)
        {
            lblCountdown.text = Config.GetLanguageWithArgs(kExperienceCountDownTipID, expiry.Days, expiry.Hours);
        }
        else
        {
            lblCountdown.text = string.Empty;
        }

        // With a positive distance the tip names the amount still needed and the next level;
        // otherwise the tip is blank.
        int dist = Vip.DistanceNextLevel();
        if (dist > 0)
        {
            lblRecharge.text = Config.GetLanguageWithArgs(kRechargeTipID, dist, Vip.VipLevel + 1);
        }
        else
        {
            lblRecharge.text = string.Empty;
        }

        // An active monthly card shows days and hours left; when none is active the general card
        // tip is shown instead.
        TimeSpan mocardExpiry = TimeSpan.FromSeconds(Vip.MonthlyCardExpiry);
        if (mocardExpiry.TotalSeconds > 0)
        {
            lblMonthlyCard.text = Config.GetLanguageWithArgs(kMonthlyCardCountDownTipID, mocardExpiry.Days, mocardExpiry.Hours);
        }
        else
        {
            lblMonthlyCard.text = Config.Instance.GetTextById(kMonthlyCardTipID);
        }

        // Each privilege grid refreshes itself on every refresh, whatever the player's level.
        foreach (VipGrid grid in privileges)
        {
            grid.Refresh();
        }


        // On open, scrolls to the player's VIP level, or to the trial level when the real level is
        // 0; event refreshes pass false and leave the scroll alone.
        if (gotoLast)
        {
            if(Vip.VipLevel > 0)
            uig.GoToItem(UIGrid.Arrangement.Vertical, Vip.VipLevel, Vip.MaxLevel);
            else if(Vip.VGratisLevel > 0)
            {
                uig.GoToItem(UIGrid.Arrangement.Vertical, Vip.VGratisLevel, Vip.MaxLevel);
            }
        }

        // Re-centres the grid on the nearest child, whether or not it was scrolled above.
        centerOnChild.Recenter();
    }

    /// <summary>
    /// Sets up the privilege grid: MaxLevel is passed to CopyFixNumChild, then the first MaxLevel
    /// children are renamed and initialised with levels 1 to MaxLevel.
    /// </summary>
    void InitGridTemplate()
    {
        Transform contentTs = transform.Find(kContent);
        Transform gridTs = contentTs.Find(kVipGrid);
        uig = gridTs.GetComponent<UIGrid>();
        centerOnChild = gridTs.GetComponent<UICenterOnChild>();

        Utils.CopyFixNumChild(gridTs, Vip.MaxLevel);

        // The child at position i gets the name and privilege level i + 1 and is stored at
        // privileges[i], which RefreshUI relies on.
        for (int i = 0; i < Vip.MaxLevel; ++i)
        {
            Transform t = gridTs.GetChild(i);
            t.name = (i + 1).ToString();
            privileges[i] = t.GetComponent<VipGrid>();
            privileges[i].Initilize(i + 1);
        }

        // The comparison sorts rows by their numeric PrivilegeLevel, so level 2 comes before level
        // 10 however the names would compare as text.
        uig.sorted = true;
        uig.comparison = delegate(Transform g1, Transform g2)
        {
            int level1 = g1.GetComponent<VipGrid>().PrivilegeLevel;
            int level2 = g2.GetComponent<VipGrid>().PrivilegeLevel;
            return level1.CompareTo(level2);
        };
        uig.Reposition();
    }

    #endregion ui initilize

    #endregion private functions
}
