/*
 * Sequencer event that uses iTween to shake target, which defaults to the main camera, by X and Y
 * amounts. The shake lasts Duration, or one second when Duration is not positive. The local
 * position saved before shaking is restored on completion and again on stop or undo, the latter
 * only while AffectedObject exists.
 */
using UnityEngine;

[USequencerEvent("ShakeCamera/USShakeCamera")]
[USequencerFriendlyName("ShakeCamera")]
public class USShakeCamera : USEventBase
{
	public float Y = 0.4f;
	public float X = 0.3f;
	public GameObject target;
	private Vector3 savePos;

	public override void FireEvent()
	{
		if( !target && Camera.main)
			target = Camera.main.gameObject;

		try
		{
			savePos = target.transform.localPosition;
			System.Action<iTween, object> callback = 
				(iTween itw, object obj)=>{
				target.transform.localPosition = savePos;
			};
			iTween.ShakePosition (target, iTween.Hash ("amount", new Vector3(X, Y, 0), "time", (Duration <= 0) ? 1 : Duration, "oncomplete", callback));
		}catch(System.Exception ex)
		{
			UnityEngine.Debug.LogException(ex);
		}
	}

	public override void ProcessEvent( float runningTime )
	{
	}

	public override void StopEvent()
	{
		UndoEvent();
	}

	public override void UndoEvent ()
	{
		if( !AffectedObject )
			return;
		if(target)
		{
			target.transform.localPosition = savePos;
		}
	}
}
