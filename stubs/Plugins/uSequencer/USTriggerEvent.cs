// Stand-in for the sequence trigger event used with uSequencer: when it fires it hands its
// parameter to onTrigger, which the code that plays the sequence sets.
using System;

public class USTriggerEvent : USEventBase
{
    public string param = string.Empty;
    public Action<string> onTrigger;

    public override void FireEvent()
    {
        if (onTrigger != null)
        {
            onTrigger(param);
        }
    }

    public override void ProcessEvent(float runningTime)
    {
    }
}
