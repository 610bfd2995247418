/*
 * A daily-task entry. Setting IBriskTaskId fills its level, text ids, icon, times, rewards,
 * activity and target UI from the Activity config table. CompareTo orders entries by state first
 * and then by level, for sorting lists of them.
 */
using System;
using System.Collections.Generic;

public class DayGuide : System.IComparable
{
    public int iBriskTaskId;/// 任务
    public int iCurNum_;/// 总进度
    /// <summary>
    /// A direct write to the public field skips the config load done by the property.
    /// </summary>
    public int iState_;///0 == 0未领取   3 == 1已领取

    public int level;
    Dictionary<int, Property> activityCfg;
    Property cfg;

    public DayGuide()
    {
        iBriskTaskId = 0;
        iCurNum_ = 0;
        iState_ = 0;
    }

    /// <summary>
    /// 日常任务ID
    /// </summary>
    public int IBriskTaskId
    {
        get { return iBriskTaskId; }
        set 
        {
            // The load runs only on a change. Setting 0 on a new entry, which already holds 0,
            // leaves level 0 and the text properties unset.
            if (iBriskTaskId != value )
            {
                iBriskTaskId = value;
                Dictionary<int, Property> config = Config.instance.GetTable(Config.Table.Activity);
                // Each read passes a fallback: -1 for numbers, an empty string for text, or a new
                // empty list for rewards.
                level = Property.Get(config, value, PID.Level, -1);
                NameID = Property.Get(config, value, PID.NameID, -1);
                DesID = Property.Get(config, value, PID.DesID, -1);
                Icon  = Property.Get(config, value, PID.Icon, string.Empty);
                Times = Property.Get(config, value, PID.Times, -1);
                Reward = Property.Get(config, value, PID.GoodsReward, new List<int[]>());
                Activity = Property.Get(config, value, PID.Activity, -1);
                ToUI = Property.Get(config, value, PID.toUI, string.Empty);
            }
        }
    }

    public int Times
    {
        get;
        private set;
    }

    public int NameID
    {
        get;
        private set;
    }

    public int DesID
    {
        get;
        private set;
    }

    public int Activity
    {
        get;
        private set;
    }

    public string Icon
    {
        get;
        private set;
    }

    public List<int[]> Reward
    {
        get;
        private set;
    }

    public string ToUI
    {
        get;
        private set;
    }

    /// <summary>
    /// 比较大小  未完成优先
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public int CompareTo(object obj)
    {
        // A null argument returns -1, so this entry sorts before null.
        if (obj == null) return -1;

        int compareResult = 0;
        try
        {
            // For a non-DayGuide argument `as` gives null, and the null reference thrown below is
            // caught and rethrown as a plain Exception with the same message.
            DayGuide other = obj as DayGuide;
            if (iState_ == other.iState_)
            {
                // Equal levels give 0, so sort order among equal
                // levels is not stable.
                compareResult = level.CompareTo(other.level);
            }
            else
            {
                 // A higher state sorts first. With this entry at 0 and the other at 3 the result
                 // is 1, so this entry comes after. Within one state, lower levels come first.
                 compareResult = iState_ < other.iState_ ? 1 : -1;
            }

        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        return compareResult;
    }
}
