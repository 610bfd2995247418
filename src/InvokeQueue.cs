//异步播放工具类

using System;
using System.Collections.Generic;
public class InvokeQueue
{
    private Action<Object> invokeAction;
    private bool isPlaying;
    private List<object> listData = new List<object>();
    public float playInterval = 0.3f;
    private bool isFirstTime = true;

    /// <summary>
    /// Holds the IDs of scheduled AlarmClock timers. The front entry is the timer that fires next,
    /// and BeginPlay removes it when it fires.
    /// </summary>
    private List<long> listTimerID = new List<long>();

    /// <summary>
    /// Each call replaces the callback used for all pending items. Playback starts only when idle,
    /// and the first item then runs at once.
    /// </summary>
    public void Play(object data, Action<Object> recall)
    {
        invokeAction = recall;
        listData.Add(data);
        if (!isPlaying)
        {
            isPlaying = true;
            isFirstTime = true;
            BeginPlay(null);
        }
    }

    /// <summary>
    /// Plays one item and reschedules itself after playInterval. An empty list ends playback
    /// without a new timer. For example, three Play calls in one frame run at 0, 0.3 and 0.6
    /// seconds.
    /// </summary>
    private void BeginPlay(object param)
    {
        if (listData.Count == 0)
        {
            isPlaying = false;
            return;
        }
        if (!isFirstTime)
        {
            listTimerID.RemoveAt(0);
        }
        isFirstTime = false;
        DoPlay(listData[0]);
        listData.RemoveAt(0);
        long timeID = MonoSingleton<AlarmClock>.instance.AddClock(playInterval, this.BeginPlay);
        listTimerID.Add(timeID);
    }

    private void DoPlay(object data)
    {
        if (invokeAction != null)
            invokeAction(data);
    }

    public void Clear()
    {
        // Removes the pending timers and empties the list.
        foreach(int timeID in listTimerID)
        {
            MonoSingleton<AlarmClock>.instance.RemoveClock(timeID);
        }
        listTimerID.Clear();
        listData.Clear();
        isPlaying = false;
    }
}
