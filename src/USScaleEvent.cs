/*
 * Sequencer event that tweens the affected object's local scale to To over Duration. When
 * FromDefault is set, the current scale is captured into From at fire time; otherwise the object
 * is first snapped to From. EndEvent forces the final scale to To. StopEvent cancels the tween and
 * restores From only when ResetOnStop is on.
 */
using UnityEngine;

[USequencerFriendlyName("Scale uSequence")]
[USequencerEvent("Sequence/Scale uSequence")]
public class USScaleEvent : USEventBase
{
    public Vector3 From = Vector3.one;
    public bool FromDefault = true;
    public Vector3 To = Vector3.one;

    public bool ResetOnStop = false;

    public override void FireEvent()
    {
        if (AffectedObject != null)
        {
            if (!FromDefault)
            {
                AffectedObject.transform.localScale = From;
            }
            else
            {
                From = AffectedObject.transform.localScale;
            }
            iTween.ScaleTo(AffectedObject, To, Duration);
        }
        else
        {
            Main.LogError("Invalid movable or target : {0}", AffectedObject);
        }
    }

    public override void ProcessEvent( float deltaTime )
    {
    }

    public override void EndEvent()
    {
        if (AffectedObject != null)
        {
            AffectedObject.transform.localScale = To;
        }
    }

    public override void StopEvent()
    {
        if (ResetOnStop)
        {
            if(AffectedObject != null)
            {
                iTween.Stop(AffectedObject, "scale");
                AffectedObject.transform.localScale = From;
            }
        }
    }
}
