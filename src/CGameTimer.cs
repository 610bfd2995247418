/*
 * Keeps the game clock and turns table-driven activity windows into countdowns. InitDateTime
 * anchors game time to a server value, and from then on GameCurrentDateTime and GameCurTime
 * advance with the local clock. UpdateAllZeroTime caches the start of the current day, week and
 * month in epoch seconds. UpdateDownTimeByID reads one Time table row into shared fields and picks
 * a reset anchor from those cached starts. It then fills a CDownTimeData with a hidden,
 * not-started or running state and the seconds left. A separate list holds timer schedulers that
 * are added and removed by ID.
 */
using System.Collections.Generic;
using System;

public class CGameTimer : MonoSingleton<CGameTimer> {
    private List<CTimeSchedulerPara> timeSchedulerList_;
    private float currentTime_;

    public CGameTimer() {
        timeSchedulerList_ = new List<CTimeSchedulerPara>();
    }

    private static int iStaticID = 0;
    /// <summary>
    /// Every second count in this class is measured from this moment.
    /// </summary>
    public static DateTime originTime_ = new DateTime(1970, 1, 1);

    public DateTime GetCurrentDateTime() {
        return DateTime.Now;
    }

    public DateTime ConvertToDatetime(double questTime) {
        DateTime date = originTime_;
        date = date.AddSeconds(questTime);
        return date;
    }

    public double ConvertDateTimeToUtc(DateTime time) {
        double result = (time - originTime_).TotalSeconds;
        return result;
    }

    public float GetServerTime() {
        return UnityEngine.Time.fixedTime;
    }

    /// <summary>
    /// Pre-increments the shared counter, so the first ID handed out is 1.
    /// </summary>
    private static int CreateStaticID() {
        return iStaticID = iStaticID + 1;
    }

    public int AddTimeScheduler(float fSartTime, float fContinuedTime, int iSchedulingTimes, TimeSchedulerHandler schedulerHandler) {
        // A negative start time means start now, taken from Unity's fixed-step time.
        if(fSartTime < 0)
            fSartTime = GetServerTime();

        CTimeSchedulerPara param = new CTimeSchedulerPara();
        param.iSchedulerID_ = CreateStaticID();
        param.fSartTime_ = fSartTime;
        param.fContinuedTime_ = fContinuedTime;
        param.iSchedulingTimes_ = iSchedulingTimes;
        param.schedulerHandler_ = schedulerHandler;

        timeSchedulerList_.Add(param);

        return param.iSchedulerID_;
    }

    public bool RemoveTimeScheduler(int iSchedulerID) {
        bool hasTimerScheduler = false;
        // Only the first entry with a matching ID is removed, and false is returned if none
        // matched.
        for(int i = 0; i < timeSchedulerList_.Count; ++i) {
            if(timeSchedulerList_[i].iSchedulerID_ == iSchedulerID) {
                timeSchedulerList_.RemoveAt(i);
                hasTimerScheduler = true;
                break;
            }
        }

        return hasTimerScheduler;
    }

    public double GameCurTime {
        get {
            gameCurTime = (GameCurrentDateTime - originTime_).TotalSeconds;
            return gameCurTime;
        }
    }
    public double GameStartPassLength {
        get {
            // This is the server seconds stored by InitDateTime plus the local seconds elapsed
            // since then. Before InitDateTime both stored values are zero, so the result is just
            // the local epoch seconds.
            gameStartPassLength_ = gameStartLength_ + (GetCurTimeSeconds() - gameStartUpTime);
            return gameStartPassLength_;
        }
    }

    public void InitDateTime(int serverTime) {
        // The server value is shifted by 28800 seconds, the same shift ConvertUtcToLocalTime
        // applies. UpdateAllZeroTime must come after gameStartUpTime is set, because it reads
        // GameCurrentDateTime.
        gameStartLength_ = serverTime + 28800;
        gameStartUpTime = GetCurTimeSeconds();
        UpdateAllZeroTime();
    }

    public DateTime ConvertUtcToLocalTime(int serverTime) {
        return originTime_.AddSeconds(serverTime + 28800);
    }
    private double gameStartUpTime;

    private DateTime gameCurDayZeroDateTime;
    private DateTime gameCurrentDateTime;
    public double gameCurDayZeroTime;
    private double gameCurTime;
    public double gameCurWeekZeroTime;
    public double gameCurMonthZeroTime;

    public double gameStartLength_;
    private double gameStartPassLength_;
    public DateTime GameCurrentDateTime {
        get {
            gameCurrentDateTime = originTime_;
            gameCurrentDateTime = gameCurrentDateTime.AddSeconds(GameStartPassLength);
            return gameCurrentDateTime;
        }
    }

    public bool IsPassOneDay() {
        // GameCurTime is evaluated first and, through GameCurrentDateTime, refreshes
        // gameCurrentDateTime, so the bracket rebuilds today's midnight from the cached midnight.
        // With cached midnight 0 and now 86430, delta is 86430-(0+30)=86400, which is past the
        // 2-second threshold; on the same day delta is 0.
        double deltaTime = GameCurTime - (gameCurDayZeroTime + GetZeroToCurSecondTime(gameCurrentDateTime));
        if(deltaTime > 2)
            return true;
        return false;
    }

    public void UpdateGameZeroTime() {
        if(IsPassOneDay())
            UpdateAllZeroTime();
    }

    /// <summary>
    /// Seconds since midnight: 13:05:09 gives 46800+300+9=47109.
    /// </summary>
    public long GetZeroToCurSecondTime(DateTime dateTime) {
        return dateTime.Hour * 3600 + dateTime.Minute * 60 + dateTime.Second;
    }

    private void UpdateAllZeroTime() {
        DateTime localTime = GameCurrentDateTime;
        gameCurDayZeroDateTime = GetDayZeroTime(localTime);
        gameCurDayZeroTime = (gameCurDayZeroDateTime - originTime_).TotalSeconds;
        // The week starts at Monday midnight and the month at midnight on the first.
        gameCurWeekZeroTime = (GetDayZeroTime(GetEveryWeekMonday(localTime)) - originTime_).TotalSeconds;
        gameCurMonthZeroTime = (GetMonthZeroTime(localTime) - originTime_).TotalSeconds;
    }

    private DateTime GetDayZeroTime(DateTime today) {
        return new DateTime(today.Year, today.Month, today.Day, 0, 0, 0);
    }

    private DateTime GetMonthZeroTime(DateTime today) {
        return new DateTime(today.Year, today.Month, 1, 0, 0, 0);
    }

    private DateTime GetEveryWeekMonday(DateTime today) {
        // DayOfWeek counts Sunday as 0, so Sunday steps back six days; otherwise Wednesday (3)
        // steps back 2. The time of day is kept, so the caller truncates the result with
        // GetDayZeroTime.
        if(today.DayOfWeek == DayOfWeek.Sunday) {
            return today.AddDays(-6);
        } else {
            return today.AddDays(1 - (int)today.DayOfWeek);
        }
    }

    public double GetCurTimeSeconds() {
        return (DateTime.Now - originTime_).TotalSeconds;
    }

    public int oneDayTime = 86400;
    public enum EResetTime : int {
        ENoReset = 0,
        EResetTimeDay = 1,
        EResetTimeWeek = 2,
        EResetTimeMonth = 3,
    }
    private DateTime standTime;
    private double showTime;
    private double beginTime;
    private double endTime;
    private double countRestTime;
    private EResetTime eResetTime;
    private double countZeroTime;
    private Dictionary<int, Property> timeTable;

    /// <summary>
    /// 根据时间id刷新动态时间  
    /// </summary>
    public void UpdateDownTimeByID(ref CDownTimeData downTime) {
        // The config fields are shared and overwritten on every call, so the steps must run in
        // this order. The reset anchor needs the config, and SetResetMark reads the gameCurTime
        // that CountDownTime refreshes. Before the row's standard date the entry stays hidden.
        if(!ReadActiveConfig(downTime.timeID) || GameCurrentDateTime.CompareTo(standTime) < 0) {
            downTime.eDownTimeType = EDownTimeType.ETimeNoShow;
            return;
        }
        ResetActiveTime();
        CountDownTime(ref downTime);
        SetResetMark(ref downTime);
    }

    private bool ReadActiveConfig(int timeID) {
        if(timeTable == null) {
            // Loaded on first use and cached for later calls.
            timeTable = Config.Instance.GetTable(Config.Table.Time);
        }
        Property propertyTime;
        if(!timeTable.TryGetValue(timeID, out propertyTime)) {
            Main.Log("time table is not!");
            return false;
        }
        int[] standTimeArray = propertyTime.GetProperty<int[]>(PID.StandardTime, null);
        // The standard time must be exactly three numbers: year, month and day.
        if(standTimeArray == null || standTimeArray.Length != 3) {
            Main.Log("time table standTime is error!");
            return false;
        }
        standTime = new DateTime(standTimeArray[0], standTimeArray[1], standTimeArray[2]);
        showTime = propertyTime.GetProperty<int>(PID.ShowTime, -1);
        beginTime = propertyTime.GetProperty<int>(PID.BeginTime, -1);
        endTime = propertyTime.GetProperty<int>(PID.EndTime, -1);
        countRestTime = propertyTime.GetProperty<int>(PID.IfReset, -1);
        // A missing reset type reads as -1. That matches no case in ResetActiveTime, so
        // countZeroTime keeps the value from the previous call.
        eResetTime = (EResetTime)propertyTime.GetProperty<int>(PID.Time, -1);
        if(showTime == -1 || beginTime == -1 || endTime == -1) {
            Main.LogError("read dun time table is error!");
            return false;
        }
        return true;
    }

    private void ResetActiveTime() {
        MonoSingleton<CGameTimer>.Instance().UpdateGameZeroTime();
        switch(eResetTime) {
            case EResetTime.ENoReset:
                // With no reset, the window is counted from the configured standard date itself.
                countZeroTime = (standTime - originTime_).TotalSeconds;
                break;
            case EResetTime.EResetTimeDay:
                countZeroTime = gameCurDayZeroTime;
                break;
            case EResetTime.EResetTimeWeek:
                countZeroTime = gameCurWeekZeroTime;
                break;
            case EResetTime.EResetTimeMonth:
                countZeroTime = gameCurMonthZeroTime;
                break;
        }
    }

    private void CountDownTime(ref CDownTimeData downTime) {
        double gameCurTimes = GameCurTime;
        // Window bounds are minutes after the anchor. With daily reset, show 600, begin 660 and
        // end 720, at 10:30 the time passed is 37800 s, which lies between 36000 and 39600. The
        // result is ETimeNoStart with 39600-37800=1800 seconds left.
        double countPassTime = gameCurTimes - countZeroTime;
        if(countPassTime < showTime * 60 || countPassTime > endTime * 60) {
            downTime.eDownTimeType = EDownTimeType.ETimeNoShow;
        } else {
            if(countPassTime >= showTime * 60 && countPassTime < beginTime * 60) {
                downTime.showDownTime = (int)(countZeroTime + beginTime * 60 - gameCurTimes);
                downTime.eDownTimeType = EDownTimeType.ETimeNoStart;
            } else {
                downTime.showDownTime = (int)(countZeroTime + endTime * 60 - gameCurTimes);
                downTime.eDownTimeType = EDownTimeType.ETimeStarting;
            }
        }
    }

    private void SetResetMark(ref CDownTimeData downTime) {
        if(downTime.isResetActive || eResetTime == EResetTime.ENoReset)
            return;
        double curCountInterval = gameCurTime - downTime.resetTime;
        double activeCountInterval = gameCurTime - countZeroTime;
        // Time since the last reset exceeds time since the period began only when that reset
        // predates the period. With period start 1000, now 1500 and resetTime 800, 700>500 holds,
        // so the mark is set and resetTime becomes 1500.
        if(curCountInterval > activeCountInterval) {
            downTime.isResetActive = true;
            downTime.resetTime = gameCurTime;
        }
    }
}
