/*
 * Adds the curve's value at the time into the event to the local z captured on fire. Pausing puts
 * z back to the captured value. Example: with the default curve, z is the original z plus 0.5 at
 * 0.5 s.
 */
using System;
using UnityEngine;

/// <summary>
/// Desc: this event will change gameobject's z position with z-axis animation curve
/// </summary>
[USequencerEvent("CurveEvent/GameObject-Z Controlled by Curve")]
	[USequencerFriendlyName("CurveEffect-z")]
class USCurveEffectZ : USEventBase
{		
	public AnimationCurve ZCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	
	[NonSerialized]
	float originZ;
	
	public override void FireEvent()
	{
		if (AffectedObject == null)
        {
            return;
        }
		
		originZ = AffectedObject.transform.localPosition.z;
	}
	
	public override void ProcessEvent(float deltaTime)
	{
		if (AffectedObject != null)
		{
			float z = ZCurve.Evaluate(deltaTime);
			Vector3 pos = AffectedObject.transform.localPosition;
			pos.z = originZ + z;
			AffectedObject.transform.localPosition = pos;
		}
	}

	public override void PauseEvent()
	{
		Vector3 pos = AffectedObject.transform.localPosition;
		pos.z = originZ;
		AffectedObject.transform.localPosition = pos;
	}
}
