/*
 * Shows its object on Reset and hides it again destroyTime seconds later.
 */
using UnityEngine;

public class HideThisTime : ResetObject {

    //定时器
    public float destroyTime;

    /// <summary>
    /// 显示
    /// </summary>
    public override void Reset()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        // Cancelling first makes repeated resets restart the countdown instead of stacking hides.
        CancelInvoke("HideFun");//取消上次延迟
        Invoke("HideFun", destroyTime);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    void HideFun()
    {
        gameObject.SetActive(false);
    }

}
