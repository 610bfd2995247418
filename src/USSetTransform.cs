/*
 * Sequencer event that, when fired, writes any combination of local position, rotation and scale
 * onto the affected object, each only if its Set flag is on. Nothing is animated, and stopping
 * does not restore the previous values.
 */
using UnityEngine;

[USequencerEvent("Sequence/Set Transform")]
[USequencerFriendlyName("Set Transform")]
public class USSetTransform : USEventBase
{
    public bool SetLocalPosition = false;
    public bool SetLocalEulerAngles = false;
    public bool SetLocalScale = false;
    public Vector3 localPosition;
    public Vector3 localEulerAngles;
    public Vector3 localScale;

 	public override void FireEvent()
	{
        if(SetLocalPosition)
        {
            AffectedObject.transform.localPosition = localPosition;
        }

        if(SetLocalEulerAngles)
        {
            AffectedObject.transform.localEulerAngles = localEulerAngles;
        }

        if(SetLocalScale)
        {
            AffectedObject.transform.localScale = localScale;
        }
	}

	public override void ProcessEvent( float deltaTime )
	{
	}

	public override void EndEvent()
	{
	}

	public override void StopEvent()
	{
    }
}
