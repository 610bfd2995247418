/*
 * Sequencer event holding three motion-blur flags. Its fire, process and end handlers do no work,
 * and StopEvent only forwards to EndEvent.
 */
using UnityEngine;

[USequencerEvent("ScreenEffectEvent/ScreenEffect")]
[USequencerFriendlyName("ScreenEffect")]
internal class USScreenEffectEvent : USEventBase
{
    //运动模糊
    public bool MotionBlurEnable = true;
    public bool MotionBlurOnStart = true;
    public bool MotionBlurOnStop = false;

    public override void FireEvent()
    {
        if(Duration <= 0)
        {
            return;
        }

    }

    public override void ProcessEvent(float deltaTime)
    {
    }

    public override void EndEvent()
    {
    }

    public override void StopEvent()
    {
        EndEvent();
    }
}
