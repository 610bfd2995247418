/*
 * Sequencer event that, when fired, crossfades the affected object's Animation to the clip named
 * by FadeTo over FadeLength seconds; updates do nothing.
 */
using UnityEngine;

[USequencerEvent("Animation/CrossFadeAnimation(Evtato)")]
[USequencerFriendlyName("CrossFadeAnimation(Evtato)")]
class CrossFadeAnim : USEventBase 
{
	public EAnimationClip FadeTo;
    public float FadeLength = 0.5f;

	public override void FireEvent () 
    {
        if (FadeTo == EAnimationClip.max)
        {
            return;
        }

        var anim = AffectedObject.GetComponent<Animation>();
        if (!anim)
        {
            return;
        }

        // Clip names come from the enum's ToString, so a clip that the component does not have is
        // skipped without error.
        var clip = anim.GetClip(FadeTo.ToString());
        if (clip)
        {
            anim.CrossFade(FadeTo.ToString(), FadeLength);
        }		
	}

	public override void ProcessEvent (float deltaTime)
	{
	}
}
