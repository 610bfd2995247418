/*
 * Plays one legacy animation clip on the affected object and, once a set fraction of that clip's
 * length has passed, cross-fades into a second clip. The enum values' names are used as the clip
 * names. On stop, the target clip is played outright and stops all others.
 */
using UnityEngine;


// Event definition
[USequencerEvent("Animation/SimpleBlendAnimation")]
[USequencerFriendlyName("SimpleBlendAnimation")]
public class SimpleBlendAnimEvent : USEventBase
{
    public EAnimationClip AnimSource;
    public EAnimationClip AnimTarget;
    public float blendLen = 1f;
    public float blendPoint = 0.8f;

    string animSrc;
    string animDest;

    Animation anim;
    float lenSrc;
    bool blending = false;
	
	public override void FireEvent()
	{
		anim = AffectedObject.GetComponent<Animation>();
		if (!(bool)anim)
		{
			return;
		}

        blending = false;

        animSrc = AnimSource.ToString();
        animDest = AnimTarget.ToString();

        if (anim[animSrc] == null || anim[animDest] == null)
        {
            return;
        }

        var state = anim[animSrc];
        lenSrc = state.length;

        anim.Play(animSrc, PlayMode.StopAll);
	}
	
	public override void ProcessEvent(float deltaTime)
	{
        if (!(bool)anim)
        {
            return;
        }

        // Example: a 2 s source clip with blendPoint 0.8 starts a 1 s cross-fade at 1.6 s into the
        // event. The blending flag keeps it to once per fire.
        if (!blending && deltaTime > lenSrc * blendPoint)
        {
            anim.CrossFade(animDest, blendLen);
            blending = true;
        }
	}
	
	
	public override void StopEvent()
	{
        if (!AffectedObject || !(bool)anim)
		{
			return;
		}

        anim.Play(animDest, PlayMode.StopAll);
	}
}
