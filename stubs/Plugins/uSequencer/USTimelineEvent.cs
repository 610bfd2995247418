// Stand-in for uSequencer's USTimelineEvent: a timeline, the child of a timeline container whose
// own children carry the events.
using UnityEngine;

public class USTimelineEvent : MonoBehaviour
{
    public USTimelineContainer TimelineContainer
    {
        get { return transform.parent != null ? transform.parent.GetComponent<USTimelineContainer>() : null; }
    }
}
