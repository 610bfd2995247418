/*
 * Fades the alpha of every NGUI widget under the affected object along a curve. FireEvent collects
 * the widgets once. ProcessEvent samples the curve at the time into the event and writes the
 * clamped value into each widget's alpha, keeping each widget's own RGB.
 */
using System;
using UnityEngine;

[USequencerFriendlyName("ChangeColor")]
[USequencerEvent("NGUI/ChangeColor")]
public class NGUIChangeColorEvent : USEventBase
{
    public string colorPropName = string.Empty;
    public AnimationCurve fadeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1), new Keyframe(3, 1), new Keyframe(4, 0));

    public Color color = Color.black;
    UIWidget[] targets;

    public override void FireEvent()
    {
        try
        {
            if (!AffectedObject)
            {
                return;
            }

            targets = AffectedObject.GetComponentsInChildren<UIWidget>();
            if (targets.Length == 0)
            {
                Main.LogError(string.Format("USFadeEvent:{0} 's AffectedObject:{1} has no UIWidgets", this.name, AffectedObject.name));
                return;
            }
        }
        catch (Exception err)
        {
            Debug.LogException(err);
            // Clearing targets on a failure makes every later ProcessEvent return at once, just as
            // an empty widget array does.
            targets = null;
        }
    }

    public override void ProcessEvent(float deltaTime)
    {
        if (targets == null || targets.Length == 0)
        {
            return;
        }
        // With the default curve, alpha rises from 0 to 1 over the first second, holds until 3 s
        // and falls back to 0 at 4 s.
        float colorValueA = fadeCurve.Evaluate(deltaTime);
        color.a = Mathf.Clamp(colorValueA, 0, 1);
        for (int i = 0; i < targets.Length; i++)
        {
            var widget = targets[i];
            var oldColor = widget.color;
            widget.color = new Color(oldColor.r, oldColor.g, oldColor.b, color.a);
        }
    }
}
