/*
 * Shows a web page of notices inside this window. On open it picks a URL and asks WebManager to
 * place a web view in the screen rectangle between two marker objects. Closing, or pausing the
 * app, tears the view down and opens the server window.
 */
using UnityEngine;

public class UINoticeHTML : UIWin {

	private GameObject goTopLeft;
	private GameObject goBottomRight;
	private UniWebViewEdgeInsets posInsets;
	
	Camera CacheCamera
	{
		get
		{
			// Falls back to the first camera under the UI manager's parent when no UI camera is
			// current.
			return UICamera.currentCamera ?? UIManager.Instance().transform.parent.GetComponentInChildren<Camera>();
		}
	}
	
	protected override void OnInit()
	{
		base.OnInit();
		this.InitItem();
	}
	
	private void InitItem()
	{
		goTopLeft = transform.Find("Content/top_left").gameObject;
		goBottomRight = transform.Find("Content/bottom_right").gameObject;
		UIEventListener.Get(transform.Find("BtnClose").gameObject).onClick = go =>
		{
			CloseUi();
		};
	}
	
	private void CloseUi()
	{
		MonoSingleton<WebManager>.instance.Close();
		UIManager.Instance().Destroy(WinID.UINoticeHTML);
		UIManager.Instance().OpenWindow(WinID.UIServer);
	}
	
	protected override void OnOpen(object[] args)
	{
		base.OnOpen(args);
		this.OpenWeb();
	}
	
	public static bool CanOpen()
	{
		string urlStr = GetNoticeURL();
		return !string.IsNullOrEmpty(urlStr);
	}

	public void OpenWeb()
	{
		UITipManager.Instance().UnInit();
		string urlStr = GetNoticeURL();
		
		posInsets = GetBorder();
		if (urlStr != string.Empty)
		{
			MonoSingleton<WebManager>.instance.Open(urlStr, posInsets);
		}
	}
	
	private UniWebViewEdgeInsets GetBorder()
	{
		UniWebViewEdgeInsets border;
		Camera cacheCamera = CacheCamera;
		if(cacheCamera != null)
		{
			Vector3 topLeftV = cacheCamera.WorldToScreenPoint(goTopLeft.transform.position);
			Vector3 bottomRightV = cacheCamera.WorldToScreenPoint(goBottomRight.transform.position);
			// Screen coordinates start at the bottom-left, so the top inset is the height minus
			// the marker's y. On a 1280x720 screen with markers at (100, 650) and (1180, 50), this
			// gives top 70, left 100, bottom 50 and right 100.
			border = new UniWebViewEdgeInsets((int)(Screen.height - topLeftV.y), (int)topLeftV.x, (int)bottomRightV.y, (int)(Screen.width - bottomRightV.x));
		}
		else
		{
			border = new UniWebViewEdgeInsets(10, 10, 10, 10);
		}
		return border;
	}
	
	private static string GetNoticeURL()
	{
		// When the platform plugin is off, the settings file's notice URL is used instead of the
		// per-platform config.
		if (!PlatformPlugin.IsEnable)
		{
			return CGlobleConfig.strNoticeUrl_;
		}
		string urlStr = string.Empty;
		int platformID = PlatformPlugin.Instance.platformID;
		// The file is tab-separated text. The first three non-empty lines are skipped, and each
		// remaining line must hold exactly a platform id and a URL.
		TextAsset textAsset = Resources.Load<TextAsset>("Config/NoticeWeb");
		if (textAsset == null)
		{
			return urlStr;
		}
		char[] splitKeys ={ '\r', '\n' };
		char[] splitKeys2 ={ '\t' };
		string[] spVsLine = textAsset.text.Split(splitKeys, System.StringSplitOptions.RemoveEmptyEntries);
		if (spVsLine.Length <= 3)
		{
			return urlStr;
		}
		for (int i = 3; i < spVsLine.Length; i++)
		{
			string lineStr = spVsLine[i];
			string[] lineData = lineStr.Split(splitKeys2);
			if (lineData.Length != 2)
			{
				continue;
			}
			int targetPlatformID;
			// An unparseable id becomes 0 and so matches platform 0. The first matching line wins,
			// and no match returns an empty string.
			int.TryParse(lineData[0], out targetPlatformID);
			if (targetPlatformID == platformID)
			{
				return lineData[1];
			}
		}
		return urlStr;
	}

    void OnApplicationPause(bool pauseStatus) 
    {
        // Pausing the app closes the web view and this window.
        if (pauseStatus == true)
        {
            CloseUi();
        }
    }
}
