/*
 * Drives a tab of up to five daily task rows fed from DayGuideDataManager.taskList. OnInit
 * subscribes to the panel-update and fetch-success events and builds the rows once through
 * SetTask. OnOpen, and every panel-update event received while the tab is active, call UpdateTask.
 * UpdateTask fills rows in list order and wires each row's button either to claim the reward or to
 * jump to the window or dungeon the task names. PlayItemsAnim then hands the rows to the parent
 * window with staggered delays, and OnDestroy removes both listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TabTask : WinItem
{
    /// <summary>
    /// Items is allocated with a fixed length of 5, so TaskNum must stay at or below it, because
    /// SetTask and UpdateTask index Items from 0 to TaskNum - 1.
    /// </summary>
    private const int TaskNum = 5;
    private UIGrid uiGrid;
    private DayGuideItem[] Items = new DayGuideItem[5];

    /// <summary>
    /// SetTask must run here, before any UpdateTask, because UpdateTask relies on the Items and
    /// uiGrid it caches.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        CSystemEventManager.AddListener(ESystemEventType.EN_TASK_PANEL_UPDATE_DATA, UpdateTaskPanel);
        CSystemEventManager.AddListener(ESystemEventType.EN_TASK_FETCH_SUCCESS_EVENT, FetchTip);
        SetTask();
    }

    /// <summary>
    /// Shows tip 22002 only while this tab is active in the hierarchy, so a hidden tab stays silent
    /// when a reward is fetched.
    /// </summary>
    private void FetchTip(object o)
    {
        if (this.gameObject.activeInHierarchy)
        {
            UITipManager.Instance().ShowTip(22002);
        }
    }

    /// <summary>
    /// After refreshing the rows it copies DayGuideDataManager.TaskFetchNum into the parent's
    /// TaskNum. The cast requires Parent to be a UIDayGuide, and any exception is logged instead of
    /// escaping the event dispatch.
    /// </summary>
    private void UpdateTaskPanel(object o)
    {
        if (this.gameObject.activeInHierarchy)
        {
            try
            {
                UpdateTask();
                ((UIDayGuide)Parent).TaskNum = MonoSingleton<DayGuideDataManager>.instance.TaskFetchNum;
            }
            catch (Exception e)
            {
                Main.LogException(e);
            }
        }
    }

    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_TASK_PANEL_UPDATE_DATA, UpdateTaskPanel);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_TASK_FETCH_SUCCESS_EVENT, FetchTip);
    }

    private void SetTask()
    {
        // After Utils.CopyFixNumChild is given TaskNum, the loop reads children 0 to TaskNum - 1
        // by index, so the grid needs at least that many children. Each child is renamed to its
        // index, and its DayGuideItem is cached and initialised.
        Transform grid = transform.FindChild("Tasks/Grid");

        Utils.CopyFixNumChild(grid, TaskNum);

        for (int i = 0; i < TaskNum; i++)
        {
            Transform item = grid.GetChild(i);
            item.name = i.ToString();
            Items[i] = item.GetComponent<DayGuideItem>();
            Items[i].Init();
            // Each row's goodsGrid goes through the same helper with 3. ShowReward fills only as
            // many reward slots as a grid has children.
            Utils.CopyFixNumChild(Items[i].goodsGrid, 3);
        }
        uiGrid = grid.GetComponent<UIGrid>();
        uiGrid.Reposition();
    }

    /// <summary>
    /// Data is refreshed before the animation so that PlayItemsAnim sees which rows are active.
    /// Failures in either step are logged rather than thrown out of OnOpen.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        try
        {
            UpdateTask();

            PlayItemsAnim();
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
    }

    /// <summary>
    /// Only rows that are both active and visible in the Tasks panel get a delay, and d counts
    /// those rows alone; all other rows get -1. With an interval of 0.1 and rows 0, 1 and 3
    /// visible, the delays are 0, 0.1, -1, 0.2 and -1. All five rows, hidden ones included, then
    /// replace the parent's ActiveItems before it plays.
    /// </summary>
    private void PlayItemsAnim()
    {
        var panel = transform.FindChild("Tasks").GetComponent<UIPanel>();
        if (panel == null)
            return;

        int d = 0;
        for (int i = 0; i < Items.Length; i++)
        {
            var item = Items[i];
            if (panel.IsVisible(item.transform.position) && item.gameObject.activeSelf)
                item.AnimDelay = Parent.itemAnimInterval * (d++);
            else
                item.AnimDelay = -1;
        }

        Parent.ActiveItems.Clear();
        Parent.ActiveItems.AddRange(Items);
        Parent.PlayItemsAnim(false);
    }

    private void UpdateTask()
    {
        List<Task> taskList = MonoSingleton<DayGuideDataManager>.Instance().taskList;

        if (taskList.Count > 0)

            Parent.transform.GetComponent<UIDayGuide>().tips.text = string.Empty;
        else
            Parent.transform.GetComponent<UIDayGuide>().tips.text = Config.instance.GetTextById(29408);


        for (int i = 0; i < TaskNum; i++)
        {
            if (i < taskList.Count)
            {
                Items[i].Open(Parent);

                // The row stays hidden while it is filled, and ShowItem turns true only at the
                // end. A task whose Reward is null leaves through continue, so its row stays
                // hidden.
                Items[i].ShowItem = false;

                Task task = taskList[i];
                int nameID = taskList[i].NameID;
                int desID = taskList[i].DesID;
                int level = taskList[i].level;
                int[] taget;
                // The target array is read as [0] target type (for Type 3 tasks), [1] dungeon id
                // and [2] goal count. A shorter array, such as the one-element default in Task, is
                // logged and replaced by three zeros, which gives no dungeon jump and a goal of 0.
                if (task.Taget.Length >= 3)
                {
                    taget = task.Taget;
                }
                else
                {
                    Main.LogError("Task Table Config Error Which PID is Target. In the other hand may be you Account to old too unSupport please check it out.");
                    taget = new int[3];
                }
                int exp = taskList[i].ExpReward;

                Items[i].Name = string.Format("Lv{0}", level) +  Config.Instance.GetTextById(nameID);

                // goodlist holds only the configured rewards and is what the row keeps in Goods.
                // list is a separate copy that also receives the experience entry, and it is the
                // one displayed.
                List<int[]> goodlist = new List<int[]>();
                List<int[]> list = new List<int[]>();
                goodlist = taskList[i].Reward;
                if (goodlist == null)
                {
                    continue;
                }
                list.AddRange(goodlist);

                // Experience is added as one more pair in the {goods id, amount} shape that
                // ShowReward reads. For example, ExpReward 50 becomes {600006, 50} and shows as
                // +50.
                int[] ss = new int[2];
                if (taskList[i].ExpReward > 0)
                {
                    ss[0] = 600006;
                    ss[1] = taskList[i].ExpReward;
                    list.Add(ss);
                }

                Items[i].Goods = goodlist;
                var goods = Items[i].gameObject.transform.FindChild("Objs/Goods");
                ShowReward(list, goods);


                Items[i].Des = Config.Instance.GetTextById(desID);

                Utils.StopCDWithGray(Items[i].Btn);

                // Any state at or above TASK_FINISHED is treated as claimable: progress is
                // cleared, BtnShow is turned off, and BtnReward requests this task's reward once
                // Utils.CheckCDWithGray passes. The lambda captures the per-iteration local task,
                // so each row claims its own task.
                if (task.iTaskState_ >= (int)HeroEraProto.TaskState.TASK_FINISHED)
                {
                    Items[i].Progress = string.Empty;
                    Items[i].BtnShow = false;
                    UIEventListener.Get(Items[i].BtnReward).onClick = (go) =>
                    {
                        if (!Utils.CheckCDWithGray(go, NGUITools.AnimatorDesperCD))
                            return;
                        MonoSingleton<DayGuideDataManager>.Instance().RequestFetchReward(task.iTaskId_);
                    };
                }
                else
                {
                    // Progress reads label: current/goal, so iCurNum_ 2 with a goal of 5 gives
                    // ...:2/5. For Type 3 tasks, a non-empty text from taskTargeType for taget[0]
                    // replaces it.
                    if (taget.Length == 3)
                        Items[i].Progress = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(13128), taskList[i].iCurNum_, taget[2]);
                    if (task.Type == 3)
                    {
                        string tempTalk = this.taskTargeType(taget[0]);
                        if (!string.IsNullOrEmpty(tempTalk))
                        {
                            Items[i].Progress = tempTalk;
                        }
                    }

                    Items[i].BtnShow = true;
                    var btn = Items[i].Btn;
                    Utils.SetButtonEanble(btn.gameObject, true);
                    // A non-zero dungeon id in taget[1] swaps the button background sprite to
                    // qianwang. The id is also captured for the click handler below.
                    int dunid = taget[1];
                    if (dunid != 0)
                    {
                        var label = btn.GetComponentInChildren<UILabel>();
                        Utils.SetButtonEanble(btn.gameObject, true);
                        btn.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "qianwang";
                    }

                    // ToUI must be the name of a WinID member. An empty value does nothing,
                    // Enum.Parse throws on an unknown name, and values outside the exclusive range
                    // Unknown..Max are ignored.
                    UIEventListener.Get(Items[i].Btn).onClick = (go) =>
                    {
                        #region ToUI
                        string toUI = task.ToUI;
                        if (toUI.Length <= 0)
                        {
                            return;
                        }

                        WinID id = (WinID) Enum.Parse(typeof (WinID), toUI);
                        if (id <= WinID.Unknown || id >= WinID.Max)
                        {
                            return;
                        }
                        #endregion

                        #region 开服时间判定
                        // The UIAct jump is blocked while the league level is below OpenLevel from
                        // row 4 of the SystemLev table. When no league info exists, the check is
                        // skipped.
                        HeroEraProto.LeagueBasicInfo myleagueProp = CPlayerDataManger.Instance().leagueBasicInfo;
                        Property leagueLimiteConfig = Config.Instance.GetRow(Config.Table.SystemLev, 4);
                        int leagueLevelLimit = 0;
                        if (myleagueProp != null)
                        {
                            leagueLevelLimit = leagueLimiteConfig.GetProperty<int>(PID.OpenLevel);
                            if (id == WinID.UIAct && leagueLevelLimit > myleagueProp.league_level)
                            {
                                return;
                            }
                        }
                        #endregion

                        // Dungeon jumps first raise OnModelViewChanged with ModelViewType.Max.
                        // With a dungeon id, the id must be known to DunData. World map data and
                        // then the dungeon's zone data are requested in sequence, and only after
                        // both load is the player sent to the dungeon on the earth view, or tip
                        // 15012 shown if it is unavailable. Without an id, only world map data is
                        // loaded before the view switches.
                        if (id == WinID.UIDun)
                        {
                            CSystemEventManager.Invoke(ESystemEventType.OnModelViewChanged, ModelViewType.Max);
                            if (dunid != 0)
                            {

                                if (!MonoSingleton<DunData>.instance.dictDunID2Data.ContainsKey(dunid))
                                {
                                    return;
                                }
                                var dunItem = MonoSingleton<DunData>.instance.dictDunID2Data[dunid];

                                if (dunItem == null) return;

                                MonoSingleton<DunData>.instance.RequestWorldMapData(()=>
                                {
                                    MonoSingleton<DunData>.instance.RequestZoneMapData(dunItem.zoneID, ()=>
                                    {
                                        if (dunItem.isAvailable)
                                        {
                                            ModelView.SwitchToEarth((b)=>
                                            {
                                                MapScene.CurrentScene.GoTo(dunid);
                                            });
                                        }
                                        else
                                        {
                                            //假如副本锁定
                                            UITipManager.Instance().ShowTip(15012);
                                        }
                                    });
                                });
                            }
                            else
                            {
                                MonoSingleton<DunData>.instance.RequestWorldMapData(() =>
                                {
                                    ModelView.SwitchToEarth(null);
                                });
                            }
                        }
                        //疾行招募值选择
                        else if (id == WinID.UIHeroSummon)
                        {
                            // The summon window opens on the Diamond option only when the league
                            // level reaches Level from row 7 of SystemLev. Otherwise tip 11103 is
                            // shown and nothing opens.
                            int limiteLevel = Config.instance.GetColumn<int>(Config.Table.SystemLev, 7, PID.Level);
                            if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level < limiteLevel)
                            {
                                UITipManager.Instance().ShowTip(11103, null, null, null, null, 2f, 2);
                                return;
                            }
                            UIManager.Instance().OpenWindow(WinID.UIHeroSummon, null, HeroSummon.Diamond);
                        }
                        //竞技场
                        else if (id == WinID.UITeam)
                        {
                            // The team window is reached by opening UIMain, UILeague and then
                            // UITeam, in that order.
                            UIManager.Instance().OpenWindow(WinID.UIMain, null);
                            UIManager.Instance().OpenWindow(WinID.UILeague, null);
                            UIManager.Instance().OpenWindow(WinID.UITeam, null);
                        }
                        else
                        {
                            UIManager.Instance().OpenWindow(id, null);
                        }
                    };
                }

                Items[i].ShowItem = true;

                //采集按钮显示
                var strategybtn = Items[i].transform.FindChild("Objs/strategy").gameObject;
                // The button under Objs/strategy is shown only for collection tasks in the
                // UNFINISHED or FINISHED state, where it opens UICollect with the task id. Every
                // other case hides it.
                if (task.iTaskState_ == (int)HeroEraProto.TaskState.TASK_UNFINISHED ||
                    task.iTaskState_ == (int)HeroEraProto.TaskState.TASK_FINISHED)
                {
                    //采集任务
                    if (task.Type == (int)HeroEraProto.TaskType.TASK_COLLECTION)
                    {
                        if (strategybtn != null)
                        {
                            NGUITools.SetActive(strategybtn, true);

                            UIEventListener.Get(strategybtn).onClick = (go) => { UIManager.Instance().OpenWindow(WinID.UICollect, null, task.iTaskId_); };
                        }
                    }
                    else
                    {
                        if (strategybtn != null) NGUITools.SetActive(strategybtn, false);
                    }
                }
                else
                {
                    if (strategybtn != null) NGUITools.SetActive(strategybtn, false);
                }
            }
            else
            {
                Items[i].ShowItem = false;
            }
        }
        // The tips text is settled here: it is cleared when any row is shown and set to text 29410
        // when none is, so an empty task list ends with 29410.
        if (showFinshTip(Items))
        {
            Parent.transform.GetComponent<UIDayGuide>().tips.text = string.Empty;
        }
        else
        {
            Parent.transform.GetComponent<UIDayGuide>().tips.text = Config.instance.GetTextById(29410);
        }


        uiGrid.Reposition();
    }
    private bool showFinshTip(DayGuideItem[] items)
    {
        for (int i = 0; i < items.Length; ++i)
        {
            if (items[i].ShowItem)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Every slot is hidden first, then slot i is activated, renamed and filled for reward i;
    /// rewards beyond the grid's child count are dropped. Each pair's [0] is the goods id passed to
    /// BagDataManager.Create, and [1] is shown as +amount. Piece and Soul goods get a marker
    /// sprite, and other goods get none. If Create returns null, the slot stays active with its
    /// fields unchanged. Exceptions are logged.
    /// </summary>
    private void ShowReward(List<int[]> goodlist, Transform grid)
    {
        try
        {
            for (int j = 0; j < grid.childCount; j++)
            {
                var item = grid.GetChild(j).gameObject;

                NGUITools.SetActive(item, false);
            }
            GoodsIconItem[] rewards = new GoodsIconItem[goodlist.Count];
            for (int i = 0; i < goodlist.Count; ++i)
            {
                if (i >= grid.childCount)
                {
                    break;
                }
                var trans = grid.GetChild(i);

                NGUITools.SetActive(trans.gameObject, true);

                trans.name = i.ToString();
                rewards[i] = trans.GetComponent<GoodsIconItem>();
                rewards[i].Init();
                rewards[i].Open(Parent);

                int goodID = goodlist[i][0];
                int value = goodlist[i][1];

                BagGoods baggoods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodID);
                if (baggoods != null)
                {
                    if (baggoods.goodsType == BagGoodsType.Piece)
                    {
                        rewards[i].Piece = "ui_common_piece";
                    }
                    else if (baggoods.goodsType == BagGoodsType.Soul)
                    {
                        rewards[i].Piece = "ui_common_soul";
                    }
                    else
                    {
                        rewards[i].Piece = string.Empty;
                    }
                    rewards[i].Icon = baggoods.icon;
                    rewards[i].Quality = BagGoods.GetIconOfQualityType(baggoods.qualityType);
                    rewards[i].Name = BagGoods.GetColorTextOfQualityType(baggoods.qualityType) + baggoods.name;
                    rewards[i].Num = string.Format("+{0}", value);
                    UIDetail.AddListener(rewards[i].gameObject, () => baggoods.GetInfo());
                }
            }
            grid.GetComponent<UIGrid>().Reposition();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }

    }

    /// <summary>
    /// Maps target types 15 to 24 to a label: current value text. The values are league level;
    /// title level, with 0 shown as 1; counts of blue, purple, orange and red heroes; then counts
    /// of purple, orange and red equipment. Type 21 and any other value give an empty string, which
    /// leaves the numeric progress in place.
    /// </summary>
    private string taskTargeType(int taskType)
    {
        switch (taskType)
        {
            case 15:
                return string.Format("{0}:{1}", Config.Instance.GetTextById(13128), CPlayerDataManger.Instance().leagueBasicInfo.league_level);
            case 16:
                int temp = CPlayerDataManger.Instance().leagueBasicInfo.title_level;
                if (temp == 0)
                {
                    temp = 1;
                }
                return string.Format("{0}:{1}", Config.Instance.GetTextById(13128), temp);
            case 17:
                return string.Format("{0}:{1}", Config.Instance.GetTextById(13128), MonoSingleton<HeroDataManager>.Instance().HeroCountWithQualityType(QualityType.Blue));
            case 18:
                return string.Format("{0}:{1}", Config.Instance.GetTextById(13128), MonoSingleton<HeroDataManager>.Instance().HeroCountWithQualityType(QualityType.Purple));
            case 19:
                return string.Format("{0}:{1}", Config.Instance.GetTextById(13128), MonoSingleton<HeroDataManager>.Instance().HeroCountWithQualityType(QualityType.Orange));
            case 20:
                return string.Format("{0}:{1}", Config.Instance.GetTextById(13128), MonoSingleton<HeroDataManager>.Instance().HeroCountWithQualityType(QualityType.Red));

            case 21:
                return string.Empty;
            //equip
            case 22:
                return string.Format("{0}:{1}", Config.Instance.GetTextById(13128), Equip.GetEquipsCount(QualityType.Purple));
            case 23:
                return string.Format("{0}:{1}", Config.Instance.GetTextById(13128), Equip.GetEquipsCount(QualityType.Orange));
            case 24:
                return string.Format("{0}:{1}", Config.Instance.GetTextById(13128), Equip.GetEquipsCount(QualityType.Red));
        }

        return string.Empty;
    }
}
