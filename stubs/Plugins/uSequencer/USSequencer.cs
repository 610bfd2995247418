// Stand-in for uSequencer's USSequencer, the cut-scene player: its timeline containers are child
// objects, their timelines are children of those and the events are components on the timelines'
// children. Play runs the events in FireTime order over Duration, driven by Update, and raises
// PlaybackFinished at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class USSequencer : MonoBehaviour
{
    public float Duration;
    public bool IsLopping;
    public bool IsPingPonging;
    public Action PlaybackFinished;

    private bool playing;
    private bool backwards;
    private float runningTime;
    private List<USEventBase> events = new List<USEventBase>();
    private readonly List<USEventBase> fired = new List<USEventBase>();
    private readonly List<USEventBase> ended = new List<USEventBase>();

    public bool IsPlaying
    {
        get { return playing; }
    }

    /// <summary>
    /// Moving the playhead back re-arms the events that fire at or after the new time.
    /// </summary>
    public float RunningTime
    {
        get { return runningTime; }
        set
        {
            runningTime = value;
            for (int i = fired.Count - 1; i >= 0; i--)
            {
                if (fired[i] == null || fired[i].FireTime >= value)
                {
                    ended.Remove(fired[i]);
                    fired.RemoveAt(i);
                }
            }
        }
    }

    public USTimelineContainer[] TimelineContainers
    {
        get
        {
            List<USTimelineContainer> list = new List<USTimelineContainer>();
            for (int i = 0; i < transform.childCount; i++)
            {
                USTimelineContainer container = transform.GetChild(i).GetComponent<USTimelineContainer>();
                if (container != null)
                {
                    list.Add(container);
                }
            }
            // OrderBy is stable: the child order stays among equal indices.
            return list.OrderBy(container => container.Index).ToArray();
        }
    }

    public int TimelineContainerCount
    {
        get { return TimelineContainers.Length; }
    }

    public void Play()
    {
        if (playing)
        {
            return;
        }
        if (Duration > 0 && runningTime >= Duration)
        {
            RunningTime = 0;
        }
        CollectEvents();
        // a sequence whose view sets no length lasts until its last event ends
        if (Duration <= 0 && events.Count > 0)
        {
            Duration = events.Max(evt => evt.FireTime + Mathf.Max(evt.Duration, 0));
        }
        playing = true;
        backwards = false;
    }

    /// <summary>
    /// Stops playback, lets every fired event undo or finish its work (last fired first) and
    /// rewinds to the start.
    /// </summary>
    public void Stop()
    {
        playing = false;
        backwards = false;
        for (int i = fired.Count - 1; i >= 0; i--)
        {
            if (fired[i] != null)
            {
                fired[i].StopEvent();
            }
        }
        fired.Clear();
        ended.Clear();
        runningTime = 0;
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }
        float delta = Time.deltaTime;
        runningTime += backwards ? -delta : delta;
        float time = Mathf.Clamp(runningTime, 0, Mathf.Max(Duration, 0));
        if (backwards)
        {
            Rewind(time);
        }
        else
        {
            Advance(time);
        }

        if (!backwards && runningTime >= Duration)
        {
            if (IsPingPonging)
            {
                backwards = true;
                runningTime = Duration;
            }
            else if (IsLopping)
            {
                Stop();
                playing = true;
            }
            else
            {
                playing = false;
                runningTime = Duration;
                Action finished = PlaybackFinished;
                if (finished != null)
                {
                    finished();
                }
            }
        }
        else if (backwards && runningTime <= 0)
        {
            backwards = false;
            RunningTime = 0;
        }
    }

    private void Advance(float time)
    {
        foreach (USEventBase evt in events.ToArray())
        {
            if (evt == null || !playing)
            {
                continue;
            }
            if (!fired.Contains(evt))
            {
                if (time < evt.FireTime)
                {
                    continue;
                }
                fired.Add(evt);
                evt.FireEvent();
            }
            // An event without a positive Duration only fires.
            if (ended.Contains(evt) || evt.Duration <= 0)
            {
                continue;
            }
            float local = time - evt.FireTime;
            if (local >= evt.Duration)
            {
                ended.Add(evt);
                evt.ProcessEvent(evt.Duration);
                evt.EndEvent();
            }
            else
            {
                evt.ProcessEvent(local);
            }
        }
    }

    private void Rewind(float time)
    {
        for (int i = events.Count - 1; i >= 0; i--)
        {
            USEventBase evt = events[i];
            if (evt == null || !fired.Contains(evt))
            {
                continue;
            }
            if (time < evt.FireTime)
            {
                fired.Remove(evt);
                ended.Remove(evt);
                evt.UndoEvent();
            }
            else if (evt.Duration > 0 && time - evt.FireTime < evt.Duration)
            {
                ended.Remove(evt);
                evt.ProcessEvent(time - evt.FireTime);
            }
        }
    }

    /// <summary>
    /// The events of this sequence (not of sequences nested in it), ordered by FireTime and, at
    /// equal times, by timeline container order.
    /// </summary>
    private void CollectEvents()
    {
        List<USEventBase> list = new List<USEventBase>();
        foreach (USTimelineContainer container in TimelineContainers)
        {
            foreach (USEventBase evt in container.GetComponentsInChildren<USEventBase>(true))
            {
                if (evt.Sequence == this)
                {
                    list.Add(evt);
                }
            }
        }
        events = list.OrderBy(evt => evt.FireTime).ToList();
    }
}
