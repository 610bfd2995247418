/*
 * Holds tag names as static readonly strings, plus a helper that fetches a component from the
 * tagged object.
 */
using UnityEngine;

public class Tag {
    #region Tag
    public static readonly string Wall = "Wall";
    public static readonly string Obstacle = "Obstacle";
    public static readonly string NPC = "NPC";
    public static readonly string UnTaged = "Untagged";
    // 序列化创建动作1
    public static readonly string Seq1 = "Seq1";
    // 序列化创建动作2
    public static readonly string Seq2 = "Seq2";
    // 序列化创建动作3
    public static readonly string Seq3 = "Seq3";
    // 序列化创建动作4
    public static readonly string Seq4 = "Seq4";

    public static readonly string SceneTip = "SceneTip";

    public static readonly string Guide = "guide";

    public static readonly string GuideRoot = "GuideRoot";

    public static readonly string Manager = "manager";

    public static readonly string Tip = "Tip";

    public static readonly string Ground = "ground";

    public static readonly string BackGround = "Background";
    #endregion


    public static T FindComponent<T>(string tag) where T : Component {
        // FindGameObjectWithTag returns a single object, so only that object's component is
        // checked, and null is returned when no object carries the tag. Unity throws if the tag is
        // not defined in the project.
        GameObject go = GameObject.FindGameObjectWithTag(tag);
        if(go == null) {
            return null;
        }
        return go.GetComponent<T>();
    }
}
