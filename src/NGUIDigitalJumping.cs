/*
 * Counts a number shown in an NGUI label from From to To over Duration. FireEvent splits the
 * label's current text so that the field at TargetIndex can be replaced and the text around it
 * kept as prefix and suffix, then shows From, or To at once when Duration is not positive.
 * ProcessEvent interpolates each frame, and both EndEvent and StopEvent leave To showing. When the
 * label is missing or parsing fails, the label stays null and later callbacks do nothing.
 */
using System;
using System.Text;
using UnityEngine;

[USequencerFriendlyName("DigitalJumping")]
[USequencerEvent("NGUI/DigitalJumping")]
class NGUIDigitalJumping : USEventBase
{
    public int From;
    public int To;
    public int Step = 10;
    public string Separator = string.Empty;
    public int TargetIndex;

    UILabel label;
    string suffix = string.Empty;
    string prefix = string.Empty;

    /// <summary>
    /// Only Separator[0] splits the text, but the whole Separator string is put back between
    /// fields. With an empty Separator, prefix and suffix keep their current values (empty at
    /// first), so the whole text is replaced. Example: Separator "/", TargetIndex 1 and text
    /// "3/50/x" give prefix "3/" and suffix "/x".
    /// </summary>
    bool Parse(string text)
    {
        if (Separator.Length == 0)
        {
            return true;
        }
        string[] strs = text.Split(Separator[0]);
        // Fails when the text has fewer than TargetIndex + 1 fields.
        if (strs == null || TargetIndex >= strs.Length)
        {
            return false;
        }
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < TargetIndex; i++)
        {
            sb.Append(strs[i]);
            sb.Append(Separator);
        }
        prefix = sb.ToString();

        StringBuilder sb2 = new StringBuilder();
        for (int i = TargetIndex + 1; i < strs.Length; i++)
        {
            sb2.Append(Separator);
            sb2.Append(strs[i]);
        }
        suffix = sb2.ToString();

        return true;
    }

    public override void FireEvent()
    {
        label = AffectedObject.GetComponent<UILabel>();
        if (!label)
        {
            Main.LogError("NGUI/DigitalJumping must assign to an UILabel object!");
            return;
        }
        if (!Parse(label.text))
        {
            Main.LogError("Ensure the UILabel target!");
            label = null;
            return;
        }

        if (Duration <= 0)
        {
            label.text = prefix + To.ToString() + suffix;
        }
        else
        {
            label.text = prefix + From.ToString() + suffix;
        }
    }

    public override void ProcessEvent(float deltaTime)
    {
        if (label == null)
        {
            return;
        }

        if (Duration > 0)
        {
            // Linear and truncated toward zero. Example: From 0, To 100, Duration 2 and deltaTime
            // 0.5 give (int)(0.25 * 100) + 0 = 25.
            label.text = prefix + Convert.ToString((int)(deltaTime / Duration * (To - From)) + From) + suffix;
        }
    }

    public override void EndEvent()
    {
        if (label == null)
        {
            return;
        }
        label.text = prefix + To.ToString() + suffix;
    }

    public override void StopEvent()
    {
        if (label == null)
        {
            return;
        }
        label.text = prefix + To.ToString() + suffix;
    }
}
