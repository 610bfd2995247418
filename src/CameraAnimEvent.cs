/*
 * Abstract base for camera sequence events. It works out the transform they act on, which is the
 * Controller's transform when one is set and otherwise the sequence's affected object. Its own
 * fire and process callbacks do nothing, so subclasses supply the behavior.
 */
using UnityEngine;

internal abstract class CameraAnimEvent : USEventBase
{
    public enum AttachType
    {
        Bind,
        Align,
    }

    public AttachType Attach;
    public CameraControl Controller;

    Transform affected;

    protected CameraAnimEvent() { }

    protected Transform AffectTarget
    {
        get
        {
            // The resolved transform is cached. A destroyed one tests false here and is resolved
            // again.
            if (affected)
            {
                return affected;
            }
            if (Controller == null)
            {
                affected = AffectedObject ? AffectedObject.transform : null;
            }
            else
            {
                affected = Controller ? Controller.transform : null;
            }
            if (affected == null)
            {
                Main.LogError("Invalid target.");
            }
            return affected;
        }
    }

    public override void FireEvent()
    {

    }

    public override void ProcessEvent(float deltaTime)
    {

    }

}
