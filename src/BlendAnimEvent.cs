/*
 * Sequencer event that crossfades the affected object's Animation to the AnimSource clip when
 * fired, then to AnimTarget once the time passed to ProcessEvent exceeds blendPoint.
 */
using UnityEngine;

[USequencerEvent("Animation/BlendAnimation(Evtato)")]
[USequencerFriendlyName("BlendAnimation(Evtato)")]
public class BlendAnimEvent : USEventBase
{
    public EAnimationClip AnimSource;
    public EAnimationClip AnimTarget;

    public float blendPoint = 1.0f;
    public float blendLen = 1.0f;
    
    string animSrc;
    string animDest;
    Animation anim;
    public override void FireEvent()
    {
        anim = AffectedObject.GetComponent<Animation>();
        if (!anim)
        {
            return;
        }

        animSrc = AnimSource.ToString();
        animDest = AnimTarget.ToString();

        // This first fade uses the default crossfade length; blendLen applies only to the second
        // fade.
        anim.CrossFade(animSrc);
    }

    public override void ProcessEvent(float deltaTime)
    {
        if (!anim)
        {
            return;
        }

        // This is checked on every update, so the second crossfade is requested again on each call
        // past blendPoint.
        if (deltaTime > blendPoint)
        {
            anim.CrossFade(animDest,blendLen);
        }
    }

    public override void StopEvent()
    {
        if (!AffectedObject || !anim)
        {
            return;
        }
        anim.Stop();
    }
}
