/*
 * Sequencer event that stops the AudioSource on its affected object when fired, logging a message
 * and returning early if the object or that component is absent.
 */
using UnityEngine;

[USequencerFriendlyName("Stop Audio")]
[USequencerEvent("Audio/Stop Audio")]
public class USStopAudioEvent : USEventBase
{
	public override void FireEvent()
	{
		if(!AffectedObject)
		{
			Debug.Log("USSequencer is trying to play an audio clip, but you didn't give it Audio To Play from USPlayAudioEvent::FireEvent");
			return;
		}
		
		AudioSource audioSource = AffectedObject.GetComponent<AudioSource>();
		
		if(!audioSource)
		{
			Debug.Log("USSequencer is trying to play an audio source, but the GameObject doesn't contain an AudioClip from USPlayAudioEvent::FireEvent");
			return;
		}
		
		audioSource.Stop();
	}

	/// <summary>
	/// Stopping happens once on fire, so updates do nothing.
	/// </summary>
	public override void ProcessEvent(float deltaTime){}
}
