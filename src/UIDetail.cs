/*
 * Detail popup that shows a name and a detail text and closes when any part of it is clicked. The
 * static AddListener lets another object open this window on click, with texts that are produced
 * at click time.
 */
using System;
using UnityEngine;

public class UIDetail : UIWin
{
	private UILabel name;
    private UILabel detail;

    protected override void OnInit()
    {
        base.OnInit();

        name = transform.FindChild("Show/Name").GetComponent<UILabel>();
        detail = transform.FindChild("Show/Detail").GetComponent<UILabel>();

        UIEventListener.Get(gameObject).onClick = (go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
    }

	protected override void OnOpen(object[] args)
	{
		base.OnOpen(args);
        if (null == args || args.Length < 2)
			return;

        name.text = args[0] as string;
        detail.text = args[1] as string;
	}

    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// func runs on every click, so the popup shows current values. The returned array becomes
    /// args, and its first two entries fill the name and detail labels.
    /// </summary>
    public static void AddListener(GameObject target, Func<string[]> func)
    {
        UIEventListener.Get(target).onClick = (go)=> 
        {
            UIManager.Instance().OpenWindow(WinID.UIDetail,null, func());
        };
    }
}
