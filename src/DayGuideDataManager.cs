/*
 * Keeps the daily-guide state the UI reads: activity points (curBrisk), the three activity reward
 * claims (fetchArray), the per-activity progress list (briskList) and the task list (taskList).
 * Init registers the network handlers, and server messages then fill and update that state.
 * InitActiveInfoReturn rebuilds briskList from the activity config, filtered by league level,
 * before applying the server's progress. The Request methods check local state before sending
 * anything. Every handler ends by recomputing the guide tip, so the counters fetchNum and
 * activityfetchNum must be current before CheckGuideTipCondition runs.
 */
using System;
using System.Collections.Generic;
using HeroEraProto;

public class DayGuideDataManager : MonoSingleton<DayGuideDataManager>
{
    public int curBrisk;//当前活力值
    public int reqDay;//上次请求时间
    /// <summary>
    /// League level that briskList was last built or extended for, which lets RefreshBriskList add
    /// only the newly reached activities.
    /// </summary>
    private int initLev;

    /// <summary>
    /// Index i holds the claim flag of ActivityReward row i + 1, so reward ids 1..3 map to indexes
    /// 0..2.
    /// </summary>
    public bool[] fetchArray = new bool[3];//领取活动
    public List<DayGuide> briskList = new List<DayGuide>();//日常任务数据

    private bool taskReq;
    public List<Task> taskList = new List<Task>();//所有任务
    /// <summary>
    /// Count of tasks in state 2; InitTaskData resets it and UpdateTask adjusts it.
    /// </summary>
    private int fetchNum;//未领取任务数量

    /// <summary>
    /// Counts reward rows 1..3 that are reached and not yet claimed. For example, with thresholds
    /// 30/60/90, curBrisk 60 and fetchArray {true,false,false}, row 1 is claimed, row 2 counts and
    /// row 3 is not reached, giving 1.
    /// </summary>
    public int ActivityFetchNum
    { 
        get
        {
            int iRwdNum = 0;

            for (int i = 0; i < 3; i++)
            {
                Property pro = Config.Instance.GetTable(Config.Table.ActivityReward)[i + 1];
                if (pro != null)
                {
                    int iActive = pro.GetProperty<int>(PID.Activity);
                    if (curBrisk < iActive)
                    {
                        continue;
                    }

                    if (fetchArray[i])
                    {
                        continue;
                    }

                    iRwdNum++;
                }
            }

            return iRwdNum;
        }
    }//未领取活跃度数量

    public int TaskFetchNum
    {
        get
        {
            return fetchNum;
        }
    }//未领取每日任务数量

    /// <summary>
    /// Counts tasks of Type 3 in state 2; null entries are skipped.
    /// </summary>
    public int MainTaskFetchNum
    {
        get
        {
            int iTaskNum = 0;
            foreach(Task task in taskList)
            {
                if (null == task)
                    continue;
                if(task.Type == 3 && task.iTaskState_ == 2)
                {
                    iTaskNum++;
                }
            }
            return iTaskNum;
        }
    }

    /// <summary>
    /// Only the first Type 3 task with this id decides the result; an id that is not in the list
    /// gives false.
    /// </summary>
    public bool JudgeTaskFinish(int taskID)
    {
        foreach (Task task in taskList)
        {
            if (null == task)
                continue;
            if (task.Type == 3 && task.iTaskId_ == taskID)
            {
                return task.iTaskState_ == 2;
            }
        }
        return false;
    }

    /// <summary>
    /// Same lookup as JudgeTaskFinish, but it tests for state 1.
    /// </summary>
    public bool JudgeTaskDoing(int taskID)
    {
        foreach (Task task in taskList)
        {
            if (null == task)
                continue;
            if (task.Type == 3 && task.iTaskId_ == taskID)
            {
                return task.iTaskState_ == 1;
            }
        }
        return false;
    }

    /// <summary>
    /// The fetch request in RequestFetchActive goes out under the same (27, 3) pair that
    /// ActiveFetchReturn handles here.
    /// </summary>
    protected override void Init()
    {
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(27, 1, InitActiveInfoReturn);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(27, 2, ActiveUpdateReturn);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(27, 3, ActiveFetchReturn);

        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(20, 1, InitTaskData);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(20, 3, UpdateTask);
    }

    /// <summary>
    /// Loaded from the config on first access and cached afterwards.
    /// </summary>
    Dictionary<int, Property> activityCfg;
    public Dictionary<int, Property> ActivityCfg
    {
        get
        {
            if (null == activityCfg)
            {
                activityCfg = Config.instance.GetTable(Config.Table.Activity);
            }
            return activityCfg;
        }
    }

    /// <summary>
    /// Raised for each entry reported in state 2 and lowered, never below zero, for each entry
    /// reported above state 2.
    /// </summary>
    int activityfetchNum;
    public int ActivityNum
    { get { return activityfetchNum; } }


    //活力初始化返回
    void InitActiveInfoReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        // The list is rebuilt from config on every init message, so any progress held before this
        // point is discarded.
        InitBriskList();

        ActiveInfoReturn msg = (ActiveInfoReturn)comm.Object;
        curBrisk = msg.active;

        // Only the first fetchArray.Length flags are copied; extra entries from the server are
        // ignored.
        for (int i = 0; i < msg.reward.Count; i++)
        {
            if (i >= (fetchArray.Length))
            {
                break;
            }

            fetchArray[i] = msg.reward[i];
        }

        for (int i = 0; i < msg.active_info.Count;i++ )
        {
            ActiveInfo info = (ActiveInfo)msg.active_info[i];
            Property pro = ActivityCfg[info.active_task_id];
            if (pro != null)
            {
                int iMaxTimes = pro.GetProperty<int>(PID.Times);
                // Server entries whose id has no DayGuide in briskList (activities above the
                // league level) are skipped.
                DayGuide desk = briskList.Find((DayGuide obj) => { return obj.IBriskTaskId == info.active_task_id; });
                if (desk != null)
                {
                    desk.iCurNum_ = info.cur_num;
                    desk.iState_ = info.state;
                    if(desk.iState_ == 2)
                    {
                        activityfetchNum++;
                    }
                    else if(desk.iState_ > 2)
                    {
                        if (activityfetchNum > 0)
                            activityfetchNum--;
                    }
                }
            }
        }

        // Sorting uses DayGuide's own comparison, which is needed because Find results are written
        // in place.
        briskList.Sort();
        DateTime curTime = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;
        // Only the day of the month is stored, which RequestActiveInfo compares to decide whether
        // to ask again.
        reqDay = curTime.Day;

        CSystemEventManager.Invoke(ESystemEventType.EN_DAY_GUIDE_DATA_UPDATE, 0);
        CheckGuideTipCondition();
    }

    public void ActiveUpdateReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        UpdateActiveInfo msg = (UpdateActiveInfo)comm.Object;

        // A value of zero or less leaves the current points unchanged.
        if (msg.active > 0)
        {
            curBrisk = msg.active;
        }

        for (int i = 0; i < msg.active_info.Count;i++ )
        {
            ActiveInfo info = (ActiveInfo)msg.active_info[i];
            Property pro = ActivityCfg[info.active_task_id];
            if (pro != null)
            {
                int iMaxTimes = pro.GetProperty<int>(PID.Times);
                DayGuide desk = briskList.Find((DayGuide obj) => { return obj.IBriskTaskId == info.active_task_id; });
                if (desk != null)
                {
                    desk.iCurNum_ = info.cur_num;
                    desk.iState_ = info.state;

                    if (desk.iState_ == 2)
                    {
                        activityfetchNum++;
                    }
                    else if (desk.iState_ > 2)
                    {
                        if (activityfetchNum > 0)
                            activityfetchNum--;
                    }
                }
            }
        }

        briskList.Sort();

        CSystemEventManager.Invoke(ESystemEventType.EN_DAY_GUIDE_DATA_UPDATE, 0);
        CheckGuideTipCondition();
    }

    /// <summary>
    /// 领取活跃度回包
    /// </summary>
    /// <param name="comm"></param>
    public void ActiveFetchReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        FetchActiveReturn msg = (FetchActiveReturn)comm.Object;
        if (msg.ret_code == 0)
        {
            // reward_id is used as a 1-based index into fetchArray.
            fetchArray[msg.reward_id - 1] = true;
            CSystemEventManager.Invoke(ESystemEventType.EN_DAY_GUIDE_DATA_UPDATE, 1);
        }
        else
        {
            UITipManager.Instance().ShowTip(msg.ret_code);
        }

        CheckGuideTipCondition();

        // The callback stored by RequestFetchActive runs once, whether the claim worked or failed,
        // and is then cleared.
        if (null != ActiveFetchReturnCb)
        {
            ActiveFetchReturnCb();
            ActiveFetchReturnCb = null;
        }
    }

    /// <summary>
    /// Adds one default DayGuide for each config entry whose required level is at most the current
    /// league level.
    /// </summary>
    void InitBriskList()
    {
        briskList.Clear();
        initLev = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_level;

        foreach (KeyValuePair<int, Property> pair in ActivityCfg)
        {
            if (pair.Value != null)
            {
                int iLevel = pair.Value.GetProperty<int>(PID.Level);
                if (initLev >= iLevel)
                {
                    DayGuide desk = new DayGuide();
                    desk.IBriskTaskId = pair.Key;
                    briskList.Add(desk);
                }
            }
        }
    }

    /// <summary>
    /// 刷新可显示活动列表
    /// </summary>
    public void RefreshBriskList()
    {
        LeagueBasicInfo leagueInfo = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo;

        // Only levels in (initLev, league_level] are added. For example, going from initLev 5 to
        // league level 8 adds entries needing level 6–8 and skips level 5 and level 9. The list is
        // not re-sorted here.
        if (leagueInfo.league_level > initLev)
        {
            foreach (KeyValuePair<int, Property> pair in ActivityCfg)
            {
                if (pair.Value != null)
                {
                    int iLevel = pair.Value.GetProperty<int>(PID.Level);
                    if (leagueInfo.league_level >= iLevel)
                    {
                        if (initLev < iLevel)
                        {
                            DayGuide desk = new DayGuide();
                            desk.IBriskTaskId = pair.Key;
                            briskList.Add(desk);
                        }
                    }
                }
            }

            initLev = leagueInfo.league_level;
        }
    }

    /// <summary>
    /// 请求活跃度初始化
    /// </summary>
    public void RequestActiveInfo()
    {
        // reqDay starts at 0 and a date's Day is never 0, so the first call always sends; later
        // calls send again only when the day of the month differs.
        bool bSend = false;
        DateTime curTime = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;

        if (reqDay != curTime.Day)
        {
            bSend = true;
        }

        if (bSend)
        {
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(cmd.CmdRootType.CMD_ROOT_ACTIVE, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER, 2f);
        }
    }

    /// <summary>
    /// 请求领取活跃度
    /// </summary>
    /// <param name="iRwdId"></param>
    public void RequestFetchActive(int iRwdId,Action cb)
    {
        bool bSend = true;
        // Sending is blocked if the reward is already claimed, its config row is missing, or
        // curBrisk is below its threshold.
        if (fetchArray[iRwdId - 1])
        {
            bSend = false; 
        }
        else
        {
            Property pro = Config.Instance.GetTable(Config.Table.ActivityReward)[iRwdId];
            if (pro != null)
            {
                // This check reads PID.Activity, as ActivityFetchNum and GetShowNum do for the
                // same threshold.
                int iNeedActive = pro.GetProperty<int>(PID.Activity);
                if (curBrisk < iNeedActive)
                {
                    bSend = false;
                }
            }
            else
            {
                bSend = false;
            }
        }

        if (bSend)
        {
            FetchActiveRequest req = new FetchActiveRequest();
            req.reward_id = iRwdId;
            // The callback is stored only when a request actually goes out, so a blocked request
            // never invokes it.
            ActiveFetchReturnCb = cb;
            MonoSingleton<CNetworkManager>.Instance().SendMessage<FetchActiveRequest>(req, 27, 3);
        }
    }

    // 请求任务领取
    public void FetchActivityReq(int activityID, Action CallBack = null)
    {
        // Any earlier stored callback is replaced on every call.
        FetchActivityCallBack = CallBack;

        FetchActiveTaskRequest req = new FetchActiveTaskRequest();
        req.task_id = activityID;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<FetchActiveTaskRequest>(req, 27, 4);
    }
    Action FetchActivityCallBack;
    Action ActiveFetchReturnCb;

  

    /// <summary>
    /// Adds the DayGuide entries still in state 0 to the count of reached, unclaimed rewards among
    /// rows 1..3.
    /// </summary>
    int GetShowNum()
    {
        int iNum = 0;
        foreach (DayGuide desk in briskList)
        {
            if (desk.iState_ == 0)
            {
                iNum++;
            }
        }

        Dictionary<int, Property> dict = Config.Instance.GetTable(Config.Table.ActivityReward);
        for (int i = 1; i <= 3; i++)
        {
            Property pro = dict[i];

            if (pro == null)
                continue;

            int iActive = pro.GetProperty<int>(PID.Activity);
            if (curBrisk >= iActive)
            {
                if (!fetchArray[i - 1])
                {
                    iNum++;
                }
            }
        }

        return iNum;
    }

    /// <summary>
    /// 所有任务信息初始化包
    /// </summary>
    /// <param name="comm"></param>
    void InitTaskData(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        taskList.Clear(); 
        fetchNum = 0;
        SendAllTaskInfo msg = (SendAllTaskInfo)comm.Object;

        for (int i = 0; i < msg.task_info.Count;i++ )
        {
            // Tasks in state 3 or higher are dropped on init, and each kept task in state 2 adds
            // to fetchNum.
            if (msg.task_info[i].task_state <= 2)
            {
                TaskPropInfo info = (TaskPropInfo)msg.task_info[i];
                Task task = new Task(info);
                taskList.Add(task);
                if (task.iTaskState_ == 2)
                {
                    fetchNum++;
                }
            }
        }

        taskList.Sort();

        CSystemEventManager.Invoke(ESystemEventType.EN_TASK_PANEL_UPDATE_DATA, null);
        taskReq = true;

        CheckGuideTipCondition();
    }

    /// <summary>
    /// 任务更新
    /// </summary>
    /// <param name="comm"></param>
    void UpdateTask(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        UpdateTaskInfo msg = (UpdateTaskInfo)comm.Object;

        for (int i = 0; i < msg.task_info.Count; i++)
        {
            TaskPropInfo pro = (TaskPropInfo)msg.task_info[i];
            // Matching uses iTaskId_ only, unlike JudgeTaskFinish, which also requires Type 3.
            Task task = taskList.Find((Task obj) => { return obj.iTaskId_ == pro.task_id; });

            if (task == null)
            {
                // An unknown task is added only if its state is below 3.
                if (msg.task_info[i].task_state < 3)
                {
                    Task newtask = new Task(pro);
                    taskList.Add(newtask);
                    if (newtask.iTaskState_ == 2)
                    {
                        fetchNum++;
                    }
                }
            }
            else
            {
                task.iCurNum_ = pro.cur_num;
                task.iTaskState_ = pro.task_state;

                // A known task that moves past state 2 is removed and lowers fetchNum, and the
                // fetch-success event is raised for it.
                if (task.iTaskState_ > 2)
                {
                    taskList.Remove(task);
                    fetchNum--;
                    CSystemEventManager.Invoke(ESystemEventType.EN_TASK_FETCH_SUCCESS_EVENT, null);
                }
                else if (task.iTaskState_ == 2)
                {
                    fetchNum++;
                }
            }
        }

        taskList.Sort();

        CSystemEventManager.Invoke(ESystemEventType.EN_TASK_PANEL_UPDATE_DATA, null);

        CheckGuideTipCondition();
    }

    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="taskID"></param>
    public void RequestFetchReward(int taskID)
    {
        FetchTaskRewardRequest req = new FetchTaskRewardRequest();
        req.task_id = taskID;
        MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD<FetchTaskRewardRequest>(req, cmd.CmdRootType.CMD_ROOT_TASK, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN , 1f);
    }

    void CheckGuideTipCondition()
    {
        bool show = false;

        // The tip shows when any pending count is positive: unclaimed tasks, reached activity
        // rewards, or activity entries counted as claimable.
        if (fetchNum > 0 || ActivityFetchNum > 0 || activityfetchNum > 0)
        {
            show = true;
        }
        else
        {
            show = false;
        }

        ModelView.ShowTip(WinID.UIDayGuide, show);
    }
}
