/*
 * Schedules in-game broadcast tips from the LocalBroadcast config table, using delayed calls timed
 * by the local clock. SetLocalBroadcastSchedule reads each row through read, which parses its time
 * window, optional date range, text and interval. Valid rows go to SetSchedule, which shows the
 * text now or queues it at the start time, then again every interval minutes until the end time. A
 * static flag stops repeat passes, and a call queued for the coming midnight clears the flag and
 * runs the whole pass again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.UI;


//本地的数据定时

public class LocalBroadcast
{
    public LocalBroadcast()
	{		
	}

	/// <summary>
	/// 定时
	/// </summary>
	/// <param name="time"></param>
	/// <param name="callback"></param>
	/// <returns></returns>
	private static bool schedule = false;
	/// <summary>
	/// Returns false and schedules nothing for a null callback, a time already past, or a time in a
	/// different calendar year from now. Otherwise it waits the difference in seconds: now 10:00
	/// and time 10:30 give 1800.
	/// </summary>
	public static bool Schedule(DateTime time, VoidCallback callback)
	{
		if (callback == null)
			return false;

		var now = DateTime.Now;

		if (now.Year != time.Year || now.Ticks > time.Ticks)
			return false;


		Utils.Instance.DelayCall((float)(time - now).TotalSeconds, callback);

		return true;
	}

    //返回一个明天的时间
	public static DateTime GetTomorrowWithTime(int h = 0, int m = 0, int s = 0)
	{
		// Takes tomorrow's date and replaces its time part; with the default arguments this is the
		// coming midnight.
		var today = DateTime.Now.AddDays(1);

		return new DateTime(today.Year, today.Month, today.Day, h, m, s);
	}

	public static void SetLocalBroadcastSchedule()
	{
        if (schedule)
            return;

        schedule = true;

        // get all config of LocalBroadcast.txt
        var data = Config.Instance.GetTable(Config.Table.LocalBroadcast);

        // A missing table returns early with the flag still set, so no midnight re-run is queued.
        if (data == null)
        {
            return;
        }

        DateTime start_time;
        DateTime start_date;
        DateTime end_time;
        DateTime end_date;
        int interval;
        string content;

        foreach (var p in data)
        {
            // Rows that read rejects are logged there and skipped; each valid row is scheduled on
            // its own.
            if (read(p, out start_time, out start_date, out end_time, out end_date, out content, out interval))
            {
                SetSchedule(start_time, start_date, end_time, end_date, content, interval);
            }
        }

        //重新校正下
        Schedule(GetTomorrowWithTime(), () =>
        {
            schedule = false;
            SetLocalBroadcastSchedule();
        });
		
	}

	//Get the config of every row in LocalBroadcast.txt
    //id        (int)           Key
	//StartTime	(24HourTimeStr) 10:00
	//StartDay  (DataTimeStr)   16/01/14      Can Be NULL
	//EndTime	(24HourTimeStr) 14:00
	//EndDay    (DataTimeStr)   16/01/14      Can Be NULL
	//Desc		(int)		    500021        Can  NULL
	//Interval	(int)           10
    private static bool read(KeyValuePair<int, Property> p, out DateTime startTime, out DateTime startDate, out DateTime endTime, out DateTime endDate, out string content, out int interval)
    {
        var readStr = string.Empty;
        int key = 0;
        var now = DateTime.Now;
        startTime = now;
        startDate = now;
        endTime = now;
        endDate = now;
        interval = 0;
        content = string.Empty;
        try
        {   
            //The every row in Txt
            Predicate<string> isValid = str => !str.Trim(' ').Equals(string.Empty);

            key = p.Value.GetProperty<int>(PID.ID);

            readStr = p.Value.GetProperty<string>(PID.StartTime, string.Empty);

            if (!isValid(readStr))
            {
                Main.LogError(string.Format("Get a invalid start time string {0} => id {1} ", readStr, key));
                return false;
            }

            // A time-only string such as 10:00 parses to that time on today's date, so start and
            // end times fall on the day the pass runs.
            startTime = DateTime.Parse(readStr);

            readStr = p.Value.GetProperty<string>(PID.StartDay, string.Empty);

            //This can be invalid
            bool hasStartD = isValid(readStr);

            if (hasStartD)
            {
                startDate = DateTime.Parse(readStr);
            }
            else
            {
                startDate = now;
            }

            readStr = p.Value.GetProperty<string>(PID.EndTime, string.Empty);

            if (!isValid(readStr))
            {
                Main.LogError(string.Format("Get a invalid end time string {0} => id {1} ", readStr, key));
                return false;
            }

            endTime = DateTime.Parse(readStr);

            readStr = p.Value.GetProperty<string>(PID.EndDay, string.Empty);

            //This can be invalid

            bool hasEndD = isValid(readStr);

            if (hasEndD)
            {
                endDate = DateTime.Parse(readStr);
            }
            else
            {
                endDate = now;
            }

            // Start and end dates must be both present or both absent. With neither, both default
            // to today, so the row applies on every daily pass.
            if (hasStartD ^ hasEndD)
            {
                Main.LogError(string.Format("Get a invalid start date or end date string => id {0} ", key));
                return false;
            }


            var contentID = p.Value.GetProperty<int>(PID.Desc, 0);
            content = Config.Instance.GetTextById(contentID);


            interval = p.Value.GetProperty<int>(PID.Interval, 0);

            return true;
        }
        catch (Exception e)
        {
            // Any parse or lookup failure ends here; the last string read is logged and the row is
            // rejected.
            Main.LogError(string.Format("Error Config String {0} => id {1} => LocalBroadcast.txt", readStr, key));
            Debug.LogException(e);
        }

        return false;
    }

    //Must be a same day
    private static void SetSchedule(DateTime startTime, DateTime startDate, DateTime endTime, DateTime endDate, string content, int interval)
    {
        var now = DateTime.Now;

        // A row runs only when today falls within its date range and its end time has not yet
        // passed.
        if (now.Date >= startDate.Date && now.Date <= endDate.Date && now.Ticks < endTime.Ticks)
        {
            //The current schedule time
            var sTime = now;

            // Already inside the window: show at once and count intervals from now rather than
            // from the start time.
            if (now.Ticks > startTime.Ticks)
            {
                //就显示，什么也不用干
                UITipBroadcast.Instance().ShowBoardcast(content, 3);
            }
            else
            {
                //就定时，开始时间
                Schedule(startTime, () => {
                    UITipBroadcast.Instance().ShowBoardcast(content, 3);
                });
                sTime = startTime;
            }

            // Example: start 10:00, end 11:00, interval 20 and now 09:00 give shows at 10:00,
            // 10:20, 10:40 and 11:00, because a time equal to the end is still kept. An interval
            // of 0 leaves a single show.
            while (true)
            {
                if (interval == 0)
                    break;

                sTime = sTime.AddMinutes(interval);

                if (sTime.Ticks > endTime.Ticks)
                    break;

                Schedule(sTime, () => {
                    UITipBroadcast.Instance().ShowBoardcast(content, 3);
                });
            }
        }
    }
}
