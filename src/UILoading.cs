/*
 * Shows a loading bar whose fill moves through timed segments, each ending at a fixed fraction,
 * and can call a timeout handler. StartLoading closes any running segment, then a repeating
 * UpdatePercent moves the bar over timeLen seconds; EndProgress fills the bar and destroys the
 * window.
 */
using UnityEngine;
using System;
public class UILoading  : UIWin
{
	UILabel percentLabel;
	UISprite fgUISprite;
    
	public static UILoading Instance { get; private set; }


	public string Tip
	{
		set
		{
			tip.text = value;
		}
	}
	/// <summary>
	/// End fractions of the segments; segment 0 runs the bar from 0 to 0.8.
	/// </summary>
	float[] segments = new float[]{ 0.8f, 1f};
	int curSegment = -1;
	float percent;
	System.Action onTimeout;
	float timeLen;
	float startTime;
	float curSegmentPercent;

	UILabel tip;
	private void InitItem()
	{
		try
		{
			percentLabel = transform.FindChild("percent").GetComponent<UILabel>();
			fgUISprite = transform.FindChild("fg").GetComponent<UISprite>();
			tip = transform.FindChild("Tip").GetComponent<UILabel>();
		}
		catch(System.Exception ex)
		{
			Main.LogException(ex);
		}
		
	}

	void Awake()
	{
		Instance = this;
		InitItem();
	}

	float Percent 
	{
		set
		{
			// Values above 1 are clamped so the bar and label never pass full.
			percent = value;
			if(percent > 1)
				percent = 1;
			fgUISprite.fillAmount = percent;
			percentLabel.text = (percent * 100).ToString("0.0") + "%";
		}
	}

	public void StartLoading(uint segment,string strTip,float timeLen = 2,float timeOut = 0,System.Action onTimeout = null)
	{
		// An out-of-range segment is ignored. With segment 0 and timeLen 2, the bar goes from 0 to
		// 0.8 over two seconds.
		if(segment >= segments.Length)
			return;
		EndLoading();
		tip.text = strTip;
		float st = curSegment == -1 ?  0 : segments[curSegment];
		curSegment = (int)segment;
		curSegmentPercent = segments[curSegment] - st; 
		startTime = Time.time;
		this.timeLen = timeLen;
		InvokeRepeating("UpdatePercent",0,0.1f);
      
		// A timeout is armed only when both a positive time and a handler are given; otherwise any
		// earlier pending timeout is cancelled.
		if(timeOut > 0 && onTimeout != null)
		{
			this.onTimeout = onTimeout;
			Invoke("OnTimeOut",timeOut);
		}
		else
		{
			this.onTimeout = null;
			CancelInvoke("OnTimeOut");
		}
	}

	void OnTimeOut()
	{
		if(onTimeout != null)
			onTimeout();
	}
	void EndLoading()
	{
		if(curSegment == -1)
			return;
		// Snaps the bar to the segment's end before stopping both timers.
		Percent = segments[curSegment];
		CancelInvoke("OnTimeOut");
		CancelInvoke("UpdatePercent");
		curSegment = -1;
	}

	void UpdatePercent()
	{
		// Reaching the segment's full time stops the updates; the timeout stays armed until the
		// segment ends.
		float t = (Time.time - startTime) / timeLen;
		if(t >= 1)
		{
			t = 1;
			CancelInvoke("UpdatePercent");
		}
		float pr = curSegment <= 0 ? 0 : segments[curSegment - 1]; 
		Percent = pr + t * curSegmentPercent;
	}

	protected override void OnOpen (object[] args)
	{
		base.OnOpen (args);
		string id = Config.instance.GetTextById(36001);
		// If segment 0 has not ended within 10 seconds, a tip is shown and the bar jumps to 0.8.
		StartLoading(0,id,2,10,()=>{
			UITipManager.Instance().ShowTip(37010,(bool sure)=>{
			});
			EndLoading();
		});
		Config config = Config.Instance;
		Percent = 0;
	}
  
	public void EndProgress()
	{
		Percent = 1;
		UIManager.Instance().Destroy(WinID.UILoading);
	}

}
