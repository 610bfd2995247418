/*
 * Sequencer event that, when fired, tweens the affected object's world position to UIObject's
 * position over Duration and remembers where it started. Stopping cancels the move tween and puts
 * the object back at that start. SetParamters assigns one target transform to every such event
 * under a sequencer, including inactive ones.
 */
using UnityEngine;

[USequencerFriendlyName("Move object to screen")]
[USequencerEvent("Sequence/Move object to screen")]
public class USMoveObjectToScreen : USEventBase
{      
	public Transform UIObject;
	
	[System.NonSerialized]
	Vector3 origin;
 	public override void FireEvent()
	{
		if (AffectedObject == null)
			return;
		
		origin = AffectedObject.transform.position;
		if(AffectedObject.layer != Utils.LayerUI)
			Main.LogError("TODO");

		if (UIObject == null) {
			return;
		}
		
		iTween.MoveTo(AffectedObject, UIObject.position, Duration);	
	}
	
	public override void ProcessEvent( float deltaTime )
	{
	}
	
	public override void EndEvent()
	{
	}

	public override void StopEvent()
	{
		if (AffectedObject == null)
			return;
		iTween.Stop(AffectedObject, "move");
		AffectedObject.transform.position = origin;
	}

	public static void SetParamters(USSequencer us, Transform target) {
		if (us == null) {
			return;
		}
		USMoveObjectToScreen[] events = us.GetComponentsInChildren<USMoveObjectToScreen>(true);
		if (events == null) {
			Main.LogError("Missing event: USMoveObjectToScreen");
			return;
		}
		for (int i=0; i<events.Length; ++i) {
			events[i].UIObject = target;
		}
	}
}
