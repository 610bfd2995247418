/*
 * Base for components that GuideStep.Begin calls with the step, so they can rewrite its targetPath
 * before the target is resolved.
 */
using UnityEngine;
using EventID;

public abstract class SetGuideTarget : MonoBehaviour
{
    protected GuideStep guideStep;
    public void SetTargetPath(GuideStep step)
    {
        guideStep = step;
        FindTargetPath();
    }
    protected abstract void FindTargetPath();
}
