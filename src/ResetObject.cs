using UnityEngine;


/// <summary>
/// 重置管理. 重置节点开始.
/// </summary>
public class ResetObject : MonoBehaviour
{       
    /// <summary>
    /// Base for objects that have a Reset hook; Reset does nothing here.
    /// </summary>
    ResetObject[] resetComponents;

    public virtual void Reset() { }
}
