/*
 * Types textToPrint into an NGUI label on the affected object, one character every
 * printRatePerCharacter seconds, or all at once when that rate is not positive. FireEvent shows
 * the label's object and records the previous text in priorText. StopEvent and UndoEvent set
 * currentText back to that record and hide the object. SetPrintText lets code put new text on a
 * sequencer's event before it plays.
 */
using UnityEngine;

[USequencerFriendlyName("PrintText")]
[USequencerEvent("NGUI/PrintText")]
public class NGUIPrintText : USEventBase
{
    public string textToPrint = string.Empty;
    public float printRatePerCharacter;
    UILabel label;

    string priorText = string.Empty;
    string currentText = string.Empty;

    public void Clear()
    {
        if (label)
        {
            label.text = string.Empty;
        }
    }

    public override void FireEvent()
    {
        label = AffectedObject.GetComponent<UILabel>();

        if (!label)
        {
            Main.LogError("NGUI/PrintText must assign to an UILabel object!");
            return;
        }

        priorText = currentText;
        currentText = textToPrint;

        if (printRatePerCharacter <= 0)
        {
            label.text = textToPrint;
        }
        else
        {
            label.text = string.Empty;
        }
        label.gameObject.SetActive(true);
    }

    public override void ProcessEvent(float deltaTime)
    {
        if (!label)
        {
            return;
        }
        if (printRatePerCharacter > 0)
        {
            // Example: a rate of 0.05 and deltaTime 0.23 give index 4, so the first four
            // characters show. From index equal to the length on, the full text stays.
            int index = (int)(deltaTime / printRatePerCharacter);
            if (index < textToPrint.Length)
            {
                label.text = textToPrint.Substring(0, index);
            }
            else
            {
                label.text = textToPrint;
            }
        }
    }

    public override void StopEvent()
    {
        UndoEvent();
    }

    public override void UndoEvent()
    {
        currentText = priorText;
        if (label)
        {
            label.gameObject.SetActive(false);
        }
    }

    public static NGUIPrintText SetPrintText(USSequencer seq, string content)
    {
        if (seq == null)
        {
            Main.LogError("USSequencer is null. Content : {0}", content);
            return null;
        }
        // Takes the first NGUIPrintText on the sequencer's object or its children. When there is
        // none, nothing is set and null is returned.
        NGUIPrintText evt = seq.GetComponentInChildren<NGUIPrintText>();
        if (evt)
        {
            evt.textToPrint = content;
        }
        return evt;
    }
}  
