/*
 * Plays clips from the object's Animation one after another, choosing each at random by per-clip
 * integer weights, and schedules the next pick when the current clip ends. A context-menu command
 * fills the lists from the component's clips and gives every clip weight 1.
 */
using UnityEngine;
using System.Collections.Generic;

internal class RandomAnimations : MonoBehaviour
{

    [SerializeField]
    string[] animationClips;
    [SerializeField]
    int[] animationClipWeight;
    int totalWeights = 0;
    Animation ani;

    /// <summary>
    /// Walks the running sum of weights and returns the first index whose sum reaches weight. With
    /// weights 1 and 3, a weight of 2.5 passes 1 and stops at 4, giving index 1. Values above the
    /// total fall back to 0.
    /// </summary>
    public int GetAnimationClipByWeight(float weight)
    {
        float calWeights = 0;
        for (int i = 0; i < animationClipWeight.Length; i++)
        {
            calWeights += animationClipWeight[i];
            if (weight <= calWeights)
            {
                return i;
            }

        }
        return 0;
    }
    [ContextMenu("自动生成动画名称以及权重列表")]
    void GenerateClipList()
    {
        ani = gameObject.GetComponent<Animation>();
        List<string> lstClips = new List<string>();
        var iter = ani.GetEnumerator();
        while (iter.MoveNext())
        {
            AnimationState state = iter.Current as AnimationState;
            if (state != null && state.clip != null)
            {
                lstClips.Add(state.clip.name);
            }
        }
        animationClips = lstClips.ToArray();
        animationClipWeight = new int[animationClips.Length];
        for (int i = 0; i < animationClipWeight.Length; i++)
        {
            animationClipWeight[i] = 1;
        }
    }

    // Use this for initialization
    void Start()
    {
        ani = gameObject.GetComponent<Animation>();
        // The loop starts only when both lists are non-empty and of equal length; otherwise no
        // clip is ever picked.
        if (ani != null && animationClips.Length > 0 && animationClipWeight.Length == animationClips.Length)
        {
            for (int i = 0; i < animationClipWeight.Length; i++)
            {
                totalWeights += animationClipWeight[i];
            }
            InvokeUpdate();
        }
    }

    void InvokeUpdate()
    {
        if (ani == null)
        {
            Main.LogError("Missing animation clips");
            return;
        }
        //母版的任意播放中的动画导致其子克隆无法播放其他动画，这里使用ud范围内的权重来播放，确保打开场景的时候动画丰富
        float ud = UnityEngine.Random.Range(0f, 1f) * totalWeights;
        string clipName = animationClips[GetAnimationClipByWeight(ud)];
        AnimationClip clip = ani.GetClip(clipName);

        if (clip == null)
        {
            Main.LogError("Missing animation clip : {0}", clipName);
            return;
        }
        ani.Play(clipName, PlayMode.StopAll);
        // Reschedules itself by method name after the clip's length, so the chain continues until
        // it is cancelled.
        Invoke("InvokeUpdate", clip.length);
    }

}
