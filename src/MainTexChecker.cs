/*
 * Runs TextureMgr.CheckRepeating on the _MainTex slot of the attached Renderer at start.
 */
using UnityEngine;

public class MainTexChecker : MonoBehaviour
{

    void Start()
    {
        // 重复贴图检测
        TextureMgr.CheckRepeating(gameObject.GetComponent<Renderer>(), "_MainTex");
    }
}
