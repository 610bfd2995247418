/*
 * A confirmation window shown before a dungeon is entered. On open it copies the selected
 * dungeon's IDs and star count from DunData into public fields. UpdateDisplay then refreshes the
 * info labels, the one-slot team preview, the reward icons gathered from enemy drop tables, and
 * which pass buttons are visible. OnInit runs once to cache child objects and pre-build the reward
 * grid. InitBattleSureView, run on each open, builds the hero slot and wires the three action
 * buttons. The start button checks the dungeon's state, closes all windows and asks the server to
 * enter. The pass buttons need a three-star clear, plus a cooldown check or a VIP level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBattleStartConfirm : UIWin
{
    /// <summary>
    /// Number of reward slots pre-built by InitReward. UpdateRewardList later replaces the rewards
    /// array with one sized to the actual drop count.
    /// </summary>
    private const int Num = 20;
    /// <summary>
    /// Number of hero slots in the team preview. Only formation entries 0 through TeamNum-1 are
    /// shown.
    /// </summary>
    private const int TeamNum = 1;
    private GameObject battleSurePanelParent_ = null;
    private TweenPosition tweenPosition_ = null;
    private GameObject battleTeamParent_ = null;
    private GameObject battleTeamGrid;
    private UILabel labelDunType = null;
    private UILabel labelDunName = null;
    private UILabel labelDunLevel = null;
    private UILabel labelEnergy = null;
    private UILabel labelReward = null;
    private UILabel labelRewardGold = null;
    private UILabel labelRewardPrestige = null;
    private UILabel labelDunDescription = null;
    private UILabel labelEliteRemainTimes = null;
    private GameObject battleButton_ = null;
    private GameObject buttonStartBattle_ = null;
    private GameObject nowPass = null;
    private GameObject buttonNowPass_ = null;
    private GameObject buttonTenPass = null;
    private UILabel CDTime_ = null;
    private Transform hTransform_ = null;
    /// <summary>
    /// dunID, routeID, startNum and dunResID are copied from the selected dungeon in OnOpen and
    /// then read by the refresh and click handlers. They stay at -1 until then. startNum holds the
    /// dungeon's star count.
    /// </summary>
    public int dunID = -1;
    public int routeID = -1;
    public int startNum = -1;
    public string dunResID = string.Empty;

    private Transform grid = null;

    private float isStartButtonShowMiddleOfNotShowBeauty_ = 115.0f;
    private bool isFirst = true;
    private GoodsIconItem[] rewards = new GoodsIconItem[Num];
    private HeroIconItem[] heroIcons = new HeroIconItem[TeamNum];

    /// <summary>
    /// Caches widgets and builds the fixed reward grid once. The open-animation callback advances
    /// the guide for a button click and then runs the friend-help guide.
    /// </summary>
    protected override void OnInit()
    {
        InitItems();
        InitReward();

        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
            MonoSingleton<GuideMgr>.instance.GuideFriendHelp();
        };
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);

        // The dungeon is reloaded from MapScene.selDunID only when FromOpen is true. Otherwise the
        // fields from the previous load stay in use.
        if (FromOpen)
        {
            // Hides the dungeon bar's zone name while this window is up. OnClose decides whether
            // it comes back.
            UIDunBar uiDunbar = (UIDunBar)UIManager.GetUI(WinID.UIDunBar);
            if (uiDunbar)
            {
                uiDunbar.EnableZoneName(false);
            }

            DunItem dunData = MonoSingleton<DunData>.instance.dictDunID2Data[MapScene.selDunID];
            dunID = dunData.dunID;
            routeID = dunData.routeID;
            startNum = dunData.starNum;
            dunResID = dunData.sceneResID;
            // InitBattleSureView must run before UpdateDisplay, because it fills heroIcons, which
            // the team view reads.
            InitBattleSureView();
            UpdateDisplay();
        }
    }

    protected override void OnClose()
    {
        base.OnClose();

        // The zone name reappears only when a map scene exists and the current camera is the
        // "zone" camera.
        UIDunBar uiDunbar = (UIDunBar)UIManager.GetUI(WinID.UIDunBar);
        if (MapScene.CurrentScene != null && uiDunbar)
        {
            uiDunbar.EnableZoneName((SceneManager.CurrentScene.CurCamera == "zone"));
        }
    }

    private void InitItems()
    {
        // Every label and button is found by its child name under dunInfo, battleTeam or
        // start_battle_btn. These lookups depend on those exact names in the prefab.
        hTransform_ = this.transform;
        GameObject infoRoot = CUtilityFunction.GetGameObjectFindChild(hTransform_, "dunInfo");
        labelDunType = CUtilityFunction.GetGameObjectFindChild(infoRoot, "DunType").GetComponent<UILabel>();
        labelDunName = CUtilityFunction.GetGameObjectFindChild(infoRoot, "DunName").GetComponent<UILabel>();
        labelEnergy = CUtilityFunction.GetGameObjectFindChild(infoRoot, "Energy").GetComponent<UILabel>();
        labelDunLevel = CUtilityFunction.GetGameObjectFindChild(infoRoot, "Level").GetComponent<UILabel>();
        labelReward = CUtilityFunction.GetGameObjectFindChild(infoRoot, "Reward").GetComponent<UILabel>();
        labelRewardGold = CUtilityFunction.GetGameObjectFindChild(infoRoot, "RewardGold").GetComponent<UILabel>();
        labelRewardPrestige = CUtilityFunction.GetGameObjectFindChild(infoRoot, "RewardPrestige").GetComponent<UILabel>();
        labelDunDescription = CUtilityFunction.GetGameObjectFindChild(infoRoot, "Description").GetComponent<UILabel>();
        labelEliteRemainTimes = CUtilityFunction.GetGameObjectFindChild(infoRoot, "eliteDunTimes").GetComponent<UILabel>();
        tweenPosition_ = Utils.SafeGetComponent(hTransform_.gameObject, typeof(TweenPosition)) as TweenPosition;
        battleTeamParent_ = CUtilityFunction.GetGameObjectFindChild(hTransform_, "battleTeam");
        battleTeamGrid = CUtilityFunction.GetGameObjectFindChild(battleTeamParent_, "TeamGrid");
        battleButton_ = CUtilityFunction.GetGameObjectFindChild(hTransform_, "start_battle_btn");
        buttonStartBattle_ = CUtilityFunction.GetGameObjectFindChild(battleButton_, "btnStart");
        nowPass = CUtilityFunction.GetGameObjectFindChild(battleButton_, "btnNowPass");
        buttonNowPass_ = CUtilityFunction.GetGameObjectFindChild(nowPass, "btn");
        // Found by a nested path, so buttonTenPass is the inner btn object. Hiding it leaves its
        // btnTenPass parent active.
        buttonTenPass = CUtilityFunction.GetGameObjectFindChild(battleButton_, "btnTenPass/btn");
        // The cooldown label lives under the now-pass group, so deactivating nowPass also hides
        // it.
        CDTime_ = CUtilityFunction.GetUILabelFindChild(nowPass, "label_down_time");


        // Tapping the team area closes this window before opening the friend selection window,
        // instead of stacking the two.
        UIEventListener.Get(battleTeamParent_).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
            UIManager.Instance().OpenWindow(WinID.UIBattleStartFriends);
        };

        UIEventListener.Get(base.transform.Find("Close").gameObject).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
    }

    private void InitReward()
    {
        // The loop reads Num children by index, so it relies on CopyFixNumChild leaving at least
        // Num children under the grid.
        grid = this.transform.FindChild("Rewards/Grid");
        Utils.CopyFixNumChild(grid, Num);
        for (int i = 0; i < Num; ++i)
        {
            Transform child = grid.GetChild(i);
            rewards[i] = child.GetComponent<GoodsIconItem>();
            rewards[i].Init();
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
    private void InitBattleSureView()
    {
        // Uses the same fixed-count pattern for the team grid. Each slot is renamed to its index.
        Utils.CopyFixNumChild(battleTeamGrid.transform, TeamNum);
        for (int i = 0; i < TeamNum; i++)
        {
            Transform child = battleTeamGrid.transform.GetChild(i);
            child.name = i.ToString();
            heroIcons[i] = child.GetComponent<HeroIconItem>();
            heroIcons[i].Init();
        }
        // Handlers are assigned, not added, so reopening the window replaces the earlier delegates
        // instead of stacking them.
        UIEventListener.Get(buttonStartBattle_).onClick = OnClickStartBattleEventHandler;
        UIEventListener.Get(buttonNowPass_).onClick = OnClickNowPassEventHandler;
        UIEventListener.Get(buttonTenPass).onClick = OnClickTenPassEventHandler;
    }
    private void UpdateBattleSureLeagueHeroTeamView()
    {
        // With no formation, the hero slots keep whatever they showed before.
        FormationUnit[] formation = MonoSingleton<FormationDataManager>.instance.CurrentFormation;
        if (formation == null)
        {
            return;
        }
        for (int i = 0; i < TeamNum; i++)
        {
            heroIcons[i].Open(this);
            // A filled slot shows "+n" only for a positive QualityPerformance: 2 gives "+2" and 0
            // gives an empty string. An empty slot hides the icon, quality and profession and
            // clears both texts.
            if (formation[i] != null)
            {
                heroIcons[i].EnableIcon = true;
                heroIcons[i].EnableQuality = true;
                heroIcons[i].EnableProfession = true;
                heroIcons[i].Icon = formation[i].ResID.ToString();
                heroIcons[i].QualityNum = formation[i].QualityPerformance > 0 ? string.Format("+{0}", formation[i].QualityPerformance) : string.Empty;
                heroIcons[i].Quality = BagGoods.GetIconOfQualityType(formation[i].qualityType);
                heroIcons[i].Profession = BagGoods.GetProfessionIcon(formation[i].Profession);
                heroIcons[i].Level = string.Format("Lv:{0}", formation[i].lev);
            }
            else
            {
                heroIcons[i].EnableIcon = false;
                heroIcons[i].EnableQuality = false;
                heroIcons[i].EnableProfession = false;
                heroIcons[i].QualityNum = string.Empty;
                heroIcons[i].Level = string.Empty;
            }
        }
    }
    /// <summary>
    /// The refresh runs in this order: cooldown label, info labels, team, rewards, buttons. An
    /// exception in any step is logged and the remaining steps are skipped, so the later parts stay
    /// as they were. It is also called after a successful one-pass.
    /// </summary>
    public void UpdateDisplay()
    {
        try
        {
            InitCDTime();
            UpdateDunInfo();
            UpdateBattleSureLeagueHeroTeamView();
            UpdateRewardList();
            UpdateBattleSureBattleButtonView();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    private void InitCDTime()
    {
        // The cooldown display applies only below VIP level 3, the same threshold that
        // OnClickNowPassEventHandler uses for its cooldown check.
        bool bShowVIPPrice = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level < 3;

        if (bShowVIPPrice == true)
        {
            // Each call replaces the callback on DunData. The callback receives the seconds left
            // and a formatted string. Over 1800 seconds the time gets a red colour tag, from 1 to
            // 1800 it is shown plain, and at 0 or below the label hides. For example, 2000 gives
            // red text and 600 gives plain text.
            MonoSingleton<DunData>.instance.OnFastDunCD = new Action<int, string>((leftTime, strLeftTime) =>
            {
                CDTime_.gameObject.SetActive(true);
                if (leftTime > 1800)
                {
                    this.CDTime_.text = Config.instance.GetTextById(18132) + "：" + "[ff0000]" + strLeftTime;
                }
                else if (leftTime > 0)
                {
                    this.CDTime_.text = Config.instance.GetTextById(18132) + "：" + strLeftTime;
                }
                else
                {
                    CDTime_.gameObject.SetActive(false);
                }
            });
			
			// Sets the starting visibility from FastDunCD.len, before the first callback arrives.
			CDTime_.gameObject.SetActive(MonoSingleton<DunData>.Instance().FastDunCD.len > 0);
        }
        else
        {
            CDTime_.gameObject.SetActive(false);
        }
    }

    private void UpdateRewardList()
    {
        // Collects reward goods in three hops: each enemy wave leads to its NPC list, each NPC to
        // its drop table, and that table to its goods list. Duplicates are skipped, so each goods
        // ID appears once, in first-seen order.
        List<int> goodsList = new List<int>();
        DunItem dunItem = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        for (int i = 0; i < dunItem.arrayEnemyWave.Length; ++i)
        {
            int waveId = dunItem.arrayEnemyWave[i];
            int[] npcIdArray = Config.instance.GetColumn<int[]>(Config.Table.NPCTeam, waveId, PID.NPC, null);
            if (npcIdArray == null)
            {
                continue;
            }
            for (int j = 0; j < npcIdArray.Length; ++j)
            {
                int npcId = npcIdArray[j];
                int[] droplist = Config.instance.GetColumn<int[]>(Config.Table.NPC, npcId, PID.Drop, null);
                // A missing or empty drop list, or a first entry of 0, means the NPC contributes
                // nothing.
                if (droplist == null || droplist.Length == 0 || droplist[0] == 0)
                {
                    continue;
                }
                // The drop table is picked by name: a first drop value of 5 selects
                // Config.Table.DropList5. Enum.Parse throws if no such member exists, and the try
                // in UpdateDisplay catches that.
                string dropListString = "DropList" + droplist[0].ToString();
                Config.Table table = (Config.Table)System.Enum.Parse(typeof(Config.Table), dropListString);
                // The NPC ID is used as the row key in the chosen drop table.
                int[] goodsArray = Config.instance.GetColumn<int[]>(table, npcId, PID.GoodsList, null);
                if (goodsArray == null)
                {
                    continue;
                }
                for (int k = 0; k < goodsArray.Length; ++k)
                {
                    if (!goodsList.Contains(goodsArray[k]))
                    {
                        goodsList.Add(goodsArray[k]);
                    }
                }
            }
        }

        #region 奖励掉落特效 2015-07-28
        // Removes every grid child except the first, so each refresh rebuilds from a single
        // template. The template starts hidden with its tween reset. Index 0 exists because
        // InitReward filled the grid.
        while (grid.childCount > 1)
        {
            GameObject.DestroyImmediate(grid.GetChild(0).gameObject);
        }
        grid.GetChild(0).gameObject.SetActive(false);
        grid.GetChild(0).GetComponent<UITweener>().Reset();
        grid.GetChild(0).GetComponent<UITweener>().enabled = true;
        #endregion
        // The array is reallocated to the number of goods, so its length follows the last refresh
        // rather than Num.
        rewards = new GoodsIconItem[goodsList.Count];
        Utils.CopyFixNumChild(grid, goodsList.Count);
        for (int i = 0; i < goodsList.Count; ++i)
        {
            Transform child = grid.GetChild(i);
            rewards[i] = child.GetComponent<GoodsIconItem>();
            rewards[i].Init();

            BagGoods bagGoods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsList[i]);
            // Goods that BagDataManager cannot create keep their slot but are never shown, opened
            // or given a detail listener.
            if (bagGoods == null)
            {
                continue;
            }
            rewards[i].gameObject.SetActive(true);
            rewards[i].Open(this);
            rewards[i].Icon = bagGoods.icon;
            rewards[i].Quality = BagGoods.GetIconOfQualityType(bagGoods.qualityType);
            // The object name is a type digit followed by the goods ID: piece 4, soul 1, equip 3,
            // hero 0, anything else 2. For example, a piece with ID 1005 becomes "41005".
            if (bagGoods.goodsType == BagGoodsType.Piece)
            {
                rewards[i].Piece = "ui_common_piece";
                rewards[i].gameObject.name = string.Format("4{0}", goodsList[i]);
            }
            else if (bagGoods.goodsType == BagGoodsType.Soul)
            {
                rewards[i].Piece = "ui_common_soul";
                rewards[i].gameObject.name = string.Format("1{0}", goodsList[i]);
            }
            else
            {
                rewards[i].Piece = string.Empty;
                if (bagGoods.goodsType == BagGoodsType.Equip)
                {
                    rewards[i].gameObject.name = string.Format("3{0}", goodsList[i]);
                }
                else if (bagGoods.goodsType == BagGoodsType.Hero)
                {
                    rewards[i].gameObject.name = string.Format("0{0}", goodsList[i]);
                }
                else
                {
                    rewards[i].gameObject.name = string.Format("2{0}", goodsList[i]);
                }
            }

            // A second BagGoods is created for the detail popup and captured by the closure, so
            // each listener returns the info for its own item.
            BagGoods cacheBagGoods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsList[i]);
            UIDetail.AddListener(rewards[i].gameObject, () => { return cacheBagGoods.GetInfo(); });
        }
        grid.GetComponent<UIGrid>().Reposition();
        grid.GetComponent<UIGrid>().GoToItem(UIGrid.Arrangement.Horizontal, 1, goodsList.Count);
    }
    private void UpdateDunInfo()
    {
        DunItem dunItem = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        // The route's first dungeon supplies a name prefix. Reading listDun[0] assumes the route
        // is found and holds at least one dungeon.
        DunItem routeFirstDunItem = MonoSingleton<DunData>.instance.FindRoute(dunItem.zoneID, dunItem.routeID).listDun[0];
        string dunTypeString = string.Empty;
        if (dunItem.dunType == DunType.EN_EACT_NORMAL_COPY)
        {
            dunTypeString = Config.instance.GetTextById(18004);   // Normol Dungeon
        }
        else if (dunItem.dunType == DunType.EN_EACT_ELITE_COPY)
        {
            dunTypeString = Config.instance.GetTextById(18005);   // Elite Dungeon
        }
        else if (dunItem.dunType == DunType.EN_EACT_ACTIVE_COPY)
        {
            dunTypeString = Config.instance.GetTextById(18003);
        }
        dunTypeString = "[" + dunTypeString + "]";
        labelDunType.text = dunTypeString;

        // The first dungeon of a route, and any active dungeon, shows only its own name. Every
        // other dungeon gets the route's first dungeon name prefixed.
        if (dunItem.dunIndex == 1 || dunItem.dunType == DunType.EN_EACT_ACTIVE_COPY)
        {
            labelDunName.text = dunItem.dunName;
        }
        else
        {
            labelDunName.text = routeFirstDunItem.dunName + dunItem.dunName;
        }


        // Each label is a localized text or item name followed by a number from the dungeon entry.
        labelDunLevel.text = Config.instance.GetTextById(13006) + MonoSingleton<DunData>.instance.GetNeedLevel(dunItem).ToString();
        labelEnergy.text = BagGoods.GetItemNameByID(600003) + dunItem.energyCost.ToString();
        labelReward.text = Config.instance.GetTextById(18113);
        labelRewardGold.text = BagGoods.GetItemNameByID(600001) + dunItem.passRewardGold.ToString();
        labelRewardPrestige.text = BagGoods.GetItemNameByID(600006) + dunItem.passRewardPrestige.ToString();
        labelDunDescription.text = dunItem.dunDesc;

        // Elite dungeons count remaining entries from the dungeon's enterNum, and active dungeons
        // from the route's enterTimeRemained. The count is tagged green when non-zero and red at
        // zero. Other dungeon types hide the line.
        if (dunItem.dunType == DunType.EN_EACT_ELITE_COPY)
        {
            labelEliteRemainTimes.gameObject.SetActive(true);
            if (dunItem.enterNum != 0)
            {
                labelEliteRemainTimes.text = "[00FF00]" + Config.instance.GetTextById(30132) + dunItem.enterNum;
            }
            else
            {
                labelEliteRemainTimes.text = "[FF0000]" + Config.instance.GetTextById(30132) + dunItem.enterNum;
            }
        }
        else if (dunItem.dunType == DunType.EN_EACT_ACTIVE_COPY)
        {
            RouteItem routeItem = MonoSingleton<DunData>.instance.FindRoute(dunItem.zoneID, dunItem.routeID);
            labelEliteRemainTimes.gameObject.SetActive(true);
            if (routeItem.enterTimeRemained != 0)
            {
                labelEliteRemainTimes.text = "[00FF00]" + Config.instance.GetTextById(30132) + routeItem.enterTimeRemained;
            }
            else
            {
                labelEliteRemainTimes.text = "[FF0000]" + Config.instance.GetTextById(30132) + routeItem.enterTimeRemained;
            }
        }
        else
        {
            labelEliteRemainTimes.gameObject.SetActive(false);
        }
    }
    private void UpdateBattleSureBattleButtonView()
    {
        // The pass buttons show only once the dungeon has stars. The checks below then override
        // this: active dungeons hide both, and elite dungeons hide ten-pass. For example, an elite
        // dungeon with 2 stars shows only the now-pass group.
        if (startNum != 0)
        {
            nowPass.SetActive(true);
            buttonTenPass.SetActive(true);
        }
        else
        {
            nowPass.SetActive(false);
            buttonTenPass.SetActive(false);
        }

        DunItem dunItem = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        if (dunItem.dunType == DunType.EN_EACT_ACTIVE_COPY)
        {
            nowPass.SetActive(false);
            buttonTenPass.SetActive(false);
        }

        if (dunItem.dunType == DunType.EN_EACT_ELITE_COPY)
        {
            buttonTenPass.SetActive(false);  
        }
    }

    private void OnClickStartBattleEventHandler(GameObject go)
    {
        // Returns early when CheckCDWithGray rejects the tap with its 1.5-second window. The
        // success path later calls StopCDWithGray on the same button.
        if (Utils.CheckCDWithGray(go, 1.5f) == false)
        {
            return;
        }
        // The dungeon's state is recomputed with the active or the normal updater before the open
        // check. A dungeon that isn't open is handed to BattlePath instead of entered.
        DunItem dunItem = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        if (dunItem.dunType == DunType.EN_EACT_ACTIVE_COPY)
        {
            MonoSingleton<DunData>.instance.UpdateActiveDunState(dunItem);
        }
        else
        {
            MonoSingleton<DunData>.instance.UpdateDunState(dunItem);
        }
        if (dunItem.state != DunState.EN_CSDS_OPEN)
        {
            BattlePath.DealCanNotComeInScene(dunItem);
            return;
        }

        // All windows close before the resource check, so if the scene resource isn't loaded the
        // tip appears with every window already closed.
        UIManager.Instance().CloseAll();
        if (ResourceMgr.Instance.GetResourceIsLoaded(dunResID) == true)
        {
            // Entry is a chain of callbacks: the friend battle request, then the apply-list
            // request, a reset of the battle result type, and the enter-dungeon request. The guide
            // ends and the fight starts only after the enter request calls back.
            MonoSingleton<BattleHelperData>.Instance().SendQuestFriendBattlToServer(() =>
                {
                    MonoSingleton<FriendDataManager>.Instance().RequstApplyList();
                    Utils.StopCDWithGray(go);
                    MonoSingleton<CDungeonFinishDataManager>.instance.currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_INVALID;
                    MonoSingleton<DunData>.instance.RequestEnterDun(routeID, dunID, () =>
                    {
                        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
                        MapScene.isBackMapScene = true;
                        MapScene.Fight();
                    });
                });
           
        }
        else
        {
            UITipManager.Instance().ShowTip(37001, null);
        }
    }

    private void OnClickNowPassEventHandler(GameObject go)
    {
        DunItem dunItem = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        // A sweep needs three stars, read from the live dungeon entry rather than from startNum.
        if (dunItem.starNum != 3)
        {
            UITipManager.Instance().ShowTip(37152, null);
            return;
        }
        // Set before the tap cooldown check, so it updates even when the tap is then ignored.
        MonoSingleton<ActDataManager>.instance.currCopyNum = MonoSingleton<ActDataManager>.instance.randomCopy.CopyNum;
        if (Utils.CheckCDWithGray(go, 1.5f) == false)
        {
            return;
        }

        bool bShowVIPPrice = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level < 3;
        int leftSecond = (int)MonoSingleton<DunData>.Instance().FastDunCD.len;
        // Below VIP 3 with more than 30 minutes of cooldown, the player is offered a diamond clear
        // instead of a pass. The cost is the price per started minute: 1900 seconds gives
        // 1900/60+1 = 32 minutes, times the price from row 106. Diamonds are checked only on
        // confirm. A cooldown of 30 minutes or less doesn't block the pass.
        if (leftSecond > 30 * 60 && bShowVIPPrice == true)
        {
            int price = Config.Instance.GetColumn<int>(Config.Table.Price, 106, 0, PID.Price, -1);
            int safeLeftMinute = (leftSecond / 60) + 1;
            UITipManager.Instance().ShowTip(1107, (bool isSure) =>
                {
                    if (isSure)
                    {
                        if (MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.diamond >= (safeLeftMinute * price))
                        {
                            MonoSingleton<DunData>.Instance().SendRequestDeleteCDTimeToServer();
                        }
                        else
                        {
                            UITipManager.Instance().ShowTip(15009, null);
                        }
                    }
                }, null, null, null, 3, (safeLeftMinute * price));
            return;
        }

        MonoSingleton<DunData>.instance.UpdateDunState(dunItem);
        if (dunItem.state != DunState.EN_CSDS_OPEN)
        {
            BattlePath.DealCanNotComeInScene(dunItem);
            return;
        }
        // On success the pass effect starts, and its callback opens the one-pass result window.
        // UpdateDisplay runs right after the effect begins.
        MonoSingleton<DunData>.Instance().RequestPassDunByCD(routeID, dunID, () =>
        {
            Utils.Instance.PlayPassDunEffect(() => { UIManager.Instance().OpenWindow(WinID.UIDunPassFight, null, PassFightType.ONE_PASS); });
            UpdateDisplay();
        });
    }

    private void OnClickTenPassEventHandler(GameObject go)
    {
        // Unlike in one-pass, currCopyNum is set before the star check.
        MonoSingleton<ActDataManager>.instance.currCopyNum = MonoSingleton<ActDataManager>.instance.randomCopy.CopyNum;
        DunItem dunItem = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        if (dunItem.starNum != 3)
        {
            UITipManager.Instance().ShowTip(37152, null);
            return;
        }
        if (Utils.CheckCDWithGray(go, 1.5f) == false)
        {
            return;
        }
        // Ten-pass needs VIP level 3 or above. Lower levels get a tip and stop here.
        if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level < 3)
        {
            UITipManager.Instance().ShowTip(37056, null, null, null, null, 3, 3);
            return;
        }
        MonoSingleton<DunData>.instance.UpdateDunState(dunItem);
        if (dunItem.state != DunState.EN_CSDS_OPEN)
        {
            BattlePath.DealCanNotComeInScene(dunItem);
            return;
        }
        // The request uses MapScene's current selection IDs rather than the routeID and dunID
        // fields copied in OnOpen.
        MonoSingleton<DunData>.Instance().RequestTenPassDun(MapScene.selRouteID, MapScene.selDunID, () =>
        {
            Utils.Instance.PlayPassDunEffect(() => { UIManager.Instance().OpenWindow(WinID.UIDunPassFight, null, PassFightType.TEN_PASS); });
        });
    }
}
