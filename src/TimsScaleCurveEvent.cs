/*
 * Drives Time.timeScale from ScaleCurve, sampled at unscaled seconds since the event fired.
 * EndEvent and PauseEvent restore the scale saved at fire time and stop sampling, but only when
 * Revert is set. With Revert off, the curve keeps being applied.
 */
using System;
using UnityEngine;



// Event definition
[USequencerEvent("TimsEvent/Tims-Scale Controlled by Curve")]
	[USequencerFriendlyName("TimsEvent")]
class TimsScaleCurveEvent : USEventBase
{		
    public AnimationCurve ScaleCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
    public bool Revert = true;

    [NonSerialized]
    float timeScale = 1;
    [NonSerialized]
    bool isPlaying = false;
    [NonSerialized]
    float beginTime;

    float GetScale(float time)
    {
        // The curve must have at least one key. Time past the last key is held at that key's time,
        // so its value persists. Example: with keys at 0 and 1, time 3 samples the curve at 1.
        time = Mathf.Min(time, ScaleCurve.keys[ScaleCurve.length - 1].time);
        return ScaleCurve.Evaluate(time);
    }

    public override void FireEvent()
    {
        // This uses real (unscaled) time rather than the sequence time, because the event changes
        // Time.timeScale, which would otherwise skew its own clock.
        timeScale = Time.timeScale;
        isPlaying = true;
        beginTime = Time.realtimeSinceStartup;
    }

    public override void ProcessEvent(float deltaTime)
    {
        if (isPlaying)
        {
            float time = Time.realtimeSinceStartup - beginTime;
            Time.timeScale = GetScale(time);
        }
    }

    public override void EndEvent()
    {
        if (Revert && isPlaying)
        {
            Time.timeScale = timeScale;
            isPlaying = false;
        }
    }

    public override void PauseEvent()
    {
        EndEvent();
    }
}
