/*
 * Close button window that stops battle video playback, when a BattleVideo instance exists, before
 * closing itself.
 */
using UnityEngine;

public class UIQuitAnim : UIWin
{
    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    private void InitItem()
    {
        GameObject btn_close = transform.Find("Close").gameObject;
        UIEventListener.Get(btn_close).onClick = OnQuitAnim;
    }

    void OnQuitAnim(GameObject go)
    {
        // The quit call is skipped when no battle video is running, but the window still closes.
        if (BattleVideo.instance !=null)
        {
            BattleVideo.instance.Quit();
        }
        UIManager.Instance().CloseWindow(this, null, true);
    }

    protected override void OnOpen(object[] args)
    {
    }
}
