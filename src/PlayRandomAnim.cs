/*
 * Sequencer event that picks one clip at random when fired. On each update it makes sure the
 * affected object has an Animation that is playing that clip, then drives the clip's position from
 * the sequencer time. Stopping the event stops the animation only if StopAnimation is set; pausing
 * always stops it.
 */
using UnityEngine;

[USequencerFriendlyName("Play Random Animation (Legacy)")]
[USequencerEvent("Animation/Play Random Animation")]

public class PlayRandomAnim : USEventBase
{
    public AnimationClip[] animationClips;
    public WrapMode wrapMode;
    public float playbackSpeed = 1.0f;
    public bool StopAnimation;

    private AnimationClip animationClip;
    public override void FireEvent()
    {
        if (!AffectedObject)
            return;

        if (animationClips.Length <= 0)
        {
            Main.LogError("AnimationClips is empty.");
            return;
        }

        System.Random rand = new System.Random();
        // The upper bound of Next is exclusive, so every index from 0 to Length - 1 can be chosen.
        int RandomNumber = rand.Next(0, animationClips.Length);
        animationClip = animationClips[RandomNumber];
    }

    public override void ProcessEvent(float deltaTime)
    {
        if (!AffectedObject || !animationClip)
            return;

        var anim = AffectedObject.GetComponent<Animation>();
        if (!anim)
        {
            anim = AffectedObject.AddComponent<Animation>();
        }

        // The clip is added under its own name so that the lookups below by animationClip.name
        // resolve.
        if (anim[animationClip.name] == null)
        {
            anim.AddClip(animationClip, animationClip.name);
        }

        if (!anim.IsPlaying(animationClip.name))
        {
            anim.Play(animationClip.name);
        }

        var animState = anim[animationClip.name];
        if (animState)
        {
            animState.speed = playbackSpeed;
            // This scrubs the clip rather than letting it run freely: its position is set from the
            // passed time on every update. For example, time 2 at speed 1.5 puts the clip at 3
            // seconds.
            animState.time = deltaTime * playbackSpeed;
        }
    }

    public override void StopEvent()
    {
        if (AffectedObject && StopAnimation)
        {
            var anim = AffectedObject.GetComponent<Animation>();
            if (anim)
            {
                anim.Stop();
            }
        }
    }

    public override void PauseEvent()
    {
        if (!AffectedObject)
            return;

        var anim = AffectedObject.GetComponent<Animation>();
        if (anim)
        {
            anim.Stop();
        }
    }
}
