/*
 * Sequencer event that, when fired, finds an active object by tag and makes it the timeline's
 * affected object. It logs an error when nothing matches and does nothing when tag is empty.
 */
using UnityEngine;

[USequencerEvent("Target/Tag")]
[USequencerFriendlyName("TagTarget")]
public class USTagTarget : USEventBase
{
	//用于查找标签物体的标签
	public string tag = string.Empty;
	private float startTime;

	public override void FireEvent()
	{
		if(string.IsNullOrEmpty(tag))
			return;
		GameObject obj = GameObject.FindWithTag(tag);
		if(!obj)
		{
			Main.LogError(string.Format("can't find gameobject with tag:{0}", tag));
			return;
		}
		TimelineContainer.AffectedObject = obj.transform;
		startTime = Time.time;
	
	}

	public override void ProcessEvent( float deltaTime ) { }

	public override void StopEvent()
	{
		UndoEvent();
	}

	public override void UndoEvent ()
	{
	}
}
