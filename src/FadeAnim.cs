/*
 * Plays a chain of at least two enum-named clips in order on the affected object's Animation.
 * FireEvent resolves the clip names, sets the event Duration to the sum of the clip lengths and
 * starts the first crossfade. ProcessEvent moves curNum through the list by comparing the passed
 * time against each clip's end minus its point. StopEvent resets the counters so a later run
 * starts again from the first entry.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AnimationInfo
{
    public EAnimationClip source;
    public float point;
    public float length;
}

[USequencerFriendlyName("FadeAnimEvent")]
[USequencerEvent("Animation/FadeAnimEvent")]
public class FadeAnimEvent : USEventBase
{
    Animation anim;

    int num = 0;
    int curNum = 0;
    float time = 0;
    float durationTime = 0;
    public List<AnimationInfo> animationInfo = new List<AnimationInfo>();
    private List<string> animSrcs = new List<string>();
    
    public override void FireEvent()
    {
        num = animationInfo.Count;
        if (num < 2)
        {
            Main.LogError("animationInfo数量必须大于等于2！");
            return;
        }

        anim = AffectedObject.GetComponent<Animation>();
        if (!anim)
        {
            Main.LogError("AffectedObject不存在Animation组件");
            return;
        }

        for(int i=0;i<num;i++)
        {
            animSrcs.Insert(i, animationInfo[i].source.ToString());
            if (anim[animSrcs[i]] == null)
            {
                Main.LogError(string.Format("{0} has no anim:{1}", AffectedObject.name, animSrcs[i]));
            }
            durationTime = durationTime + anim.GetClip(animSrcs[i]).length;
        }

        Duration = durationTime;
        anim.CrossFade(animSrcs[0], animationInfo[0].length);
    }

    public override void ProcessEvent(float deltaTime)
    {
        if (!anim)
        {
            return;
        }

        if (curNum < num)
        {
            // Entry curNum stays active until the passed time reaches time plus the clip length
            // minus point, where time is the moment the previous entry ended. For example, clips
            // of length 2 and 3, each with point 0.5, switch at 1.5 and finish at 4.0.
            if (deltaTime < time + anim.GetClip(animSrcs[curNum]).length - animationInfo[curNum].point)
            {
                anim.CrossFade(animSrcs[curNum], animationInfo[curNum].length);
            }
            else
            {
                time = deltaTime;
                curNum++;
            }
        }
    }

    public override void StopEvent()
    {
        if (!AffectedObject || !anim)
        {
            return;
        }
        time = 0;
        curNum = 0;
        durationTime = 0;
    }
}
