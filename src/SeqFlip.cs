/*
 * Turns a card-like NGUI object face down or face up when fired. The card is the transform of the
 * timeline container owned by this event's parent USTimelineEvent. When Flip is set, the children
 * icon, quality, name, count and cover are hidden; otherwise they are shown. The bk sprite
 * switches between two sprite names either way. Processing and stopping do nothing, so the change
 * stays after the event.
 */
using UnityEngine;

[USequencerEvent("AtlasSetting/Flip")]
[USequencerFriendlyName("Flip")]
class SeqFlip : USEventBase
{
    public bool Flip;

    public override void FireEvent()
    {
        FlipCard(Flip);
    }

    void FlipCard(bool isFlip)
    {
        // Requires this event's parent to carry a USTimelineEvent and the card to have all six
        // named children.
        Transform go = base.transform.parent.GetComponent<USTimelineEvent>().TimelineContainer.AffectedObject;
        if (isFlip)
        {
            (go.Find("icon").GetComponent<UISprite>()).gameObject.SetActive(false);
            (go.Find("quality").GetComponent<UISprite>()).gameObject.SetActive(false);
            (go.Find("name").GetComponent<UILabel>()).gameObject.SetActive(false);
            (go.Find("count").GetComponent<UILabel>()).gameObject.SetActive(false);
            go.Find("cover").gameObject.SetActive(false);
            go.Find("bk").GetComponent<UISprite>().spriteName= "pai1";
        }
        else
        {
            (go.Find("icon").GetComponent<UISprite>()).gameObject.SetActive(true);
            (go.Find("quality").GetComponent<UISprite>()).gameObject.SetActive(true);
            (go.Find("name").GetComponent<UILabel>()).gameObject.SetActive(true);
            (go.Find("count").GetComponent<UILabel>()).gameObject.SetActive(true);
            go.Find("cover").gameObject.SetActive(true);
            go.Find("bk").GetComponent<UISprite>().spriteName = "pai2";
        }
    }

    public override void ProcessEvent(float deltaTime)
    {
    }

    public override void StopEvent()
    {
    }
}
