/*
 * Holds one investment offer: its cost, time window and ordered reward groups, fetched at most
 * once per day after investing. InitServerData applies server state by marking groups up to the
 * last fetched ID as done and advancing FetchableID, then raises UpdateInvestment. CanBeFetched
 * allows only the group whose ID equals FetchableID, and only while IsFetchableGroup's invested,
 * same-day, deadline and completion checks pass.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Investment
{
    #region Investment Interface   

    public enum Type
    {
        Default = -1,
        Diamond = 0,
        Goddess = 1,
        Gems = 2,
        Hero = 3,
        Count = 4
    }

    public int InvestmentID;    // 投资ID
    public int DiamondCost;     // 钻石花费
    public int DiamondFeedBack; // 钻石回馈

    /// <summary>
    /// List order matters, because InitServerData treats it as fetch order.
    /// </summary>
    public readonly List<BonusGroup> RewardList = new List<BonusGroup>(3 * 5 * 8);   // 奖励列表，后面的不受前面影响

    public bool HasInvested; // 是否已经投资
    public int FetchableID; // 当前可领的ID，如果>FetchableID全部领取了

    public bool AllFetched;  // 全部领取，无法刷新
    public DateTime LastFetchDate = DateTime.Now;   // 上次领取日期，跨天后刷新领取数量
    public DateTime StarTime;   // 开始时间
    public DateTime EndTime;    // 结束时间
    public DateTime FetchEndTime = DateTime.Now;    // 领取结束时间
    public int MinutesDuration; // 持续时间

    public string RemainSpanString
    {
        get
        {
            TimeSpan ts = EndTime - TimeMgr.Instance.CurrentServerTime;
            return TimeSpanToString(ts);
        }
    }

    public string RemainFetchSpanString
    {
        get
        {
            TimeSpan ts = FetchEndTime - TimeMgr.Instance.CurrentServerTime;
            return TimeSpanToString(ts);
        }
    }

    /// <summary>
    /// Appends day, hour and minute parts through language entries and drops leading zero units, so
    /// 0 days, 2 hours and 5 minutes gives only the hour and minute parts. Seconds are ignored, so
    /// spans under a minute and negative spans give an empty string.
    /// </summary>
    private static string TimeSpanToString(TimeSpan ts)
    {
        string strLimitTimer = string.Empty;
        if (ts.Days > 0)
        {
            strLimitTimer += Config.GetLanguageWithArgs(25013, ts.Days);
        }
        if (ts.Days > 0 || ts.Hours > 0)
        {
            strLimitTimer += Config.GetLanguageWithArgs(25012, ts.Hours);
        }
        if (ts.Days > 0 || ts.Hours > 0 || ts.Minutes > 0)
        {
            strLimitTimer += Config.GetLanguageWithArgs(25011, ts.Minutes);
        }
        return strLimitTimer;
    }

    /// <summary>
    /// 是否开放投资
    /// </summary>
    public bool IsOpen()
    {
        // Both bounds are exclusive and use server time.
        return StarTime < TimeMgr.Instance.CurrentServerTime && EndTime > TimeMgr.Instance.CurrentServerTime;
    }

    public bool IsFetchableGroup()
    {
        // 首先检查是否已经投资
        if (!HasInvested)
        {
            return false;
        }

        // 然后检查上次领取是否是今天
        if (LastFetchDate.Date == DateTime.Now.Date)
        {
            return false;
        }

        // 其次检查领取截至日期是否到了
        if (DateTime.Now >= FetchEndTime)
        {
            return false;
        }

        // 再检查是否都已经领取了，防止1号领完3号重领
        if (AllFetched)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// 判断可领取
    /// </summary>
    public bool CanBeFetched(BonusGroup group)
    {
        // 是否可领
        if (!IsFetchableGroup())
        {
            return false;
        }

        // 是当前组
        if (group != GetFirstDisfetch())
        {
            return false;
        }

        return true;
    }

    public BonusGroup GetFirstDisfetch()
    {
        return GetGroup(FetchableID);
    }

    public BonusGroup GetGroup(int group)
    {
        foreach (var bg in RewardList)
        {
            if (bg.ID == group)
            {
                return bg;
            }
        }
        // When no ID matches, a fresh empty group is returned, so CanBeFetched's reference check
        // fails for every group.
        return new BonusGroup();
    }

    /// <summary>
    /// 初始化投资的服务器数据
    /// </summary>
    public void InitServerData(bool fetched, bool invested, int lastID)
    {
        // Reset to the zero date so that, unless fetched is true below, the same-day check in
        // IsFetchableGroup won't block fetching.
        LastFetchDate = new DateTime(0);

        HasInvested = invested;
        // Returns without raising UpdateInvestment when not invested.
        if (!invested)
            return;

        // 只要一处领取就可以认为领取过
        if (fetched)
        {
            LastFetchDate = DateTime.Now;
        }

        // 检查lastID处于Fetched状态确定是否都已经领取
        // 第一天初始化的是RewardList.First
        bool found = false;
        foreach (var group in RewardList)
        {
            if (group.ID == lastID)
            {
                found = true;
                break;
            }
        }
        // An unknown lastID is treated as nothing fetched yet, starting at the first group, which
        // requires a non-empty RewardList.
        if (!found)
        {
            FetchableID = RewardList[0].ID;
            //通知UI数据已刷新
            CSystemEventManager.Invoke(ESystemEventType.UpdateInvestment, null);
            return;
        }

        // 找到当前可领状态
        for (int i = 0; i < RewardList.Count; i++)
        {
            // Groups up to and including lastID are marked fetched. With IDs 1, 2, 3 and lastID 2,
            // groups 1 and 2 are marked and FetchableID becomes 3; with lastID 3, AllFetched is
            // set instead.
            BonusGroup group = RewardList[i];
            group.IsFetched = true;
            if (group.ID == lastID)
            {
                if (i == RewardList.Count - 1)
                {
                    AllFetched = true;
                }
                else
                {
                    FetchableID = RewardList[i + 1].ID;
                }
                break;
            }
        }

        //通知UI数据已刷新
        CSystemEventManager.Invoke(ESystemEventType.UpdateInvestment, null);
    }

    #endregion
}
