/*
 * Reads one row of the Time config table and turns it into absolute DateTimes: a year-month-day
 * start date plus minute offsets for the show, begin and end moments.
 */
using System;

public struct DataTimeInfo
{
    public static bool GetTimer(int timerID, out DataTimeInfo timer)
    {
        Property prop = Config.instance.GetRow(Config.Table.Time, timerID);
        int[] input = prop.GetProperty<int[]>(PID.StandardTime);
        if (input.Length != 3)
        {
            Main.LogError("Error Data time format text. Time ID {0}", timerID);
            timer = new DataTimeInfo();
            return false;
        }

        // Offsets are minutes from midnight of StartDay, so an offset of 90 gives 01:30 on that
        // day.
        timer.StartDay = new DateTime(input[0], input[1], input[2]);
        timer.ShowTime = timer.StartDay.Add(new TimeSpan(0, prop.GetProperty<int>(PID.ShowTime), 0));
        timer.BeginTime = timer.StartDay.Add(new TimeSpan(0, prop.GetProperty<int>(PID.BeginTime), 0));
        timer.EndTime = timer.StartDay.Add(new TimeSpan(0, prop.GetProperty<int>(PID.EndTime), 0));
        return true;
    }

    public DateTime StartDay;
    public DateTime ShowTime;
    public DateTime BeginTime;
    public DateTime EndTime;
}
