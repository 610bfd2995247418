using UnityEngine;

/// <summary>
/// Holds only a delay value; nothing in this class reads it.
/// </summary>
public class DestroyThisTime : MonoBehaviour
{
    /// <summary>
    /// 销毁该对象的时间（不定时）
    /// </summary>
    public float destroyTime;
}
