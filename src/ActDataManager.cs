/*
 * Keeps the client-side state for a set of reward activities: a seven-day gift, an online-time
 * reward with a live countdown, a world welfare event, a twice-daily prayer, daily sign-in, level
 * rewards, login rewards, a ranking reward, first recharge and a random copy. Most activities
 * follow one pattern: a public Req method decides from a day number or a flag whether the server
 * must be asked, stores an optional callback, and sends through CNetworkManager with a reply
 * handler. The handler copies the reply into a public data object, runs the stored callback and
 * raises a CSystemEventManager update event. Init registers two push handlers and subscribes
 * CheckActDataChange to those update events, so every update recomputes the red-dot tip on the
 * activity window. RequestAll issues the info requests together, and OnDestroy stops the countdown
 * and removes the listeners.
 */
using UnityEngine;
using ProtoBuf;
using System;
using cmd;
using Sellelio.Unity.Net.Client;
using System.Collections.Generic;

public class ActDataManager : MonoSingleton<ActDataManager>
{
    #region 七日赠送
    /// <summary>
    /// Day of the month of the last seven-day info reply. It starts at 0, so the first
    /// SevenDayPresentReq always sends, because a real Day is never 0.
    /// </summary>
    private int lastTime;
    public ActSevernDay sevenday = new ActSevernDay();
    private Action sevendayCallBack;
    /// <summary>
    /// It starts true, so SevenDayEnd reports the activity as over until a successful info or fetch
    /// reply clears it.
    /// </summary>
    private bool sevendayEnd = true;//是否已经领取22号的奖励,这里是防止关闭游戏后还存在数据

    public bool SevenDayEnd
    {
        get { return sevendayEnd; }
    }

    /// <summary>
    /// A non-success retcode marks the activity over; success copies the total fetched days and
    /// today's flag. lastTime is recorded in both cases, so a failed reply also stops further
    /// requests until the day changes. The callback stored by SevenDayPresentReq runs before the
    /// update event that CheckActDataChange listens to.
    /// </summary>
    private void SevenDayPresentInfo(ProtobufCommand comm)
    {
        HeroEraProto.SevenDayPresntInfoReturn info = (HeroEraProto.SevenDayPresntInfoReturn)comm.Object;
        if (info.retcode != CGlobleConfig.SERVER_RESULT_SUCCESS)
        {
            sevendayEnd = true;
        }
        else
        {
            sevendayEnd = false;
            sevenday.allDays = info.total_fetch_day;
            sevenday.fetchToday = info.if_fetch;
        }
        DateTime date = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;
        lastTime = date.Day;
        if (sevendayCallBack != null)
            sevendayCallBack();
        CSystemEventManager.Invoke(ESystemEventType.EN_Sevenday_Update);
    }

    /// <summary>
    /// Retcode 0 updates the total and marks today fetched, and 1700 marks the activity over. Any
    /// other code leaves the state unchanged, but the update event is raised in every case so
    /// listeners always refresh.
    /// </summary>
    private void SevenDayFetch(ProtobufCommand comm)
    {
        HeroEraProto.SevenDayFetchReturn info = (HeroEraProto.SevenDayFetchReturn)comm.Object;
        if (info.retcode == 0)
        {
            sevendayEnd = false;
            sevenday.allDays = info.total_fetch_day;
            sevenday.fetchToday = true;
        }
        else if (info.retcode == 1700)
        {
            sevendayEnd = true;
        }
        CSystemEventManager.Invoke(ESystemEventType.EN_Sevenday_Update);
    }

    /// <summary>
    /// The server is asked only when the game day differs from lastTime. For example, with lastTime
    /// 14 and today the 15th, it sends and replaces sevendayCallBack with cb. Otherwise cb runs at
    /// once against the cached sevenday data.
    /// </summary>
    public void SevenDayPresentReq(System.Action cb = null)
    {
        bool req = false;
        if (MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime.Day != lastTime)
        {
            req = true;
        }
        if (req)
        {
            Main.Log("请求7日大赠送活动信息");
            sevendayCallBack = cb;
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE, 2f, SevenDayPresentInfo,
                CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE, 10f);
        }
        else
        {
            if (cb != null)
                cb();
        }

    }

    /// <summary>
    /// There is no client-side check of fetchToday or sevendayEnd here; the result arrives in
    /// SevenDayFetch.
    /// </summary>
    public void SevenDayFetchReq()
    {
        var info = new HeroEraProto.SevenDayFetchRequest();
        MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(info, CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO, 1f, SevenDayFetch,
            CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO, 10f);
    }
    #endregion

    #region 在线奖励
    /// <summary>
    /// state is set to 0 while time remains and 1 when leftTime has reached zero. It is set to 2 on
    /// a failed info reply, on retcode 1706, or when the config has no row for the next reward.
    /// </summary>
    public ActOnlineReward onlineReward = new ActOnlineReward();
    /// <summary>
    /// Countdown text for the UI. It is set on each tick and emptied once no time is left.
    /// </summary>
    public string strLeftTime = string.Empty;
    /// <summary>
    /// Used by the prayer section: OnPrayInfoReturn writes it and SendPrayInfo reads it.
    /// </summary>
    private int lastReqDay;
    /// <summary>
    /// Game time of the last online-reward info reply. Zero means no reply yet, which forces
    /// OnlineRewardReq to send.
    /// </summary>
    private double lastReqSec;
    private Action onlineRewardCallBack;

    /// <summary>
    /// On success the reward id and remaining seconds are copied, state follows left_time, and
    /// CutDownTime starts ticking. lastReqSec is stamped even on failure, so a failed reply does
    /// not trigger a new request before the next reset boundary.
    /// </summary>
    private void OnlineRewardInfo(ProtobufCommand comm)
    {
        HeroEraProto.OnlineRewardInfoReturn info = (HeroEraProto.OnlineRewardInfoReturn)comm.Object;
        if (info.retcode == 0)
        {
            onlineReward.ID = info.fetch_id;
            onlineReward.leftTime = info.left_time;

            if (info.left_time <= 0)
            {
                onlineReward.state = 1;
            }
            else
            {
                onlineReward.state = 0;
            }

            CutDownTime();
        }
        else {
            onlineReward.state = 2;
        }

        lastReqSec = MonoSingleton<CGameTimer>.Instance().GameCurTime;
        if (onlineRewardCallBack != null)
            onlineRewardCallBack();
        CSystemEventManager.Invoke(ESystemEventType.EN_Online_Reward_Update);
    }

    /// <summary>
    /// After a successful fetch, the next reward is row fetch_id + 1 of the OnlineReward table. Its
    /// Time value times 60 becomes leftTime, in the same unit the server's left_time uses. For
    /// example, fetch_id 3 with row 4 holding Time 5 gives ID 4, leftTime 300, state 0, and a new
    /// countdown.
    /// </summary>
    private void OnlineRewardFetch(ProtobufCommand comm)
    {
        HeroEraProto.OnlineRewardFetchReturn info = (HeroEraProto.OnlineRewardFetchReturn)comm.Object;
        if (info.retcode == 0)
        {
            Property prop = Config.instance.GetRow(Config.Table.OnlineReward, info.fetch_id + 1);
            // A missing row means there is no further reward, so state becomes 2 and no countdown
            // starts.
            if (prop == null)
            {
                onlineReward.state = 2;
            }
            else
            {
                onlineReward.ID = info.fetch_id + 1;
                onlineReward.leftTime = prop.GetProperty<int>(PID.Time);
                onlineReward.leftTime *= 60;

                if (onlineReward.leftTime <= 0)
                {
                    onlineReward.state = 1;
                }
                else
                {
                    onlineReward.state = 0;
                }

                CutDownTime();
            }
        }
        else if (info.retcode == 1706)
        {
            onlineReward.state = 2;
        }
        else if (info.retcode == 1707)
        {
            onlineReward.state = 0;
        }      
        CSystemEventManager.Invoke(ESystemEventType.EN_Online_Reward_Update);
    }

    /// <summary>
    /// A request is sent when nothing has been received yet, or when a reset point 14400 seconds
    /// after gameCurDayZeroTime lies between the last reply and now. For example, with zero time Z,
    /// a last reply at Z+3600 and now Z+20000, it sends. With the last reply at Z+15000 it does
    /// not, and cb runs at once instead.
    /// </summary>
    public void OnlineRewardReq(System.Action cb = null)
    {
        bool req = false;
        double curSec = MonoSingleton<CGameTimer>.Instance().GameCurTime;//显示的时间是距离当地国内零点的时间，活动的重置时间基于游戏的原点时间
        double activityResetTime = MonoSingleton<CGameTimer>.Instance().gameCurDayZeroTime + 14400d;
        if (lastReqSec <= 0 || (curSec >= activityResetTime && lastReqSec <= activityResetTime))
        {
            req = true;
        }
        if (req)
        {
            Main.Log("请求在线奖励活动信息");
            onlineRewardCallBack = cb;
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_CS_ADD_ENEMY, 2f, OnlineRewardInfo,
                CmdMainType.ROOTFRIEND_CS_ADD_ENEMY, 10f);
        }
        else
        {
            if (cb != null)
                cb();
        }
    }

    /// <summary>
    /// The claim is sent only when state is 1, which the countdown or an info reply with no time
    /// left sets. In any other state the call does nothing.
    /// </summary>
    public void OnlineRewardFetchReq()
    {
        if (onlineReward.state == 1)
        {
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_CS_ADD_BLACK, 2f, OnlineRewardFetch,
                CmdMainType.ROOTFRIEND_CS_ADD_BLACK, 10f);
        }
    }
    #endregion

	#region 全民福利

	/// <summary>
	/// CheckActDataChange shows the activity tip whenever ActContent is non-zero.
	/// </summary>
	public ActWelfareOfWorld actWelfareOfWorld = new ActWelfareOfWorld();
    /// <summary>
    /// WelfareOfWorldOfActivity sets this to true, after which WelfareOfWorldReq stops sending;
    /// CdSendMessaget sets it back.
    /// </summary>
    private bool isWelfareOfWorldReq;
    private Action WelfareOfWorldReqCallBack;

	/// <summary>
	/// The callback is stored even when nothing is sent, so it runs on the next
	/// WelfareOfWorldOfActivity call. That method, registered in InitNetwork, stores the data and
	/// runs the callback; no reply handler is passed here.
	/// </summary>
	public void WelfareOfWorldReq(System.Action cb = null)
    {
        WelfareOfWorldReqCallBack = cb;
        if (!isWelfareOfWorldReq) {
            var req = new HeroEraProto.ReqHappyWorldInfo();
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_SC_UPDATE_LIKE_LEV, 3f,null,0, 10f);
        }
    }

    /// <summary>
    /// Clearing the flag lets the next WelfareOfWorldReq send again.
    /// </summary>
    private void CdSendMessaget()
    {
        if (!isWelfareOfWorldReq)
            return;
        isWelfareOfWorldReq = false;
    }
    #endregion

    /// <summary>
    /// With no time left, the text is just cleared. Otherwise Utils ticks on this gameObject at
    /// interval 1, passing the remaining time and its text. EN_OnlineRwd_Time fires on every tick.
    /// When the time reaches zero, state becomes 1 and OnlineRwdCanGet fires, and
    /// CheckActDataChange listens to that. Exceptions from listeners are logged so they do not
    /// escape the timer callback.
    /// </summary>
    private void CutDownTime()
    {
        if (onlineReward.leftTime <= 0)
        {
            strLeftTime = string.Empty;
            return;
        }
        Utils.Instance.CutdownTime(gameObject, onlineReward.leftTime, 1, (int leftTime, string leftTimeText) =>
        {
            try
            {
                onlineReward.leftTime = leftTime;
                if (leftTime > 0)
                {
                    strLeftTime = leftTimeText;
                }
                else
                {
                    onlineReward.state = 1;
                    strLeftTime = string.Empty;
                    CSystemEventManager.Invoke(ESystemEventType.OnlineRwdCanGet);
                }
                CSystemEventManager.Invoke(ESystemEventType.EN_OnlineRwd_Time);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }, null);
    }

    /// <summary>
    /// The repeat is keyed to this gameObject, and OnDestroy calls this so the countdown stops with
    /// the manager.
    /// </summary>
    private void CancelCutDownRepeat()
    {
        Utils.Instance.CancelRepeat(gameObject);
    }

    /// <summary>
    /// The push handlers are registered before the listeners are added.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        InitNetwork();
        InitListeners();
    }

    /// <summary>
    /// Each of these events makes CheckActDataChange recompute the activity window's tip. Keep this
    /// list in step with the removals in OnDestroy.
    /// </summary>
    private void InitListeners() {
        CSystemEventManager.AddListener(ESystemEventType.EN_Sevenday_Update, CheckActDataChange);
        CSystemEventManager.AddListener(ESystemEventType.OnlineRwdCanGet, CheckActDataChange);
        CSystemEventManager.AddListener(ESystemEventType.EN_Online_Reward_Update, CheckActDataChange);
        CSystemEventManager.AddListener(ESystemEventType.EN_Everyday_Sign_Update, CheckActDataChange);
        CSystemEventManager.AddListener(ESystemEventType.EN_Everyday_Reward_Update, CheckActDataChange);
        CSystemEventManager.AddListener(ESystemEventType.EN_Lev_Reward_Update, CheckActDataChange);
        CSystemEventManager.AddListener(ESystemEventType.EN_Login_Reward_Update, CheckActDataChange);
        CSystemEventManager.AddListener(ESystemEventType.EN_Top_Reward_Update, CheckActDataChange);

        CSystemEventManager.AddListener(ESystemEventType.UpdateInvestment, CheckActDataChange);
    }

    /// <summary>
    /// The listeners are removed from the static event manager so it no longer calls
    /// CheckActDataChange on a destroyed object.
    /// </summary>
    void OnDestroy() {
        CancelCutDownRepeat();
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Sevenday_Update, CheckActDataChange);
        CSystemEventManager.RemoveListener(ESystemEventType.OnlineRwdCanGet, CheckActDataChange);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Online_Reward_Update, CheckActDataChange);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Everyday_Sign_Update, CheckActDataChange);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Everyday_Reward_Update, CheckActDataChange);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Lev_Reward_Update, CheckActDataChange);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Login_Reward_Update, CheckActDataChange);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Top_Reward_Update, CheckActDataChange);

        CSystemEventManager.RemoveListener(ESystemEventType.UpdateInvestment, CheckActDataChange);
    }

    /// <summary>
    /// These handlers receive messages 30/19 and 30/20 that were sent without a reply callback.
    /// ReqRandomCopyActivity, for example, sends 30/19 with null and gets its data back through
    /// RandomCopyActivity.
    /// </summary>
    private void InitNetwork() {
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(30, 19, RandomCopyActivity);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(30, 20, WelfareOfWorldOfActivity);

    }

    #region 祈福
    public ActPray prayInfo = new ActPray();
    /// <summary>
    /// This stays true until the first prayer info reply arrives. SendPrayInfo sends only while it
    /// is true, so the info is fetched once per instance.
    /// </summary>
    private bool reqSendPrayInfo = true;
    /// <summary>
    /// The window offsets are seconds after gameCurDayZeroTime. The first window runs from 43200 to
    /// 48600 and the second from 64800 to 70200, each 5400 seconds long.
    /// </summary>
    public double prayFirstTime = 43200.0;
    public double prayFirstTimeEnd = 48600.00;
    public double praySecondTime = 64800.00;
    public double praySecondTimeEnd = 70200.00;
    /// <summary>
    /// These are read once, when the manager is constructed. AlarTime uses this currentTime field,
    /// while OnPrayInfoReturn and SendTodayPray read fresh local values.
    /// </summary>
    private double currentTime = TimeMgr.Instance.CurrentSecond;
    private double dayZeroTime = MonoSingleton<CGameTimer>.instance.gameCurDayZeroTime;

    public bool PrayReward
    {
        get { return prayReward; }
    }

    /// <summary>
    /// Set to true when a prayer returns an item, and to false on retcode 1701.
    /// </summary>
    private bool prayReward;

    /// <summary>
    /// Copies the count and both window flags, records the day and stops further info requests. It
    /// then checks whether the present time lies strictly inside a window not yet used. The first
    /// window is tested before the second.
    /// </summary>
    void OnPrayInfoReturn(ProtobufCommand comm)
    {
        HeroEraProto.ContinueSignReturn info = (HeroEraProto.ContinueSignReturn)comm.Object;
        prayInfo.num = info.current_count;
        prayInfo.one = info.bFirst;
        prayInfo.second = info.bSecond;
        Main.Log("currentCount================:" + info.current_count + " oneDay:" + info.bFirst + " second:" + info.bSecond);

        DateTime date = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;
        lastReqDay = date.Day;

        reqSendPrayInfo = false;

        CSystemEventManager.Invoke(ESystemEventType.EN_PRAY_DATA_UPDAET, prayInfo);

        double currentTime = TimeMgr.Instance.CurrentSecond;
        double dayZeroTime = MonoSingleton<CGameTimer>.instance.gameCurDayZeroTime;

        // For example, with zero time Z and now at Z+45000 and one false, the remaining time to
        // Z+48600 is 3600 seconds. CancelBeautyTip is scheduled for then and the beauty tip is
        // shown.
        if (!prayInfo.one && currentTime > dayZeroTime + prayFirstTime && currentTime < dayZeroTime + prayFirstTimeEnd)
        {
            double endTime = dayZeroTime + prayFirstTimeEnd;
            double surplus = endTime - currentTime;
            // Invoke finds the method by its name string, so renaming CancelBeautyTip would
            // silently stop this call.
            Invoke("CancelBeautyTip", (float)surplus);

            CheckBeautyTipCondition(true);
        }
        else if (!prayInfo.second && currentTime > dayZeroTime + praySecondTime && currentTime < dayZeroTime + praySecondTimeEnd)
        {
            double endTime = dayZeroTime + praySecondTimeEnd;
            double surplus = endTime - currentTime;
            Invoke("CancelBeautyTip", (float)surplus);

            CheckBeautyTipCondition(true);
        }
        else
        {
            CheckBeautyTipCondition(false);
        }

    }

    /// <summary>
    /// Marks both windows as used and raises the prayer event without the prayInfo argument that
    /// OnPrayInfoReturn passes.
    /// </summary>
    private void CancelBeautyTip()
    {
        prayInfo.one = true;
        prayInfo.second = true;
        CSystemEventManager.Invoke(ESystemEventType.EN_PRAY_DATA_UPDAET);
    }

    /// <summary>
    /// On success, both window flags become true after a single prayer and the beauty tip is
    /// hidden. An item_id above 0 also raises the reward event with a count of 1. Retcode 1701 only
    /// clears prayReward, and other codes change nothing.
    /// </summary>
    void OnTodayPrayReturn(ProtobufCommand comm)
    {
        HeroEraProto.ContinueTodaySignReturn info = (HeroEraProto.ContinueTodaySignReturn)comm.Object;
        if (info.retcode == 0)
        {
            prayInfo.num = info.current_count;
            prayInfo.one = true;
            prayInfo.second = true;
            if (info.item_id > 0)
            {
                prayReward = true;
                var reward = new ActPrayRewardInfo();
                reward.ID = info.item_id;
                reward.num = 1;
                CSystemEventManager.Invoke(ESystemEventType.EN_PRAY_REWARD_EVENT, reward);
            }
            CSystemEventManager.Invoke(ESystemEventType.EN_PRAY_DATA_UPDAET);
            CheckBeautyTipCondition(false);
        }
        else if (info.retcode == 1701)
        {
            prayReward = false;
        }
    }

    /// <summary>
    /// The argument is ignored; the signature only matches the Action&lt;object&gt; that AlarTime
    /// hands to AlarmClock.
    /// </summary>
    void ShowTip(object index)
    {
        UITipManager.Instance().ShowTip(37115, null);
    }

    private double surplusTime;
    private int tipSurplusTime;
    /// <summary>
    /// The alarm is added only while TimeMgr's present second is before timeWhen. The delay is
    /// measured from the currentTime field, not from TimeMgr.
    /// </summary>
    void AlarTime(double timeWhen, Action<object> cb, int tipTime)
    {
        surplusTime = timeWhen - currentTime;
        if (TimeMgr.Instance.CurrentSecond < timeWhen)
        {
            surplusTime = timeWhen - currentTime;
            MonoSingleton<AlarmClock>.instance.AddClock((float)surplusTime, cb, tipTime);
        }
    }

    /// <summary>
    /// Nothing is sent while BeautyDataManager has no TemplateID above 0. Otherwise the request
    /// goes out only while reqSendPrayInfo is still true.
    /// </summary>
    public void SendPrayInfo()
    {
        if (MonoSingleton<BeautyDataManager>.instance.TemplateID <= 0)
        {
            return;
        }
        bool req = false;
        DateTime date = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;
        if (lastReqDay != date.Day)
        {
            req = true;
        }

        if (reqSendPrayInfo)
        {
            MonoSingleton<CNetworkManager>.Instance().SendMessage(30, 7, OnPrayInfoReturn, CmdMainType.ROOTFRIEND_CS_REQ_FRIEND, 10f);
        }
    }

    /// <summary>
    /// No window check is made here; the server's answer in OnTodayPrayReturn decides the outcome.
    /// </summary>
    public void SendTodayPray()
    {
        double currentTime = TimeMgr.Instance.CurrentSecond;
        double dayZeroTime = MonoSingleton<CGameTimer>.instance.gameCurDayZeroTime;
        MonoSingleton<CNetworkManager>.Instance().SendMessage(30, 8, OnTodayPrayReturn, CmdMainType.ROOTFRIEND_CS_REPLY_REQ, 10f);
    }
    #endregion

    #region 每日签到
    public ActEveryDay everyDayInfo = new ActEveryDay();
    /// <summary>
    /// Day of the month of the last sign-in info reply. It stays 0 until the first reply, which is
    /// what GetEveryDayInfo tests.
    /// </summary>
    private int everyDayReqDay;
    private Action everyDayCallBack;

    public bool GetEveryDayInfo
    {
        get { return everyDayReqDay > 0; }
    }

    /// <summary>
    /// daysNum is the length of the current game month. curDay is the sign-in day to show:
    /// total_sign_day if already signed, otherwise the next one. For example, 4 days with today
    /// unsigned gives curDay 5. The callback stored by EveryDaySignInfoReq runs here, and so does
    /// any older one still stored.
    /// </summary>
    private void EveryDaySignInfoReturn(ProtobufCommand comm)
    {
        HeroEraProto.EveryDaySignInfoReturn info = (HeroEraProto.EveryDaySignInfoReturn)comm.Object;

        DateTime date = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;

        everyDayInfo.allSignDays = info.total_sign_day;
        everyDayInfo.signToday = info.if_sign;
        everyDayInfo.daysNum = DateTime.DaysInMonth(date.Year, date.Month);
        everyDayInfo.curDay = info.if_sign ? info.total_sign_day : info.total_sign_day + 1;
        everyDayReqDay = date.Day;

        if (everyDayCallBack != null)
            everyDayCallBack();
        CSystemEventManager.Invoke(ESystemEventType.EN_Everyday_Sign_Update);
    }

    /// <summary>
    /// The local total is raised only if today was not yet marked, so a repeated success cannot
    /// count twice; curDay is not touched. On failure the retcode itself is passed to ShowTip as
    /// the tip id.
    /// </summary>
    private void EveryDayTodaySignReturn(ProtobufCommand comm)
    {
        bool needUpdate = false;
        HeroEraProto.EveryDayTodaySignReturn info = (HeroEraProto.EveryDayTodaySignReturn)comm.Object;
        if (info.retcode == 0)
        {
            if (!everyDayInfo.signToday)
            {
                everyDayInfo.signToday = true;
                everyDayInfo.allSignDays++;
            }
            UITipManager.Instance().ShowTip(33001);
            CSystemEventManager.Invoke(ESystemEventType.EN_Everyday_Reward_Update);
        }
        else {
            UITipManager.Instance().ShowTip(info.retcode);
        }
    }

    /// <summary>
    /// As with the other daily activities, the server is asked only when the game day differs from
    /// the day of the last reply; otherwise cb runs at once.
    /// </summary>
    public void EveryDaySignInfoReq(System.Action cb = null)
    {
        bool req = false;
        //DateTime固定到国内零点，网络时间固定到格林威治零点
        DateTime date = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;
        if (everyDayReqDay != date.Day)
        {
            req = true;
        }
        if (req)
        {
            Main.Log("每日签到信息");
            everyDayCallBack = cb;
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER, 1f, EveryDaySignInfoReturn,
                CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER, 10f);
        }
        else
        {
            if (cb != null)
                cb();
        }
    }

    /// <summary>
    /// Sends nothing once today is already signed locally.
    /// </summary>
    public void EveryDayTodaySignReq()
    {
        if (!everyDayInfo.signToday)
        {
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN, 1f, EveryDayTodaySignReturn,
                CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN, 10f);
        }
    }
    #endregion

    #region 等级奖励
    /// <summary>
    /// The Class table is loaded on first access and then reused.
    /// </summary>
    private Dictionary<int, Property> classCfg;
    public Dictionary<int, Property> ClassCfg
    {
        get
        {
            if (classCfg == null)
            {
                classCfg = Config.instance.GetTable(Config.Table.Class);
            }
            return classCfg;
        }
    }

    /// <summary>
    /// Ids of level rewards already claimed. The info reply replaces the list and each successful
    /// fetch appends one id.
    /// </summary>
    public List<int> levRewardList = new List<int>();
    /// <summary>
    /// This stays true until a level info or fetch reply arrives. LevRewardReq sends only while it
    /// is true, and Check shows no level badge before then.
    /// </summary>
    private bool levRequest = true;
    private Action levRewardCallBack;

    /// <summary>
    /// Counts rows of the Class table that are not yet claimed and whose Conditions level is at or
    /// below the player's league_level. For example, rows with levels 5, 10 and 20, a player at 12
    /// and row 1 claimed give 1.
    /// </summary>
    public int ShowCount()
    {
        int count = 0;
        foreach (var item in ClassCfg)
        {
            if (!RwdGet(item.Key))
            {
                int level = item.Value.GetProperty<int>(PID.Conditions);
                if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level >= level)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// List.Find returns 0 when no element matches, so 0 is read as not claimed; an id of 0
    /// therefore always reports false.
    /// </summary>
    public bool RwdGet(int id)
    {
        if (levRewardList.Count == 0)
            return false;
        int tmpID = levRewardList.Find((int ID) =>
        {
            return ID == id;
        });

        if (tmpID == 0)
            return false;

        return true;
    }

    #region Protocol

    /// <summary>
    /// A null reply leaves levRequest true, so the next LevRewardReq asks again.
    /// </summary>
    void LevRewardInfo(ProtobufCommand comm)
    {
        HeroEraProto.LvlRewardInfoReturn info = (HeroEraProto.LvlRewardInfoReturn)comm.Object;

        if (info != null)
        {
            levRequest = false;
            levRewardList = info.id;

            if (levRewardCallBack != null)
                levRewardCallBack();
            CSystemEventManager.Invoke(ESystemEventType.EN_Lev_Reward_Update);
        }
    }

    /// <summary>
    /// levRequest is cleared even when the fetch fails. Success appends the id and raises the
    /// update event; failure shows the retcode as a tip id.
    /// </summary>
    void LevRewardFetch(ProtobufCommand comm)
    {
        HeroEraProto.FetchLvlRewardReturn info = (HeroEraProto.FetchLvlRewardReturn)comm.Object;
        levRequest = false;
        if (info.ret_code == 0)
        {
            levRewardList.Add(info.fetch_id);
            CSystemEventManager.Invoke(ESystemEventType.EN_Lev_Reward_Update);
        }
        else
        {
            UITipManager.Instance().ShowTip(info.ret_code);
        }
    }
    #endregion

    #region network

    /// <summary>
    /// Sends once, until LevRewardInfo or LevRewardFetch clears levRequest. After that, cb runs at
    /// once against the cached list.
    /// </summary>
    public void LevRewardReq(System.Action cb = null)
    {
        if (levRequest)
        {
            Main.Log("等级奖励活动请求");
            levRewardCallBack = cb;
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_CS_DEL, 3f, LevRewardInfo,
                CmdMainType.ROOTFRIEND_CS_DEL, 10f);
        }
        else
        {
            if (cb != null)
                cb();
        }
    }

    /// <summary>
    /// The claimed id comes back in the reply as fetch_id and is appended there.
    /// </summary>
    public void LevRewardFetchReq(int ID)
    {
        var req = new HeroEraProto.FetchLvlRewardRequest();
        req.fetch_id = ID;
        MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(req, CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_CS_PRESENT, 2f, LevRewardFetch,
            CmdMainType.ROOTFRIEND_CS_PRESENT, 10f);
    }

    #endregion

    #endregion

    #region 登陆奖励
    /// <summary>
    /// The Daily table is loaded on first access and then reused.
    /// </summary>
    private Dictionary<int, Property> dailyCfg;
    public Dictionary<int, Property> DailyCfg
    {
        get
        {
            if (dailyCfg == null)
            {
                dailyCfg = Config.instance.GetTable(Config.Table.Daily);
            }
            return dailyCfg;
        }
    }

    public bool LoginRwdFetch
    {
        get { return loginRwdFetch; }
    }

    /// <summary>
    /// It starts true, so no login reward counts as claimable until an info reply says otherwise.
    /// </summary>
    private bool loginRwdFetch = true;
    private int loginRwdReqDay;
    private Action loginRewardCallBack;

    /// <summary>
    /// Uses the time id from row 1 of the Daily table, so the dictionary indexer throws if that row
    /// is missing. It returns true while TimeTo gives a non-negative value for BeginTime and a
    /// negative value for EndTime.
    /// </summary>
    public bool ShowLoginReward()
    {
        int timeID = DailyCfg[1].GetProperty<int>(PID.TimeID);
        if (TimeMgr.Instance.TimeTo(timeID, PID.BeginTime) >= 0 &&
                TimeMgr.Instance.TimeTo(timeID, PID.EndTime) < 0)
        {
            return true;
        }
        return false;
    }

    #region Protocol

    /// <summary>
    /// Outside the window the flag is forced to false. Check still shows no badge then, because it
    /// also requires ShowLoginReward.
    /// </summary>
    private void LoginRewardInfo(ProtobufCommand comm)
    {
        HeroEraProto.LoginRewardInfoReturn info = (HeroEraProto.LoginRewardInfoReturn)comm.Object;

        DateTime date = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;
        loginRwdReqDay = date.Day;

        if (ShowLoginReward())
        {
            loginRwdFetch = info.is_fetch;
        }
        else
        {
            loginRwdFetch = false;
        }

        if (loginRewardCallBack != null)
            loginRewardCallBack();
        CSystemEventManager.Invoke(ESystemEventType.EN_Login_Reward_Update);
    }

    private void LoginRewardFetch(ProtobufCommand comm)
    {
        HeroEraProto.FetchLoginRewardReturn info = (HeroEraProto.FetchLoginRewardReturn)comm.Object;
        if (info.ret_code == 0)
        {
            loginRwdFetch = true;
            CSystemEventManager.Invoke(ESystemEventType.EN_Login_Reward_Update);
        }
        else
        {
            UITipManager.Instance().ShowTip(info.ret_code);
        }
    }
    #endregion

    #region Network
    /// <summary>
    /// Sends only on a new game day and inside the login-reward window; otherwise cb runs at once.
    /// </summary>
    public void LoginRewardReq(System.Action cb = null)
    {
        bool req = false;
        DateTime date = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;
        if (loginRwdReqDay != date.Day)
        {
            req = true;
        }
        if (req && ShowLoginReward())
        {
            Main.Log("每日登陆奖励信息活动请求");
            loginRewardCallBack = cb;
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_CS_FETCH, 1f, LoginRewardInfo,
                CmdMainType.ROOTFRIEND_CS_FETCH, 10f);
        }
        else
        {
            if (cb != null)
                cb();
        }
    }
    /// <summary>
    /// Nothing is checked before sending; the reply's ret_code decides the outcome.
    /// </summary>
    public void LoginRewardFetchReq()
    {
        MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_CS_BUY_MAX_LIMIT, 1f, LoginRewardFetch,
            CmdMainType.ROOTFRIEND_CS_BUY_MAX_LIMIT, 10f);
    }
    #endregion

    #endregion

    #region 开服主题排行
    /// <summary>
    /// The Grade table is loaded on first access and then reused.
    /// </summary>
    private Dictionary<int, Property> gradeCfg;
    public Dictionary<int, Property> GradeCfg
    {
        get
        {
            if (gradeCfg == null)
            {
                gradeCfg = Config.instance.GetTable(Config.Table.Grade);
            }
            return gradeCfg;
        }
    }

    public bool TopRwdFetch
    {
        get { return topRwdFetch; }
    }

    public int MyPos
    {
        get { return myPos; }
    }
    private bool topRwdFetch = true;
    private bool topRequest = true;
    /// <summary>
    /// 0 means no rank to claim; TopRewardInfo stores only ranks from 1 to 10 here.
    /// </summary>
    private int myPos = 0;
    private Action topRewardCallBack;

    /// <summary>
    /// Uses the time id from row 1 of the Grade table. It returns false while TimeTo to EndTime is
    /// negative and true otherwise. Both TopRewardReq and Check require it to be true.
    /// </summary>
    public bool TopRewardEnd()
    {
        int timeID = GradeCfg[1].GetProperty<int>(PID.TimeID);
        if (TimeMgr.Instance.TimeTo(timeID, PID.EndTime) < 0)
        {
            return false;
        }
        return true;
    }

    #region Protocol
    /// <summary>
    /// Rank 0 resets myPos but leaves topRwdFetch alone. Ranks from 1 to 10 copy the flag and the
    /// rank, and any other rank changes neither. topRequest is cleared in every case, so the info
    /// is asked for only once.
    /// </summary>
    private void TopRewardInfo(ProtobufCommand comm)
    {
        HeroEraProto.RankRewardInfoRet info = (HeroEraProto.RankRewardInfoRet)comm.Object;

        if (info.rank == 0)
        {
            myPos = 0;
        }
        else if (info.rank >= 1 && info.rank <= 10)
        {
            topRwdFetch = info.is_fetch;
            myPos = info.rank;
        }

        topRequest = false;
        if (topRewardCallBack != null)
            topRewardCallBack();
        CSystemEventManager.Invoke(ESystemEventType.EN_Top_Reward_Update);
    }

    private void TopRewardFetch(ProtobufCommand comm)
    {
        // Success marks the reward claimed; failure shows the retcode as a tip id.
        HeroEraProto.FetchRankRewardRet info = (HeroEraProto.FetchRankRewardRet)comm.Object;
        if (info.ret_code == 0)
        {
            topRwdFetch = true;
            CSystemEventManager.Invoke(ESystemEventType.EN_Top_Reward_Update);
        }
        else
        {
            UITipManager.Instance().ShowTip(info.ret_code);
        }
    }
    #endregion

    #region Network
    /// <summary>
    /// Sends only while no info reply has arrived and TopRewardEnd is true; otherwise cb runs at
    /// once.
    /// </summary>
    public void TopRewardReq(System.Action cb = null)
    {
        if (topRequest && TopRewardEnd())
        {
            Main.Log("等级排行活动信息活动请求");
            topRewardCallBack = cb;
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_SC_UPDATE_FRND_INFO, 3f, TopRewardInfo,
                CmdMainType.ROOTFRIEND_SC_UPDATE_FRND_INFO, 10f);
        }
        else
        {
            if (cb != null)
                cb();
        }
    }
    public void TopRewardFetchReq()
    {
        MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_SC_RET_CODE, 1f, TopRewardFetch,
            CmdMainType.ROOTFRIEND_SC_RET_CODE, 10f);
    }
    #endregion

    #endregion

    #region 首充
    public bool FirstFetch
    {
        get { return firstFetch; }
    }

    public bool GetRechargeData
    {
        get { return getRechargeData; }
    }
    /// <summary>
    /// It starts true, so no first-recharge reward counts as claimable before FirstRechargeInfo
    /// reports is_fetch.
    /// </summary>
    private bool firstFetch = true;
    //是否加载过数据
    private bool getRechargeData = false;
    private Action firstRechargeCallBack;

    #region Protocol
    /// <summary>
    /// Any reply sets getRechargeData, so FirstRechargeInfoReq never sends again for this instance.
    /// </summary>
    private void FirstRechargeInfo(ProtobufCommand comm)
    {
        HeroEraProto.FirstRechargeInfoRet info = (HeroEraProto.FirstRechargeInfoRet)comm.Object;
        firstFetch = info.is_fetch;

        getRechargeData = true;

        if (firstRechargeCallBack != null)
            firstRechargeCallBack();
        CSystemEventManager.Invoke(ESystemEventType.EN_First_Recharge_Update);
    }

    private void FirstRechargeFetch(ProtobufCommand comm)
    {
        HeroEraProto.FetchFirstRewardRet info = (HeroEraProto.FetchFirstRewardRet)comm.Object;
        if (info.ret_code == 0)
        {
            firstFetch = true;
            CSystemEventManager.Invoke(ESystemEventType.EN_First_Recharge_Update);
        }
        else
        {
            UITipManager.Instance().ShowTip(info.ret_code);
        }
    }
    #endregion

    #region netWork
    /// <summary>
    /// Sends only until the first info reply has been stored; after that, cb runs at once.
    /// </summary>
    public void FirstRechargeInfoReq(System.Action cb = null)
    {
        if (getRechargeData == false)
        {
            firstRechargeCallBack = cb;
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO, 1f, FirstRechargeInfo,
                CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO, 10f);
        }
        else
        {
            if (cb != null)
                cb();
        }
    }

    /// <summary>
    /// Sends only if the reward is not yet claimed and the player's pay_diamond is above 0.
    /// </summary>
    public void FirstRechargeReq()
    {
        if (firstFetch == false && MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.pay_diamond > 0)
        {
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(CmdRootType.CMD_ROOT_ACTIVITY, CmdMainType.ROOTFRIEND_SC_UPDATE_REQ_INFO, 1f, FirstRechargeFetch,
                CmdMainType.ROOTFRIEND_SC_UPDATE_REQ_INFO, 10f);
        }
    }
    #endregion

    #endregion
    public RandomCopyClass randomCopy = new RandomCopyClass();

    public void ReqRandomCopyActivity()
    {
        // No reply callback is passed; the answer reaches RandomCopyActivity through the handler
        // registered in InitNetwork.
        MonoSingleton<CNetworkManager>.Instance().SendMessage(30, 19, null, 0, 10f);
    }
    /// <summary>
    /// On ret_code 0 the copy id, time left and reward are stored, and CancelRandomCopyAction is
    /// scheduled left_time seconds later. Any other code is ignored.
    /// </summary>
    private void RandomCopyActivity(ProtobufCommand comm)
    {
        HeroEraProto.RetRandFbInfo info = (HeroEraProto.RetRandFbInfo)comm.Object;
        if (info.ret_code == 0)
        {
            randomCopy.CopyNum = info.fb_id;
            randomCopy.ActTime = info.left_time;
            randomCopy.RewardId = info.item_id;
            randomCopy.RewardCount = info.item_num;
            Invoke("CancelRandomCopyAction", (float)randomCopy.ActTime);
            CSystemEventManager.Invoke(ESystemEventType.EN_RandomCopy);
        }
    }

    public int currCopyNum;
    private void CancelRandomCopyAction()
    {
        // A CopyNum of 0 is what listeners of EN_RandomCopy see once the time runs out.
        randomCopy.CopyNum = 0;
        CSystemEventManager.Invoke(ESystemEventType.EN_RandomCopy);
    }

    /// <summary>
    /// 检查是否已经签到，如果已经签到，则会返回
    /// </summary>
    /// <param name="cb">回调(是否已经签到)</param>
    public void HasSignedToday(System.Action<bool> cb)
    {

        // Unlike EveryDaySignInfoReq, this sends with a lambda that first runs
        // EveryDaySignInfoReturn, which also runs any stored everyDayCallBack, and then passes the
        // signed flag to cb.
        DateTime date = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;
        bool req = false;
        if (everyDayReqDay != date.Day)
        {
            req = true;
        }
        if (req)
        {
            MonoSingleton<CNetworkManager>.Instance().SendMessage(30, 1,
                cmm =>
                {
                    EveryDaySignInfoReturn(cmm);
                    if (cb != null)
                        cb(everyDayInfo.signToday);
                }, CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER, 10f);
        }
        else
        {
            if (cb != null)
                cb(everyDayInfo.signToday);
        }
    }

    #region 活动图标
    private List<UIActType> showTypes = new List<UIActType>();
    /// <summary>
    /// Filled once from the ActID column of the Activities table, with UIActType.Max where the
    /// column is missing. A missing table returns the empty list, so the next access tries again.
    /// </summary>
    private List<UIActType> ShowTypes
    {
        get
        {
            if (showTypes.Count > 0)
                return showTypes;

            var cfgs = Config.instance.GetTable(Config.Table.Activities);
            if (cfgs == null)
                return showTypes;
            foreach (var item in cfgs.Values)
            {
                var type = item.GetProperty<UIActType>(PID.ActID, UIActType.Max);
                showTypes.Add(type);
            }
            return showTypes;
        }
    }

    /// <summary>
    /// Types without a case here, such as Max, always return false.
    /// </summary>
    private bool Check(UIActType type)
    {
        bool show = false;
        switch (type)
        {
            case UIActType.Everyday:
                if (!everyDayInfo.signToday)
                {
                    show = true;
                }
                break;
            case UIActType.ClassRwd:
                int count = ShowCount();
                // levRequest must be false so that the count is not taken from an empty claimed
                // list before the server has answered.
                if (count > 0 && !levRequest)
                {
                    show = true;
                }
                break;
            case UIActType.LandRwd:
                if (ShowLoginReward() && !loginRwdFetch)
                {
                    show = true;
                }
                break;
            case UIActType.TopRwd:
                // All four conditions must hold; the rank must be within the 1 to 10 range that
                // TopRewardInfo stores.
                if (TopRewardEnd() && !topRwdFetch && myPos >= 1 && myPos <= 10)
                {
                    show = true;
                }
                break;
            case UIActType.WelfareOfWorld:
                if (actWelfareOfWorld.ActContent != 0)
                {
                    show = true;
                }
                break;
            case UIActType.Investment:
                if (MonoSingleton<InvestmentManager>.instance.CountOfFetchable() > 0)
                {
                    show = true;
                }
                break;
        }
        return show;
    }

    /// <summary>
    /// The tip is shown if any configured activity has something to claim, and the loop stops at
    /// the first one. The event argument is ignored.
    /// </summary>
    void CheckActDataChange(object obj)
    {
        bool show = false;
        foreach (var item in ShowTypes)
        {
            if (Check(item))
            {
                show = true;
                break;
            }
        }
        ModelView.ShowTip(WinID.UIAct, show);
    }

    #endregion

    /// <summary>
    /// Shows or hides the red-dot tip on the beauty window.
    /// </summary>
    void CheckBeautyTipCondition(bool isShow)
    {
        ModelView.ShowTip(WinID.UIBeauty, isShow);
    }

    /// <summary>
    /// Storing the reply sets isWelfareOfWorldReq, which stops later WelfareOfWorldReq sends. Tip
    /// 37116 is shown only for a positive act_id and outside battle. The badge is recomputed by a
    /// direct call, since no update event is raised here.
    /// </summary>
    private void WelfareOfWorldOfActivity(ProtobufCommand comm)
    {
        HeroEraProto.RetHappyWorldInfo info = (HeroEraProto.RetHappyWorldInfo)comm.Object;
        actWelfareOfWorld.ActContent = info.act_id;
        isWelfareOfWorldReq = true;

        if (info.act_id > 0 && Main.instance.CurStage != StageType.Battle)
        {
            UITipManager.Instance().ShowTip(37116);
        }

        if (WelfareOfWorldReqCallBack != null)
            WelfareOfWorldReqCallBack();
        CheckActDataChange(null);
    }

    /// <summary>
    /// Each call applies its own gating, so only the requests that are due go out. None passes a
    /// callback, so each request that is sent replaces that activity's stored callback with null.
    /// The world welfare request is not part of this set.
    /// </summary>
    public void RequestAll()
    {
        EveryDaySignInfoReq();
        SevenDayPresentReq();
        OnlineRewardReq();
        LevRewardReq();
        LoginRewardReq();
        TopRewardReq();
        SendPrayInfo();

        //请求随机副本信息
        ReqRandomCopyActivity();
        FirstRechargeInfoReq();
    }
}
