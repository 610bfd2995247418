/*
 * Shows a single task row holding the first task in DayGuideDataManager.taskList that is a
 * collection task in the UNFINISHED or FINISHED state. It builds one DayGuideItem on init and
 * refreshes it on open and on panel-update events received while active. It also steps GuideMgr
 * forward: ClickButton on each such event, and End when the go-to button is prepared or clicked.
 * The go-to button follows the same ToUI routing as the daily task tab, except that every target
 * other than a dungeon jump closes all windows first. When no task matches, the grid is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 任务短途期item
/// </summary>
public class TaskShortCutItem: WinItem
{
    /// <summary>
    /// Items is sized from TaskNum, and UpdateTask only ever writes Items[0].
    /// </summary>
    private const int TaskNum = 1;
    private UIGrid uiGrid;
    private Task mainTask;
    private DayGuideItem[] Items = new DayGuideItem[TaskNum];

    /// <summary>
    /// Listeners are added before the row is built, and UpdateTask depends on the Items[0] and
    /// uiGrid that SetTask caches.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        InitListeners();
        SetTask();

            
    }

    private void InitListeners()
    {
        CSystemEventManager.AddListener(ESystemEventType.EN_TASK_PANEL_UPDATE_DATA, UpdateTaskPanel);
        CSystemEventManager.AddListener(ESystemEventType.EN_TASK_FETCH_SUCCESS_EVENT, FetchTip);
    }

    private void FetchTip(object o)
    {
        if (this.gameObject.activeInHierarchy)
        {
            UITipManager.Instance().ShowTip(22002);
        }
    }

    /// <summary>
    /// Advances the guide with ClickButton before refreshing, and only while this item is active in
    /// the hierarchy.
    /// </summary>
    private void UpdateTaskPanel(object o)
    {
        if (this.gameObject.activeInHierarchy)
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
            
            UpdateTask();
        }
    }

    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_TASK_PANEL_UPDATE_DATA, UpdateTaskPanel);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_TASK_FETCH_SUCCESS_EVENT, FetchTip);
    }

    /// <summary>
    /// After Utils.CopyFixNumChild, the grid must hold at least TaskNum children, and each row gets
    /// 3 reward slots through the same helper.
    /// </summary>
    private void SetTask()
    {
        Transform grid = transform.FindChild("Tasks/Grid");

        Utils.CopyFixNumChild(grid, TaskNum);

        for (int i = 0; i < TaskNum; i++)
        {
            Transform item = grid.GetChild(i);
            item.name = i.ToString();
            Items[i] = item.GetComponent<DayGuideItem>();
            Items[i].Init();
            Utils.CopyFixNumChild(Items[i].goodsGrid, 3);
        }
        uiGrid = grid.GetComponent<UIGrid>();
        uiGrid.Reposition();
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        UpdateTask();

        PlayItemsAnim();
    }

    private void UpdateTask()
    {
        List<Task> taskList = MonoSingleton<DayGuideDataManager>.Instance().taskList;
        // mainTask is reset and the grid reactivated on every refresh, because a previous refresh
        // may have hidden the grid when no task matched.
        mainTask = null;
        if (!this.uiGrid.gameObject.activeSelf)
        {
            NGUITools.SetActive(this.uiGrid.gameObject, true);
        }

        for (int i = 0; i < taskList.Count; i++)
        {
            if (i < taskList.Count)
            {
                Task task = taskList[i];

                if (task.iTaskState_ == (int)HeroEraProto.TaskState.TASK_UNFINISHED ||
                    task.iTaskState_ == (int)HeroEraProto.TaskState.TASK_FINISHED)
                {
                    // The first match wins: the break at the end of this block stops the scan, so
                    // later collection tasks are not shown.
                    if (task.Type == (int)HeroEraProto.TaskType.TASK_COLLECTION)
                    {
                        mainTask = task;
                        Items[0].Open(Parent);

                        Items[0].ShowItem = true;
                        // The strategy button is wired for every match and opens UICollect with
                        // the captured task's id.
                        var strategybtn = Items[0].transform.FindChild("Objs/strategy").gameObject;
                        UIEventListener.Get(strategybtn).onClick = (go) =>
                        {
                            UIManager.Instance().OpenWindow(WinID.UICollect, null, task.iTaskId_);
                        };

                        int nameID = taskList[i].NameID;
                        int desID = taskList[i].DesID;
                        // Taget[1] and taget[2] are read below, so a matched task needs at least
                        // three target entries; the one-entry default in Task would throw.
                        int[] taget = taskList[i].Taget;
                        int exp = taskList[i].ExpReward;

                        // Unlike the daily tab, the name carries no level prefix.
                        Items[0].Name = Config.Instance.GetTextById(nameID);

                        List<int[]> goodlist = new List<int[]>();
                        List<int[]> list = new List<int[]>();
                        // Reward must be non-null here, since AddRange throws on null; the Task
                        // default is an empty list. Goods keeps only the configured rewards, while
                        // list also carries the experience pair.
                        goodlist = taskList[i].Reward;
                        Items[0].Goods = goodlist;
                        list.AddRange(goodlist);

                        // ExpReward 30 becomes the pair {600006, 30}, shown as +30.
                        int[] ss = new int[2];
                        if (taskList[i].ExpReward > 0)
                        {
                            ss[0] = 600006;
                            ss[1] = taskList[i].ExpReward;
                            list.Add(ss);
                        }
                        ShowReward(list, Items[0].goodsGrid);

                        Items[0].Des = Config.Instance.GetTextById(desID);

                        Utils.StopCDWithGray(Items[0].Btn);

                        // States at or above TASK_FINISHED switch the row to its reward button,
                        // which requests the reward once Utils.CheckCDWithGray passes.
                        if (taskList[i].iTaskState_ >= (int)HeroEraProto.TaskState.TASK_FINISHED)
                        {
                            Items[0].Progress = string.Empty;
                            Items[0].BtnShow = false;
                            UIEventListener.Get(Items[0].BtnReward).onClick = (go) =>
                            {
                                if (!Utils.CheckCDWithGray(go, NGUITools.AnimatorDesperCD))
                                    return;
                                MonoSingleton<DayGuideDataManager>.Instance().RequestFetchReward(task.iTaskId_);
                            };
                        }
                        else
                        {
                            // Progress shows label: current/goal, so iCurNum_ 1 with taget[2] of 4
                            // gives ...:1/4.
                            Items[0].Progress = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(13128), taskList[i].iCurNum_, taget[2]);
                            Items[0].BtnShow = true;
                            var btn = Items[0].Btn;
                            int dunid = task.Taget[1];
                            // A non-zero dungeon id relabels the button with text 18123. Both
                            // branches enable the button and end the guide step.
                            if (dunid != 0)
                            {
                                var label = btn.GetComponentInChildren<UILabel>();
                                Utils.SetButtonEanble(btn, true);
                                if (label)
                                    label.text = Config.instance.GetTextById(18123);
                                MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
                            }
                            else
                            {
                                Utils.SetButtonEanble(btn, true);
                                MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
                            }
                            // A click must first pass the CheckCDWithGray gate and then ends the
                            // guide step. ToUI is then parsed as a WinID name, and an empty name
                            // or one outside the exclusive range Unknown..Max does nothing. UIAct
                            // is refused below OpenLevel from SystemLev row 4 when league info
                            // exists.
                            UIEventListener.Get(Items[0].Btn).onClick = (go) =>
                            {
                                if (!Utils.CheckCDWithGray(go, NGUITools.AnimatorDesperCD))
                                    return;
                                MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
                                #region ToUI
                                string toUI = task.ToUI;
                                if (toUI.Length <= 0)
                                {
                                    return;
                                }

                                WinID id = (WinID)Enum.Parse(typeof(WinID), toUI);
                                if (id <= WinID.Unknown || id >= WinID.Max)
                                {
                                    return;
                                }
                                #endregion

                                #region 开服时间判定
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

                                // Dungeon jumps do not close other windows. With a dungeon id,
                                // world map and then zone data load before the player is sent
                                // there or tip 15012 is shown. Without an id, once the earth view
                                // is shown the player is sent to the last ready normal dungeon of
                                // the latest zone, unless that id is 0.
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

                                        MonoSingleton<DunData>.instance.RequestWorldMapData(() =>
                                        {
                                            MonoSingleton<DunData>.instance.RequestZoneMapData(dunItem.zoneID, () =>
                                            {
                                                if (dunItem.isAvailable)
                                                {
                                                    ModelView.SwitchToEarth((b) =>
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
                                    else//进入副本
                                    {
                                        MonoSingleton<DunData>.instance.RequestWorldMapData(() =>
                                        {

                                            ModelView.SwitchToEarth((b) =>
                                            {
                                                int lastZoneID = MonoSingleton<DunData>.instance.GetLastestZoneID();
                                                int curr = MonoSingleton<DunData>.instance.GetLastReadyNormalDunID(lastZoneID);
                                                if (curr != 0)
                                                {
                                                    MapScene.CurrentScene.GoTo(curr);
                                                }
                                            });
                                        });
                                    }
                                }
                                //疾行招募值选择
                                else if (id == WinID.UIHeroSummon)
                                {
                                    // The summon window opens on Diamond only when the league
                                    // level reaches Level from SystemLev row 7. Otherwise tip
                                    // 11103 is shown.
                                    int limiteLevel = Config.instance.GetColumn<int>(Config.Table.SystemLev, 7, PID.Level);
                                    if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level < limiteLevel)
                                    {
                                        UITipManager.Instance().ShowTip(11103, null, null, null, null, 2f, 2);
                                        return;
                                    }
                                    UIManager.Instance().CloseAll();
                                    UIManager.Instance().OpenWindow(WinID.UIHeroSummon, null, HeroSummon.Diamond);
                                }
                                else if (id == WinID.UITeam)
                                {
                                    // All windows are closed, then UIMain, UILeague and UITeam are
                                    // opened in that order.
                                    UIManager.Instance().CloseAll();
                                    UIManager.Instance().OpenWindow(WinID.UIMain, null);
                                    UIManager.Instance().OpenWindow(WinID.UILeague, null);
                                    UIManager.Instance().OpenWindow(WinID.UITeam, null);
                                }
                                else
                                {
                                    UIManager.Instance().CloseAll();
                                    UIManager.Instance().OpenWindow(id, null);
                                }
                            };
                        }
                        break;
                    }

                }
            }
            else
            {
                Items[0].ShowItem = false;
            }
        }
        uiGrid.Reposition();

        // With no match, the error is logged and the grid stays hidden until a later refresh finds
        // a task.
        if (mainTask == null)
        {
            Main.LogError("TaskConfigError!");
            NGUITools.SetActive(this.uiGrid.gameObject, false);
        }
        
    }

    /// <summary>
    /// Every slot is hidden, then reward i fills slot i while slots remain; [0] is read as the
    /// goods id and [1] as the +amount, and rewards past the slot count are dropped. A goods id for
    /// which Create returns null leaves its slot active but unfilled. Unlike the tab's version,
    /// exceptions propagate to the caller.
    /// </summary>
    private void ShowReward(List<int[]> goodlist, Transform grid)
    {
        GoodsIconItem[] rewards = new GoodsIconItem[goodlist.Count];

        for (int j = 0; j < grid.childCount; j++)
        {
            var item = grid.GetChild(j).gameObject;

            NGUITools.SetActive(item, false);
        }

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

    /// <summary>
    /// With a single row, the delay is 0 when the row is active and visible in the Tasks panel and
    /// -1 otherwise. The row then replaces the parent's ActiveItems.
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
}
