/*
 * Builds and refreshes a daily activity tab with three parts: a progress slider for the player's
 * current activity points, three threshold markers with three reward chests, and a list of up to
 * thirty activity tasks. OnInit lays out the fixed number of child widgets once and registers
 * UpdatePage for the day-guide update event. OnOpen then fills every part from DayGuideDataManager
 * and the config tables, and later events redraw all parts or only the chests. The reward chests
 * and the task rows hold click handlers that send fetch requests and then redraw the parts
 * affected.
 */
using UnityEngine;
using System.Collections.Generic;
using HeroEraProto;

 /// <summary>
 /// 活动列表
 /// </summary>
public class TabActivity : WinItem
{
    /// <summary>
    /// Sizes for the marker, chest and task-row arrays. Loops index children 0..N-1 directly, so
    /// each container must end up with at least this many children.
    /// </summary>
    private const int PointsNum = 3;
    private const int RewardNum = 3;
    private const int ActivityNum = 30;

    #region cache compoment
    private UISlider uiSlider;
    private UIGrid uiGrid;
    private Transform grid;
    private UISprite[] pointsIcon = new UISprite[PointsNum];//到达指定活动度可以领取这个奖励
    /// <summary>
    /// Threshold points for the three markers. The defaults are overwritten from the ActivityReward
    /// table in SetPoints, with -1 for a missing row. UpdatePoints compares against these values.
    /// </summary>
    private int[] Counts = new int[] { 10, 50, 100 };
    private GameObject[] btns = new GameObject[RewardNum];
    private UISprite[] btnBGs = new UISprite[RewardNum];
    private UISprite[] btnBG2 = new UISprite[RewardNum];

    private UISprite[] stateIcons = new UISprite[RewardNum];
    private Transform[] activityAnchor = new Transform[RewardNum];
    #endregion

    /// <summary>
    /// One row component per task slot. Rows with no task behind them stay allocated and are only
    /// hidden.
    /// </summary>
    private DayGuideItem[] Items = new DayGuideItem[ActivityNum];
    /// <summary>
    /// Local copy of the manager's task list, so handlers can index it by row number.
    /// </summary>
    private List<DayGuide> briskList = new List<DayGuide>();

    /// <summary>
    /// The order matters: the slider is cached first, then the widgets are built, and the listener
    /// is added last, so UpdatePage never finds unbuilt arrays. Data is filled in later by OnOpen.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        SetPoints();
        SetReward();
        SetActivity();
        CSystemEventManager.AddListener(ESystemEventType.EN_DAY_GUIDE_DATA_UPDATE, UpdatePage);
    }

    void OnDestroy()
    {
        // Pairs with the AddListener in OnInit, so a destroyed tab no longer receives update
        // events.
        CSystemEventManager.RemoveListener(ESystemEventType.EN_DAY_GUIDE_DATA_UPDATE, UpdatePage);
    }

    private void InitItem()
    {
        Transform tsf = transform.FindChild("Top");
        uiSlider = tsf.FindChild("Progress").GetComponent<UISlider>();
    }

    /// <summary>
    /// Reads the three thresholds from ActivityReward rows 1 to 3, then builds one marker per
    /// threshold and labels it with the threshold value.
    /// </summary>
    private void SetPoints()
    {
        for (int i = 0; i < PointsNum; i++)
        {
            var table = Config.instance.GetTable(Config.Table.ActivityReward);
            Counts[i] = Property.Get<int>(table, i + 1, PID.Activity, -1);
        }
        Transform points = transform.FindChild("Top/Points");
        // The loop below reads children by index, so this call must leave at least PointsNum
        // children under Points.
        Utils.CopyFixNumChild(points, PointsNum);
        for (int i = 0; i < PointsNum; i++)
        {
            Transform point = points.GetChild(i);
            point.name = i.ToString();
            pointsIcon[i] = point.FindChild("BG").GetComponent<UISprite>();
            UILabel Label = point.FindChild("Count").GetComponent<UILabel>();
            Label.text = Counts[i].ToString();
        }
        points.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Caches the widgets of each chest by index. UpdateReword relies on chest i matching
    /// ActivityReward row i + 1.
    /// </summary>
    private void SetReward()
    {
        Transform rewardRoot = transform.FindChild("Top/Reward");
        Utils.CopyFixNumChild(rewardRoot, RewardNum);
        for (int i = 0; i < RewardNum; i++)
        {
            Transform reward = rewardRoot.GetChild(i);
            reward.name = i.ToString();
            btns[i] = reward.gameObject;
            btnBGs[i] = reward.FindChild("BG").GetComponent<UISprite>();
            btnBG2[i] = reward.FindChild("BG2").GetComponent<UISprite>();
            stateIcons[i] = reward.FindChild("State").GetComponent<UISprite>();
            activityAnchor[i] = reward.FindChild("Anchor");
        }
        rewardRoot.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Builds the thirty task rows. Each row is named by its index, and the reward-button handler
    /// in UpdateActivity reads that name back.
    /// </summary>
    void SetActivity()
    {
        Transform grid = transform.FindChild("Activities/Grid");
        Utils.CopyFixNumChild(grid, ActivityNum);
        for (int i = 0; i < ActivityNum; i++)
        {
            Transform activity = grid.GetChild(i);
            activity.name = i.ToString();
            Items[i] = activity.GetComponent<DayGuideItem>();
            Items[i].Init();
            // Each row gets three reward slots; ShowReward indexes the slots by reward position,
            // so rewards beyond three, including the exp entry, are not shown.
            Utils.CopyFixNumChild(Items[i].goodsGrid, 3);
        }
        uiGrid = grid.GetComponent<UIGrid>();
        uiGrid.Reposition();
    }

    /// <summary>
    /// Redraws every part from the data the manager currently holds. Later changes reach the tab
    /// through UpdatePage.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        MonoSingleton<DayGuideDataManager>.Instance().RequestActiveInfo();

        MonoSingleton<DayGuideDataManager>.Instance().RefreshBriskList();
        UpdateTop();
        UpdatePoints();
        UpdateReword();
        UpdateActivity();
        PlayItemsAnim();
    }

    private void UpdateTop()
    {
        // The slider uses a fixed scale of 100 points, so 50 points gives 0.5 regardless of the
        // thresholds in Counts.
        uiSlider.sliderValue = MonoSingleton<DayGuideDataManager>.Instance().curBrisk / 100.0f;
    }

    private void UpdatePoints()
    {
        // Thresholds are tested from the highest down, so the first branch that matches lights
        // every marker at or below it. With thresholds 10/50/100 and 60 points, the first two
        // markers get their own sprites and the third gets quan1.
        if (MonoSingleton<DayGuideDataManager>.Instance().curBrisk >= Counts[2])
        {
            pointsIcon[0].spriteName = "huoyuedian10";
            pointsIcon[1].spriteName = "huoyuedian50";
            pointsIcon[2].spriteName = "huoyuedian100";
        }
        else if (MonoSingleton<DayGuideDataManager>.Instance().curBrisk >= Counts[1])
        {
            pointsIcon[0].spriteName = "huoyuedian10";
            pointsIcon[1].spriteName = "huoyuedian50";
            pointsIcon[2].spriteName = "quan1";
        }
        else if (MonoSingleton<DayGuideDataManager>.Instance().curBrisk >= Counts[0])
        {
            pointsIcon[0].spriteName = "huoyuedian10";
            pointsIcon[1].spriteName = "quan1";
            pointsIcon[2].spriteName = "quan1";
        }
        else
        {
            pointsIcon[0].spriteName = "quan1";
            pointsIcon[1].spriteName = "quan1";
            pointsIcon[2].spriteName = "quan1";
        }
    }

    /// <summary>
    /// For each chest, builds its reward list, picks one of three states (not reached, already
    /// fetched, fetchable), and rebinds its click handler.
    /// </summary>
    private void UpdateReword()
    {
        for (int i = 0; i < RewardNum; i++)
        {
            Property property = Config.Instance.GetTable(Config.Table.ActivityReward)[i + 1];
            if (property != null)
            {
                // Reward ids and counts are parallel arrays, paired by position n.
                int[] goodsPlaceIds = property.GetProperty<int[]>(PID.Reward);
                int[] goodsCounts = property.GetProperty<int[]>(PID.Number);
                List<int[]> goodlist = new List<int[]>();
                for (int n = 0; n < goodsPlaceIds.Length; n++)
                {
                    int[] goodData = new int[2];
                    goodData[0] = goodsPlaceIds[n];
                    SpecialDataType tp = MonoSingleton<BagDataManager>.instance.GetSpecialDataGoodsTypeByID(goodData[0]);
                    if (tp == SpecialDataType.Diamond || tp == SpecialDataType.GoldCoin)
                    {
                        // Diamond and gold amounts are scaled by the player's produce rate and
                        // truncated by the cast. For example, 100 at rate 1.5 gives 150, while 1
                        // at rate 0.5 gives 0, and the check below then drops that entry.
                        goodData[1] = (int)(goodsCounts[n] * MonoSingleton<CPlayerDataManger>.Instance().ProduceRate);
                    }
                    else
                    {
                        goodData[1] = (int)goodsCounts[n];
                    }
                    if (goodData[1] <= 0)
                    {
                        continue;
                    }

                    goodlist.Add(goodData);
                }

                //点击按钮，显示奖励
                int btnWordID = 0;
                bool bCanClick = false;
                // Re-enables the button first, because only the not-reached branch disables it. A
                // chest that has become fetchable since the last refresh would otherwise stay
                // disabled.
                Utils.SetButtonEanble(btnBGs[i].gameObject, true);
                int points = property.GetProperty<int>(PID.Activity);
                // Not enough points yet: no state icon and a disabled button, and any leftover
                // effect is removed.
                if (MonoSingleton<DayGuideDataManager>.Instance().curBrisk < points)
                {
                    btnWordID = 18016;// 继续完成任务获得
                    bCanClick = false;
                    stateIcons[i].enabled = false;
                    Utils.SetButtonEanble(btnBGs[i].gameObject, false);
                    NGUITools.SetActive(btnBG2[i].gameObject, false);
                    Transform effect = activityAnchor[i].FindChild("activity");
                    if (effect != null)
                    {
                        GameObject.Destroy(effect.gameObject);
                    }
                }
                else if (MonoSingleton<DayGuideDataManager>.instance.fetchArray[i] == true)//已领取
                {
                    btnWordID = 18024;//已领取
                    bCanClick = false;
                    stateIcons[i].enabled = true;
                    stateIcons[i].spriteName = "yilingqu";
                    btnBGs[i].spriteName = "jing2";
                    NGUITools.SetActive(btnBGs[i].gameObject, false);
                    NGUITools.SetActive(btnBG2[i].gameObject, true);
                    Transform effect = activityAnchor[i].FindChild("activity");
                    if (effect != null)
                    {
                        GameObject.Destroy(effect.gameObject);
                    }
                }
                else//未领取
                {
                    NGUITools.SetActive(btnBG2[i].gameObject, false);
                    btnWordID = 18016;//立即领取
                    bCanClick = true;
                    stateIcons[i].enabled = true;
                    stateIcons[i].spriteName = "kelingqu";
                    btnBGs[i].spriteName = "jing1";

                    //添加特效
                    if (activityAnchor[i].childCount < 1)
                    {
                        Magic.PlayMagic("activity", "@", activityAnchor[i], GamePoolType.Temp, 0, null);
                    }
                }

                // A per-iteration copy is needed: the loop variable i is shared by all lambdas
                // made in this loop, so capturing it directly would make every chest request index
                // 4.
                int Index = i + 1;
                // Assignment replaces any handler from an earlier refresh instead of adding
                // another one. The lambda captures this iteration's goodlist, word id and
                // clickable flag.
                UIEventListener.Get(btns[i]).onClick = (go) =>
                {
                    ShowBagOpenInfo showBagInfo = new ShowBagOpenInfo(goodlist, 18113, 0, btnWordID, 0, 0, bCanClick);
                    UIManager.Instance().OpenWindow(WinID.UIGoods, (message) =>
                    {
                        // The goods window returns a boolean, and only a confirmation sends the
                        // fetch request.
                        bool confirm = (bool)message;
                        if (confirm)
                        {
                            MonoSingleton<DayGuideDataManager>.Instance().RequestFetchActive(Index, () =>
                            {
                                // Removes the effect from under the clicked object once the fetch
                                // request completes.
                                Transform effect = go.transform.FindChild("activity");
                                if (effect != null)
                                {
                                    GameObject.Destroy(effect.gameObject);
                                }
                            });
                        }
                    }, showBagInfo);
                };
            }
        }
    }

    /// <summary>
    /// Fills rows from the manager's task list. Rows past the list's end, and tasks in state 3, are
    /// hidden, and the tip text follows from whether any row stays visible.
    /// </summary>
    private void UpdateActivity()
    {
        briskList.Clear();
        briskList.AddRange(MonoSingleton<DayGuideDataManager>.Instance().briskList);
        for (int i = 0; i < ActivityNum; i++)
        {
            if (i < briskList.Count)
            {
                DayGuide dayGuide = briskList[i];
                Items[i].Open(Parent);
                Items[i].ShowItem = true;
                int Times = dayGuide.Times;
                int Activity = dayGuide.Activity;
                int NameID = dayGuide.NameID;
                int Level = dayGuide.level;
                string Icon = dayGuide.Icon;
                int DesID = dayGuide.DesID;
                /************* 获得当前活动任务奖励的经验奖励 ******************/
                List<int[]> goods = new List<int[]>();
                // Copies the task's rewards into a new list, so appending the exp entry does not
                // change dayGuide.Reward.
                goods.AddRange(dayGuide.Reward);
                int exp = Config.instance.GetColumn<int>(Config.Table.Activity, dayGuide.iBriskTaskId, PID.ExpReward, 0);
                if (exp > 0)
                {
                    // Exp is appended as one more id/count pair, but only when the table gives a
                    // positive value. The default is 0.
                    goods.Add(new int[] { 600006, exp});
                }
                Items[i].Goods = goods;
                Transform grid = Items[i].gameObject.transform.FindChild("Objs/Goods");
                ShowReward(goods, grid);

                Items[i].Name = string.Format("Lv{0}", Level) + Config.Instance.GetTextById(NameID);
                Items[i].Progress = string.Format(Config.Instance.GetTextById(31022), dayGuide.iCurNum_, Times);
                Items[i].Des = string.Format(Config.Instance.GetTextById(31023), Activity);
                Items[i].Detail = Config.Instance.GetTextById(DesID);
                // The jump button is shown only while the current count is below the required
                // times.
                Items[i].BtnShow = briskList[i].iCurNum_ < Times ? true : false;


                // dayGuide is declared inside the loop body, so each row's handler keeps its own
                // task.
                UIEventListener.Get(Items[i].Btn).onClick = (go) =>
                {
                    string uir = dayGuide.ToUI;
                    // An empty target string means the task has no window to jump to.
                    if (uir.Length <= 0)
                    {
                        return;
                    }

                    // The string must match a WinID name. Values at or outside the Null..Max
                    // bounds are then ignored.
                    WinID winId = (WinID)System.Enum.Parse(typeof(WinID), uir);
                    if (winId <= WinID.Null || winId >= WinID.Max)
                    {
                        return;
                    }

                    LeagueBasicInfo info = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo;
                    var dt = Config.Instance.GetRow(Config.Table.SystemLev, (int)SystemModuleType.HeroActive);
                    int opendLevel = 0;
                    // The UIAct jump is blocked when the league level is below the HeroActive open
                    // level. The check is made only when league info is present.
                    if(info != null)
                    {
                        opendLevel = dt.GetProperty<int>(PID.OpenLevel);
                        if (winId == WinID.UIAct && opendLevel > info.league_level)
                        {
                            return;
                        }
                    }
                    

                    // For UIDun, the world map data is requested first, and the view switches and
                    // this window closes only in its callback. The return skips the generic
                    // OpenWindow below.
                    if (winId == WinID.UIDun)
                    {
                        //如果是关卡，要先请求世界地图数据
                        MonoSingleton<DunData>.instance.RequestWorldMapData(() =>
                        {
                            ModelView.SwitchToEarth();
                            UIManager.Instance().CloseWindow(WinID.UIDayGuide);
                        });
                        return;
                    }
                    else if (winId == WinID.UIHeroSummon)
                    {
                        // The summon window is opened with the Diamond argument.
                        UIManager.Instance().OpenWindow(WinID.UIHeroSummon, null, HeroSummon.Diamond);
                    }
                    UIManager.Instance().OpenWindow(winId);
                };

                UIEventListener.Get(Items[i].BtnReward).onClick = (go) =>
                {
                    // Recovers the row index from the row's name, two levels above the button,
                    // that SetActivity assigned. The task is then looked up in briskList at click
                    // time instead of being captured.
                    int index = int.Parse(go.transform.parent.parent.name);
                    MonoSingleton<DayGuideDataManager>.instance.FetchActivityReq(briskList[index].IBriskTaskId, () =>
                    {
                        // Rebuilds the whole list once the fetch reply arrives, so the row's state
                        // and button reflect the fetched reward.
                        UpdateActivity();
                    });
                };

                if (briskList[i].iState_ == 3)
                {
                    //自然天刷新，游戏中玩家没退出的情况下刷新有这种情况需要判断
                    Items[i].ShowItem = false;
                }
            }
            else
            {
                Items[i].ShowItem = false;
            }
        }

        // Any visible row clears the tip. With none visible, the tip depends on whether the league
        // level is below the DayGuide unlock level, which defaults to 10.
        if (showFinshTip(Items))
        {
            Parent.transform.GetComponent<UIDayGuide>().tips.text = string.Empty;
        }
        else
        {
            int level = Config.instance.GetColumn<int>(Config.Table.SystemLev, (int)SystemModuleType.DayGuide, PID.Level, 10);
            if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level < level)
            {
                Parent.transform.GetComponent<UIDayGuide>().tips.text = Config.instance.GetTextById(29415);
            }
            else
            {
                Parent.transform.GetComponent<UIDayGuide>().tips.text = Config.instance.GetTextById(29410);
            }
        }

        uiGrid.Reposition();
        uiGrid.GoToItem(UIGrid.Arrangement.Vertical, 1, briskList.Count);
    }

    /// <summary>
    /// Returns true as soon as one item has ShowItem set, and false for an empty array.
    /// </summary>
    bool showFinshTip(DayGuideItem[] items)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].ShowItem == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Every slot is hidden first, so slots left over from a longer earlier list do not keep stale
    /// icons. Only min(list count, slot count) slots are filled.
    /// </summary>
    private void ShowReward(List<int[]> goodlist, Transform grid)
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            GameObject tp = grid.GetChild(i).gameObject;
            NGUITools.SetActive(tp, false);
        }

        GoodsIconItem[] goodItems = new GoodsIconItem[goodlist.Count];
        for (int i = 0; i < goodlist.Count && i < grid.childCount; i++)
        {
            Transform td = grid.GetChild(i);
            NGUITools.SetActive(td.gameObject, true);

            td.name = i.ToString();
            goodItems[i] = td.GetComponent<GoodsIconItem>();
            goodItems[i].Init();
            goodItems[i].Open(Parent);

            int goodId = goodlist[i][0];
            int goodNum = goodlist[i][1];

            BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodId);
            // When Create returns null, the slot stays active but keeps its previous content.
            if (goods != null)
            {
                // Piece and Soul goods get their own marker sprite, and every other type clears
                // it.
                if (goods.goodsType == BagGoodsType.Piece)
                {
                    goodItems[i].Piece = "ui_common_piece";
                }
                else if (goods.goodsType == BagGoodsType.Soul)
                {
                    goodItems[i].Piece = "ui_common_soul";
                }
                else
                {
                    goodItems[i].Piece = string.Empty;
                }
                goodItems[i].Icon = goods.icon;
                goodItems[i].Quality = BagGoods.GetIconOfQualityType(goods.qualityType);
                goodItems[i].Name = BagGoods.GetColorTextOfQualityType(goods.qualityType) + goods.name;
                goodItems[i].Num = string.Format("+{0}", goodNum);
                // The detail text is built lazily from goods when the detail is requested, not
                // when the row is drawn.
                UIDetail.AddListener(goodItems[i].gameObject, () =>
                    {
                        return goods.GetInfo();
                    });
            }
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    #region update
    /// <summary>
    /// Ignored while the tab is inactive. Type 0 redraws everything and type 1 redraws only the
    /// chests, and any type also copies the fetch count to the parent.
    /// </summary>
    private void UpdatePage(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // The event payload must be a boxed int.
        int type = (int)obj;

        if (type == 0)
        {
            UpdateAll();
        }
        else if (type == 1)
        {
            UpdateReword();
        }
        ((UIDayGuide)Parent).ActivityNum = MonoSingleton<DayGuideDataManager>.instance.ActivityFetchNum;
    }

    /// <summary>
    /// The same sequence as OnOpen, without the manager refresh and the entry animation.
    /// </summary>
    private void UpdateAll()
    {
        UpdateTop();
        UpdatePoints();
        UpdateReword();
        UpdateActivity();
    }
    #endregion
    /// <summary>
    /// Gives each visible, active row a staggered delay and hands all rows to the parent to play.
    /// For example, with an interval of 0.05, the third visible row waits 0.1. Hidden or off-panel
    /// rows get -1.
    /// </summary>
    private void PlayItemsAnim()
    {
        UIPanel panel = transform.FindChild("Activities").GetComponent<UIPanel>();
        if (!panel)
        {
            return;
        }

        int curVisibleIndex = 0;
        for (int i = 0; i < Items.Length; ++i)
        {
            DayGuideItem item = Items[i];
            if (panel.IsVisible(item.transform.position) && item.gameObject.activeSelf)
            {
                item.AnimDelay = Parent.itemAnimInterval * curVisibleIndex++;
            }
            else
            {
                item.AnimDelay = -1;
            }
        }
        // Clearing first keeps the parent's list from holding rows from an earlier open twice.
        Parent.ActiveItems.Clear();
        Parent.ActiveItems.AddRange(Items);
        Parent.PlayItemsAnim();
    }
}
