/*
 * Runs the arena ranking tab. It asks PVPDataManager for the challenge list, and
 * AnalyticalServerData turns the cached ArenaChallengeListReturn into screen state: up to ten
 * opponent rows, the win-streak chest buttons, the remaining-challenge count and the
 * yesterday-rank reward button. OnInit looks up every widget and loads the Arena and Arenadaily
 * tables that ShowRewards and GetDayReward later read from PVPDataManager. OnOpen starts
 * AutoRefresh, and the isRefresh flag plus a three-second guard decide when a list request goes
 * out. Clicking a row calls Fight, whose battle-result callback reopens this window and applies
 * the outcome through OnFightResult. Reward claims write the new status both into this window's
 * fields and into the shared arenaReturn, so a later re-read of that cache keeps it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using HeroEraProto;

/// <summary>
/// Window class. Its fields hold widget references found in InitItem and the state copied from the
/// last server reply.
/// </summary>
public class UITabRank : UIWin
{
    /// <summary>
    /// Upper bound on the opponent rows UpdateTargets fills, and the size of btnFights and result.
    /// Rows past it are hidden.
    /// </summary>
    static readonly int MaxCount = 10;
    const int AutoRefreshInterval = 3;//自动刷新时间间隔;
    private Transform targetRoot;
    private UILabel myRankLabel;
	private GameObject btnExplain;
    private GameObject tipDialog;
    private GameObject tipDialogClose;
    private GameObject btnClose;
    private TweenScale tweenscale;
    private GameObject btnFightRecord;
    /// <summary>
    /// Emptied at the start of every UpdateTargets call.
    /// </summary>
    GameObject[] btnFights = new GameObject[MaxCount];
    /// <summary>
    /// UpdateTargets sets this to the list position of the player's own entry. It starts at the
    /// last slot.
    /// </summary>
    int myIndex = MaxCount - 1;
    /// <summary>
    /// Per-slot win flags. They are reset to false whenever Refresh requests fresh data.
    /// </summary>
    bool[] result = new bool[MaxCount];
    private GameObject myItem;
    private int myRank;


    /// <summary>
    /// Claim status of the three yesterday-rank rewards. These are copied from award_status_1..3 in
    /// AnalyticalServerData and set to had-get locally after a successful claim.
    /// </summary>
    private HeroEraProto.GetStatus canGetDayReward1;
    private HeroEraProto.GetStatus canGetDayReward2;
    private HeroEraProto.GetStatus cangetDayReward3;

    private int awardRank1;
    /// <summary>
    /// The setter stores a server rank of 0 as 5002, which is above the 5000 cutoff UpdateTargets
    /// uses for the unranked label; any other value is kept. AwardRank2 and AwardRank3 follow the
    /// same rule.
    /// </summary>
    public int AwardRank1
    {
        get{
            return awardRank1;
        }
        set
        {
            if (value==0)
            {
                awardRank1 = 5002;
            }else
            {
                awardRank1 = value;
            }
        }
    }

    private int awardRank2;
    public int AwardRank2
    {
        get
        {
            return awardRank2;
        }
        set
        {
            if (value == 0)
            {
                awardRank2 = 5002;
            }
            else
            {
                awardRank2 = value;
            }
        }
    }

    private int awardRank3;
    public int AwardRank3
    {
        get
        {
            return awardRank3;
        }
        set
        {
            if (value == 0)
            {
                awardRank3 = 5002;
            }
            else
            {
                awardRank3 = value;
            }
        }
    }

    /// <summary>
    /// Which yesterday reward is offered next; 0 means none. The day-reward click uses it to choose
    /// between claiming and opening the daily reward panel.
    /// </summary>
    private YesterdayType yesterDayType;

    /// <summary>
    /// Rank tied to the chosen yesterday reward, taken from the matching AwardRank property.
    /// GetDayReward finds the reward tier with it.
    /// </summary>
    private int yestdayRank;

    private GameObject dayRewardTip;
    private GameObject dayRewardLabel;
    private GameObject dayRewardActivity;

    //检查排名奖励
    private void CheckDayReward()
    {
        // Starts by assuming a reward is claimable (tip and effect on, plain label off) and
        // reverses that only in the last branch. Rewards are checked in the order 1, 2, 3, so when
        // several are claimable the earliest is offered first. After a claim, GetDayReward clears
        // yesterDayType and calls this again to move on to the next one.
        NGUITools.SetActive(dayRewardTip, true);
        NGUITools.SetActive(dayRewardActivity, true);
        NGUITools.SetActive(dayRewardLabel, false);

        if (canGetDayReward1 == GetStatus.get_status_Can_Get)
        {
            yesterDayType = YesterdayType.yesterday_type_1;
            yestdayRank = this.AwardRank1;
        }
        else if (canGetDayReward2 == GetStatus.get_status_Can_Get)
        {
            yesterDayType = YesterdayType.yesterday_type_2;
            yestdayRank = this.AwardRank2;
        }
        else if (cangetDayReward3 == GetStatus.get_status_Can_Get)
        {
            yesterDayType = YesterdayType.yesterday_type_3;
            yestdayRank = this.AwardRank3;
        }
        else
        {
            yesterDayType = 0;
            NGUITools.SetActive(dayRewardTip, false);
            NGUITools.SetActive(dayRewardActivity, false);
            NGUITools.SetActive(dayRewardLabel, true);
        }
    }

    private void GetDayReward()
    {
        try
        {
            // OnInit fills PvpRankDayReward from the Arenadaily table. If it is missing, the error
            // is logged and no window opens.
            Dictionary<int, Property> pvpSectionRankDic = MonoSingleton<PVPDataManager>.instance.PvpRankDayReward;

            if (pvpSectionRankDic == null)
            {
                Main.LogError("config:Config.Table.Arenadaily is not exist!!!");
                return;
            }

            Property pvpSelectRankProperty = null;
            
            // Selects the last entry whose key is at most yestdayRank and stops at the first
            // larger key, so it relies on the dictionary enumerating keys in ascending order.
            // Example with keys 1, 11, 51 and rank 20: 20/1=20 and 20/11=1 both select, 20/51=0
            // breaks, leaving the entry for key 11. A rank below the first key selects nothing,
            // and the error below is logged.
            foreach (var item in pvpSectionRankDic)
            {
                int temp = yestdayRank / item.Key;

                if (temp >= 1)
                {
                    pvpSelectRankProperty = item.Value;
                }

                if (temp < 1)
                {
                    break;
                }
            }

            if (pvpSelectRankProperty == null)
            {
                Main.LogError("there is no any reward configed!!!");
                return;
            }

            int reward1 = pvpSelectRankProperty.GetProperty<int>(PID.Gold);
            int reward2 = pvpSelectRankProperty.GetProperty<int>(PID.Diamond);
            int reward3 = pvpSelectRankProperty.GetProperty<int>(PID.Conquer);

            // Each reward is an {item id, count} pair, the shape ShowBagOpenInfo takes. The gold,
            // diamond and conquer counts come from the selected tier.
            int[] itemReward1 = new int[2] { 600001, reward1 };
            int[] itemReward2 = new int[2] { 600002, reward2 };
            int[] itemReward3 = new int[2] { 600016, reward3 };

            List<int[]> rds = new List<int[]>() { itemReward1, itemReward2, itemReward3 };
            ShowBagOpenInfo info = new ShowBagOpenInfo(rds, 22005,
                18677,
                32017,
                0, 0, true);
            // Passes the reward type and rank to the goods window along with the item list.
            info.titleInfoParam = new int[] { (int)yesterDayType, yestdayRank };
            // The goods window calls back with a boxed bool, and only a true value sends the
            // claim.
            UIManager.Instance().OpenWindow(WinID.UIGoods, delegate(object ok)
            {
                if (ok != null && (bool)ok)
                {
                    HeroEraProto.GetArenaAwardRequest req = new GetArenaAwardRequest();
                    req.type = yesterDayType;

                    MonoSingleton<PVPDataManager>.instance.SendPvpRankYesterDayReward(yesterDayType, delegate(GetArenaAwardReturn awardreturn)
                    {
                        if (awardreturn.retcode == 0)
                        {
                            Main.Log("DayRewardReturn : " + awardreturn.retcode);
                            UITipManager.Instance().ShowTip(22002, null, null, null, null, 3);
                            Main.Log("DayReward retcode : " + awardreturn.retcode);
                            // Marks the claimed reward as taken both here and in the cached
                            // arenaReturn, so a later AnalyticalServerData on that cache does not
                            // offer it again.
                            if (yesterDayType == YesterdayType.yesterday_type_1)
                            {
                                canGetDayReward1 = HeroEraProto.GetStatus.get_status_Had_Get;
                                if (MonoSingleton<PVPDataManager>.instance.arenaReturn!=null)
                                {
                                    MonoSingleton<PVPDataManager>.instance.arenaReturn.award_status_1 = HeroEraProto.GetStatus.get_status_Had_Get;
                                }
                            }
                            else if (yesterDayType == YesterdayType.yesterday_type_2)
                            {
                                canGetDayReward2 = HeroEraProto.GetStatus.get_status_Had_Get;
                                if (MonoSingleton<PVPDataManager>.instance.arenaReturn != null)
                                {
                                    MonoSingleton<PVPDataManager>.instance.arenaReturn.award_status_2 = HeroEraProto.GetStatus.get_status_Had_Get;
                                }
                            }
                            else if (yesterDayType == YesterdayType.yesterday_type_3)
                            {
                                cangetDayReward3 = HeroEraProto.GetStatus.get_status_Had_Get;
                                if (MonoSingleton<PVPDataManager>.instance.arenaReturn != null)
                                {
                                    MonoSingleton<PVPDataManager>.instance.arenaReturn.award_status_3 = HeroEraProto.GetStatus.get_status_Had_Get;
                                }
                            }
                            //刷新领取奖励
                            yesterDayType = 0;
                            // yesterDayType is cleared first. CheckDayReward then picks the next
                            // claimable reward or switches the button back to its label.
                            CheckDayReward();
                        }
                        else
                        {
                            RewardErrorCallback(awardreturn.retcode);
                        }

                    });
                }
            }, info);
        }
        catch (Exception e)
        {
            Main.Log("dayRewardTabel Exception : " + e);
        }
    }

    void Fight(Transform target)
    {
        // UpdateTargets renames each row object to the opponent's league id, so the name is parsed
        // back here. A non-numeric name aborts before any request is sent.
        int leagueid;
        if (!int.TryParse(target.name, out leagueid))
        {
            Main.LogError(string.Format("target's({0}) name must be index!", target.name));
            return;
        }

        string leagueidStr = target.name;
        string enemyName = target.FindChild("Objs/Name").GetComponent<UILabel>().text;
        // Input is locked while the request is in flight. The lock is released when the battle
        // scene callback fires, or at once when the server returns a nonzero code.
        Main.Instance().MsgWaitingCollider(Main.LockKey.SendMsg, true);

        // Stores the player's title from before the fight in PVPDataManager.lastExploit.
        MonoSingleton<PVPDataManager>.instance.lastExploit = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title;

        MonoSingleton<PVPDataManager>.instance.SendPvpRankFightReq(int.Parse(leagueidStr),
                (HeroEraProto.ArenaChallengeReturn challengeReturn) =>
                {
                    Main.Log("challengeReturn.retcode : " + challengeReturn.retcode);
                    // retcode 0 starts the battle. Nonzero codes other than 1 are shown as a tip
                    // keyed by the code itself.
                    if (challengeReturn.retcode == 0)
                    {
                        Main.Log("challengeReturn.win_league_id : " + challengeReturn.win_league_id);

                        VPVP.FightRank(challengeReturn, Battle.Type.PVPRank, int.Parse(leagueidStr), enemyName,
                        
                        (Scene scene) =>
                        {
                            Main.Instance().MsgWaitingCollider(Main.LockKey.SendMsg, false);
                           
                        },
                        (BattleResultData ret) =>
                            {
                                //跳转到最新竞技场
                                this.isRefresh = false;
                                // After the battle, this ranking window closes and the main,
                                // league and ranking-tab windows open in that order, before the
                                // result is applied and the finish window is shown.
                                UIManager.Instance().CloseWindow(WinID.UIPVPRank);
                                UIMain tmpMain = UIManager.Instance().OpenWindow(WinID.UIMain) as UIMain;
                                UILeague tmpLeague = UIManager.Instance().OpenWindow(WinID.UILeague) as UILeague;
                                UIManager.Instance().OpenWindow(WinID.UITabRank);

                                // The fight counts as a success when the winner's league id is not
                                // the opponent's. For example, opponent 1234 with win_league_id
                                // 1234 gives false.
                                OnFightResult(target, challengeReturn.win_league_id == int.Parse(leagueidStr) ? false : true);

                                //打开胜负界面
                                UITabRank.PVPFinshData pvpFinshData = new UITabRank.PVPFinshData(challengeReturn, enemyName, int.Parse(leagueidStr), MonoSingleton<PVPDataManager>.instance.arenaReturn.win_num, this.myRank);
                                // The finish window receives the reply, the opponent's name and
                                // id, the win count from arenaReturn, and this.myRank.
                                UIManager.Instance().OpenWindow(WinID.UIPVPFinsh, null, pvpFinshData);
                            });
                    }
                    else
                    {
                        Main.instance.MsgWaitingCollider(Main.LockKey.SendMsg, false);
                        if (challengeReturn.retcode != 1)
                        {
                            UITipManager.Instance().ShowTip(challengeReturn.retcode, null, null, null, null, 3);
                        }

                        else
                        {
                            HeroEraProto.ArenaChallengeListRequest req = new HeroEraProto.ArenaChallengeListRequest();
                            req.time_point = lastUpdatTime;

                        }
                    }
                }
            );
    }

    void OnFightResult(Transform target, bool success)
    {
        // On success, the cached arenaReturn is re-read through AnalyticalServerData, which
        // rebuilds the rows and counters. On failure, only the remaining count drops by one and is
        // written back to the cache.
        try
        {
            int i;
            if (!int.TryParse(target.name, out i))
            {
                Main.LogError(string.Format("target's({0}) name must be index!", target.name));
                return;
            }
            if (success)
            {
                AnalyticalServerData(MonoSingleton<PVPDataManager>.instance.arenaReturn);//服务器发过来的数据做本地处理
            }
            else
            {
                Times--;
                MonoSingleton<PVPDataManager>.instance.arenaReturn.remain_count = Times;
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Starts at -1, so the first count from the server differs and updates the label.
    /// </summary>
    int times = -1;
    public int Times
    {
        get { return times; }
        set
        {
            // An equal value skips the label and cache update. A negative value is clamped to 0;
            // for example, 0 decremented by OnFightResult stores 0.
            if (times != value)
            {
                if (value < 0)
                {
                    value = 0;
                }
                times = value;
                lTime.text = value.ToString();

                if(MonoSingleton<PVPDataManager>.instance.arenaReturn!=null){
                    MonoSingleton<PVPDataManager>.instance.arenaReturn.remain_count = value;
                }
            }

            // Runs on every assignment, even an unchanged one, so the buy button is disabled once
            // buyTimes reaches the VIP limit.
            if (buyTimes >= MaxBuyTime)
            {
                Utils.SetButtonEanble(btnBuyTimes, false);
            }
        }
    }

    int MaxBuyTime
    {
        get
        {
            // The limit is read from the VipPrivileges row for the player's VIP level.
            int playerLevel = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level;
            return Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, playerLevel, PID.BuyChallengeLimit, -1);
        }
    }

    /// <summary>
    /// Number of extra challenges already bought, from had_buy_count. It stays -1 until the first
    /// reply arrives.
    /// </summary>
    int buyTimes = -1;
    int maxBuyTime = 10;//可买次数上限

    int lastTime;
    UILabel lTime;
    GameObject btnBuyTimes;
    //刷新的时候需要用到上一次的时间
    private int lastUpdatTime;
    void BuyTimes(GameObject go)
    {
        // A purchase is allowed while buyTimes + 1 does not exceed MaxBuyTime. For example,
        // buyTimes 2 with limit 3 allows it, while buyTimes 3 blocks it and shows tip 37023 with
        // the limit.
        int nextTime = buyTimes + 1;
        if (nextTime > MaxBuyTime)
        {
            Utils.SetButtonEanble(btnBuyTimes, false);
            string str = Config.instance.GetTextById(37023);
            UITipManager.Instance().ShowTip(37023, null, null, null, null, 3, MaxBuyTime);
            return;
        }
        else
        {
            Utils.SetButtonEanble(btnBuyTimes, true);
            // The 20-diamond check is done locally, and the same 20 is passed to the confirmation
            // tip. That tip calls BuyChallengeTime with the player's choice.
            if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond < 20)
            {
                UITipManager.Instance().ShowTip(37026, null, null, null, null, 3);
                return;
            }
            if (!Utils.CheckCDWithGray(go, 2f, false))
                return;

            UITipManager.Instance().ShowTip(37092, BuyChallengeTime, null, null, null, 0, buyTimes, MaxBuyTime, 20);
        }
    }

    private void BuyChallengeTime(bool isTrue)
    {
        if (isTrue)
        {
            MonoSingleton<PVPDataManager>.instance.SendPvpBuyChallengeTime(delegate(BuyArenaCountReturn countReturn)
            {
                // On success, the remaining and bought counts both come from the reply.
                if (countReturn.retcode == 0)
                {
                    Main.Log("countReturn.retcode : " + countReturn.retcode);
                    Times = countReturn.remain_count;
                    buyTimes = countReturn.had_buy_count;
                    UITipManager.Instance().ShowTip(12004, null, null, null, null, 3);
                }
                else
                {
                    UITipManager.Instance().ShowTip(countReturn.retcode, null, null, null, null, 3);
                }
            });
        }
    }

    private void InitTimesItem()
    {
        // Widget paths are fixed relative to this window's transform. A missing child throws
        // inside InitItem's try block.
        lTime = transform.FindChild("TopLeft/Note").GetComponent<UILabel>();
        btnBuyTimes = transform.FindChild("TopLeft/Btn1").gameObject;
        UIEventListener.Get(btnBuyTimes).onClick = go => { BuyTimes(go); };
    }

    private void Refresh(bool updateData)
    {
        // With updateData true, the per-slot results are cleared, the challenge list is requested
        // since lastUpdatTime, and the callback redraws from arenaReturn. With false, no request
        // goes out; isRefresh is only re-armed so the next accepted AutoRefresh fetches.
        if (updateData)
        {
            Array.Clear(result, 0, result.Length);//重置胜负状态
            HeroEraProto.ArenaChallengeListRequest req = new HeroEraProto.ArenaChallengeListRequest();
            req.time_point = lastUpdatTime;
            MonoSingleton<CNetworkManager>.Instance().SendMessage(req, 28, 2, null);

            MonoSingleton<PVPDataManager>.instance.SendArenaChallengeListRequest(lastUpdatTime, delegate()
            {
                AnalyticalServerData(MonoSingleton<PVPDataManager>.instance.arenaReturn);//服务器发过来的数据做本地处理 刷新界面 View层

            });
        }
        else {
            this.isRefresh = true;
        }
    }

    private void AnalyticalServerData(ArenaChallengeListReturn challengeReturn)
    {
        if (challengeReturn != null)
        {
            // Records the current server time as the time_point of the next list request.
            lastUpdatTime = (int)TimeMgr.Instance.CurrentServerSecond;
            // The win_3, win_5 and win_10 flags map to chest buttons 0, 1 and 2.
            SetReward(0, (int)challengeReturn.win_3_flag);
            SetReward(1, (int)challengeReturn.win_5_flag);
            SetReward(2, (int)challengeReturn.win_10_flag);
            Main.Log("win_3_flag : " + challengeReturn.win_3_flag + " win_5 : " + challengeReturn.win_5_flag + " Win 10 :" + challengeReturn.win_10_flag);

            // buyTimes is set before Times so the buy-limit check in the Times setter sees the new
            // count.
            buyTimes = challengeReturn.had_buy_count;
            Main.Log("challengeReturn.remain_count ================================: " + challengeReturn.remain_count);
            Times = challengeReturn.remain_count;
            Times = challengeReturn.remain_count;
            winCountLabel.text = challengeReturn.win_num.ToString();
            Main.Log("wi_num : " + challengeReturn.win_num);

            // The comparator rewrites rank 0 to 5002 on the entries themselves. Unranked players
            // therefore sort last and keep 5002 in the cached data; ascending order puts rank 1
            // first.
            challengeReturn.data.Sort(delegate(HeroEraProto.AraneRankProp a, HeroEraProto.AraneRankProp b)
                {
                    if (a.ranking == 0)
                    {
                        a.ranking = 5002;
                    }

                    if (b.ranking == 0)
                    {
                        b.ranking = 5002;
                    }
                    return a.ranking.CompareTo(b.ranking);
                }
            );
            // Rows are filled in the sorted order.
            UpdateTargets(challengeReturn.data);

            canGetDayReward1 = challengeReturn.award_status_1;
            canGetDayReward2 = challengeReturn.award_status_2;
            cangetDayReward3 = challengeReturn.award_status_3;
            // Ranks pass through the AwardRank setters, which turn 0 into 5002, before
            // CheckDayReward reads them.
            AwardRank1 = challengeReturn.award_rank_1;
            AwardRank2 = challengeReturn.award_rank_2;
            AwardRank3 = challengeReturn.award_rank_3;
            CheckDayReward();
            for (int i = 0; i < challengeReturn.data.Count; i++)
            {
                int id = challengeReturn.data[i].league_id;
                Main.Log("league_id : " + id);
            }
        }
        else
        {
            Main.LogError("UITabRankDataError!!");
        }
    }

    void GoToItem()
    {
    }

    /// <summary>
    /// The battle-result callback in Fight sets this to false, so the next accepted AutoRefresh
    /// skips one request.
    /// </summary>
    private bool isRefresh = true;
    /// <summary>
    /// Starts negative so the first AutoRefresh passes the interval check even at Time.time 0.
    /// </summary>
    private float lastRefreshTime = -AutoRefreshInterval;
    //自动刷新
    void AutoRefresh()
    {
        // Calls within three seconds of the last accepted one are dropped. OnOpen schedules this
        // at open and then every 600 seconds.
        if (Time.time - lastRefreshTime < AutoRefreshInterval)
        {
            return;
        }
        lastRefreshTime = Time.time;
        Main.LogWarning("AutoRefresh" + lastRefreshTime);
        Refresh(isRefresh);

    }

    private void UpdateMyRank(List<HeroEraProto.AraneRankProp> tempObj)
    {
        // Takes the ranking of the first entry whose league id is the player's. With no match,
        // myRank keeps its old value.
        foreach (AraneRankProp item in tempObj)
        {
            if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_id == item.league_id)
            {
                this.myRank = item.ranking;
                return;
            }
        }
    }


    void UpdateTargets(List<HeroEraProto.AraneRankProp> tempObj)
    {
        // Walks targetRoot's children in hierarchy order, with i as the index into the sorted
        // list. Each shown child is renamed to its league id, which Fight and DisplayPlayerInfo
        // parse back.
        Array.Clear(btnFights, 0, btnFights.Length);//重置
        int i = 0;
        foreach (Transform target in targetRoot.transform)
        {
            // Children beyond the list length or MaxCount are hidden, and i does not advance for
            // them.
            if (i >= tempObj.Count || i >= MaxCount)
            {
                target.gameObject.SetActive(false);
            }
            else
            {
                target.gameObject.SetActive(true);
                try
                {
                    int template_id = tempObj[i].template_id;
                    int leagueId = tempObj[i].league_id;
                    target.gameObject.name = leagueId.ToString();
                    Main.Log("id :================ " + template_id);
                    Main.Log("template_id {0},{2}" + i + " " + template_id + " " + tempObj[i].league_name + " " + tempObj[i].ranking);
                    // The player's own entry sets the top-left rank label (above 5000 shows as
                    // unranked) and myRank, and fills its row. The row is then hidden and skipped,
                    // so the player never appears as a clickable opponent.
                    if (tempObj[i].league_id == MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_id)
                    {
                        
                        
                        //更新我的排名
                        if (tempObj[i].ranking > 5000)
                        {
                            myRankLabel.text = "未进排名";
                        }
                        else
                        {
                            myRankLabel.text = tempObj[i].ranking.ToString();
                        }
                        myItem = target.gameObject;
                        Main.Log("tempObj[i].ranking : " + tempObj[i].ranking);
                        UILabel myRankLab = myItem.transform.FindChild("Objs/Rank").GetComponent<UILabel>();
                        // Ranks of 5002 or above are stored as 5002 and shown with text 32052.
                        if (tempObj[i].ranking >= 5002)
                        {
                            myRank = 5002;
                            myRankLab.text = Config.instance.GetTextById(32052);
                        }
                        else
                        {
                            myRank = tempObj[i].ranking;
                            myRankLab.text = myRank.ToString();
                        }
                        myIndex = i;

                        UISprite sprite = target.FindChild("Objs/pingzhi").GetComponent<UISprite>();
                
                        int playericonid = tempObj[i].league_icon;
                        string playericon = CPlayerDataManger.GetPlayerSprite(playericonid);
            
                        //头像
                        int newid = BagGoods.GetID(BagGoodsType.Hero, tempObj[i].template_id, tempObj[i].quality);
                        BagGoods bag = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(newid);
                        sprite.spriteName = BagGoods.GetIconOfQualityType(bag.qualityType);
                        
                        UILabel nameLab1 = target.FindChild("Objs/Name").GetComponent<UILabel>();
                        nameLab1.text = tempObj[i].league_name;

                        UISprite heroSprite = target.FindChild("Objs/Icon").GetComponent<UISprite>();
                        heroSprite.spriteName = playericon;

                        UILabel comVal = target.FindChild("Objs/Power").GetComponent<UILabel>();
                        if(tempObj[i].power == 0){
                            comVal.text = "???";
                        }else{
                            comVal.text = tempObj[i].power.ToString();
                        }

                        UIEventListener.Get(myItem.gameObject).onClick = delegate(GameObject go)
                        {
                        };

                        int myID = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title_level;
                        if (myID == 0)
                        {
                            myID = 1;
                        }

                         string myTextColorID = NobilityData.GetColorByLevel(myID);
                        string myMshText = myTextColorID + Config.instance.GetTextById(Config.instance.GetColumn<int>(Config.Table.Title, myID,PID.NameID)).ToString();
                        string myIconName = Config.instance.GetColumn<string>(Config.Table.Title, myID, PID.Icon, string.Empty);
                        UISprite rankBG = target.FindChild("Objs/Nobility/icon").GetComponent<UISprite>();
                        rankBG.spriteName = myIconName;
                        target.gameObject.SetActive(false);
                        i++;
                        continue;
                    }

                    UISprite sprites = target.FindChild("Objs/pingzhi").GetComponent<UISprite>();

                    //头像
                    int newids = BagGoods.GetID(BagGoodsType.Hero, tempObj[i].template_id, tempObj[i].quality);
                    BagGoods bags = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(newids);
                    sprites.spriteName = BagGoods.GetIconOfQualityType(bags.qualityType);

                    int playericonid1 = tempObj[i].league_icon;
                    string playericon1 = CPlayerDataManger.GetPlayerSprite(playericonid1);

                    UILabel nameLab = target.FindChild("Objs/Name").GetComponent<UILabel>();
                    nameLab.text = tempObj[i].league_name;

                    UISprite heroSprite1 = target.FindChild("Objs/Icon").GetComponent<UISprite>();
                    heroSprite1.spriteName = playericon1;

                    UILabel rankLbl = target.FindChild("Objs/Rank").GetComponent<UILabel>();
                    rankLbl.text = tempObj[i].ranking.ToString();

                    UILabel powerLbl = target.FindChild("Objs/Power").GetComponent<UILabel>();
                    if (tempObj[i].power == 0)
                    {
                        powerLbl.text = "???";
                    }
                    else {
                        powerLbl.text = tempObj[i].power.ToString();
                    }

                    UISprite bg1 = target.FindChild("Objs/BG").GetComponent<UISprite>();
                    if (bg1) {
                        bg1.color = Color.white;
                    }

                    GameObject btnGo = target.gameObject;
                    // Clicking the row starts a challenge against that opponent. Clicking its icon
                    // opens the opponent's formation instead.
                    UIEventListener.Get(btnGo).onClick = go =>
                    {
                        Fight(btnGo.transform);
                    };

                    UIEventListener.Get(btnGo.transform.Find("Objs/Icon").gameObject).onClick = go => {
                        DisplayPlayerInfo(btnGo.transform);
                    };


                    int otherRank = tempObj[i].title_lvl == 0 ? 1 : tempObj[i].title_lvl;
                    string otherTextColorID = NobilityData.GetColorByLevel(otherRank);
                    string otherMshText = otherTextColorID + Config.instance.GetTextById(Config.instance.GetColumn<int>(Config.Table.Title,otherRank,PID.NameID,0)).ToString();

                    string otherIconText = Config.instance.GetColumn<string>(Config.Table.Title, otherRank, PID.Icon,string.Empty);
                    UISprite rankBG1 = target.FindChild("Objs/Nobility/icon").GetComponent<UISprite>();
                    rankBG1.spriteName = otherIconText;

                    i++;
                }
                catch (Exception e)
                {
                    // An exception in one row is logged, and i still advances so the next child
                    // takes the next entry.
                    Debug.LogException(e);
                    Main.LogError("ex =====================:" + e);
                    i++;
                    continue;
                }
            }
        }

    }
    /// <summary>
    /// Chest buttons for the 3-, 5- and 10-win flags, assigned in InitItem.
    /// </summary>
    GameObject[] btnRewards = new GameObject[3];
    /// <summary>
    /// Last status per chest (0, 1 or 2), read by ShowRewards.
    /// </summary>
    int[] rewards = new int[3];

    void SetReward(int index, int rewardID)
    {
        Transform trans = btnRewards[index].transform.FindChild("activitytrans");

        if (index < 0 || index >= rewards.Length)
        {
            return;
        }

        // ShowRewards uses the stored status to decide whether the goods window shows a get
        // button.
        rewards[index] = rewardID;
        var btn = btnRewards[index];

        var label = btn.GetComponentInChildren<UILabel>();
        Transform tran = trans.FindChild("activity");

        if (rewardID == 1)           // 可领
        {
            // The effect is played only while activitytrans has no children, so repeated calls
            // with status 1 do not add more.
            if (trans.childCount < 1)
            {
                Magic.PlayMagic("activity", "@", trans, GamePoolType.Temp, 0, null, null);
            }
        }
        else if (rewardID == 0)     // 不可领
        {
            if (tran != null)
            {
                GameObject.Destroy(tran.gameObject);
            }

        }
        else if (rewardID == 2)     // 领取
        {
            if (tran != null)
            {
                GameObject.Destroy(tran.gameObject);
            }
            // Status 2 also disables the button.
            Utils.SetButtonEanble(btn, false);
        }
    }

    void UpdateRewardStatus(int index, GetStatus status)
    {
        // Writes the chest status into the shared arenaReturn, so a later AnalyticalServerData on
        // that cache keeps the claimed state. Indexes other than 0 to 2 change nothing.
        switch (index)
        {
            case 0:
                MonoSingleton<PVPDataManager>.instance.arenaReturn.win_3_flag = status;
                break;
            case 1:
                MonoSingleton<PVPDataManager>.instance.arenaReturn.win_5_flag = status;
                break;
            case 2:
                MonoSingleton<PVPDataManager>.instance.arenaReturn.win_10_flag = status;
                break;
        }
    }

    void ShowRewards(int index)
    {
        try
        {
            // Row index+1 of the Arena table gives the rewards for chest index; for example, chest
            // 0 reads row 1. Gold is listed first, then one {id, count} pair per configured item.
            int type = rewards[index];

            Dictionary<int, Property> table = MonoSingleton<PVPDataManager>.instance.tableArena;
            if (table == null)
            {
                Main.LogError("Arena config table is not exist!");
            }
            List<int[]> rds = new List<int[]>();
            int countGold = table[index + 1].GetProperty<int>(PID.Gold);

            int[] goodsIDs = table[index + 1].GetProperty<int[]>(PID.ItemID);
            int[] goodsCounts = table[index + 1].GetProperty<int[]>(PID.ItemNum);

            //金币      
            int[] itemRwards = new int[2] {  600001, countGold};
            rds.Add(itemRwards);
            // Item id and count arrays of different lengths abort before the window opens.
            if (goodsIDs.Length != goodsCounts.Length)
            {
                Main.LogError("Arena Table ConfigError! Please check it out!");
                return;
            }

            List<int> goodsId = new List<int>();
            List<int> goodsIdCount = new List<int>();

            for (int i = 0; i < goodsIDs.Length; i++)
            {
                int[] item = new int[2];
                item[0] = goodsIDs[i];
                goodsId.Add(goodsIDs[i]);
                item[1] = goodsCounts[i];
                goodsIdCount.Add(goodsCounts[i]);
                rds.Add(item);
            }

            bool isDisplayGet = false;
            // Only status 1 shows the get button; status 0 or 2 opens the window without it.
            if (type == 1)
            {
               isDisplayGet = true;
            }
            else if (type == 0)
            {
                isDisplayGet = false;
            }
            ShowBagOpenInfo info = new ShowBagOpenInfo(rds, 22005,
                22006,
                32017,
                0, 0, isDisplayGet);

            UIManager.Instance().OpenWindow(WinID.UIGoods, delegate(object ok)
            {
                if (ok != null && (bool)ok)
                {
                    // The claim stops here when IsBagFull reports true for the listed items.
                    if (MonoSingleton<BagDataManager>.instance.IsBagFull(goodsId, goodsIdCount))
                        return;

                    HeroEraProto.GetArenaChestRequest req = new HeroEraProto.GetArenaChestRequest();
                    // The chest type sent is index+1, the same number as the table row.
                    req.type = (HeroEraProto.AraneChestType)(index + 1);
                    Main.Log("Reward Type : " + req.type.ToString());

                    MonoSingleton<PVPDataManager>.instance.SendWinningStreakReward((HeroEraProto.AraneChestType)(index + 1),
                        delegate(GetArenaChestReturn chestReturn)
                        {
                            if (chestReturn.retcode == 0)
                            {
                                UITipManager.Instance().ShowTip(22002, null, null, null, null, 3);
                                // On success, the button moves to status 2 and the cached flag to
                                // had-get.
                                SetReward(index, 2);
                                UpdateRewardStatus(index, HeroEraProto.GetStatus.get_status_Had_Get);
                            }
                            else
                            {
                                RewardErrorCallback(chestReturn.retcode);
                            }
                        });
                }
            }, info);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    protected override void OnInit()
    {
        try
        {
            // InitItem runs first. The two config tables are then stored on PVPDataManager for
            // GetDayReward and ShowRewards. The fight-record listener added here is removed in
            // OnDestroy.
            base.OnInit();
            InitItem();
            FormationUnit formhead = MonoSingleton<FormationDataManager>.instance.GetFormationHeader();
            CSystemEventManager.AddListener(ESystemEventType.UpdateFightRecord, OnUpdateFightRecord);
			
			MonoSingleton<PVPDataManager>.instance.PvpRankDayReward = Config.instance.GetTable(Config.Table.Arenadaily);
            MonoSingleton<PVPDataManager>.instance.tableArena = Config.instance.GetTable(Config.Table.Arena);
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateFightRecord, OnUpdateFightRecord);
    }

    void OnUpdateFightRecord(object obj)
    {
        // The event payload must be a List<WarReport>. Null is ignored, and each report is
        // appended to UIPVPRecord in list order.
        if (obj == null)
            return;

        List<HeroEraProto.WarReport> records = (List<HeroEraProto.WarReport>)obj;
        Debug.Log("UIPVPRecord is open:" + UIPVPRecord.Instance.IsOpen());
        foreach (HeroEraProto.WarReport r in records)
        {
            UIPVPRecord.Instance.Append(r.time, r.league_name, r.challenge,
                r.rank_before, r.rank_now, r.win_flag);
        }
    }

  
    // init components
    private Transform topTrans;
    private GameObject ColseBG;
    private GameObject ColseDailyRewardBG;
    private void InitItem()
    {
        try
        {
            // Finds widgets by fixed paths and wires click handlers. An exception stops the rest
            // of the setup and is only logged, leaving the later fields unset.
            targetRoot = transform.FindChild("Items/Grid");
            winCountLabel = transform.FindChild("TopLeft/wincount").GetComponent<UILabel>();
            // The daily reward panel is a child component. It is initialised and hidden here, and
            // opened by the day-reward button.
            UIDailyReward = this.GetComponentInChildren<UITabRankDailyReward>();
            UIDailyReward.Init();
            NGUITools.SetActive(UIDailyReward.gameObject, false);

            myRankLabel = transform.FindChild("TopLeft/myRank/Rankcount").GetComponent<UILabel>();
            InitTimesItem();
            btnRewards[0] = transform.FindChild("TopRight/Reward1").gameObject;
            UIEventListener.Get(btnRewards[0]).onClick = go => 
            { 
                ShowRewards(0); 
            };
            btnRewards[1] = transform.FindChild("TopRight/Reward2").gameObject;
            UIEventListener.Get(btnRewards[1]).onClick = go => 
            { 
                ShowRewards(1); 
            };
            btnRewards[2] = transform.FindChild("TopRight/Reward3").gameObject;
            UIEventListener.Get(btnRewards[2]).onClick = go => 
            { 
                ShowRewards(2); 
            };

            btnRankBar = transform.FindChild("TopLeft/btnRank").gameObject;
            UIEventListener.Get(btnRankBar).onClick = go =>
            {
                UIManager.Instance().OpenWindow(WinID.UITop, null, UITopType.Power, PVPRank.PvpRank);
            };
            btnDayReward = transform.FindChild("TopLeft/dayreward").gameObject;
            dayRewardTip = btnDayReward.transform.FindChild("rewardTip").gameObject;
            dayRewardLabel = btnDayReward.transform.FindChild("Label").gameObject;
            dayRewardActivity = btnDayReward.transform.FindChild("activity").gameObject;

            // With a claimable reward (yesterDayType nonzero), the click claims it. Otherwise the
            // daily reward panel opens with the grandparent window and myRank.
            UIEventListener.Get(btnDayReward).onClick = go =>
            {
                if (yesterDayType != 0)
                {
                    GetDayReward();
                }
                else
                {
                    NGUITools.SetActive(UIDailyReward.gameObject, true);
                    UIDailyReward.Init();

                    UIDailyReward.Open(transform.parent.parent.GetComponent<UIWin>(), myRank);
                }
            };

            tipDialog = transform.FindChild("TipDialog").gameObject;
            tweenscale = tipDialog.transform.GetComponent<TweenScale>();
            NGUITools.SetActive(tipDialog, false);
            tipDialogClose = tipDialog.transform.FindChild("panel/dialog/close").gameObject;

			btnExplain = transform.FindChild ("Bottom/BtnExplain").gameObject;
            UIEventListener.Get(btnExplain).onClick = delegate(GameObject go)
            {
                NGUITools.SetActive(tipDialog, true);
                tweenscale.Reset();
                tweenscale.Play(true);
            };

			UIEventListener.Get(tipDialogClose).onClick = delegate(GameObject go)
			{
                NGUITools.SetActive(tipDialog, false);
			};

            btnClose = transform.FindChild("Back").gameObject;
            UIEventListener.Get(btnClose).onClick = go =>
            {
                UIManager.Instance().CloseWindow(WinID.UITabRank);
                UIManager.Instance().OpenWindow(WinID.UIPVP);
            };

            btnFightRecord = transform.FindChild("Bottom/BtnFightRecord").gameObject;
            UIEventListener.Get(btnFightRecord).onClick = go =>
            {
                // The record list is cleared before the request, so the reports appended by
                // OnUpdateFightRecord replace the old ones.
                UIPVPRecord.Instance.cacheStringList.Clear();
                MonoSingleton<PVPDataManager>.instance.ReqFightRecord();//发送进入记录包
                UIManager.Instance().OpenWindow(WinID.UIPVPRecord);
            };

            //关闭弹框的settting界面
            ColseBG = tipDialog.transform.FindChild("panel/dialog/CloseBG").gameObject;
            UIEventListener.Get(ColseBG).onClick = delegate
            {
                NGUITools.SetActive(tipDialog, false);
            };
            //竞技场排名奖励
            ColseDailyRewardBG = this.UIDailyReward.transform.FindChild("CloseBG").gameObject;
            UIEventListener.Get(ColseDailyRewardBG).onClick = delegate
            {
                NGUITools.SetActive(UIDailyReward.gameObject, false);
            };
        }
        catch (Exception e)
        {
            Main.LogError(e.ToString());
        }

    }

    protected override void OnOpen(object[] args)
    {
        try
        {
            base.OnOpen(args);
            // AutoRefresh runs at once and then every 600 seconds; its own guard also drops calls
            // closer together than AutoRefreshInterval.
            InvokeRepeating("AutoRefresh", 0, 600);
            PlayAnimation();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    //打开界面
    private void DisplayPlayerInfo(Transform trans)
    {
        // Uses the same league-id-from-name rule as Fight. The cooldown is applied to the whole
        // window object and stopped when the formation reply arrives, and that reply opens
        // UILeagueHero.
        int leagueId;
        if (!int.TryParse(trans.name, out leagueId))
        {
            Main.LogError(string.Format("target's({0}) name must be index!", trans.name));
            return;
        }
        if (!Utils.CheckCDWithGray(this.gameObject, 2f, false))
            return;
        MonoSingleton<FriendDataManager>.instance.ReqFormation(leagueId, string.Empty,
            (HeroEraProto.LeagueInfoProp info) =>
            {
                Utils.StopCDWithGray(this.gameObject);
                UIManager.Instance().OpenWindow(WinID.UILeagueHero, null, info);
            }
        );
    }

    void PlayAnimation()
    {
    }



    GameObject btnRankBar;
    GameObject btnDayReward;
    UITabRankDailyReward UIDailyReward;
    UILabel winCountLabel;
    void RewardErrorCallback(int reCode)
    {
        // Confirming this tip requests shop good 2001 once. Every other code is shown as a plain
        // tip.
        if (reCode == 12002)     // 钻石不足
        {
            UITipManager.Instance().ShowTip(reCode, delegate(bool iSure)
            {
                if (iSure)
                {
                    MonoSingleton<ShopDataManager>.instance.RequstBuyGood(2001, 1, null);
                }
            }, null, null, null, 3);
        }
        else
        {
            UITipManager.Instance().ShowTip(reCode, null,null,null,null,3);
        }
    }
    /// <summary>
    /// Argument bundle for the UIPVPFinsh window, built in Fight's battle-result callback.
    /// </summary>
    public class PVPFinshData
    {
        public ArenaChallengeReturn challengReturn;
        public string enemyName;
        public int leagueId;
        public int winNum;
        public int rank;

        public PVPFinshData(ArenaChallengeReturn challengReturnDate, string enemy_Name, int league_Id, int win_Num, int my_Rank)
        {
            this.challengReturn = challengReturnDate;
            this.enemyName = enemy_Name;
            this.leagueId = league_Id;
            this.winNum = win_Num;
            this.rank = my_Rank;
        }
    }
}
