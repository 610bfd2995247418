/*
 * Loads an audio clip by package and name through ResourceMgr and plays it once per run of the
 * event. The loader's callback creates a temporary child object of this event at the camera's
 * local position and adds a non-looping AudioSource with zero pan level. It then sets Duration to
 * the clip length and destroys the object after that length. StopEvent clears the played flag so
 * that a later fire plays again.
 */
using System;
using UnityEngine;

// Event definition
[USequencerEvent("Audio/PlayAudioEx")]
[USequencerFriendlyName("PlayAudio")]
public class SeqPlayAudioEvent : USEventBase
{
    public string package;
    public string audioName;

    AudioClip audioClip;
    bool played = false;

	public SeqPlayAudioEvent()
	{
	}
	
	void PlayAudio()
	{
        if (string.IsNullOrEmpty(audioName))
        {
            return;
        }

        if (ResourceMgr.Instance)
        {
            // The clip arrives through a callback, so Duration and playback change only once
            // loading completes. Nothing plays when ResourceMgr has no instance.
            ResourceMgr.Instance.GetResource(package, audioName, delegate(UnityEngine.Object ret)
            {
                audioClip = ret as AudioClip;

                if (!audioClip)
                {
                    Main.LogError("Can't find resouce:{0}.{1}", package, audioName);
                    return;
                }

                GameObject go = new GameObject("Audio:" + audioClip.name);
                CameraControl ctrl = Main.instance.CameraCtrl;
                go.transform.parent = transform;
                go.transform.localPosition = ctrl.ControledCamera.transform.localPosition;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;

                AudioSource source = go.AddComponent<AudioSource>();
                source.clip = audioClip;
                source.volume = 1.0f;
                source.loop = false;
                source.panLevel = 0.0f;

                // Overwrites the event's Duration with the clip's length in seconds.
                Duration = audioClip.length;

                PlayAudio(source);
                GameObject.Destroy(go, audioClip.length);
            });        
        }
    }

    public override void FireEvent()
    {
        if (played)
        {
            return;
        }
        // played is set before the null check, so a fire with no affected object still counts as
        // played until StopEvent.
        played = true;
        if (AffectedObject == null)
        {
            Main.LogError("AffectedObject is null!!!");
            return;
        }
        PlayAudio();
    }

    public override void ProcessEvent(float deltaTime)
    {
    }

    public override void StopEvent()
    {
        played = false;
    }

    private void PlayAudio(AudioSource audio)
    {
        Utils.PlayAudio(audio);
    }
}
