/*
 * Keeps the client in step with the server clock by storing the gap between the server timestamp
 * and the local wall clock counted from 1970-01-01, and derives server-based times from that gap.
 * Create builds the singleton once and loads the Time table. Each call to Create then sends a time
 * request, and the reply feeds CGameTimer and SyncServer. Until SyncServer runs, the offset is
 * zero and server times equal local wall-clock seconds. TimeTo and GetDateTime turn a configured
 * date plus a minute offset from the Time table into seconds relative to now, or into a date.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sellelio.Common;
using Assets.Script.Common;
using Sellelio.Unity.Net.Client;
using HeroEraProto;

public class TimeMgr
{
    // 静态（单例）
    public static TimeMgr Instance { get; private set; }

    // 差值（utc - local）单位：秒 伦敦时间 - 中国时间
    private double serverTimeDiff;

    /// <summary>
    /// 本地 时间（1 - 1 - 0:00）
    /// </summary>
    public double CurrentSecond
    {
        // This equals CurrentServerSecond shifted by a fixed 28800 seconds, which is 8 hours.
        get
        {
            //由于DateTime.Now.ToUniversalTime()无法获取准确时间加入此方法
            return (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + serverTimeDiff + 28800;
        }
    }

    // 开服时间
    private int openServerTime;
    /// <summary>
    /// 开服时间
    /// </summary>
    public int OpenServerTime
    {
        get { return openServerTime; }
    }

    // 登录 服务器时间
    private double loginServerSecond;
    public double LoginServerSecond
    {
        get { return loginServerSecond; }
    }

    public double GameStartPassLength
    {
        // loginServerSecond is the server time from the last sync, so this gives the seconds
        // elapsed since that reply.
        get { return CurrentServerSecond - loginServerSecond; }
    }

    /// <summary>
    /// 服务端 时间戳（1 - 1 - 0:00）
    /// </summary>
    public double CurrentServerSecond
    {
        get
        {
            //由于DateTime.Now.ToUniversalTime()无法获取准确时间加入此方法
            return (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + serverTimeDiff;
        }
    }

    /// <summary>
    /// 服务器 时间
    /// </summary>
    public DateTime CurrentServerTime
    {
        // The result is local DateTime.Now moved by the same offset, so it keeps the local
        // DateTimeKind.
        get { return DateTime.Now + TimeSpan.FromSeconds(serverTimeDiff); }
    }

    /// <summary>
    /// 创建单例 TimeMgr
    /// </summary>
    public static void Create(Action<bool> callback)
    {
        // Only the first call creates the instance and loads config; every call re-requests the
        // server time.
        if (Instance == null)
        {
            Main.Log("Create TimeMgr.");
            Instance = new TimeMgr();
            Instance.config = Config.Instance.GetTable(Config.Table.Time);
        }
        RequestServerTime(callback);
    }

    /// <summary>
    /// This needs Instance to exist, so it must come after Create.
    /// </summary>
    public static void SyncServer(ServerTimeReturn time)
    {
        Instance.loginServerSecond = time.serv_time;
        Instance.openServerTime = time.open_time;
        TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1);
        // DateTime.Now is local wall time, so the difference also absorbs the time zone; if the
        // server sends 1,000,000 while local seconds are 999,400, the diff is 600, and later
        // CurrentServerSecond is the local seconds plus 600.
        Instance.serverTimeDiff = Instance.loginServerSecond - ts.TotalSeconds;
    }

    /// <summary>
    /// 服务器时间 到 此刻 时间间隔s
    /// </summary>
    /// <param name="serverTotalSecs"></param>
    /// <returns></returns>
    public static TimeSpan GetTimeSpan(int serverTotalSecs)
    {
        // Targets in the past clamp to zero; a target of 1000 with now at 1200 gives -200, which
        // becomes an empty span. The cast also drops fractional seconds.
        int timeSpan = serverTotalSecs - (int)Instance.CurrentServerSecond;
        timeSpan = Mathf.Max(0, timeSpan);
        return new TimeSpan(0, 0, 0, timeSpan);
    }

    /// <summary>
    /// 本地时间
    /// </summary>
    /// <param name="serverTotalSecs"></param>
    /// <returns></returns>
    public static DateTime GetTime(int serverTotalSecs)
    {
        if (Instance == null)
        {
            Main.LogError("It's too early to get the server time.");
            return DateTime.Now;
        }
        int timeSpan = serverTotalSecs - (int)Instance.CurrentServerSecond;
        // The span is not clamped here, so past server timestamps give local times before now.
        DateTime theTime = DateTime.Now + new TimeSpan(0, 0, timeSpan);
        return theTime;
    }

    /// <summary>
    /// 将1970-1-1开始的时间戳转成DateTime格式
    /// </summary>
    /// <param name="serverTotalSecs"></param>
    /// <returns></returns>
    public static DateTime ToLocalTime(int serverTotalSecs)
    {
        DateTime dt = new DateTime(1970, 1, 1);
        dt = dt.AddSeconds(serverTotalSecs);
        // The 1970 DateTime has Unspecified kind, which ToLocalTime treats as UTC before
        // converting.
        return dt.ToLocalTime();
    }

    #region 与服务器通讯
    /// <summary>
    /// 发送服务器时间
    /// </summary>
    public static void RequestServerTime(Action<bool> callback)
    {
        CNetworkManager.Instance().SendMessage(new HeroEraProto.ServerTimeRequest(), 23, 5,
        (ProtobufCommand data) =>
        {
            if (data != null)
            {
                ServerTimeReturn serverTimeReturn = (ServerTimeReturn)data.Object;
                // CGameTimer is seeded with the raw server time before TimeMgr updates its own
                // offset.
                MonoSingleton<CGameTimer>.Instance().InitDateTime(serverTimeReturn.serv_time);
                TimeMgr.SyncServer(serverTimeReturn);
                if (callback != null)
                {
                    callback(true);
                }
            }
            else
            {
                // A null reply counts as a failed sync, and the existing offset stays unchanged.
                Main.LogError("Missing server time : {0}", Time.realtimeSinceStartup);
                if (callback != null)
                {
                    callback(false);
                }
            }
        }, cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE,
        10f, Utils.DefaultTimeout);
    }
    #endregion

    #region 时间配置相关
    // 时间配置
    private Dictionary<int, Property> config;

    /// <summary>
    /// 距离该活动开始的时间（单位：秒）
    /// </summary>
    /// <param name="timeID"></param>
    /// <param name="timeType">开始分钟、结束分钟</param>
    /// <returns></returns>
    public double TimeTo(int timeID, PID timeType)
    {
        Property info;
        // A missing ID, a bad StandardTime or a missing minute value all give 0, which cannot be
        // told apart from being exactly at the configured moment.
        if (!config.TryGetValue(timeID, out info))
        {
            Main.Log(string.Format("timeID:{0} is not in config!", timeID));
            return 0;
        }

        int[] standardTime = info.GetProperty<int[]>(PID.StandardTime, null);

        // StandardTime must be exactly three numbers: year, month and day.
        if (standardTime == null || standardTime.Length != 3)
        {
            Main.Log(string.Format("timeID:{0}'s standTime is invalid!", timeID));
            return 0;
        }

        DateTime standDate = new DateTime(standardTime[0], standardTime[1], standardTime[2]);
        TimeSpan ts = standDate - new DateTime(1970, 1, 1);
        double baseSeconds = ts.TotalSeconds;

        // -1 is the default for a missing value, so a configured value of -1 is treated as missing
        // too.
        int minutes = info.GetProperty<int>(timeType, -1);
        if (minutes == -1)
        {
            Main.Log(string.Format("timeID:{0}'s {1} is invalid!", timeID, timeType));
            return 0;
        }

        // A positive result means the moment has passed. For a date base B with minutes set to 90,
        // the target is B+5400, and a CurrentSecond of B+6000 returns 600.
        return CurrentSecond - (baseSeconds + minutes * 60);
    }

    /// <summary>
    /// 时间到DateTime
    /// </summary>
    /// <param name="timeID"></param>
    /// <param name="timeType"></param>
    /// <returns></returns>
    public DateTime GetDateTime(int timeID, PID timeType)
    {
        Property info;
        if (!config.TryGetValue(timeID, out info))
        {
            Main.Log(string.Format("timeID:{0} is not in config!", timeID));
            return DateTime.Today;
        }

        int[] standardTime = info.GetProperty<int[]>(PID.StandardTime, null);

        if (standardTime == null || standardTime.Length != 3)
        {
            Main.Log(string.Format("timeID:{0}'s standTime is invalid!", timeID));
            return DateTime.Today;
        }

        DateTime standDate = new DateTime(standardTime[0], standardTime[1], standardTime[2]);

        int minutes = info.GetProperty<int>(timeType, -1);
        if (minutes == -1)
        {
            Main.Log(string.Format("timeID:{0}'s {1} is invalid!", timeID, timeType));
            return DateTime.Today;
        }
        // Integer division keeps only whole days and drops leftover minutes; 2000 minutes gives
        // 2000/60 = 33, then 33/24 = 1, so one day is added and the time stays at midnight.
        return standDate.AddDays(minutes / 60 / 24);
    }
    #endregion

    /// <summary>
    /// The constructor is private, so the instance only comes from Create.
    /// </summary>
    private TimeMgr()
    {

    }
}
