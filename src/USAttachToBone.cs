/*
 * Snaps the affected object to a bone of targetModel when fired and puts it back on stop or undo.
 * OnlyPos copies the bone's world position, PosRotate also copies its rotation, and Bind reparents
 * the object under the bone. The old position, rotation or parent is saved in fields for
 * UndoEvent. UndoEvent picks its branch by type again, so type must not change between fire and
 * undo.
 */
using System;
using UnityEngine;

[USequencerEvent("Attach/Attach To Bone")]
[USequencerFriendlyName("Attach To Bone")]
public class USAttachToBone : USEventBase
{
    public enum Type
    {
        OnlyPos,
        PosRotate,
        Bind,
    }
    public Type type;
    public Model.Bone bone;
    public Model targetModel;

    Transform originalParent;
	Vector3 savePos;
	Vector3 saveRotation;

    public override void FireEvent()
    {
        if (!targetModel)
        {
            Main.LogError("USAttachToBone has no target!!");
            return;
        }
        Transform tmpBonePoint = targetModel.GetBone(bone);
        if (!tmpBonePoint)
        {
            Main.LogError("Can't find bone:{0} at model {1}", bone, targetModel);
            return;
        }

		Transform comp = AffectedObject.transform;

        switch (type)
        {
            case Type.OnlyPos:
                savePos = comp.position;
                comp.position = tmpBonePoint.position;
                break;
            case Type.PosRotate:
                savePos = comp.position;
                comp.position = tmpBonePoint.position;
                saveRotation = comp.eulerAngles;
                comp.rotation = tmpBonePoint.rotation;
                break;
            case Type.Bind:
                originalParent = comp.parent;
				savePos = comp.localPosition;
				saveRotation = comp.localEulerAngles;
                // Passing false keeps the local position and rotation, so the object keeps its old
                // local offset, now measured from the bone.
                comp.SetParent(tmpBonePoint, false);
                break;
        }
    }

    public override void ProcessEvent(float deltaTime)
    {

    }

    public override void StopEvent()
    {
        UndoEvent();
    }

    public override void UndoEvent()
    {
        if (!AffectedObject)
        {
            return;
        }

        Transform comp = AffectedObject.transform;

        switch (type)
        {
            case Type.OnlyPos:
                comp.position = savePos;
                break;
            case Type.PosRotate:
                {
                    comp.position = savePos;
                    comp.eulerAngles = saveRotation;
                }
                break;
            case Type.Bind:
                {
                    // The original parent is restored first, because the saved local values were
                    // taken relative to it.
                    comp.SetParent(originalParent, false);
                    comp.localPosition = savePos;
                    comp.localEulerAngles = saveRotation;
                }
                break;
        }
    }
}
