using System;
using UnityEngine;
// Event definition
[USequencerEvent("Dialogue/Bubble Dialogue")]
[USequencerFriendlyName("Bubble Dialogue")]
public class USBubbleDialogue : USEventBase
{
    public bool PrintDialogue = false;
    public AnimationCurve Curve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(1, 1) });

    [NonSerialized]
    string content;
    [NonSerialized]
    int printLength;
    [NonSerialized]
    Vector3 posOffset;
    [NonSerialized]
    Vector3 scale;
    [NonSerialized]
    PopTip tip;
    [NonSerialized]
    float elapsedTime;

    /// <summary>
    /// content, posOffset and scale come only from SetParams, which finds the event on the sequence
    /// object or its children.
    /// </summary>
    public override void FireEvent()
    {
        if (AffectedObject == null)
        {
            return;
        }
        elapsedTime = 0;
        printLength = 0;
        Transform trans = AffectedObject.transform;
        tip = PopTip.Create(trans, posOffset, scale);
        if (!PrintDialogue)
        {
            tip.SetText(content);
        }
    }

    public override void ProcessEvent(float deltaTime)
    {
        // deltaTime is already the time into the event, so the curve is sampled at it directly.
        if (PrintDialogue && printLength < content.Length)
        {
            elapsedTime = deltaTime;
            float curveValue = Curve.Evaluate(elapsedTime);
            // A curve value at or below zero prints nothing that frame, which includes the default
            // curve at time 0.
            if (curveValue <= 0)
            {
                Main.LogError("Error curve evaluate.");
                return;
            }
            if (curveValue > 1)
            {
                curveValue = 1;
            }
            // The shown length is the curve fraction of the content, truncated. For 20 characters
            // at 0.55, 11 are shown.
            int position = (int)(content.Length * curveValue);
            string str = content.Substring(0, position);
            tip.SetText(str);
            printLength = str.Length;
        }
    }

    public override void StopEvent()
    {
        // The tip is created in FireEvent, so there may be none to destroy.
        if (tip != null)
        {
            GameObject.Destroy(tip.gameObject);
        }
        tip = null;
    }

    public static void SetParams(USSequencer seq, string content, Vector3 posOffset, Vector3 scale)
    {
        USBubbleDialogue bubble = seq.GetComponentInChildren<USBubbleDialogue>();
        if (bubble == null)
        {
            Main.LogError("Fail to get USBubbleDialogue sequence event");
            return;
        }
        bubble.posOffset = posOffset;
        bubble.scale = scale;
        bubble.content = content;
    }
}
