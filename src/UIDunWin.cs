/*
 * Runs the victory window after a dungeon. When it opens fresh, it sets up the next-stage button
 * and its name, and lists the dropped items grouped by id in a grid. The items show one at a time
 * through repeated Invoke calls. It also sets the prestige and gold labels and plays an experience
 * bar across every level gained. Replay and next-stage both go through DoEnterDun. That method
 * checks the stage is open, closes the windows and points MapScene at the new stage. It then asks
 * for a battle helper, a friend-battle request and dungeon entry, in that order, through nested
 * callbacks. Closing clears the win/fail sequence and the battle data.
 */
using System.Collections.Generic;

using UnityEngine;
using HeroEraProto;

//胜利界面
public class UIDunWin : UIWin
{
    //UI组件绑定
    [HideInInspector]
    private GameObject gridPanel;
    private GameObject grid;
    private UILabel labelTip;
    private UIGrid uiGrid;
    private GameObject itemFab;
   
    private GameObject buttonBk;
    
    
    private float animDuration;

    //按钮区新增
    private GameObject goBtnReplay;
    private GameObject goBtnPlayNext;
    private UILabel btnNextDunName;


    //经验区
    private ProgressChange progressChangeExperience;
    private UILabel labelExperience;
    private UILabel labelGold;
    private UILabel labelNextExpLeftTip;

    //一些状态
    private int curDisplayIndex;


    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        // Runs the guide's dungeon check once the open animation finishes.
        OnPlayOpenAnimEnd = (() =>
        {
            GuideMgr.instance.CheckDun();
        });
    }

    private void InitItem()
    {
        gridPanel = CUtilityFunction.GetGameObjectFindChild(transform, "panel/norFinish/uigrid_panel");
        labelTip = CUtilityFunction.GetGameObjectFindChild(transform, "panel/norFinish/tip").GetComponent<UILabel>();
        grid = CUtilityFunction.GetGameObjectFindChild(gridPanel, "uigrid");
        uiGrid = Utils.SafeGetComponent(grid, typeof(UIGrid)) as UIGrid;
        itemFab = transform.Find("panel/norFinish/uigrid_panel/ItemTemplate").gameObject;
        animDuration = itemFab.GetComponent<TweenScale>().duration;
        buttonBk = (transform.Find("panel/bottom_bg_button/BtnOk")).gameObject;
        UIEventListener.Get(buttonBk).onClick = new UIEventListener.VoidDelegate(OnOK);
        progressChangeExperience = CUtilityFunction.GetGameObjectFindChild(transform, "panel/battle_success_panel/getReward/lotiaolv").
            GetComponent<ProgressChange>();
        labelExperience = CUtilityFunction.GetGameObjectFindChild(transform, "panel/battle_success_panel/getReward/reward_prestige/presCount").GetComponent<UILabel>();
        labelGold = CUtilityFunction.GetGameObjectFindChild(transform, "panel/battle_success_panel/getReward/reward_gold/goldCount").GetComponent<UILabel>();
        labelNextExpLeftTip = CUtilityFunction.GetGameObjectFindChild(transform, "panel/battle_success_panel/getReward/exp_left").GetComponent<UILabel>();

        goBtnReplay = transform.Find("panel/bottom_bg_button/BtnReplay").gameObject;
        goBtnPlayNext = transform.Find("panel/bottom_bg_button/BtnPlayNext").gameObject;

        UIEventListener.Get(goBtnReplay).onClick = OnClickReply;
        UIEventListener.Get(goBtnPlayNext).onClick = OnClickPlayNext;

        btnNextDunName = transform.Find("panel/bottom_bg_button/BtnPlayNext/nextDunName").GetComponent<UILabel>();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Content is rebuilt only when FromOpen is set. Otherwise the window keeps what it showed
        // before.
        if (FromOpen)
        {
            SetNorFinishInfo();
            CheckRandomCopy();
        }
    }

    private void CheckRandomCopy()
    {
        var rcr = ActDataManager.instance.randomCopy;
        // This only resets the copy number. The current copy number is left as it is, and no
        // system event is raised.
        if (rcr != null && rcr.CopyNum != 0 && rcr.CopyNum == MapScene.selDunID)
        {
            UIManager.Instance().OpenWindow(WinID.UIRandomCopyFinsh);
            ActDataManager.instance.randomCopy.CopyNum = 0;
        }
    }

    //更新下一关名字
    private void UpdateNextDunName()
    {
        int nextDunID = 0;
        if (DunData.instance.GetNextDunID(MapScene.selDunID, out nextDunID))
        {
            var dunItem = DunData.instance.dictDunID2Data[nextDunID];
            var routeItem = DunData.instance.FindRoute(dunItem.zoneID, dunItem.routeID);

            // Index 1 is taken as the route's first stage, shown by its own name. Later stages are
            // prefixed with the name of the route's first stage.
            if (dunItem.dunIndex == 1)
            {
                btnNextDunName.text = dunItem.dunName;
            }
            else
            {
                btnNextDunName.text = (routeItem.listDun[0].dunName + dunItem.dunName);
            }
        }
        else
        {
            btnNextDunName.text = string.Empty;
        }
    }

    /// <summary>
    /// 更新按钮显示
    /// </summary>
    private void UpdateNextButtonDisplay()
    {
        // In the active-dungeon zone, both replay and next are hidden.
        if (MapScene.selZoneID == DunData.activeDunZonID)
        {
            goBtnPlayNext.SetActive(false);
            goBtnReplay.SetActive(false);
        }
        else
        {
            goBtnPlayNext.SetActive(true);
            goBtnReplay.SetActive(true);
        }
    }

    //设置新手引导需要UI数据
    public void SetNorFinishInfo()
    {
        UpdateNextDunName();
        UpdateNextButtonDisplay();

        //清空上次弹出的物品数据
        for (int i = 0; i < uiGrid.gameObject.transform.childCount; )
        {
            DestroyImmediate(uiGrid.gameObject.transform.GetChild(0).gameObject);
        }
        List<PokerItem> itemList = DunData.instance.resultData.goodsList;

        // The "no items" tip needs both no drops and, for elite copies, no extra rewards. For any
        // other dungon type withOutLimit stays false, so the else branch runs even with no drops.
        bool withOutItem = (itemList == null || itemList.Count == 0);
        DunType dunType = DunData.instance.GetDunType(MapScene.selDunID);
        List<int> rewardList = CDungeonFinishDataManager.instance.listRewardItems;
        bool withOutLimit = false;
        if (dunType == DunType.EN_EACT_ELITE_COPY)
        {//精英副本，判断其它掉落物品是否有
            withOutLimit = (rewardList.Count == 0);
        }
        if (withOutItem && withOutLimit)
        {
            labelTip.gameObject.SetActive(true);
            labelTip.text = Config.instance.GetTextById(18036);
            // Experience, gold and the next-stage button are still filled below.
        }
        else
        {
            labelTip.gameObject.SetActive(false);

            Dictionary<int, int> dicItem = new Dictionary<int, int>();
            //统计道具个数
            int i;
            // Sums counts per item id. Drops of id 5 with num 2 and id 5 with num 3 become one
            // cell for id 5 with count 5.
            for (i = 0; itemList != null && i < itemList.Count; i++)
            {
                if (dicItem.ContainsKey((int)itemList[i].item_id))
                {
                    dicItem[(int)itemList[i].item_id] += itemList[i].num;
                }
                else
                {
                    dicItem.Add((int)itemList[i].item_id, itemList[i].num);
                }
            }

            //限时精英副本中的特别掉落
            if (dunType == DunType.EN_EACT_ELITE_COPY)
            {
                // Each listed extra-reward id adds 1, so an id listed twice counts 2.
                for (i = 0; i < rewardList.Count; i++)
                {
                    if (dicItem.ContainsKey(rewardList[i]))
                    {
                        dicItem[rewardList[i]] += 1;
                    }
                    else
                    {
                        dicItem.Add(rewardList[i], 1);
                    }

                }
            }

            //创建掉落物品

            GameObject itemObj;
            CDunGoodsItem itemGoods;
            int itemKey, itemValue;

            foreach (var pair in dicItem)
            {
                itemKey = pair.Key;
                itemValue = pair.Value;

                // Each cell is created with its scale tween reset and is then deactivated. The
                // tween plays when DelayDisplayItem activates the cell.
                itemObj = NGUITools.AddChild(grid, itemFab);
                itemObj.GetComponent<TweenScale>().Reset();
                itemGoods = Utils.SafeGetComponent(itemObj, typeof(CDunGoodsItem)) as CDunGoodsItem;
                itemGoods.parUI = this;
                itemGoods.SetInfo(itemKey, itemValue);
                itemObj.name = itemKey.ToString();

                var goodItem = BagDataManager.instance.Create<BagGoods>(itemKey);      //绑定物品详细数据到UI组件上面去
                UIDetail.AddListener(itemObj, () => goodItem.GetInfo());

                itemObj.SetActive(false);

            }
            uiGrid.Reposition();
            curDisplayIndex = 0;

            // The first cell appears after 0.6 s and each next one 0.3 s later, so the third cell
            // shows at 1.2 s.
            Invoke("DelayDisplayItem", 0.6f);

        }

        SetExperienceValue();
        labelExperience.text = DunData.instance.resultData.getPrestige.ToString();
        // Event content 3 shows prestige times 1.5, and content 2 shows gold times 10. Only the
        // labels change.
        if (ActDataManager.instance.actWelfareOfWorld.ActContent == 3)
        {
            labelExperience.text = (DunData.instance.resultData.getPrestige * 1.5f).ToString();
        }
        labelGold.text = DunData.instance.resultData.getGold.ToString();
      
        if (ActDataManager.instance.actWelfareOfWorld.ActContent == 2)
        {
            labelGold.text = (DunData.instance.resultData.getGold * 10).ToString();
        }

        int nextDunID = 0;
        DunItem nextDunItem;
        // The next button and its name show only when a next stage exists, has data, lies on the
        // selected route, and the zone is not the active-dungeon zone. This runs after
        // UpdateNextButtonDisplay and can hide the next button again.
        if (!DunData.instance.GetNextDunID(MapScene.selDunID, out nextDunID))
        {
            ShowNextDun(false);
        }
        else if (DunData.instance.dictDunID2Data.TryGetValue(nextDunID, out nextDunItem))
        {
            if (nextDunItem.routeID != MapScene.selRouteID)
            {
                ShowNextDun(false);
            }
            else
            {
                ShowNextDun(MapScene.selZoneID != DunData.activeDunZonID);
            }
        }
        else
        {
            ShowNextDun(false);
        }
    }

    private void ShowNextDun(bool isShow)
    {
        goBtnPlayNext.SetActive(isShow);
        btnNextDunName.gameObject.SetActive(isShow);
    }

    private void DelayDisplayItem()
    {
        // Shows one cell, then schedules itself again. It stops once every grid child is active.
        if (curDisplayIndex < uiGrid.transform.childCount)
        {
            uiGrid.transform.GetChild(curDisplayIndex).gameObject.SetActive(true);
            curDisplayIndex++;
            Invoke("DelayDisplayItem", 0.3f);
        }
    }

    private void SetExperienceValue()
    {
        int expValueBeforeEnterDun = CPlayerDataManger.instance.expValueBeforeEnterDun;
        int levelBeforeEnterDun = CPlayerDataManger.instance.levelBeforeEnterDun;
        int expValueAfterGetDun = CPlayerDataManger.instance.leagueBasicInfo.prestige;
        int leagueLevelAfterGetDun = CPlayerDataManger.instance.leagueBasicInfo.league_level;

        progressChangeExperience.Clear();
        var expNum = (float)expValueBeforeEnterDun;

        // One bar segment per level, from the level before entry up to and including the level
        // after. For example, going from level 3 with 40 exp to level 4 with 20 exp, with
        // thresholds 100 and 200, gives segments 0.4→1 and 0→0.1.
        for (int idx = levelBeforeEnterDun; idx < leagueLevelAfterGetDun + 1; idx++)
        {
            var pcData = new ProgressChange.Data();

            float valueMaxEXP = Config.Instance.GetColumn<int>(Config.Table.LeaguePrestige, idx, PID.LevelUpPrestige, 0);

            pcData.fromValue = expNum / valueMaxEXP;
            pcData.toValue = (float)(leagueLevelAfterGetDun > idx ? 1 : expValueAfterGetDun / valueMaxEXP);

            progressChangeExperience.AddData(pcData);
            // Only the first segment starts from the old exp. Later levels start from empty.
            expNum = 0;
        }
        //经验的显示
        float leftUpMaxEXP = Config.Instance.GetColumn<int>(Config.Table.LeaguePrestige, leagueLevelAfterGetDun, PID.LevelUpPrestige, 0);
        labelNextExpLeftTip.text = string.Format("{0}/{1}", expValueAfterGetDun, leftUpMaxEXP);
        progressChangeExperience.Begin();
    }

    void OnClickReply(GameObject go)
    {
        // This starts a 3-second cooldown that greys the button. While the cooldown is running,
        // the click is ignored.
        if (!Utils.CheckCDWithGray(go, 3f, true))
        {
            return;
        }
        DoEnterDun(go, MapScene.selDunID);
    }

    void OnOK(GameObject obj)
    {
        UIManager.Instance().CloseAll();
        // The league and main windows reopen only when no new zone has just opened.
        if (!MapScene.isOpenNewZone)
        {
            UIManager.Instance().OpenWindow(WinID.UILeague);
            UIManager.Instance().OpenWindow(WinID.UIMain);
        }

        CDungeonFinishDataManager.instance.ExitDunFinishUI(true, true);
        Main.instance.CameraCtrl.Show = true;
        CSystemEventManager.Invoke(ESystemEventType.OnUIMainOpenWinID, WinID.UIDun);
    }

    void OnClickPlayNext(GameObject go)
    {
        int nextDunID = 0;
        // The next-stage check runs before the cooldown, so the tip shows without greying the
        // button.
        if (!DunData.instance.GetNextDunID(MapScene.selDunID, out nextDunID))
        {
            UITipManager.Instance().ShowTip(37057);
            return;
        }

        if (!Utils.CheckCDWithGray(go, 3f, true))
        {
            return;
        }

        DoEnterDun(go, nextDunID);
    }

    void DoEnterDun(GameObject bntClick, int dunID)
    {
        CDungeonFinishDataManager.instance.ClearWinAndFailSeq();
        var dunItem = DunData.instance.dictDunID2Data[dunID];

        // The stage state is refreshed before it is checked. A stage that is not open goes to
        // BattlePath, and no window is closed.
        DunData.instance.UpdateDunState(dunItem);
        if (dunItem.state != DunState.EN_CSDS_OPEN)
        {
            BattlePath.DealCanNotComeInScene(dunItem);
            return;
        }
        UIManager.Instance().CloseAll();
        UIManager.Instance().CloseWindow(WinID.UIMain);
        UIManager.Instance().CloseWindow(WinID.UILeague);

        CDungeonFinishDataManager.instance.ExitDunFinishUI(false, true);

        // The selection is updated before the async requests, so the callbacks read the new
        // stage's id.
        MapScene.selDunID = dunItem.dunID;
        MapScene.selRouteID = dunItem.routeID;
        MapScene.selZoneID = dunItem.zoneID;
        MapScene.selRouteIndex = dunItem.routeIndex;
        BattleHelperData.Instance().RequestBattleHelperList(() =>
        {
            BattleHelperData.Instance().SelectRandFriendBattle();
            string resName = DunData.instance.dictDunID2Data[MapScene.selDunID].sceneResID;
            // Entry goes ahead only if the scene resource is already loaded; otherwise a tip is
            // shown and the map comes back, since every window is closed.
            if (ResourceMgr.Instance.GetResourceIsLoaded(resName))
            {
                BattleHelperData.Instance().SendQuestFriendBattlToServer(() =>
                {
                    // The cooldown is cleared early only on the path that reaches the entry
                    // request.
                    Utils.StopCDWithGray(bntClick);
                    CDungeonFinishDataManager.instance.currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_INVALID;
                    DunData.instance.RequestEnterDun(MapScene.selRouteID, MapScene.selDunID, () =>
                    {
                        GuideMgr.instance.Next(GuideMgr.Evt.End);
                        MapScene.isBackMapScene = false;
                        MapScene.Fight();

                    });
                });
            }
            else
            {
                UITipManager.Instance().ShowTip(37001);
                MapScene.isBackMapScene = true;
                MapScene.QuitBattle();
            }
        });
    }

    protected override void OnClose()
    {
        // Clears the result data when the window closes, so a later open does not show the old
        // battle.
        CDungeonFinishDataManager.instance.ClearWinAndFailSeq();

        Battle.Instance.ClearBattleData(false);
    }
}
