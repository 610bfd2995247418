/*
 * Starts a full-screen iTween camera fade when fired, fading in from opaque or out to opaque over
 * the event's Duration. A zero or negative Duration skips the fade.
 */
using UnityEngine;

[USequencerFriendlyName("FadeInOut")]
[USequencerEvent("CameraEvent/FadeInOut")]
class CameraFade : USEventBase
{
    public bool FadeIn;

    public override void FireEvent()
    {
        if (Duration <= 0)
        {
            return;
        }
        iTween.CameraFadeAdd();
        if (FadeIn)
        {
            iTween.CameraFadeFrom(1, Duration);
        }
        else
        {
            iTween.CameraFadeTo(1, Duration);
        }
    }

    public override void ProcessEvent(float deltaTime)
    {
    }
}
