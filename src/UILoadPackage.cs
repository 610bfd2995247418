/*
 * Lets the player download a resource pack, with static entry points deciding when to open the
 * window. Those entry points pick a level, ask the resource cache for that level's pack size, and
 * open the window only when the size is positive. One button then starts, pauses or resumes the
 * cache download, and progress comes back through UpdateProgress. A PlayerPrefs flag records the
 * reward offer, so the offer is shown once and the reward is paid once per accepted download.
 */
using System;
using UnityEngine;
public class UILoadPackage:UIWin
{
	/// <summary>
	/// Values stored under KeyLoadAll: 0 before any offer, 1 after the player accepts the reward
	/// download, and 2 once the offer has been shown or the reward paid.
	/// </summary>
	enum LoadAllState
	{
		NoSelect,
		Selected,
		UnSelected,
	}
  
	public static readonly string KeyLoadAll = "DownLoadResReward";
  
	public enum eState
	{
		ToLoad,
		Loading,
		Pause,
		Loaded,
	}
  
	GameObject ok;
    /// <summary>
    /// Acts only when the state changes and needs ok assigned first; Loaded hides the button, and
    /// the other states show it with a download or pause caption.
    /// </summary>
    public eState State
	{
		set
		{
			if(state != value)
			{
				state = value;
				ok.SetActive(true);
				var label = ok.GetComponentInChildren<UILabel>();
				switch(value)
				{
				case eState.ToLoad:
				case eState.Pause:
					if(label)
						label.text = "下载";
					break;
				case eState.Loading:
					if(label)
						label.text = "暂停";
					break;
				case eState.Loaded:
					ok.SetActive(false);
					break;
				}
			}
		}
	}
	eState state;
	UISlider progress;
	UILabel progressText;
	Transform content;

	/// <summary>
	/// Static, so the size set by load or LoadAll is still there when the window instance runs
	/// OnOpen.
	/// </summary>
	static int targetSize;
	static int targetLevel;

	bool ShowMini
	{
		set
		{
			content.gameObject.SetActive(!value);
			mini.SetActive(value);
		}
	}
	GameObject mini;
	UISprite miniBG;
	UILabel miniLabel;
	protected override void OnInit()
	{
		base.OnInit();
		content = transform.FindChild("Content");
		ok = content.FindChild("Ok").gameObject;
		UIEventListener.Get(ok).onClick = OnOk;
		// The state field starts as ToLoad, so this assignment really runs the setter and hides
		// the button until OnOpen finds something to fetch.
		State = eState.Loaded;
		progress = content.FindChild("Progress").GetComponent<UISlider>();
		progress.sliderValue = 0;
		progressText = content.FindChild("Progress/Label").GetComponent<UILabel>();
		var o = content.FindChild("Close").gameObject;
		UIEventListener.Get(o).onClick = (go)=>{
			ShowMini = true;
		}
		;
		mini = transform.FindChild("Mini").gameObject;
		UIEventListener.Get(mini).onClick = (go)=>{
			ShowMini = false;
		}
		;
		ShowMini = false;
		UIEventListener.Get(mini).onDrag = OnMiniDrag;
		miniBG = mini.transform.FindChild("bg").GetComponent<UISprite>();
		miniLabel = mini.transform.FindChild("Label").GetComponent<UILabel>();
	}
	void OnOk(GameObject go)
	{
		switch (state)
		{
		case eState.ToLoad:
			ResourceMgr.Instance.Cache.LoadPackage(UpdateProgress);
			State = eState.Loading;
			break;
		case eState.Pause:
			ResourceMgr.Instance.Cache.ResumeLoadPackage();
			State = eState.Loading;
			break;
		case eState.Loading:
			ResourceMgr.Instance.Cache.PauseLoadPackage();
			State = eState.Pause;
			break;
		}
	}

	/// <summary>
	/// At 1 or more it closes the window and runs finish handling instead of drawing. Otherwise,
	/// with totalSize 52428800 and percent 0.5, mb is 50, the default format gives 25.0/50.0MB and
	/// the mini label shows 50%.
	/// </summary>
	void UpdateProgress(float percent,int totalSize)
	{
		if(percent >= 1)
		{
			UIManager.Instance().CloseWindow(WinID.UILoadPackage);
			OnFinishDownload();
			State = eState.Loaded;
			return;
		}

		progress.sliderValue = percent;

		float mb = totalSize / (1024f * 1024);
		string format = Config.Instance.GetTextById(11038);
		if(string.IsNullOrEmpty(format))
			format = "{0:0.0}/{1:0.0}MB";
		progressText.text = string.Format(format,mb * percent,mb);
		miniLabel.text = string.Format("[ff0000]{0:0}%",percent * 100);
	}

	protected override void OnOpen(object[] args)
	{
		base.OnOpen(args);
		// A running or paused download keeps its state when the window reopens; only a Loaded
		// window with a positive target size is reset to ToLoad with an empty bar.
		switch (state)
		{
		case eState.Loaded:
			if(targetSize > 0)
			{
				State = eState.ToLoad;
				UpdateProgress(0,targetSize);
			}
			break;
		default:
			break;
		}
	}
	private static int TargetLevel
	{
		set{
			targetSize = ResourceMgr.Instance.Cache.GetLoadPackage(value);
			targetLevel = value;
		}
	}
  
	private static void load()
	{
		if(UIManager.Instance().IsOpen(WinID.UILoadPackage))
			return;

		TargetLevel = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level;
		if(targetSize <= 0)
			return;
		UIManager.Instance().OpenWindow(WinID.UILoadPackage);
	}
  
	private static void LoadAll()
	{
		if(UIManager.Instance().IsOpen(WinID.UILoadPackage))
			return;
		if(CatcheBundle.AllLoaded)
			return;

		TargetLevel = CatcheBundle.MaxLevel;
		if(targetSize <= 0)
			return;
		UILoadPackage ui = (UILoadPackage)UIManager.Instance().OpenWindow(WinID.UILoadPackage);
		// Presses the button in code, so a window left in ToLoad starts fetching without a click.
		ui.OnOk(null);
	}

	/// <summary>
	/// Clamps the mini button to a 720 by 1080 area centered on the origin, taking the background
	/// scale as its size: a 100 by 100 scale keeps x within -310 to 310 and y within -490 to 490.
	/// </summary>
	void OnMiniDrag(GameObject go,Vector2 delta)
	{
		Vector3 localpos = new Vector3(mini.transform.localPosition.x + delta.x,mini.transform.localPosition.y + delta.y,mini.transform.localPosition.z);
		if(localpos.x > (720 - miniBG.transform.localScale.x) / 2)
		{
			localpos.x = (720 - miniBG.transform.localScale.x) / 2;
		}
		if(localpos.x < (-720 + miniBG.transform.localScale.x) / 2)
		{
			localpos.x = (-720 + miniBG.transform.localScale.x) / 2;
		}
		if(localpos.y > (1080 - miniBG.transform.localScale.y) / 2)
		{
			localpos.y = (1080 - miniBG.transform.localScale.y) / 2;
		}
		if(localpos.y < (-1080 + miniBG.transform.localScale.y) / 2)
		{
			localpos.y = (-1080 + miniBG.transform.localScale.y) / 2;
		}

		mini.transform.localPosition = new Vector3(localpos.x,localpos.y,localpos.z);
	}

	public static void Load()
	{
		try
		{
			if(Main.instance.CurStage == StageType.Battle)
				return;
          
			// A pending accepted reward download blocks new loads; the plain level-based load runs
			// only when the reward path returns false.
			if (LoadAllWithReward == 1)
				return;
          
			if(!LoadWithReward(true))
				load();
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
		}
	}

	public static int LoadAllWithReward
	{
		get
		{
			return PlayerPrefs.GetInt(KeyLoadAll,0);
		}
		set
		{
			PlayerPrefs.SetInt(KeyLoadAll,value);
		}    
	}
	public static void Load(object obj)
	{
		Load();
	}
  
	/// <summary>
	/// A true result means no plain load follows. With auto, a player at league level 6 gets the
	/// reward window opened and true. Without auto, a level of 10 or less returns true without
	/// loading, and a higher level loads every pack.
	/// </summary>
	public static bool LoadWithReward(bool auto)
	{
		try
		{
			if(Main.instance.CurStage == StageType.Battle)
				return false;
          
			if(CatcheBundle.AllLoaded)
				return false;
          
			if(auto)
			{
				if (LoadAllWithReward == 2)
					return false;

				int level = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level;
				if (level == 6)
				{
					loadWithReward();
					return true;
				}
			}
			else
			{
				int level = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level;
				if(level <= 10)
					return true;

				LoadAll();
				return true;
			}
			return false;
		}
		catch(Exception ex)
		{
			Main.LogException(ex);
			return false;
		}
	}
	private static void loadWithReward()
	{
		// Marked as shown before the window opens, so later auto checks skip the offer even if it
		// is never accepted.
		LoadAllWithReward = (int)LoadAllState.UnSelected;
		UIDownloadReward ui = (UIDownloadReward)UIManager.Instance().OpenWindow(WinID.UIDownloadReward);
		ui.OnDownload = ()=>{
			LoadAll();
			LoadAllWithReward = (int)LoadAllState.Selected;
		};
	}

	public static void OnFinishDownload()
	{
		// Only a download accepted from the reward offer sends the message and shows the tip; the
		// flag then drops to 2 so the reward is paid once.
		if(LoadAllWithReward == (int)LoadAllState.Selected)
		{
			MonoSingleton<CNetworkManager>.Instance().SendMessage(23,13);
			UITipManager.Instance().ShowTip(37025,null,null,null,Config.instance.GetTextById(12103),3f);
			LoadAllWithReward = (int)LoadAllState.UnSelected;
		}

		if(UIManager.Instance().IsOpen(WinID.UIGuide))
		{
			var ui = (UIGuide)UIManager.GetUI(WinID.UIGuide);
			ui.UpdateDisplay();
		}
	}
}
