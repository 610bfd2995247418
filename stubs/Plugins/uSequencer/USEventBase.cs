// Stand-in for uSequencer's USEventBase, the base of every timeline event: a component on a child
// of a timeline (USTimelineEvent) with a FireTime and a Duration. The sequencer calls FireEvent at
// FireTime, ProcessEvent with the time into the event while it runs, EndEvent at its end,
// StopEvent when the sequence stops and UndoEvent when playback runs back past it.
using UnityEngine;

public abstract class USEventBase : MonoBehaviour
{
    public float FireTime;
    public float Duration;

    /// <summary>
    /// The container this event's timeline belongs to (the nearest one above it).
    /// </summary>
    public USTimelineContainer TimelineContainer
    {
        get { return Above<USTimelineContainer>(); }
    }

    /// <summary>
    /// The object the event's timeline container drives, read afresh on each use so that a
    /// retargeted container is followed.
    /// </summary>
    public GameObject AffectedObject
    {
        get
        {
            USTimelineContainer container = TimelineContainer;
            if (container == null)
            {
                return null;
            }
            Transform affected = container.AffectedObject;
            return affected != null ? affected.gameObject : null;
        }
    }

    internal USSequencer Sequence
    {
        get { return Above<USSequencer>(); }
    }

    // The nearest T on an object above this event's.
    T Above<T>() where T : Component
    {
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public abstract void FireEvent();

    public abstract void ProcessEvent(float runningTime);

    public virtual void EndEvent()
    {
    }

    public virtual void StopEvent()
    {
    }

    public virtual void UndoEvent()
    {
    }

    public virtual void PauseEvent()
    {
    }
}
