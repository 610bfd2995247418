/*
 * Moves the affected object along a MegaShape path through a MegaShapeFollow component, setting
 * its speed each frame from the Speed curve and running iTween camera fades when it fires and when
 * it stops. Path is not serialized and comes only from SetParams; without it FireEvent does
 * nothing. With Revert set, the local position and rotation taken at fire time are put back on
 * stop.
 */
using System;
using UnityEngine;

// Event definition
[USequencerEvent("Animation/Roam Animation Event")]
[USequencerFriendlyName("Animation")]
class RoamAnimEvent : USEventBase
{
    public const float Min = 0;
    public const float Max = 1;

    public float To = Max;
    public float From;

    public bool Revert = true;
    public AnimationCurve Speed = new AnimationCurve(new Keyframe(0, 0), new Keyframe(Max, 0));
    public float FadeInTime;
    public float FadeOutTime;

    [NonSerialized]
    private Vector3 LocalPosition;
    [NonSerialized]
    private Vector3 Euler;
    [NonSerialized]
    private MegaShape Path;
    [NonSerialized]
    private float lastTime;
    [NonSerialized]
    private MegaShapeFollow follower;

    public override void FireEvent()
    {
        if (Path == null || AffectedObject == null)
        {
            return;
        }
        // Alpha is a fraction of the path, so From must be at least Min (0) and To at most Max
        // (1).
        if (From < Min || To > Max)
        {
            Main.LogError("Invalid value. From >= {0} && To <= {1}", Min, Max);
            return;
        }

        if (Revert)
        {
            LocalPosition = AffectedObject.transform.localPosition;
            Euler = AffectedObject.transform.localEulerAngles;
        }
        lastTime = 0;

        follower = AffectedObject.GetComponent<MegaShapeFollow>();
        // The follower is reused if the object already has one and added otherwise.
        if (follower == null)
        {
            follower = AffectedObject.AddComponent<MegaShapeFollow>();
        }
        follower.AddTarget(Path, 0, 1f);

        follower.rot = true;
        follower.Alpha = From;
        follower.mode = MegaFollowMode.Distance;
        // The starting speed is the raw curve value at 0. ProcessEvent later scales curve values
        // by 1000.
        follower.speed = Speed.Evaluate(0);

        // Negative fade times are clamped to zero and written back to the public fields.
        FadeInTime = Mathf.Max(FadeInTime, 0);
        FadeOutTime = Mathf.Max(FadeOutTime, 0);
        // Any running fade is stopped before a new fade overlay is added, so two fades do not
        // stack.
        CameraControl.StopFade();
        iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(1, FadeInTime);
    }

    public override void ProcessEvent(float deltaTime)
    {
        if (follower == null)
        {
            return;
        }
        follower.speed = Speed.Evaluate(deltaTime) * 1000;
    }

    public override void StopEvent()
    {
        // A fade on stop runs only if FireEvent got as far as setting up the follower.
        if (follower != null)
        {
            CameraControl.StopFade();
            iTween.CameraFadeAdd();
            iTween.CameraFadeFrom(0, FadeOutTime);
        }

        if (AffectedObject != null && Revert)
        {
            AffectedObject.transform.localPosition = LocalPosition;
            AffectedObject.transform.localEulerAngles = Euler;
        }
        follower = null;
        lastTime = 0;

    }

    /// <summary>
    /// Gives the path to the first RoamAnimEvent under the sequencer. It must be called before the
    /// event fires. A null sequencer is ignored.
    /// </summary>
    public static void SetParams(USSequencer seq, MegaShape path)
    {
        if (seq == null)
        {
            return;
        }
        RoamAnimEvent evt = seq.GetComponentInChildren<RoamAnimEvent>();
        if (evt == null)
        {
            Main.LogError("Missing event: RoamAnimEvent");
            return;
        }
        evt.Path = path;
    }
}
