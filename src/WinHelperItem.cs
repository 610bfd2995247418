/*
 * Window item that shows itself and plays open animation 0 when opened, and hides when closed.
 */
using UnityEngine;

public class WinHelperItem : WinItem
{
    protected override void OnOpen(object[] args)
    {
        gameObject.SetActive(true);
        PlayOpenAnim(0);
    }

    protected override void OnClose()
    {
        gameObject.SetActive(false);
    }
}
