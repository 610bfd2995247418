/*
 * A modal popup with text, up to three buttons and a close button, shown in layout 4 (middle
 * button) or 5 (left and right). ShowDialog formats the text and calls ShowWin to lay out labels
 * and activate the object, then stores callbacks. One overload takes a ButtonDelegate, told true
 * by left or middle and false by right; the other takes one VoidCallback per button. Each button
 * runs two handlers in order: the shared OnOK, OnCancel or OnClose, then its own Btn*OnClick.
 * Every path hides the object, and OnDisable then updates UITipManager.dialogCount and shows the
 * guide again.
 */
using System;
using UnityEngine;

/// <summary>
/// 弹出提示.
/// </summary>
public class UITipDialog : MonoBehaviour
{
	public delegate void ButtonDelegate(bool IsLeftOnClick);
	/// <summary>
	/// Set by the first ShowDialog overload and cleared around its call, so it fires at most once
	/// per showing.
	/// </summary>
	private ButtonDelegate OnButtonOnClickEvent=null;
	
	private VoidCallback ButtonLeftAction=null;
	private VoidCallback ButtonRightAction=null;
	private VoidCallback ButtonMiddleAction=null;
	private VoidCallback ButtonCloseAction=null;
	
	private TipDialogInfo info = new TipDialogInfo();
	private UILabel lblContent;
	private GameObject leftBtn, rightBtn, closeBtn, midBtn;
	Transform dialog, bg;
	
	
	TweenScale tweenScale;
	
	private string url;
	
	public string Url
	{
		get{return url;}
		private set
		{
			// Colour is reset to white first, so a dialog without a link never keeps the green of
			// an earlier one.
			lblContent.color = Color.white;
			if (string.IsNullOrEmpty(value))
			{
				url = value;
				return;
			}
			int i = value.IndexOf("<http://");
			if (i < 0)
			{
				url = null;
				return;
			}
			int e = value.IndexOf(">", i + 1);
			if (e < 0)
			{
				url = null;
				return;
			}
			
			// Takes the characters between '<' and the next '>'. With '<' at index 3 and '>' at 20
			// this is Substring(4, 16), which ends just before '>'.
			url = value.Substring(i + 1, e - i - 1);
			lblContent.color = new Color(51f/255f, 1f, 51f/255f);
		}
		
	}
	public System.Action<string> OnClickUrl;
	//初始化
	void InitItem()
	{
		tweenScale = gameObject.GetComponent<TweenScale>();
		Transform panel = transform.FindChild("panel");
		lblContent = panel.FindChild("content").GetComponent<UILabel>();
		// When a link is set, a click on the text fires OnClickUrl once with it and then clears
		// it, so each dialog needs its handler set again.
		UIEventListener.Get(lblContent.gameObject).onClick = go =>
		{
			if(!string.IsNullOrEmpty(url))
			{
				if(OnClickUrl!=null)
					OnClickUrl(url);
				OnClickUrl = null;
			}
		};
		
		dialog = panel.FindChild("dialog");
		bg = panel.FindChild("BG");
		leftBtn = dialog.FindChild("left").gameObject;
		// The shared handler is assigned with =, which replaces any earlier list, so it runs
		// first; the per-button handler is added after it.
		UIEventListener.Get(leftBtn).onClick=OnOK;
		UIEventListener.Get(leftBtn).onClick+=BtnLeftOnClick;
		
		midBtn = dialog.FindChild("mid").gameObject;
		UIEventListener.Get(midBtn).onClick=OnOK;
		UIEventListener.Get(midBtn).onClick+=BtnMiddleOnClick;
		
		rightBtn = dialog.FindChild("right").gameObject;
		// Right acts as cancel: its shared handler reports false to the ButtonDelegate.
		UIEventListener.Get(rightBtn).onClick=OnCancel;
		UIEventListener.Get(rightBtn).onClick+=BtnRightOnClick;
		
		closeBtn = dialog.FindChild("close").gameObject;
		// Close reports nothing to the ButtonDelegate and only drops it.
		UIEventListener.Get(closeBtn).onClick=OnClose;
		UIEventListener.Get(closeBtn).onClick+=BtnCloseOnClick;
	}
	public void OnInit()
	{
		InitItem();
	}
	/// <summary>
	/// 取消按钮.
	/// </summary>
	/// <param name="go">Go.</param>
	void OnCancel(GameObject go)
	{
		gameObject.SetActive(false);
		if(OnButtonOnClickEvent != null)
		{
			OnButtonOnClickEvent(false);
			OnButtonOnClickEvent = null;
		}
		// Every button path sets the camera depth back to 0, undoing the 2 that the first
		// ShowDialog overload set.
		SetCameraDepth(0);
	}
	
	void SetCameraDepth(int depth)
	{
		try
		{
			// The camera is looked up by name on each call, and any exception, such as a missing
			// Camera component, is swallowed.
			GameObject _2DCamera = GameObject.Find("2DCamera");
			if(_2DCamera!=null)
			{
				_2DCamera.GetComponent<Camera>().depth = depth;
			}
		}
		catch(Exception)
		{   
			
		}
	}
	/// <summary>
	/// 关闭按钮.
	/// </summary>
	/// <param name="go">Go.</param>
	void OnClose(GameObject go)
	{
		gameObject.SetActive(false);
		OnButtonOnClickEvent = null;
		SetCameraDepth(0);

	}
	
	/// <summary>
	/// 点击确认按钮.
	/// </summary>
	/// <param name="go">Go.</param>
	void OnOK(GameObject go)
	{
		SetCameraDepth(0);
		gameObject.SetActive(false);
		if(OnButtonOnClickEvent != null)
		{
			// Copying and clearing before the call lets the callback open a new dialog with a new
			// delegate without it being wiped afterwards.
			ButtonDelegate callback = OnButtonOnClickEvent;
			OnButtonOnClickEvent = null;
			callback(true);
		}
	}
	
	void BtnLeftOnClick(GameObject go)
	{
		if(ButtonLeftAction != null)
		{
			// All four actions are cleared before the chosen one runs, so leftovers from this
			// showing never fire later and the action may show a new dialog.
			VoidCallback action = ButtonLeftAction;
			ButtonLeftAction = null;
			ButtonRightAction = null;
			ButtonMiddleAction = null;
			ButtonCloseAction = null;
			SetCameraDepth(0);
			gameObject.SetActive(false);
			action();
		}
	}
	
	void BtnRightOnClick(GameObject go)
	{
		if(ButtonRightAction != null)
		{
			VoidCallback action = ButtonRightAction;
			ButtonLeftAction = null;
			ButtonRightAction = null;
			ButtonMiddleAction = null;
			ButtonCloseAction = null;
			SetCameraDepth(0);
			gameObject.SetActive(false);
			action();
		}
	}
	
	void BtnMiddleOnClick(GameObject go)
	{
		if(ButtonMiddleAction != null)
		{
			VoidCallback action = ButtonMiddleAction;
			ButtonLeftAction = null;
			ButtonRightAction = null;
			ButtonMiddleAction = null;
			ButtonCloseAction = null;
			SetCameraDepth(0);
			gameObject.SetActive(false);
			action();
		}
	}
	
	void BtnCloseOnClick(GameObject go)
	{
		if(ButtonCloseAction != null)
		{
			VoidCallback action = ButtonCloseAction;
			ButtonLeftAction = null;
			ButtonRightAction = null;
			ButtonMiddleAction = null;
			ButtonCloseAction = null;
			SetCameraDepth(0);
			gameObject.SetActive(false);
			action();
		}
	}

	/// <summary>
	/// Shows the dialog.
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="Dialogtype">Dialogtype.</param>
	/// <param name="leftStr">Left string.</param>
	/// <param name="rightStr">Right string.</param>
	/// <param name="onCallBack">On call back.</param>
	/// <param name="args">Arguments.</param>
	public void ShowDialog(string        content  ,
	                       int           Dialogtype,
	                       string        leftStr   =null,
	                       string        rightStr  =null,
	                       string        midStr    =null,
	                       ButtonDelegate onCallBack=null,
	                       params object[] args)
	{
		// Formatting runs only when args are given; a bad format string is logged and the raw
		// content is shown.
		if(args!=null&&args.Length>0)
		{
			try
			{
				content = string.Format(content,args);
			}
			catch(Exception e)
			{
				Debug.LogException(e);
			}
		}
		// The 2DCamera is raised to depth 2 while this overload's dialog is up.
		SetCameraDepth(2);
		ShowWin(content,Dialogtype,leftStr,rightStr,midStr);
		
		OnButtonOnClickEvent = onCallBack;
		// With the per-button actions cleared, a dialog shown this way reports only through
		// onCallBack.
		ButtonLeftAction   = null;
		ButtonRightAction  = null;
		ButtonMiddleAction = null;
		ButtonCloseAction  = null;
	}
	
	public void ShowDialog(string        content  ,
	                       int           Dialogtype,
	                       string        leftStr   =null,
	                       string        rightStr  =null,
	                       string        midStr    =null,
	                       VoidCallback BtnLeftCallBack =null,
	                       VoidCallback BtnRightCallBack=null,
	                       VoidCallback BtnMidCallBack  =null,
	                       VoidCallback BtnCloseCallBack=null,
	                       params object[] args)
	{
		if(args!=null&&args.Length>0)
		{
			try
			{
				content = string.Format(content,args);
			}
			catch(Exception e)
			{
				Debug.LogException(e);
			}
		}
		ShowWin(content,Dialogtype,leftStr,rightStr,midStr);

		// A null argument leaves its button with only the shared handler.
		ButtonRightAction  = BtnRightCallBack;
		ButtonLeftAction   = BtnLeftCallBack;
		ButtonMiddleAction = BtnMidCallBack;
		ButtonCloseAction = BtnCloseCallBack;
	}

	/// <summary>
	/// Shows the window.
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="type">Type.</param>
	/// <param name="left">Left.</param>
	/// <param name="right">Right.</param>
	/// <param name="mid">Mid.</param>
	void ShowWin(string content,int type,string left,string right,string mid)
	{
		try
		{
			gameObject.SetActive(true);
			if (info == null)
			{
				return;
			}
			
			if (tweenScale)
			{
				tweenScale.Play(true);
				tweenScale.Reset();
			}
			// Types other than 4 and 5 only activate the object and leave the buttons and the
			// stored texts as they were.
			switch(type)
			{
			case 4:
				info.strContent = content;
				info.strMid     = mid;
				lblContent.transform.localScale=new Vector3(20f,20f,1f);
				closeBtn.SetActive(true);
				leftBtn.SetActive(false);
				rightBtn.SetActive(false);
				midBtn.SetActive(true);
				// A null middle label falls back to text 12103; type 5 falls back to 12103 on the
				// left and 15002 on the right.
				if(mid == null)
				{
					info.strMid     = Config.Instance.GetTextById(12103);
				}
				UILabel midLbl =  midBtn.transform.FindChild("Label").GetComponent<UILabel>();
				if (midLbl != null)
				{
					midLbl.text = info.strMid;
				}
				
				dialog.gameObject.SetActive(true);
				// Both layouts hide bg, so AdjustBgWidthByText changes nothing for them.
				bg.gameObject.SetActive(false);
				break;
			case 5:
				info.strContent = content;
				info.strLeft    = left;
				info.strRight   = right;
				lblContent.transform.localScale=new Vector3(20f,20f,1f);
				closeBtn.SetActive(true);
				leftBtn.SetActive(true);
				rightBtn.SetActive(true);
				midBtn.SetActive(false);
				if(left == null)
				{
					info.strLeft    = Config.Instance.GetTextById(12103);
				}
				if(right == null)
				{
					info.strRight   = Config.Instance.GetTextById(15002);
				}
				UILabel leftLbl = leftBtn.transform.FindChild("Label").GetComponent<UILabel>();
				if (leftLbl)
				{
					leftLbl.text = info.strLeft;
				}
				UILabel rightLbl = rightBtn.transform.FindChild("Label").GetComponent<UILabel>();
				if (rightLbl != null)
				{
					rightLbl.text = info.strRight;
				}
				dialog.gameObject.SetActive(true);
				bg.gameObject.SetActive(false);
				break;
			default:
				break;
			}
			
			if (lblContent)
			{
				lblContent.text = info.strContent;
				
				// Setting Url from the shown text picks out any link and recolours the label.
				Url = info.strContent;
			}
			AdjustBgWidthByText();
		}
		catch(Exception e)
		{
			Debug.LogException(e);
		}
	}
	
	void AdjustBgWidthByText()
	{
		if (bg.gameObject.activeSelf)
		{
			int worldLength = lblContent.text.Length;
			
			Vector3 vec = bg.localScale;
			
			// Width grows 33.4 per character plus 66.8 of padding, so 10 characters give 400.8.
			bg.localScale = new Vector3(worldLength * 33.4f + 66.8f, vec.y, vec.z);
		}
	}
	
	void OnEnable()
	{
		// dialogCount counts dialogs that are active. The guide is hidden when a dialog appears
		// and shown again whenever one hides.
		UITipManager.dialogCount++;
		MonoSingleton<GuideMgr>.instance.Hide();
	}
	void OnDisable()
	{
		UITipManager.dialogCount--;
		MonoSingleton<GuideMgr>.instance.ReShow();
	}
}
