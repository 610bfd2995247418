/*
 * Runs the main screen: system buttons open windows chosen by their object names, a broadcast
 * banner scrolls text across the screen, and the chat, GM, task and dungeon buttons react to
 * player data and system events. OnInit registers three event listeners that OnDestroy removes. It
 * also assigns the static TeleAction and ad, so other code reaches the most recently initialized
 * main screen through them.
 */
using UnityEngine;
using System;
public class UIMain:UIWin
{
	UILabel lblTeleCast;
	float textWidth = 0f;
	public static Action<string> TeleAction;
	public static VoidCallback TeleMsgEndCallback;
    
	public static GameObject ad;
	Transform btnUiDun;
	
	GameObject btnTask;
	UISpriteAnimation ani;
	public static VoidCallback DeleteAction;
    
	public static void SetTeleEnable(bool b) {
		if (ad != null)
			ad.SetActive(b);
	}

	/// <summary>
	/// Banner x position; it starts at half the screen width.
	/// </summary>
	int curPosX = Screen.width / 2;
	protected override void OnInit() {
		base.OnInit();
		CSystemEventManager.AddListener(ESystemEventType.NewMessage,OnNewMessage);
		CSystemEventManager.AddListener(ESystemEventType.EN_RandomCopy, CheckRandomCopy);
		CSystemEventManager.AddListener(ESystemEventType.OnModelViewChanged, OnModelViewChanged);
		ad = transform.FindChild("Panel/ad_module").gameObject;
		lblTeleCast = ad.transform.FindChild("context/Label").GetComponent<UILabel>();
		TeleAction = (string tip) => {
			lblTeleCast.text = tip;
			// Width is estimated at 20 units per character; the text then moves one unit per call,
			// scheduled every 0.01 seconds.
			textWidth = lblTeleCast.text.Length * 20;
			InvokeRepeating("TeleCastCallBack",0.01f,0.01f);
		};
        
		ad.SetActive(false);
        
		// Runs before the chat, GM and task handlers are set, so if those buttons carry
		// UIButtonColor, their later onClick assignments replace the generic one.
		InitButtons();
        
		GameObject chatObj = transform.FindChild("Panel/btnChat").gameObject;
		ani = chatObj.GetComponentInChildren<UISpriteAnimation>();
		UISprite bg = chatObj.transform.FindChild("BG").GetComponent<UISprite>();
		ani.enabled = false;
		UIEventListener.Get(chatObj).onClick=(go)=>{
			ani.Reset();
			ani.enabled = false;
			bg.spriteName = "liaotianhui";
			UIManager.Instance().OpenWindow(WinID.UIChat);
		};

		btnUiDun = transform.FindChild("Panel/Buttons/UIDun/Activity");
		int level = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.gm_level;
		GameObject btnGM = transform.FindChild("Panel/btnGM").gameObject;
		btnGM.SetActive(level > 0);
		UIEventListener.Get(btnGM).onClick=(go)=>{
			UIManager.Instance().OpenWindow(WinID.UIGM);
		};

		btnTask = transform.FindChild("Panel/Task/btnTask").gameObject;
		UIEventListener.Get(btnTask).onClick = (go) => {
			MonoSingleton<DunData>.instance.RequestWorldMapData(()=>{
				UIManager.Instance().OpenWindow(WinID.UITaskShortCut,null,TaskTabType.Task);
			});
		};
	}
    
	void OnDestroy()
	{
		CSystemEventManager.RemoveListener(ESystemEventType.NewMessage,OnNewMessage);
		CSystemEventManager.RemoveListener(ESystemEventType.EN_RandomCopy, CheckRandomCopy);
		CSystemEventManager.RemoveListener(ESystemEventType.OnModelViewChanged, OnModelViewChanged);
	}

	void OnModelViewChanged(object type)
	{
		// The task button shows only while the view type is Max.
		if((int)type != (int)ModelViewType.Max) {
			btnTask.SetActive(false);
		} else {
			btnTask.SetActive(true);
		}
	}

	void OnNewMessage(object o) {
		if (!UIChat.opened)
			ani.enabled = true;
	}
    
	protected override void OnOpen(object[] args) {
		base.OnOpen(args);
		CheckRandomCopy();
	}

	void CheckRandomCopy(object o = null)
	{
		// An existing child named activity counts as the effect already being present; the effect
		// is added while copies remain and removed when the count is zero.
		Transform trans = btnUiDun.transform.FindChild("activity");
		if (MonoSingleton<ActDataManager>.instance.randomCopy.CopyNum != 0) {
			if (trans == null) {
				Magic.PlayMagic("activity", "@", btnUiDun, GamePoolType.Temp, 0, null);
			}
		} else {
			if (trans != null)
				Destroy(trans.gameObject);
		}
	}
    
	void TeleCastCallBack() {
		curPosX--;
		// On a 720-wide screen with 10 characters, textWidth is 200, so scrolling stops once x
		// passes -560; x then resets to 560, the text clears and TeleMsgEndCallback runs.
		if (curPosX < -1 * (Screen.width / 2 + textWidth)) {
			curPosX = (int)(Screen.width / 2 + textWidth);
			lblTeleCast.text = string.Empty;
			CancelInvoke("TeleCastCallBack");
			if (TeleMsgEndCallback != null) {
				TeleMsgEndCallback();
			}
		}
		lblTeleCast.transform.localPosition = new Vector3(curPosX, -3, -1);
	}
    
	void InitButtons()
	{
		var dic = Config.Instance.GetTable(Config.Table.SystemLev);
		var buttons = GetComponentsInChildren<UIButtonColor>();
		for (int i = 0; i < buttons.Length; i++)
		{
			try
			{
				UIEventListener.Get(buttons[i].gameObject).onClick = (go)=>{
					// The button's object name is parsed as a WinID on each click; names without a
					// case below show tip 11102.
					WinID ID=(WinID)(int)Enum.Parse(typeof(WinID), go.name);
					switch (ID) {
					case WinID.UIHome:
						UIManager.Instance().OpenWindow(ID);
						break;
					case WinID.UIDun:
						MonoSingleton<DunData>.instance.RequestWorldMapData(() => {
							ModelView.SwitchToEarth(null);
						});
						break;
					case WinID.UIEquip:
						UIManager.Instance().OpenWindow(ID);
						break;
					case WinID.UIHero:
						UIManager.Instance().OpenWindow(ID,null,UIHeroType.Heros);
						break;
          
					case WinID.UIPVP:
						// PVP needs the level read from the SystemLev table and a nobility level
						// reply before the window opens.
						var needLv = Config.instance.GetColumn<int>(Config.Table.SystemLev, 25, PID.Level, 20);
						if (MonoSingleton<CPlayerDataManger>.instance.CheckLevel(needLv)) {
							MonoSingleton<NobilityData>.instance.RequestNobilityLevel(() => {
								UIManager.Instance().OpenWindow(ID);
							});
						}
						break;
					default:
						UITipManager.Instance().ShowTip(11102);
						break;
					}
					// Raised for every parsed ID, whether or not a window opened.
					CSystemEventManager.Invoke(ESystemEventType.OnUIMainOpenWinID, ID);
				};
			}
			catch (Exception)
			{
				UIEventListener.Get(buttons[i].gameObject).onClick = delegate (GameObject go)
				{
					UITipManager.Instance().ShowTip(11102);
				};
			}
		}
	}
}
