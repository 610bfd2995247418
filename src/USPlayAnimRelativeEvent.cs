/*
 * Slides the affected object's local position to MoveTo over Duration seconds from where it stood
 * when fired; stopping either restores that start position or places it at MoveTo, depending on
 * Revert.
 */
using UnityEngine;

[USequencerFriendlyName("Play Animation with relative position")]
[USequencerEvent("Animation/Play Animation with relative position")]
public class USPlayAnimRelativeEvent : USEventBase
{
    public bool Revert = false;
    private Vector3 OriginPos = Vector3.zero;
    public Vector3 MoveTo = Vector3.zero;
    private float remain = 1f;

    public override void FireEvent()
    {
        if (Duration <= 0)
        {
            Main.LogError("Error Duration, Using default value = 0.5f");
            Duration = 0.5f;
        }
        if (AffectedObject != null)
        {
            OriginPos = AffectedObject.transform.localPosition;
            remain = Duration;
        }
    }

    public override void ProcessEvent(float deltaTime)
    {
        if (!AffectedObject || remain <= 0) return;

        Vector3 diff = MoveTo - AffectedObject.transform.localPosition;
        // The remaining gap is divided by the time left, so going from x=0 to 10 over 1s in 0.25s
        // steps moves 2.5 each step.
        AffectedObject.transform.localPosition += (diff / remain) * deltaTime;

        remain -= deltaTime;

        // Snaps exactly onto MoveTo so the final step leaves no leftover drift.
        if (remain <= 0)
        {
            AffectedObject.transform.localPosition = MoveTo;
        }
    }

    public override void StopEvent()
    {
        if (!AffectedObject) return;

        if (Revert)
        {
            AffectedObject.transform.localPosition = OriginPos;
        }
        else
        {
            AffectedObject.transform.localPosition = MoveTo; 
        }
    }
}
