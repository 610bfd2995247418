/*
 * Sequencer event that sets the global Time.timeScale to TimeScale when fired and calls
 * Battle.Instance.ApplySpeed when the event ends.
 */
using UnityEngine;

[USequencerFriendlyName("Time Scale uSequence")]
[USequencerEvent("Sequence/Time Scale uSequence")]
public class USTimeScale : USEventBase
{
    public float TimeScale = 1;

    public override void FireEvent()
    {
        Time.timeScale = TimeScale;
    }

    public override void ProcessEvent( float deltaTime )
	{
	}

    public override void EndEvent()
    {
        Battle.Instance.ApplySpeed ();
    }
}
