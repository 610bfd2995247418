/*
 * Tracks a player's top-up and spending reward activities. It combines counters pushed by the
 * server with rows of config tables to decide, for each activity, whether it is running, whether a
 * reward can be claimed and what that reward pays. Server pushes on main type 30 land in handlers
 * that store counters and then call the matching Refresh method, but only once both the config and
 * the server time have arrived. Claim requests send a message, and on success they store the new
 * claimed counter and refresh that activity again. Each Refresh method rewrites one RewardData
 * slot of listActiveData, indexed by ActiveType, so ReadDataFromConfig must fill that list before
 * any refresh runs. A polling timer zeroes the looping counters at the daily reset hour, and a
 * separate part tracks a wheel's remaining time and gamble count.
 */
using Sellelio.Unity.Net.Client;
using System;
using System.Collections.Generic;
using UnityEngine;

#region others
public class ActiveRewardData : MonoSingleton<ActiveRewardData>
{
    /// <summary>
    /// UI-facing state of one activity. listRewardTypes and listRewardNum are parallel lists, so
    /// index i pairs a reward id with its count. chargeNum and costNum carry the player's progress
    /// for display.
    /// </summary>
    public class RewardData
    {
        public string title;
        public string overIcon;
        public string time;
        public bool isForever;
        public string content;
        public bool isActive;
        public bool isGetable;
        public bool isDisplayReward;

        public List<int> listRewardTypes = new List<int>();
        public List<int> listRewardNum = new List<int>();
        public int chargeNum;
        public int costNum;
    }
    /// <summary>
    /// One id and count pair copied from the more-charge server message.
    /// </summary>
    public class MoreSendData
    {
        public int id;
        public int num;
    }
    /// <summary>
    /// The values double as indexes into listActiveData, so their order must match the order in
    /// which ReadDataFromConfig adds rows from the Acti table. Max is the expected number of rows.
    /// </summary>
    private enum ActiveType
    {
        AT_FIRST_CHARGE = 0,
        AT_SINGLE_CHARGE,
        AT_TOTAL_CHARGE,
        AT_MORE_CHARGING,
        AT_COST_REWARD,
        AT_CONTINUE_CHARGE,
        AT_LOOP_CHARGE,
        AT_LOOP_COST,
        Max,
    }

    /// <summary>
    /// Hour of server time at which CheckTimeChange triggers the daily reset of the looping
    /// counters.
    /// </summary>
    const int dataUpdateHour = 4;
    /// <summary>
    /// Set after the Acti table is read at game login. Together with isServerTimeReaded it gates
    /// every refresh, because refreshes index listActiveData.
    /// </summary>
    bool isConfigReaded;
    bool isServerTimeReaded;
    #endregion

    #region net data
    //0.首充双倍
    public bool isFirstCharged = false;
    /// <summary>
    /// Diamonds gained on the first charge, as reported by the server. The extra first-charge
    /// reward is (multi - 1) times this amount.
    /// </summary>
    public int firstRewardNum = 0;
    //1.单笔或累充
    public bool isCharged = false; // no charge recored in the server, if that, won't get rewards
    /// <summary>
    /// Amount charged that counts toward the single-charge tiers.
    /// </summary>
    public int singleChargedNum;
    /// <summary>
    /// Requirement of the highest tier already claimed. Only tiers whose requirement is greater
    /// than this value are still open.
    /// </summary>
    public int singleChargeNumGet;
    /// <summary>
    /// Server second of the last claim, checked by IsSameDay for tiers that reset daily.
    /// </summary>
    public int singleChargeLastGetTime;
    public int totalChargedNum;
    public int totalChargeNumGet;
    public int totalChargeLastGetTime;
    public int loopChargedNum;
    /// <summary>
    /// Number of times the looping charge reward has been claimed. It is compared against how many
    /// times the repeat amount has been reached.
    /// </summary>
    public int loopChargeTimeGet;
    public int costTotalNum;
    public int costNumGet;
    public int loopCostNum;
    /// <summary>
    /// Number of times the looping cost reward has been claimed.
    /// </summary>
    public int loopCostTimeGet;

    //5.连续
    int continueChargeDays;
    /// <summary>
    /// Day requirement of the highest consecutive-charge tier already claimed.
    /// </summary>
    int continueChargeGotReward;
    // 幸运的大转盘
    int winStoneRemainedServerTime;
    /// <summary>
    /// Value of Time.time when winStoneRemainedServerTime arrived.
    /// </summary>
    float winStoneDataGetTime;
    public int gambledTime;
    public int stoneIncome;

    #endregion

    /// <summary>
    /// One slot per ActiveType, rebuilt from the Acti table at game login.
    /// </summary>
    public List<RewardData> listActiveData = new List<RewardData>();
    /// <summary>
    /// Filled by OnMoreChargeMoreSendData, which appends entries for each message it receives.
    /// </summary>
    public List<MoreSendData> listMoreChargeMoreSend = new List<MoreSendData>();

    #region baseOverride
    /// <summary>
    /// Registers the network handlers and login events, then polls CheckTimeChange every 5 seconds
    /// after a first delay of 10 seconds.
    /// </summary>
    protected override void Init()
    {
        InitRegiestMessage();
        InitEvent();
        InvokeRepeating("CheckTimeChange", 10f, 5f);
    }

    /// <summary>
    /// All handlers use main type 30. The sub ids used here differ from the ones the request
    /// methods send (27 to 31, 33, 35 and 37).
    /// </summary>
    void InitRegiestMessage()
    {
        CNetworkManager.Instance().RegistMessageEventHandle(30, 21, new MsgHandle(OnFirstChargingData));
        CNetworkManager.Instance().RegistMessageEventHandle(30, 22, new MsgHandle(OnSingleChargeData));
        CNetworkManager.Instance().RegistMessageEventHandle(30, 23, new MsgHandle(OnTotalChargeData));
        CNetworkManager.Instance().RegistMessageEventHandle(30, 24, new MsgHandle(OnMoreChargeMoreSendData));
        CNetworkManager.Instance().RegistMessageEventHandle(30, 26, new MsgHandle(OnCostData));
        CNetworkManager.Instance().RegistMessageEventHandle(30, 25, new MsgHandle(OnContinueChargeData));

        CNetworkManager.Instance().RegistMessageEventHandle(30, 32, new MsgHandle(OnLoopChargeData));
        CNetworkManager.Instance().RegistMessageEventHandle(30, 34, new MsgHandle(OnLoopCostData));
        CNetworkManager.Instance().RegistMessageEventHandle(30, 36, new MsgHandle(OnRequestWinStoneInfo));
    }

    /// <summary>
    /// The two login events may arrive in either order; activity data is computed only after both
    /// have fired.
    /// </summary>
    void InitEvent()
    {
        CSystemEventManager.AddListener(ESystemEventType.EN_LOGIN_GOTTED_SERVER_TIME, OnGetServerTime);
        CSystemEventManager.AddListener(ESystemEventType.EN_LOGIN_IN_GAME_SUCCESS, OnGameLogin);
    }

    /// <summary>
    /// Undoes the two event listeners and stops the polling timer.
    /// </summary>
    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LOGIN_GOTTED_SERVER_TIME, OnGetServerTime);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LOGIN_IN_GAME_SUCCESS, OnGameLogin);
        CancelInvoke("CheckTimeChange");
    }
    #endregion

    #region event fired
    /// <summary>
    /// The config must be read and the flag set before CheckUpdateData runs, because InitData
    /// indexes the slots built here.
    /// </summary>
    void OnGameLogin(object param)
    {
        ReadDataFromConfig();
        isConfigReaded = true;
        CheckUpdateData();
    }

    void OnGetServerTime(object param)
    {
        isServerTimeReaded = true;
        CheckUpdateData();
    }

    /// <summary>
    /// Whichever of the two login events arrives second triggers InitData. If either event fires
    /// again later, every slot is recomputed.
    /// </summary>
    void CheckUpdateData()
    {
        if (isServerTimeReaded && isConfigReaded)
        {
            InitData();
        }
    }
    #endregion

    #region logic
    /// <summary>
    /// Returns the larger of the total and looping charge amounts. For example, 300 and 120 give
    /// 300.
    /// </summary>
    public int GetChargeNum()
    {
        return totalChargedNum > loopChargedNum ? totalChargedNum : loopChargedNum;
    }
    public int GetCostedNum()
    {
        return costTotalNum > loopCostNum ? costTotalNum : loopCostNum;
    }

    /// <summary>
    /// Every request method follows this pattern. A null response returns with no change. A nonzero
    /// ret_code shows a tip and leaves state untouched. On success the method stores the server's
    /// claimed counter, refreshes the slot, and invokes recall. recall runs only on success.
    /// </summary>
    public void RequestSingleChargeReward(Action recall)
    {
        CNetworkManager.Instance().SendMessage(30, 27, (retComm) =>
        {
            if (retComm == null)
            {
                return;
            }
            var ret = (HeroEraProto.RetFetchSingleRecharge)retComm.Object;
            if (ret.ret_code != 0)
            {
                UITipManager.Instance().ShowTip(ret.ret_code);
                return;
            }

            // The server's fetch_num becomes the new claimed tier. The claim is stamped with the
            // current server second so that daily tiers stay unclaimable until the calendar day
            // changes.
            singleChargeNumGet = ret.fetch_num;
            singleChargeLastGetTime = (int)TimeMgr.Instance.CurrentServerSecond;
            RefreshSingleCharge();
            if (recall != null)
            {
                recall();
            }
        }, cmd.CmdMainType.ROOTPACKETITEM_SC_SEND_GEMSTONE, 3f, Utils.DefaultTimeout);
    }

    public void RequestTotalChargeReward(Action recall)
    {
        CNetworkManager.Instance().SendMessage(30, 28, (retComm) =>
        {
            if (retComm == null)
            {
                return;
            }
            var ret = (HeroEraProto.RetFetchTotalRecharge)retComm.Object;
            if (ret.ret_code != 0)
            {
                UITipManager.Instance().ShowTip(ret.ret_code);
                return;
            }

            // Same stamping as the single-charge claim, so daily total-charge tiers lock for the
            // rest of the day.
            totalChargeLastGetTime = (int)TimeMgr.Instance.CurrentServerSecond;
            totalChargeNumGet = ret.fetch_num;
            RefreshTotalRecharge();
            if (recall != null)
            {
                recall();
            }
        }, cmd.CmdMainType.ROOTPACKETITEM_CS_UPLEV_GEMSTONE, 3f, Utils.DefaultTimeout);
    }

    public void RequestContinueChargeReward(Action recall)
    {
        CNetworkManager.Instance().SendMessage(30, 29, (retComm) =>
        {
            if (retComm == null)
            {
                return;
            }
            var ret = (HeroEraProto.RetFetchContinueRecharge)retComm.Object;
            if (ret.ret_code != 0)
            {
                UITipManager.Instance().ShowTip(ret.ret_code);
                return;
            }

            // Stores the day requirement of the tier just claimed, which moves
            // RefreshContineCharge on to the next tier.
            continueChargeGotReward = ret.fetch_days;
            RefreshContineCharge();
            if (recall != null)
            {
                recall();
            }
        }, cmd.CmdMainType.ROOTPACKETITEM_CS_UPLEV_GEMSTONE_EQUIP, 3f, Utils.DefaultTimeout);
    }

    public void RequestTotalCostReward(Action recall)
    {
        CNetworkManager.Instance().SendMessage(30, 30, (retComm) =>
        {
            if (retComm == null)
            {
                return;
            }
            var ret = (HeroEraProto.RetFetchTotalConsume)retComm.Object;
            if (ret.ret_code != 0)
            {
                UITipManager.Instance().ShowTip(ret.ret_code);
                return;
            }

            costNumGet = ret.fetch_num;
            RefreshCostReward();
            if (recall != null)
            {
                recall();
            }
        }, cmd.CmdMainType.ROOTPACKETITEM_CS_FILL_GEMSTONE, 3f, Utils.DefaultTimeout);
    }

    public void RequestLoopChargeReward(Action recall)
    {
        CNetworkManager.Instance().SendMessage(30, 33, (retComm) =>
        {
            if (retComm == null)
            {
                return;
            }
            var ret = (HeroEraProto.RetFetchCycleRecharge)retComm.Object;
            if (ret.ret_code != 0)
            {
                UITipManager.Instance().ShowTip(ret.ret_code);
                return;
            }

            // The server's claim count replaces the local one. A claim only becomes possible again
            // once the charged amount reaches another multiple of the repeat amount.
            loopChargeTimeGet = ret.fetch_num;
            RefreshLoopChargeReward();
            if (recall != null)
            {
                recall();
            }
        }, cmd.CmdMainType.ROOTPACKETITEM_CS_ADD_GEMSTONE_PACKET, 3f, Utils.DefaultTimeout);
    }

    public void RequestLoopCostReward(Action recall)
    {
        CNetworkManager.Instance().SendMessage(30, 35, (retComm) =>
        {
            if (retComm == null)
            {
                return;
            }
            var ret = (HeroEraProto.RetFetchCycleConsume)retComm.Object;
            if (ret.ret_code != 0)
            {
                UITipManager.Instance().ShowTip(ret.ret_code);
                return;
            }

            loopCostTimeGet = ret.fetch_num;
            RefreshLoopCostReward();
            if (recall != null)
            {
                recall();
            }
        }, cmd.CmdMainType.ROOTPACKETITEM_CS_ADD_GEMSTONE_HOLE, 3f, Utils.DefaultTimeout);
    }

    public void RequestFirstChargeReward(Action recall)
    {
        CNetworkManager.Instance().SendMessage(30, 31, (retComm) =>
        {
            if (retComm == null)
            {
                return;
            }
            var ret = (HeroEraProto.RetFetchFirstMore)retComm.Object;
            if (ret.ret_code != 0)
            {
                UITipManager.Instance().ShowTip(ret.ret_code);
                return;
            }

            // The first-charge reward can be claimed once. Setting this flag makes RefreshFreMud
            // hide it from then on.
            isFirstCharged = true;
            RefreshFreMud();
            if (recall != null)
            {
                recall();
            }
        }, cmd.CmdMainType.ROOTPACKETITEM_CS_UNFILL_GEMSTONE, 3f, Utils.DefaultTimeout);
    }

    /// <summary>
    /// Maps a UI selection index to ActiveType. AT_MORE_CHARGING and any out-of-range value reach
    /// default, which sends nothing and never calls recall.
    /// </summary>
    public void ReqeustGetReward(int sel, Action recall)
    {
        ActiveType type = (ActiveType)sel;
        switch (type)
        {
            case ActiveType.AT_FIRST_CHARGE:
                RequestFirstChargeReward(recall);
                break;
            case ActiveType.AT_SINGLE_CHARGE:
                RequestSingleChargeReward(recall);
                break;
            case ActiveType.AT_TOTAL_CHARGE:
                RequestTotalChargeReward(recall);
                break;
            case ActiveType.AT_CONTINUE_CHARGE:
                RequestContinueChargeReward(recall);
                break;
            case ActiveType.AT_COST_REWARD:
                RequestTotalCostReward(recall);
                break;
            case ActiveType.AT_LOOP_CHARGE:
                RequestLoopChargeReward(recall);
                break;
            case ActiveType.AT_LOOP_COST:
                RequestLoopCostReward(recall);
                break;
            default:
                break;
        }
    }


    #endregion

    #region refresh datas
    /// <summary>
    /// Rebuilds every slot from the stored counters. Each call clears its own slot first, so
    /// repeating InitData does not duplicate rewards.
    /// </summary>
    void InitData()
    {
        RefreshFreMud();
        RefreshSingleCharge();
        RefreshTotalRecharge();
        RefreshCharging();
        RefreshCostReward();
        RefreshContineCharge();
        RefreshLoopChargeReward();
        RefreshLoopCostReward();
    }

    /// <summary>
    /// Uses row 1 of the Fremu table for the time window and the multiplier. The reward is
    /// claimable only when the server reported a charge, the reward is unclaimed, and multi is at
    /// least 2. For example, multi 2 with firstRewardNum 500 offers 500 of item 600002, and multi 3
    /// offers 1000.
    /// </summary>
    void RefreshFreMud()
    {
        RewardData data = listActiveData[(int)ActiveType.AT_FIRST_CHARGE];
        data.isGetable = false;
        data.isDisplayReward = false;
        data.isActive = false;
        data.listRewardTypes.Clear();
        data.listRewardNum.Clear();
        data.chargeNum = 0;
        data.costNum = 0;

        int timeID= Config.instance.GetColumn<int>(Config.Table.Fremu, 1, PID.TimeID);
        // A TimeID of 0 or a window that is not running leaves the slot inactive. The early return
        // then skips the update event.
        GetTimeByID(timeID, out data.time, out data.isForever, out data.isActive);
        if (!data.isActive)
        {
            return;
        }

        int multi = Config.instance.GetColumn<int>(Config.Table.Fremu, 1, PID.Diamonds);
        if (isCharged && !isFirstCharged && multi >= 2)
        {
            data.isGetable = true;
            data.isDisplayReward = true;
            data.listRewardTypes.Add(600002);
            data.listRewardNum.Add((multi - 1) * firstRewardNum);
        }
        else
        {
            data.isGetable = false;
            data.isDisplayReward = false;
        }

        CSystemEventManager.Invoke(ESystemEventType.EN_Reward_Update, null);
    }

    /// <summary>
    /// Walks the Sinre rows in enumeration order and shows only the first row whose ReNum is above
    /// the claimed tier. For example, with rows 100, 300 and 600, a claimed tier of 100 and a
    /// charged amount of 350, row 300 is shown and is claimable, unless it is a daily row already
    /// claimed today.
    /// </summary>
    void RefreshSingleCharge()
    {
        RewardData data = listActiveData[(int)ActiveType.AT_SINGLE_CHARGE];
        data.isActive = false;
        data.isGetable = false;
        data.isDisplayReward = true;
        data.listRewardNum.Clear();
        data.listRewardTypes.Clear();
        data.chargeNum = singleChargedNum;
        data.costNum = 0;

        var jsonData = Config.instance.GetTable(Config.Table.Sinre);
        int timeID = Config.instance.GetColumn<int>(Config.Table.Sinre, 1, PID.TimeID);
        GetTimeByID(timeID, out data.time, out data.isForever, out data.isActive);
        if (!data.isActive)
        {
            return;
        }

        using (var e = jsonData.GetEnumerator())
        {
            while (e.MoveNext())
            {
                int reqNum = e.Current.Value.GetProperty<int>(PID.ReNum);
                if (reqNum > singleChargeNumGet)
                {
                    int refleshType = e.Current.Value.GetProperty<int>(PID.Methods);
                    // Methods 0 marks a daily tier: it is claimable only if the last claim was not
                    // today by the local date. Any other value only needs the charged amount to
                    // reach the requirement.
                    if (refleshType == 0)
                    {
                        if (!IsSameDay(singleChargeLastGetTime) && singleChargedNum >= reqNum)
                        {
                            data.isGetable = true;
                        }
                    }
                    else
                    {
                        if (singleChargedNum >= reqNum)
                        {
                            data.isGetable = true;
                        }
                    }

                    int[] rewards = e.Current.Value.GetProperty<int[]>(PID.Reward);
                    int[] rewardNums = e.Current.Value.GetProperty<int[]>(PID.Num);
                    // Bad reward arrays stop the refresh before the update event, leaving the slot
                    // with no rewards listed.
                    if (rewards.Length == 0 || rewards.Length != rewardNums.Length)
                    {
                        Debug.LogError("wrong config data");
                        return;
                    }
                    for (int i = 0; i < rewards.Length; i++)
                    {
                        data.listRewardTypes.Add(rewards[i]);
                        data.listRewardNum.Add(rewardNums[i]);
                    }
                    // Only one tier is offered at a time. Later rows wait until this one is
                    // claimed and singleChargeNumGet moves past it.
                    break;
                }

            }
        }

        CSystemEventManager.Invoke(ESystemEventType.EN_Reward_Update, null);
    }

    /// <summary>
    /// Same tier walk as RefreshSingleCharge, applied to the Cumre table and the total charged
    /// amount.
    /// </summary>
    void RefreshTotalRecharge()
    {
        RewardData data = listActiveData[(int)ActiveType.AT_TOTAL_CHARGE];
        data.isActive = false;
        data.isGetable = false;
        data.isDisplayReward = true;
        data.listRewardNum.Clear();
        data.listRewardTypes.Clear();
        data.chargeNum = totalChargedNum;
        data.costNum = 0;

        var jsonData = Config.instance.GetTable(Config.Table.Cumre);
        int timeID = Config.instance.GetColumn<int>(Config.Table.Cumre, 1, PID.TimeID);
        GetTimeByID(timeID, out data.time, out data.isForever, out data.isActive);
        if (!data.isActive)
        {
            return;
        }
        using (var e = jsonData.GetEnumerator())
        {
            while (e.MoveNext())
            {
                int reqNum = e.Current.Value.GetProperty<int>(PID.ReNum);
                if (reqNum > totalChargeNumGet)
                {
                    int refleshType = e.Current.Value.GetProperty<int>(PID.Methods);
                    if (refleshType == 0)
                    {
                        if (!IsSameDay(totalChargeLastGetTime) && totalChargedNum >= reqNum)
                        {
                            data.isGetable = true;
                        }
                    }
                    else
                    {
                        if (totalChargedNum >= reqNum)
                        {
                            data.isGetable = true;
                        }
                    }

                    int[] rewards = e.Current.Value.GetProperty<int[]>(PID.Reward);
                    int[] rewardNums = e.Current.Value.GetProperty<int[]>(PID.Num);
                    if (rewards.Length == 0 || rewards.Length != rewardNums.Length)
                    {
                        Debug.LogError("wrong config data");
                        return;
                    }
                    for (int i = 0; i < rewards.Length; i++)
                    {
                        data.listRewardTypes.Add(rewards[i]);
                        data.listRewardNum.Add(rewardNums[i]);
                    }
                    break;
                }

            }
        }

        CSystemEventManager.Invoke(ESystemEventType.EN_Reward_Update, null);
    }

    /// <summary>
    /// Takes only the activity window from the first value row of the Charging table. This slot
    /// never gets rewards or a claimable state here, and an empty table leaves it inactive.
    /// </summary>
    void RefreshCharging()
    {
        RewardData data = listActiveData[(int)ActiveType.AT_MORE_CHARGING];
        data.isActive = false;
        data.isGetable = false;
        data.isDisplayReward = false;
        data.listRewardNum.Clear();
        data.listRewardTypes.Clear();
        data.chargeNum = 0;
        data.costNum = 0;

        var jsonData = Config.instance.GetTable(Config.Table.Charging);
        if (jsonData.Count == 0)
        {
            data.isActive = false;
            return;
        }
        using (var e = jsonData.Values.GetEnumerator())
        {
            while (e.MoveNext())
            {
                int timeID = e.Current.GetProperty<int>(PID.TimeID);
                GetTimeByID(timeID, out data.time, out data.isForever, out data.isActive);
                return;
            }
        }
        CSystemEventManager.Invoke(ESystemEventType.EN_Reward_Update, null);
    }

    /// <summary>
    /// Tier walk over the Conre table with no daily rule. Here the threshold column is MeNum and
    /// the reward counts come from the ReNum column. For example, if 500 has been claimed and
    /// costTotalNum is 900, the first row above 500 is shown and is claimable if its MeNum is at
    /// most 900.
    /// </summary>
    void RefreshCostReward()
    {
        RewardData data = listActiveData[(int)ActiveType.AT_COST_REWARD];
        data.isActive = false;
        data.isGetable = false;
        data.isDisplayReward = true;
        data.listRewardNum.Clear();
        data.listRewardTypes.Clear();
        data.chargeNum = 0;
        data.costNum = costTotalNum;

        var jsonData = Config.instance.GetTable(Config.Table.Conre);
        int timeID = Config.instance.GetColumn<int>(Config.Table.Conre, 1, PID.TimeID);
        GetTimeByID(timeID, out data.time, out data.isForever, out data.isActive);
        if (!data.isActive)
        {
            return;
        }
        using (var e = jsonData.GetEnumerator())
        {
            while (e.MoveNext())
            {
                int reqNum = e.Current.Value.GetProperty<int>(PID.MeNum);
                if (reqNum > costNumGet)
                {
                    if (costTotalNum >= reqNum)
                    {
                        data.isGetable = true;
                    }

                    int[] rewards = e.Current.Value.GetProperty<int[]>(PID.Reward);
                    int[] rewardNums = e.Current.Value.GetProperty<int[]>(PID.ReNum);
                    if (rewards.Length == 0 || rewards.Length != rewardNums.Length)
                    {
                        Debug.LogError("wrong config data");
                        return;
                    }
                    for (int i = 0; i < rewards.Length; i++)
                    {
                        data.listRewardTypes.Add(rewards[i]);
                        data.listRewardNum.Add(rewardNums[i]);
                    }

                    break;
                }

            }
        }

        CSystemEventManager.Invoke(ESystemEventType.EN_Reward_Update, null);
    }

    /// <summary>
    /// Tier walk over the Contre table. The Days column is compared against the consecutive-charge
    /// days, and the claimed day tier decides which row is shown.
    /// </summary>
    void RefreshContineCharge()
    {
        RewardData data = listActiveData[(int)ActiveType.AT_CONTINUE_CHARGE];
        data.isActive = false;
        data.isGetable = false;
        data.isDisplayReward = true;
        data.listRewardNum.Clear();
        data.listRewardTypes.Clear();
        data.chargeNum = 0;
        data.costNum = 0;

        var jsonData = Config.instance.GetTable(Config.Table.Contre);
        int timeID = Config.instance.GetColumn<int>(Config.Table.Contre, 1, PID.TimeID);
        GetTimeByID(timeID, out data.time, out data.isForever, out data.isActive);
        if (!data.isActive)
        {
            return;
        }
        using (var e = jsonData.GetEnumerator())
        {
            while (e.MoveNext())
            {
                int reqNum = e.Current.Value.GetProperty<int>(PID.Days);
                if (reqNum > continueChargeGotReward)
                {
                    if (continueChargeDays >= reqNum)
                    {
                        data.isGetable = true;
                    }

                    int[] rewards = e.Current.Value.GetProperty<int[]>(PID.Reward);
                    int[] rewardNums = e.Current.Value.GetProperty<int[]>(PID.Num);
                    if (rewards.Length == 0 || rewards.Length != rewardNums.Length)
                    {
                        Debug.LogError("wrong config data");
                        return;
                    }
                    for (int i = 0; i < rewards.Length; i++)
                    {
                        data.listRewardTypes.Add(rewards[i]);
                        data.listRewardNum.Add(rewardNums[i]);
                    }

                    break;
                }

            }
        }
        CSystemEventManager.Invoke(ESystemEventType.EN_Reward_Update, null);
    }

    /// <summary>
    /// Uses row 1 of Xhcz as one repeating reward. Each full MeNum charged earns one claim, up to
    /// NumLimit claims. For example, MeNum 100 and a charged amount of 250 earn 2 claims by integer
    /// division. With 1 claim taken and a limit of 5, the reward is claimable again.
    /// </summary>
    void RefreshLoopChargeReward()
    {
        RewardData data = listActiveData[(int)ActiveType.AT_LOOP_CHARGE];
        data.isActive = false;
        data.isGetable = false;
        data.isDisplayReward = true;
        data.listRewardNum.Clear();
        data.listRewardTypes.Clear();
        data.chargeNum = loopChargedNum;
        data.costNum = 0;


        int timeID = Config.instance.GetColumn<int>(Config.Table.Xhcz, 1, PID.TimeID);
        GetTimeByID(timeID, out data.time, out data.isForever, out data.isActive);
        if (!data.isActive)
        {
            return;
        }

        int[] rewards = Config.instance.GetColumn<int[]>(Config.Table.Xhcz, 1, PID.Reward);
        int[] rewardNums = Config.instance.GetColumn<int[]>(Config.Table.Xhcz, 1, PID.ReNum);
        if (rewards.Length == 0 || rewards.Length != rewardNums.Length)
        {
            Debug.LogError("wrong config data");
            return;
        }
        for (int i = 0; i < rewards.Length; i++)
        {
            data.listRewardTypes.Add(rewards[i]);
            data.listRewardNum.Add(rewardNums[i]);
        }

        int reqNum = Config.instance.GetColumn<int>(Config.Table.Xhcz, 1, PID.MeNum);
        int reqTimeMax = Config.instance.GetColumn<int>(Config.Table.Xhcz, 1, PID.NumLimit);
        if (loopChargeTimeGet < reqTimeMax && loopChargedNum / reqNum > loopChargeTimeGet)
        {
            data.isGetable = true;
        }
        CSystemEventManager.Invoke(ESystemEventType.EN_Reward_Update, null);
    }

    /// <summary>
    /// Same repeating rule as RefreshLoopChargeReward, but uses Xhxf row 1 with ConNum as the
    /// amount to spend per claim.
    /// </summary>
    void RefreshLoopCostReward()
    {
        RewardData data = listActiveData[(int)ActiveType.AT_LOOP_COST];
        data.isActive = false;
        data.isGetable = false;
        data.isDisplayReward = true;
        data.listRewardNum.Clear();
        data.listRewardTypes.Clear();
        data.chargeNum = 0;
        data.costNum = loopCostNum;


        int timeID = Config.instance.GetColumn<int>(Config.Table.Xhxf, 1, PID.TimeID);
        GetTimeByID(timeID, out data.time, out data.isForever, out data.isActive);
        if (!data.isActive)
        {
            return;
        }

        int[] rewards = Config.instance.GetColumn<int[]>(Config.Table.Xhxf, 1, PID.Reward);
        int[] rewardNums = Config.instance.GetColumn<int[]>(Config.Table.Xhxf, 1, PID.ReNum);
        if (rewards.Length == 0 || rewards.Length != rewardNums.Length)
        {
            Debug.LogError("wrong config data");
            return;
        }
        for (int i = 0; i < rewards.Length; i++)
        {
            data.listRewardTypes.Add(rewards[i]);
            data.listRewardNum.Add(rewardNums[i]);
        }

        int reqNum = Config.instance.GetColumn<int>(Config.Table.Xhxf, 1, PID.ConNum);
        int reqTimeMax = Config.instance.GetColumn<int>(Config.Table.Xhxf, 1, PID.NumLimit);
        if (loopCostTimeGet < reqTimeMax && loopCostNum / reqNum > loopCostTimeGet)
        {
            data.isGetable = true;
        }
        CSystemEventManager.Invoke(ESystemEventType.EN_Reward_Update, null);
    }
    #endregion

    #region data read and process

    /// <summary>
    /// Adds one RewardData per Acti key, in the order the table yields its keys, so that order must
    /// match ActiveType. Missing name or description ids default to -1. A count mismatch is only
    /// logged, and the list is kept as built.
    /// </summary>
    void ReadDataFromConfig()
    {
        listActiveData.Clear();
        var jsonData = Config.instance.GetTable(Config.Table.Acti);
        foreach (var id in jsonData.Keys)
        {
            int titleId = Config.Instance.GetColumn<int>(Config.Table.Acti, id, PID.NameID, -1);
            int desId = Config.Instance.GetColumn<int>(Config.Table.Acti, id, PID.DesID, -1);

            RewardData data = new RewardData();
            data.isActive = false;
            data.title = Config.instance.GetTextById(titleId);
            data.content = Config.instance.GetTextById(desId);
            data.overIcon = Config.Instance.GetColumn<string>(Config.Table.Acti, id, PID.PicID, string.Empty);

            listActiveData.Add(data);
        }

        if (listActiveData.Count != (int)ActiveType.Max)
        {
            Main.LogError("wrong data in Acti table");
        }
    }

    /// <summary>
    /// A timeID of 0 means inactive, with no time text and not forever. Otherwise StandardTime
    /// holds year, month and day, and the window starts at midnight of that date on the local clock
    /// and lasts EndTime minutes. For example, EndTime 10080 ends seven days later. The window is
    /// active only strictly between start and end. It counts as forever when it spans more than 730
    /// days.
    /// </summary>
    void GetTimeByID(int timeID, out string strTime, out bool isForever, out bool isActive)
    {
        if (timeID == 0)
        {
            isForever = false;
            strTime = string.Empty;
            isActive = false;
            return;
        }

        strTime = string.Empty;
        isActive = false;
        var times = Config.instance.GetColumn<int[]>(Config.Table.Time, timeID, PID.StandardTime);
        if (times.Length != 3)
        {
            Main.LogError("wrong time array");
        }
        DateTime startTime = new DateTime(times[0], times[1], times[2]);
        int minutes = Config.instance.GetColumn<int>(Config.Table.Time, timeID, PID.EndTime);
        DateTime endTime = startTime + new TimeSpan(0, minutes, 0);
        if (DateTime.Now > startTime && DateTime.Now < endTime)
        {
            isActive = true;
        }
        strTime = string.Format("{0}.{1}.{2} - {3}.{4}.{5}",
            startTime.Year, startTime.Month, startTime.Day, endTime.Year, endTime.Month, endTime.Day);
        isForever = (endTime - startTime).TotalDays > 365 * 2;
    }

    /// <summary>
    /// Compares the calendar date of the given server second, converted by TimeMgr.GetTime, with
    /// today's date on the local clock.
    /// </summary>
    bool IsSameDay(int lastTime)
    {
        var dt = TimeMgr.GetTime(lastTime);
        var now = DateTime.Now;
        return dt.Year == now.Year &&
            dt.Month == now.Month &&
            dt.Day == now.Day;
    }
    #endregion

    #region sever data
    /// <summary>
    /// Each server handler stores its counters. It refreshes its slot only after both login flags
    /// are set; before that, the stored values wait for InitData. Receiving first-charge info at
    /// all marks the player as having charged.
    /// </summary>
    void OnFirstChargingData(ProtobufCommand comm)
    {
        if (comm == null)
        {
            return;
        }
        var ret = (HeroEraProto.RetFirstRechargeMoreInfo)comm.Object;
        isFirstCharged = ret.is_fetch;
        firstRewardNum = ret.gain_diamond;
        isCharged = true;

        if (isServerTimeReaded && isConfigReaded)
        {
            RefreshFreMud();
        }
    }

    void OnSingleChargeData(ProtobufCommand comm)
    {
        if (comm == null)
        {
            return;
        }
        var ret = (HeroEraProto.RetSingleRechargeInfo)comm.Object;
        singleChargedNum = ret.charge_num;
        singleChargeNumGet = ret.fetch_num;
        singleChargeLastGetTime = ret.fetch_time;

        if (isServerTimeReaded && isConfigReaded)
        {
            RefreshSingleCharge();
        }
    }

    void OnTotalChargeData(ProtobufCommand comm)
    {
        if (comm == null)
        {
            return;
        }
        var ret = (HeroEraProto.RetTotalRechargeInfo)comm.Object;
        totalChargedNum = ret.total_charge_num;
        totalChargeNumGet = ret.fetch_num;
        totalChargeLastGetTime = ret.fetch_time;

        if (isServerTimeReaded && isConfigReaded)
        {
            RefreshTotalRecharge();
        }
    }

    void OnMoreChargeMoreSendData(ProtobufCommand comm)
    {
        if (comm == null)
        {
            return;
        }
        // Entries are appended to listMoreChargeMoreSend for each message. The refresh that
        // follows reads only the Charging table, not this list.
        var ret = (HeroEraProto.RetMoreRechargeInfo)comm.Object;
        foreach (var data in ret.buy_info)
        {
            MoreSendData sendData = new MoreSendData();
            sendData.id = data.buy_id;
            sendData.num = data.buy_num;
            listMoreChargeMoreSend.Add(sendData);
        }

        if (isServerTimeReaded && isConfigReaded)
        {
            RefreshCharging();
        }
    }

    void OnCostData(ProtobufCommand comm)
    {
        if (comm == null)
        {
            return;
        }
        var ret = (HeroEraProto.RetTotalConsumeInfo)comm.Object;
        costTotalNum = ret.total_consume;
        costNumGet = ret.fetch_num;

        if (isServerTimeReaded && isConfigReaded)
        {
            RefreshCostReward();
        }
    }

    void OnContinueChargeData(ProtobufCommand comm)
    {
        if (comm == null)
        {
            return;
        }
        var ret = (HeroEraProto.RetContinueRechargeInfo)comm.Object;
        continueChargeDays = ret.continue_days;
        continueChargeGotReward = ret.fetch_days;

        if (isServerTimeReaded && isConfigReaded)
        {
            RefreshContineCharge();
        }
    }

    void OnLoopChargeData(ProtobufCommand comm)
    {
        if (comm == null)
        {
            return;
        }
        var ret = (HeroEraProto.RetCycleRechargeInfo)comm.Object;
        loopChargeTimeGet = ret.fetch_num;
        loopChargedNum = ret.total_charge_num;

        if (isServerTimeReaded && isConfigReaded)
        {
            RefreshLoopChargeReward();
        }
    }

    void OnLoopCostData(ProtobufCommand comm)
    {
        if (comm == null)
        {
            return;
        }
        var ret = (HeroEraProto.RetCycleConsumeInfo)comm.Object;
        loopCostTimeGet = ret.fetch_num;
        loopCostNum = ret.total_consume_num;

        if (isServerTimeReaded && isConfigReaded)
        {
            RefreshLoopCostReward();
        }
    }

    /// <summary>
    /// True when any slot's window is running. An empty list gives false.
    /// </summary>
    public bool IsRewardActive()
    {
        bool result = false;
        foreach (var data in listActiveData)
        {
            if (data.isActive)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// True when any slot currently has a claimable reward. An empty list gives false.
    /// </summary>
    public bool IsRewardGetable()
    {
        foreach (var data in listActiveData)
        {
            if (data.isGetable)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 计时刷新
    /// <summary>
    /// Polled every 5 seconds. When server time reaches 04:00, it resets the daily counters, then
    /// restarts polling after a 120-second delay. That delay lets the matching minute pass, so the
    /// reset runs once per day.
    /// </summary>
    void CheckTimeChange()
    {
        if (TimeMgr.Instance == null)
        {
            return;
        }
        DateTime timeNow = TimeMgr.Instance.CurrentServerTime;
        if (timeNow.Hour == dataUpdateHour && timeNow.Minute == 0)
        {
            RefreshServerData();
            CancelInvoke("CheckTimeChange");
            InvokeRepeating("CheckTimeChange", 120f, 5f);
        }
    }

    /// <summary>
    /// Zeroes the local consecutive-day and looping progress counters and refreshes those three
    /// slots. Claimed counters are left alone. If the charge reward window is open and visible, it
    /// is redrawn.
    /// </summary>
    void RefreshServerData()
    {
        continueChargeDays = 0;
        RefreshContineCharge();
        loopChargedNum = 0;
        RefreshLoopChargeReward();
        loopCostNum = 0;
        RefreshLoopCostReward();
        UIChargeReward reward = (UIChargeReward)UIManager.GetUI(WinID.UIChargeReward);
        if (reward != null && reward.gameObject.activeSelf)
        {
            reward.RefreshData();
        }
    }
    #endregion

    #region 幸运的大转盘

    /// <summary>
    /// Records the gamble count and the seconds left, stamped with local Time.time so
    /// GetStoneRemainedTime can count down without asking the server again.
    /// </summary>
    public void OnRequestWinStoneInfo(ProtobufCommand ret)
    {
        if (ret == null)
        {
            return;
        }
        var info = (HeroEraProto.RetWealthInfo)ret.Object;
        gambledTime = info.alreay_num;
        winStoneRemainedServerTime = info.left_second;
        winStoneDataGetTime = Time.time;
    }

    /// <summary>
    /// Sends a wheel gamble. On success it stores the new gamble count and the diamonds won by this
    /// bet, then calls recall; a failed ret_code shows a tip instead.
    /// </summary>
    public void RequestWinStoneGamble(Action recall)
    {
        CNetworkManager.Instance().SendMessage(30, 37, (ret) =>
        {
            if (ret == null)
            {
                return;
            }
            var backData = (HeroEraProto.RetWealthBet)ret.Object;
            if (backData.ret_code != 0)
            {
                UITipManager.Instance().ShowTip(backData.ret_code);
                return;
            }
            gambledTime = backData.alreay_num;
            stoneIncome = backData.diamond;
            if (recall != null)
            {
                recall();
            }
        }, cmd.CmdMainType.ROOTPACKETITEM_SC_SEND_SKILLBOOK, 3f, Utils.DefaultTimeout);
    }

    /// <summary>
    /// Subtracts the local seconds elapsed since the last server report from the reported remaining
    /// time, truncates toward zero, and floors at 0. For example, 600 reported with 150.7 seconds
    /// elapsed gives 449.
    /// </summary>
    public int GetStoneRemainedTime()
    {
        var remdTime = winStoneRemainedServerTime - (Time.time - winStoneDataGetTime);
        int remdTimei = (int)remdTime;
        if (remdTimei < 0)
        {
            remdTimei = 0;
        }
        return remdTimei;
    }

    public bool IsWinStoneAvailable()
    {
        return GetStoneRemainedTime() > 0;
    }
    #endregion
}
