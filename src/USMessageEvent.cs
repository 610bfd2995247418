/*
 * Sequencer event that writes its editable message to the Unity console once when fired and does
 * nothing on later updates.
 */
using UnityEngine;

[USequencerFriendlyName("Log Message")]
[USequencerEvent("Debug/Log Message")]
public class USMessageEvent : USEventBase 
{
    public string message = "Default Message";
    public USMessageEvent()
    {
    }

    public override void FireEvent()
    {
        Debug.Log(message);
    }

    public override void ProcessEvent(float deltaTime)
    {
    }
}
