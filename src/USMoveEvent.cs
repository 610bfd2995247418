/*
 * Tweens the affected object in world space by Offset over Duration with iTween, then places it at
 * the end point when the event ends. Offset is not serialized and starts at zero. SetTargetDir
 * sets it and must run before the event fires to take effect.
 */
using UnityEngine;

/// <summary>
/// Desc: An easy move effect.
/// </summary>
[USequencerEvent("Sequence/Move uSequence")]
[USequencerFriendlyName("Move uSequence")]
public class USMoveEvent : USEventBase
{
    public iTween.EaseType EaseType = iTween.EaseType.linear;
    public float Distance = 25f;
    Vector3 Offset = Vector3.zero;
    Vector3 target;

    public override void FireEvent()
    {
        if (AffectedObject != null)
        {
            target = Offset + AffectedObject.transform.position;
            // The end point is computed from the position at fire time, so EndEvent lands on that
            // point even if the object moved meanwhile.
            iTween.MoveTo(AffectedObject, iTween.Hash("time", Duration, "position", target, "easetype", EaseType, "islocal", false));
        }
        else
        {
            Main.LogError("Invalid movable or target : {0}", AffectedObject);
        }
    }

    public override void ProcessEvent(float deltaTime)
    {
    }

    /// <summary>
    /// At the end, the object is put where the move ends: its start plus Offset.
    /// </summary>
    public override void EndEvent()
    {
        if (AffectedObject != null)
        {
            AffectedObject.transform.position = target;
        }
        base.EndEvent();
    }

    public static void SetTargetDir(USSequencer go, Vector3 normalDir)
    {
        // The sequencer or one of its children must carry a USMoveEvent.
        USMoveEvent evt = go.GetComponentInChildren<USMoveEvent>();
        if (evt.AffectedObject != null)
        {
            // Example: direction (1,0,0) with Distance 25 gives Offset (25,0,0). The direction is
            // used as given.
            evt.Offset = normalDir * evt.Distance;
        }
    }
}
