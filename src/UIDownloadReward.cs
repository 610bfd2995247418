/*
 * Reward prompt with a close button and a download button. The download button closes the window
 * and then calls OnDownload, which the opener assigns.
 */
using UnityEngine;

public class UIDownloadReward : UIWin
{
    public System.Action OnDownload;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    private void InitItem()
    {
        UIEventListener.Get(transform.Find("Panel/close").gameObject).onClick = OnClickClose;
        UIEventListener.Get(transform.Find("Panel/ButtonDownload").gameObject).onClick = OnDownloadRes;
    }

    private void OnClickClose(GameObject go)
    {
        UIManager.Instance().CloseWindow(WinID.UIDownloadReward);
    }

    private void OnDownloadRes(GameObject go)
    {
        // Any exception from closing or from the callback, including a null OnDownload, is logged
        // and not passed on. The window is closed before the callback runs.
        try
        {
            UIManager.Instance().CloseWindow(WinID.UIDownloadReward);
            OnDownload();
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }
}
