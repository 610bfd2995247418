/*
 * Drives a PVP cup screen with three tiers. Each tier is a grid of up to five opponent leagues the
 * player can challenge, and each has a chest reward; the screen also has a purchasable inspire
 * counter. Refresh asks PVPDataManager for all tiers, and OnServerDataUpdate caches league ids by
 * name and passes each tier's list to UpdateTargets, which fills the item views and a shared
 * result array. Clicking an item runs Fight, whose battle outcome returns through OnFightResult
 * into SetResult and possibly SetReward. CurrentCup switches the visible tier and is driven by
 * reward buttons and swipes; InitItem must wire the widgets before it is first set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITabCup : UIWin
{
    /// <summary>
    /// One grid transform per tier, resolved from "Items1/Grid" to "Items3/Grid"; its length of 3
    /// is the tier count that CurrentCup range checks and OnSwipe wrapping use.
    /// </summary>
    private Transform[] targetRoots = new Transform[3];
    private Transform curTargetRoot;
    /// <summary>
    /// Item objects of the tier most recently drawn by UpdateTargets, indexed by slot; every
    /// UpdateTargets call clears it.
    /// </summary>
    private GameObject[] btnFights = new GameObject[MaxCount];
    private GameObject btnExplain;
    private GameObject tipDialog;
    private GameObject tipDialogClose;
    private TweenScale tweenscale;
    private GameObject btnClose;
    private GameObject ColseBG;
    /// <summary>
    /// -1 means no tier is chosen yet, so the first CurrentCup assignment has no previous tier to
    /// hide and ClearResult does nothing.
    /// </summary>
    private int currentCup = -1;
    private const float refreshInterval = 600;
    private float lastRefreshTime = -600;
    private int lastUpdatTime;
    private int lastTime;
    private int myRank;
    List<Dictionary<string, int>> rankList = new List<Dictionary<string, int>>();
    /// <summary>
    /// Per-tier maps keyed by league_name, rebuilt by OnServerDataUpdate; leagueIdList is how Fight
    /// and DisplayPlayerInfo turn an item's displayed name back into a league id.
    /// </summary>
    List<Dictionary<string, int>> leagueIdList = new List<Dictionary<string, int>>();

    static readonly int MaxCount = 5;

    /// <summary>
    /// Fight state for all tiers, five entries per tier at tier * MaxCount + slot, so tier 2 slot 3
    /// is element 13. 0 is open, 1 won, 2 lost, 3 disabled (UpdateTargets greys it out).
    /// </summary>
    int[] result = new int[MaxCount * 3];

    /// <summary>
    /// Assignments that repeat the current tier or fall outside the grid count are ignored, so
    /// reward buttons and swipes can assign freely. Refresh runs only when the tier's grid had not
    /// been resolved yet; InitItem resolves every grid up front, so a later switch shows the data
    /// already drawn.
    /// </summary>
    private int CurrentCup
    {
        set
        {
            if (value == currentCup)
                return;
            if (value < 0 || value >= targetRoots.Length)
                return;
            Boolean refresh = false;
            // The old tier's item panel, which is the parent of its grid, and its focus are hidden
            // here; this and the steps below use btnRewards, so InitReward must have run first.
            if (currentCup != -1)
            {
                if (curTargetRoot)
                    curTargetRoot.transform.parent.gameObject.SetActive(false);
                btnRewards[currentCup].transform.FindChild("Focus").gameObject.SetActive(false);
                btnRewards[currentCup].transform.FindChild("Sprite").gameObject.SetActive(true);
            }
            currentCup = value;
            // Unity's overloaded bool test, so a grid that was never found or was destroyed
            // triggers a fresh lookup.
            if (!targetRoots[currentCup])
            {
                Transform target = this.transform.FindChild("Items" + (currentCup + 1) + "/Grid");
                targetRoots[currentCup] = target;
                refresh = true;
            }
            this.curTargetRoot = targetRoots[currentCup];
            curTargetRoot.transform.parent.gameObject.SetActive(true);
            btnRewards[currentCup].transform.FindChild("Focus").gameObject.SetActive(true);
            btnRewards[currentCup].transform.FindChild("Sprite").gameObject.SetActive(false);
            if (refresh)
                Refresh();
        }
    }
    /// <summary>
    /// Only the visible tier's results are cleared before all tiers are requested; the callback
    /// reads the manager's chestReturn field rather than a parameter, so it applies whatever the
    /// manager holds when the reply arrives.
    /// </summary>
    void Refresh()
    {
        {
            ClearResult();
            MonoSingleton<PVPDataManager>.instance.GetCupData(delegate
            {
                OnServerDataUpdate(MonoSingleton<PVPDataManager>.instance.chestReturn);
            });
        }
    }
    void OnServerDataUpdate(HeroEraProto.StrengthChestListReturn chestReturn)
    {
       
        lastUpdatTime = (int)TimeMgr.Instance.CurrentServerSecond;
        rankList.Clear();
        leagueIdList.Clear();
        // Going through the Times setter refreshes the counter label and the inspire button.
        Times = chestReturn.inspire_num;
        for (int j = 0; j < chestReturn.list.Count; j++)
        {
            Dictionary<string, int> rankTemp = new Dictionary<string, int>();
            Dictionary<string, int> leagueIdTemp = new Dictionary<string, int>();
            for (int i = 0; i < chestReturn.list[j].data.Count; i++)
            {
                var s = chestReturn.list[j].data[i].league_name;
                var r = chestReturn.list[j].data[i].ranking;
                var o = chestReturn.list[j].data[i].league_id;
                // Dictionary.Add throws ArgumentException when two entries in one tier share a
                // league_name, and that exception leaves this callback.
                rankTemp.Add(s, r);
                leagueIdTemp.Add(s, o);
            }
            this.rankList.Add(rankTemp);
            this.leagueIdList.Add(leagueIdTemp);

            // A tier's chest badge is lit only when the server reports it as can-get; any other
            // status clears it.
            SetReward(j, chestReturn.list[j].status == HeroEraProto.GetStatus.get_status_Can_Get);
            // Every tier is drawn, hidden ones included, so switching tiers later shows the data
            // from this reply.
            UpdateTargets(chestReturn.list[j].data, j);
        }
        // UpdateTargets clears btnFights on each call, so the current
        // tier is drawn again last to leave its buttons in place. This indexes
        // list[currentCup], so the reply must contain at least currentCup + 1 tiers.
        UpdateTargets(chestReturn.list[currentCup].data, currentCup);
    }
    /// <summary>
    /// The item's name is its slot index, set at the end of UpdateTargets, and gives the result
    /// entry; its Name label gives the league id. No request is sent when the league is unknown or
    /// the slot already holds a result.
    /// </summary>
    void Fight(Transform target)
    {
        int index;
        if (!int.TryParse(target.name, out index))
        {
            Main.LogError(string.Format("target's({0}) name must be index!", target.name));
            return;
        }
        string leaName = target.FindChild("Objs/Name").GetComponent<UILabel>().text;
        int leagueId = 0;
        if (leagueIdList[currentCup].ContainsKey(leaName))
        {
            leagueId = leagueIdList[currentCup][leaName];
        }
        else
        {
            Main.LogError("没有找到联盟ID" + leaName);
            return;
        }
        // Any nonzero value (won, lost or disabled) stops here.
        if (IsPassed(index) > 0) return;
        Main.Log("leagueName : " + leaName);
        Debug.Log("CurrentCUP : " + currentCup);
        // Input is blocked while the request and battle load are pending; the scene-loaded
        // callback releases it on success, and the error branch releases it directly.
        Main.instance.MsgWaitingCollider(Main.LockKey.SendMsg, true);
        MonoSingleton<PVPDataManager>.instance.SendCupFightReq(leagueId,currentCup, delegate(HeroEraProto.StrengthChestChallengeReturn chllengeReturn)
        {
            if (chllengeReturn.retcode == 0)
            {
                VPVP.FightSeries(chllengeReturn.camp, Battle.Type.PVPCup, delegate(Scene scene)
                {
                    Main.instance.MsgWaitingCollider(Main.LockKey.SendMsg, false);
                }, delegate(HeroEraProto.PVPWarResult pvpWarResult) 
                {
                    // The battle result callback reopens the main, league and cup windows, then
                    // records the outcome on the captured target.
                    UIMain main = UIManager.Instance().OpenWindow(WinID.UIMain, null) as UIMain;
                    UILeague league = UIManager.Instance().OpenWindow(WinID.UILeague, null) as UILeague;
                    UIManager.Instance().OpenWindow(WinID.UITabCup, null);

                    // Any result other than Win counts as a loss, including values that are
                    // neither Win nor Fail.
                    bool bSuccess = false;
                    if (pvpWarResult == HeroEraProto.PVPWarResult.pvp_war_result_Win)
                    {
                        bSuccess = true;
                    }
                    else if (pvpWarResult == HeroEraProto.PVPWarResult.pvp_war_result_Fail)
                    {
                        bSuccess = false;
                    }
                    OnFightResult(target, bSuccess);
                    
                });
            }
            else
            {
                Main.instance.MsgWaitingCollider(Main.LockKey.SendMsg, false);
                UITipManager.Instance().ShowTip(chllengeReturn.retcode);
            }

        });
  
    }
    /// <summary>
    /// Only the visible tier's five entries are zeroed; before any tier is selected this does
    /// nothing.
    /// </summary>
    private void ClearResult()
    {
        if (currentCup < 0)
            return;
        Array.Clear(result, currentCup * MaxCount, MaxCount);
    }

    /// <summary>
    /// index is a slot in the visible tier, and its item is found by that slot name under
    /// curTargetRoot. A win writes 1 and a loss 2; after a win the tier's chest is re-lit when
    /// RewardReady allows it.
    /// </summary>
    private void SetResult(int index, bool passed)
    {
        int indexInArray = currentCup * MaxCount + index;
        GameObject itemTemp = curTargetRoot.transform.FindChild(index.ToString()).gameObject;
        UIPVP.SetItemEnable(itemTemp, !passed, "挑战", "胜利");
        if (passed)
        {
            result[indexInArray] = 1;
        }
        else
        {
            result[indexInArray] = 2;
        }
        if (passed && RewardReady())
            SetReward(currentCup, true);
    }

    /// <summary>
    /// Returns the raw entry value from 0 to 3 rather than a bool; callers treat anything above 0
    /// as already settled.
    /// </summary>
    private int IsPassed(int index)
    {
        int indexInArray = currentCup * MaxCount + index;
        return result[indexInArray];
    }

    /// <summary>
    /// Only a 2 in the visible tier blocks the reward, while entries at 0 or 3 do not. For example,
    /// [1,0,1,3,0] returns true.
    /// </summary>
    private bool RewardReady()
    {
        bool reward = true;
        for (int i = currentCup * MaxCount; i < (currentCup + 1) * MaxCount; i++)
        {
            if (result[i] == 2)
            {
                reward = false;
            }
        }
        return reward;
    }


    GameObject btnInspite;
    GameObject[] btnRewards = new GameObject[3];
    /// <summary>
    /// The inspire purchase cap is read from the VipPrivileges row for the player's vip level, with
    /// -1 passed as the lookup's fallback value.
    /// </summary>
    int MaxTimes
    {
        get
        {
            int vipIndex = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level;
            return Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, vipIndex, PID.BuyCheerLimit, -1);
        }
    }
    /// <summary>
    /// Starts at -1 so that the first server value, even 0, passes the change test in the setter
    /// and draws the label.
    /// </summary>
    int times = -1;
    public int Times
    {
        get { return times; }
        // Reacts only to a changed value. The button stays enabled while the value is below the
        // cap, and the label shows used/cap, so 2 with a cap of 5 gives "2/5". The next purchase's
        // price comes from Price row 133, column times + 1. A cap change alone does not refresh
        // the button.
        set
        {
            if (times != value)
            {
                Utils.SetButtonEanble(btnInspite, value < MaxTimes);
                times = value;
                lTime.text = value.ToString() + "/" + MaxTimes.ToString();
                int price = Config.Instance.GetColumn<int>(Config.Table.Price, 133, times + 1, PID.Price, 0);
                cosDiam.text = string.Format("消耗{0}钻石。", price);
                cosDiam.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// The price of the next inspire is looked up first. The checks then run in order: the cap, the
    /// diamond balance, a CheckCDWithGray guard on the button, and a confirm dialog. Only a
    /// confirmed choice sends the request, and Times updates from the server's count only on
    /// retcode 0.
    /// </summary>
    void Inspite(GameObject go)
    {
        int price = Config.Instance.GetColumn<int>(Config.Table.Price, 133, Times + 1, PID.Price, 0);
        if (Times >= MaxTimes)
        {
            UITipManager.Instance().ShowTip(37059, null, null, null, null, 3.0f, MaxTimes);
            return;
        }
        else
        {
            if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond < price)
            {
                UITipManager.Instance().ShowTip(37060);
                return;
            }
            if (!Utils.CheckCDWithGray(go, 2, false)) return;
            UITipManager.Instance().ShowTip(37094, delegate(bool isTrue)
            {
                if (isTrue)
                {
                    MonoSingleton<PVPDataManager>.instance.SendInspireReq(delegate(HeroEraProto.StrengthChestInspireReturn chestReturn)
                    {
                        if (chestReturn.retcode == 0)
                        {
                            Times = chestReturn.inspire_num;
                        }
                    });
                }
            }, null, null, null, 0f, times, MaxTimes, price);
        }
    }
    UILabel lTime, cosDiam;
    /// <summary>
    /// Must run before Times is first assigned in OnServerDataUpdate, since the setter writes lTime
    /// and toggles btnInspite.
    /// </summary>
    void InitTimesItem()
    {
        lTime = this.transform.FindChild("TopLeft/Note").GetComponent<UILabel>();
        btnInspite = this.transform.FindChild("TopLeft/Btn1").gameObject;
        UIEventListener.Get(btnInspite).onClick = (go) => { Inspite(go); };
    }
    /// <summary>
    /// SetResult works on the visible tier, so the outcome is stored in whichever tier is current
    /// when the battle callback runs.
    /// </summary>
    void OnFightResult(Transform target, bool success)
    {
        int index;
        if (!int.TryParse(target.name, out index))
        {
            Main.LogError(string.Format("target's({0}) name must be index!", target.name));
            return;
        }
        SetResult(index, success);

    }

    /// <summary>
    /// Per-tier claimable flags, shown through the "Activity" child of each reward button and
    /// passed to the goods window.
    /// </summary>
    private bool[] rewardReadys = new bool[3];

    private void SetReward(int index, bool enable)
    {
        // Tier indexes outside 0 to 2 are ignored.
        if (index < 0 || index >= rewardReadys.Length) return;
        rewardReadys[index] = enable;
        GameObject obj = btnRewards[index];
        GameObject refreshObj = obj.transform.FindChild("Activity").gameObject;
        if (rewardReadys[index])
        {
            NGUITools.SetActive(refreshObj, true);
        }
        else
        {
            NGUITools.SetActive(refreshObj, false);
       }
    }

    /// <summary>
    /// index is the tier, and Strength table rows start at 1, so tier 0 reads row 1. Two pairs are
    /// built whose second elements are the gold and conquer amounts.
    /// </summary>
    void ShowRewards(int index)
    {
        Dictionary<int, Property> dic = Config.instance.GetTable(Config.Table.Strength);
        List<int[]> cup = new List<int[]>();
        int gold = dic[index + 1].GetProperty<int>(PID.Gold);
        int conquer = dic[index + 1].GetProperty<int>(PID.Conquer);
        int[] data = new int[2];
        int[] data1 = new int[2];
        data[0] = 600001;
        data[1] = gold;
        data1[0] = 600016;
        data1[1] = conquer;
        cup.Add(data);
        cup.Add(data1);
        ShowBagOpenInfo buyGain = new ShowBagOpenInfo(cup, 22005, 22006, 32017, 0, 0, rewardReadys[index]);
        // The chest type sent is tier + 1, and only when the goods window returns true; success
        // clears the tier's badge, and any other code goes to RewardErrorCallback.
        UIManager.Instance().OpenWindow(WinID.UIGoods, delegate(object ok)
        {
            if (ok != null && (bool)ok)
            {
                MonoSingleton<PVPDataManager>.instance.SendCupReward((HeroEraProto.StrengthChestType)(index + 1), delegate(HeroEraProto.StrengthChestAwardReturn ret)
                {
                    if (ret.retcode == 0)
                    {
                        SetReward(index, false);
                    }
                    else
                    {
                     RewardErrorCallback(ret.retcode);
                    }
                });
                
            }

        }, buyGain);
    }
    /// <summary>
    /// Exceptions thrown during setup are logged and not rethrown, so a missing child leaves the
    /// window partly wired.
    /// </summary>
    protected override void OnInit()
    {
        try
        {
            base.OnInit();
            InitItem();

        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
    /// <summary>
    /// Wiring order matters: cosDiam and InitTimesItem must come before any Times update, and
    /// InitReward must run for all tiers before CurrentCup = 0 because the setter touches
    /// btnRewards. With currentCup still -1 and every grid resolved, that assignment shows tier 0
    /// without a server request; the data arrives from Refresh in OnOpen.
    /// </summary>
    void InitItem()
    {
        try
        {

            for (int j = 0; j < this.targetRoots.Length; j++)
            {
                targetRoots[j] = this.transform.FindChild("Items" + (j + 1) + "/Grid");
            }
            Main.Log("targetRoots.Length : " + targetRoots.Length);
            Transform top  = this.transform.FindChild("Top");
            // All item panels start hidden; CurrentCup then shows only the selected one.
            this.transform.FindChild("Items1").gameObject.SetActive(false);
            this.transform.FindChild("Items2").gameObject.SetActive(false);
            this.transform.FindChild("Items3").gameObject.SetActive(false);

            cosDiam = this.transform.FindChild("Bottom/cosDiam").GetComponent<UILabel>();
            this.tipDialog = this.transform.FindChild("TipDialog").gameObject;
            this.tweenscale = this.tipDialog.transform.GetComponent<TweenScale>();
            NGUITools.SetActive(tipDialog, false);
            this.tipDialogClose = this.tipDialog.transform.FindChild("panel/dialog/close").gameObject;
            this.btnExplain = this.transform.FindChild("Bottom/BtnExplain").gameObject;
            UIEventListener.Get(btnExplain).onClick = (go) =>
            {
                NGUITools.SetActive(tipDialog, true);
                // Reset before Play restarts the scale tween from its start each time the dialog
                // opens.
                this.tweenscale.Reset();
                this.tweenscale.Play(true);
            };
            UIEventListener.Get(tipDialogClose).onClick = (go) =>
            {
                NGUITools.SetActive(tipDialog, false);
            };
            
            this.btnClose = this.transform.FindChild("Back").gameObject;
            UIEventListener.Get(btnClose).onClick = (go) =>
            {
                UIManager.Instance().CloseWindow(WinID.UITabCup, null);
                UIManager.Instance().OpenWindow(WinID.UIPVP);
            };
            InitTimesItem();
            this.InitReward(0);
            this.InitReward(1);
            this.InitReward(2);
            TestData();
            CurrentCup = 0;
            this.ColseBG = this.tipDialog.transform.FindChild("panel/dialog/CloseBG").gameObject;
            UIEventListener.Get(ColseBG).onClick = (go) =>
            {
                NGUITools.SetActive(tipDialog, false);
            };
            
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

    private void InitReward(int i)
    {
        btnRewards[i] = this.transform.FindChild("TopRight/Reward" + i).gameObject;
        btnRewards[i].transform.FindChild("Focus").gameObject.SetActive(false);
        // Clicking the selected tier's button opens its rewards, while clicking another tier's
        // button only switches to it; each handler captures its own i.
        UIEventListener.Get(btnRewards[i]).onClick = delegate
        {
            if (currentCup == i)
            {
                ShowRewards(i);
            }
            else
            {
                CurrentCup = i;
            }
        };

    }

    /// <summary>
    /// Every open requests fresh data, which clears the visible tier's results first.
    /// </summary>
    protected override void OnOpen(object[] args)
    {
        try
        {
            base.OnOpen(args);
            Refresh();
            PlayAnimation();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
    /// <summary>
    /// The swipe handler is attached only while the object is enabled and removed on disable, so
    /// subscriptions do not pile up across enable cycles.
    /// </summary>
    protected virtual void OnEnable()
    {
        FingerGestures.OnSwipe += OnSwipe;
    }

    protected virtual void OnDisable()
    {
        FingerGestures.OnSwipe -= OnSwipe;
    }

    /// <summary>
    /// A Left swipe moves to the next tier and a Right swipe to the previous, wrapping around: from
    /// tier 2 a left swipe gives 0, and from tier 0 a right swipe gives 2. Other directions leave
    /// the tier unchanged.
    /// </summary>
    void OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        try
        {
            int temp = currentCup;
            switch (direction)
            {
                case FingerGestures.SwipeDirection.Left:
                    temp++;
                    if (temp >= targetRoots.Length)
                        temp = 0;
                    break;
                case FingerGestures.SwipeDirection.Right:
                    temp--;
                    if (temp < 0)
                        temp = targetRoots.Length - 1;
                    break;
                default:
                    break;
            }
            if (temp != currentCup)
                CurrentCup = temp;
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
    List<long> targetIDs = new List<long>();
    /// <summary>
    /// Fills targetIDs with ten copies of the formation header's onlyID.
    /// </summary>
    void TestData()
    {
        targetIDs.Clear();
        FormationUnit fu = MonoSingleton<FormationDataManager>.instance.GetFormationHeader();
        for (int i = 0; i < 10; i++)
        {
            this.targetIDs.Add(fu.onlyID);
        }
    }


    /// <summary>
    /// Draws tier index from its list. Grid children beyond the data or beyond MaxCount are hidden,
    /// and each shown child stores its entry's flag as the result value; its badge, colours and
    /// click handler follow that value.
    /// </summary>
    void UpdateTargets(List<HeroEraProto.AraneRankProp> tempObj, int index)
    {
        try
        {
           
            // Resets btnFights, and the result slots of tier index only; see the final call in
            // OnServerDataUpdate.
            Array.Clear(btnFights, 0, btnFights.Length);
            Array.Clear(result, index * MaxCount, MaxCount);
            int indexTemp = 0;
            Transform targetRoot = this.targetRoots[index];
            foreach (Transform target in targetRoot.transform)
            {
                // With 7 grid children and 4 entries, for example, children 0 to 3 are filled and
                // children 4 to 6 are hidden.
                if (indexTemp >= tempObj.Count || indexTemp >= MaxCount)
                {
                    target.gameObject.SetActive(false);
                    continue;
                }

                int indexInArray = indexTemp + index * MaxCount;
                result[indexInArray] =tempObj[indexTemp].flag;
                target.gameObject.SetActive(true);
                GameObject item = target.gameObject;
                try
                {
                    // This name is temporary; the block ends by replacing it with the slot number,
                    // which Fight and OnFightResult parse.
                    item.name = tempObj[indexTemp].league_id.ToString();
                    int targetTemplateId = tempObj[indexTemp].template_id;
                    UISprite pinzhiSprite = target.FindChild("Objs/pingzhi").GetComponent<UISprite>();
                    int targetItemId = BagGoods.GetID(BagGoodsType.Hero, tempObj[indexTemp].template_id, tempObj[indexTemp].quality);
                    var good = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(targetItemId);
                    pinzhiSprite.spriteName = BagGoods.GetIconOfQualityType(good.qualityType);

                    int playIconId = tempObj[indexTemp].league_icon;
                    string palyerIconName = CPlayerDataManger.GetPlayerSprite(playIconId);
                   
                    UILabel nameLabel = target.FindChild("Objs/Name").GetComponent<UILabel>();
                    nameLabel.text = tempObj[indexTemp].league_name;
                    UISprite pSprite = target.FindChild("Objs/Icon").GetComponent<UISprite>();
                    pSprite.spriteName = palyerIconName;
                    nameLabel = target.FindChild("Objs/Rank").GetComponent<UILabel>();
                    nameLabel.text = tempObj[indexTemp].ranking.ToString();
                    nameLabel = target.FindChild("Objs/Power").GetComponent<UILabel>();
                    // A power of 0 is displayed as "???".
                    if (tempObj[indexTemp].power == 0)
                    {
                        nameLabel.text = "???";
                    }
                    else
                    {
                        nameLabel.text = tempObj[indexTemp].power.ToString();
                    }
                    btnFights[indexTemp] = target.gameObject;
                    UISprite inspspr = target.transform.FindChild("Objs/BG").GetComponent<UISprite>();
                    if (inspspr)
                        inspspr.color = Color.white;

                    // Title level 0 falls back to level 1 for the Title table lookups.
                    int pTitle = tempObj[indexTemp].title_lvl == 0 ? 1 : tempObj[indexTemp].title_lvl;


                    string name = NobilityData.GetColorByLevel(pTitle) + Config.instance.GetTextById(Config.instance.GetColumn<int>(Config.Table.Title, pTitle, PID.NameID));
                    string icon = Config.instance.GetColumn<string>(Config.Table.Title, pTitle, PID.Icon);
                    target.FindChild("Objs/Nobility/icon").GetComponent<UISprite>().spriteName = icon;

                    // The icon click reads the Name label beside it to find the league id.
                    UIEventListener.Get(target.Find("Objs/Icon").gameObject).onClick = (go) =>
                    {
                        DisplayPlayerInfo(go.transform);
                    };
                    GameObject temp = target.gameObject;
                    UISprite statu = target.FindChild("Objs/Do/BG").GetComponent<UISprite>();
                    statu.gameObject.SetActive(true);


                    GameObject bg_1 = target.FindChild("Objs/BG_1").gameObject;
                    GameObject bg_2 = target.FindChild("Objs/pingzhi").gameObject;
                    // Colours are reset to enabled first because item objects are reused and may
                    // have been greyed out for value 3 on an earlier draw.
                    Utils.SetButtonColor(bg_1, true);
                    Utils.SetButtonColor(bg_2, true);
                    Utils.SetButtonColor(pSprite.gameObject, true);
                    Utils.SetButtonColor(pinzhiSprite.gameObject, true);
                    // 0 is clickable with no status badge, 1 shows the win badge with no click, 2
                    // shows the loss badge and stays clickable, and 3 is greyed out and shows tip
                    // 37061 on click. Any other value leaves the previous click handler in place.
                    if (result[indexTemp + index * MaxCount] == 0)
                    {
                        UIPVP.SetItemEnable(target.gameObject, true);
                        statu.gameObject.SetActive(false);
                        UIEventListener.Get(temp).onClick = (go) =>
                        {
                            Fight(temp.transform);
                        };
                    }
                    else if (result[indexTemp + index * MaxCount] == 1)
                    {
                        UIPVP.SetItemEnable(target.gameObject, true);
                        statu.spriteName = "PVPshengli";
                        UIEventListener.Get(temp).onClick = null;
                    }
                    else if (result[indexTemp + index * MaxCount] == 2)
                    {
                        UIPVP.SetItemEnable(target.gameObject, true);
                        statu.spriteName = "PVPshibai";
                        UIEventListener.Get(temp).onClick = (go) =>
                        {
                            Fight(temp.transform);
                        };
                    }
                    else if (result[indexTemp + index * MaxCount] == 3)
                    {
                        UIPVP.SetItemEnable(target.gameObject, false);
                        Utils.SetButtonColor(bg_1, false);
                        Utils.SetButtonColor(bg_2, false);
                        Utils.SetButtonColor(pSprite.gameObject, false);
                        Utils.SetButtonColor(pinzhiSprite.gameObject, false);
                        statu.gameObject.SetActive(false);
                        UIEventListener.Get(temp).onClick = (go) =>
                        {
                            UITipManager.Instance().ShowTip(37061);
                            return;
                        };
                    }
                    target.gameObject.name = indexTemp.ToString();
                    indexTemp++;
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    indexTemp++;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
    /// <summary>
    /// trans is the Objs/Icon child, and its parent's Name label is looked up in the visible tier's
    /// league id map, whose indexer throws when the name is absent. The cooldown covers the whole
    /// window and stops when the formation reply arrives.
    /// </summary>
    void DisplayPlayerInfo(Transform trans)
    {
        string leaName = trans.parent.FindChild("Name").GetComponent<UILabel>().text;
        int leagueId = leagueIdList[currentCup][leaName];
        if (!Utils.CheckCDWithGray(base.gameObject, 2, false)) return;
        MonoSingleton<FriendDataManager>.instance.ReqFormation(leagueId, string.Empty, delegate(HeroEraProto.LeagueInfoProp info)
        {
            Utils.StopCDWithGray(base.gameObject);
            UIManager.Instance().OpenWindow(WinID.UILeagueHero, null, info);
        });
    }

    private void PlayAnimation()
    {
    }

    /// <summary>
    /// Code 12002 shows a confirmable tip whose confirm sends a shop purchase request for good 2001
    /// with quantity 1; every other code only shows its tip.
    /// </summary>
    private void RewardErrorCallback(int reCode)
    {
        if (reCode == 12002)
        {
            UITipManager.Instance().ShowTip(reCode, delegate(bool iSure)
            {
                if (iSure)
                {
                    MonoSingleton<ShopDataManager>.instance.RequstBuyGood(2001, 1, null);
                }
            }, null, null, null, 3.0f);
        }
        else
        {
            UITipManager.Instance().ShowTip(reCode);
        }
    }
}
