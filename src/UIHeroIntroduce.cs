/*
 * Shows a name and a detail text, passed as the first two open arguments, and closes when the
 * window itself is clicked.
 */
using UnityEngine;

public class UIHeroIntroduce : UIWin
{
	UILabel name;
	UILabel detail;

	protected override void OnInit()
	{
		base.OnInit ();

		name = transform.FindChild ("Show/Name").GetComponent<UILabel>();
		detail = transform.FindChild ("Show/Detail").GetComponent<UILabel> ();
	
		UIEventListener.Get (this.gameObject).onClick = delegate(GameObject go) 
		{
			UIManager.Instance().CloseWindow(this);
		};
	}

	protected override void OnOpen(object[] args)
	{
		base.OnOpen (args);
		// With fewer than two arguments, the labels keep the text from the previous open; a
		// non-string argument gives null text.
		if ( args == null || args.Length < 2 )
		{
			return;
		}
		name.text = args[0] as string;
		detail.text = args[1] as string;
	}

	protected override void OnClose()
	{
		base.OnClose();
	}
}
