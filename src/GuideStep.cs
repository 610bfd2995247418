/*
 * Runs one step of a guide. It finds the target object from targetPath and targetType, retags it,
 * and waits delayTime. It can then move the scene camera to the target, and it starts a
 * 0.05-second repeating update that keeps ScreenFocus and the guide pointer over the target. The
 * expected order is Begin, then input routed through OnInput, then End. Hide and ReShow only act
 * while doing is set. OnBegin, OnHide, OnReShow and OnEnd let SeqEffect children follow the step,
 * and End and OnDestroy cancel the pending start and both position updates.
 */
using EventID;
using UnityEngine;
using System;

public class GuideStep : MonoBehaviour 
{
	public bool useMouse = true;
	public Vector2 offsetPos = Vector2.zero;
	public Vector2 targetSize = new Vector2(50,50);
    /// <summary>
    /// Holds the tag the target had before GetTarget replaced it with Tag.Guide; End writes it
    /// back.
    /// </summary>
    string preTag;
	
    public bool focusTarget;
	GameObject target;
	/// <summary>
	/// Resolves lazily. The first read with no target calls GetTarget, so the object is looked up
	/// when the delayed begin fires, after any SetGuideTarget has rewritten targetPath.
	/// </summary>
	private GameObject Target
	{
		get { 
			if(!target)
				GetTarget();
			return target; 
		}		
	}

	private void GetTarget() 
	{
		try 
		{
            if(target) return ;
			if(targetType == TargetType.InUI)
			{
				target = UIManager.Instance().transform.Find(targetPath).gameObject;
			}
			else if(SceneManager.CurrentScene && targetType == TargetType.InScene)
			{
				// A path ending in '.' means: find the node named by the text before the first
				// '.', then take the GameObject of the first Model under it. For example,
				// "Models/Team/Team2." splits into "Models/Team/Team2" and "", and that node's
				// Model child becomes the target.
				if(targetPath.EndsWith("."))
				{
					string[] names = targetPath.Split('.');
					target = SceneManager.CurrentScene.transform.Find(names[0]).GetComponentInChildren<Model>().gameObject;
				}
				else
					target = SceneManager.CurrentScene.transform.Find(targetPath).gameObject;
			}
			else if(!Battle.Instance.IsQuit && targetType == TargetType.InBattle)
			{
				if(targetPath.EndsWith("."))
				{
					string[] names = targetPath.Split('.');
					target = Battle.Instance.transform.Find(names[0]).GetComponentInChildren<Model>().gameObject;
				}
				else
					target = Battle.Instance.transform.Find(targetPath).gameObject;
			}
			
			// If no branch assigned target, reading its tag throws, and the catch below ends the
			// guide.
			preTag = target.tag;
			target.tag = Tag.Guide;
		} 
		catch(Exception e) 
		{
			// Any failure, such as Find returning nothing, logs the path and the exception and
			// quits the whole guide through GuideMgr.
			Main.LogError(string.Format("没有找到引导输入对象：{0}", targetPath));
			Main.LogException(e);
			GuideMgr.instance.QuitGuide();
		}
	}

	public float delayTime;
	public void Begin()
	{
		// An optional SetGuideTarget on the same object rewrites targetPath before the delayed
		// start, so the path can depend on runtime data.
		SetGuideTarget setTrarget = transform.GetComponent<SetGuideTarget>();
		if(setTrarget)
			setTrarget.SetTargetPath(this);
		// begin is invoked by its string name, and CancelBegin cancels it by the same name, so
		// both depend on that name.
		Invoke("begin", delayTime);
	}
    
    void CancelBegin()
    {
        CancelInvoke("begin");
    }
	
	[HideInInspector]
	public Action<GameObject, TargetType> OnBegin;
	bool doing;
	void begin()
	{
        CancelBegin();
		if(Target)
		{
			doing = true;
			// With focusTarget set, the focus effect starts only in the callback of the camera
			// move, which is given 1.0f.
			if(focusTarget)
			{
				SceneManager.CurrentScene.MoveMainCameraCtrlTo(target.transform, ()=>
				{
					BeginEffect();
				}, 1.0f);
			}else{
				BeginEffect();
			}
		}
	}

	private void BeginEffect()
	{
		if(targetType == TargetType.InUI)
		{
			// Cancelling first keeps a single repeating updater alive when BeginEffect runs again.
			if(IsInvoking("UpdateUIPos"))
				CancelInvoke("UpdateUIPos");
			InvokeRepeating("UpdateUIPos", 0.0f, 0.05f);
		}else{
			if(IsInvoking("UpdateScenePos"))
				CancelInvoke("UpdateScenePos");
			InvokeRepeating("UpdateScenePos", 0.0f, 0.05f);
		}
		
		// The focus mask and pointer stay off while a tip dialog is open; ReShow applies the same
		// check.
		if(UITipManager.dialogCount <= 0)
        {
			ScreenFocus.Instance.FocusEnabled = true;
			GuideMgr.instance.ShowMouse = useMouse;
	    }
		if(OnBegin != null)
			OnBegin(target, targetType);
	}
	
	Camera targetCam;
	Vector3 lastPos;
	/// <summary>
	/// UI targets already live in UICamera space, so the pointer goes straight to the target's
	/// offset world position, and the mask gets its viewport point.
	/// </summary>
	void UpdateUIPos()
	{
		Camera cam = UICamera.currentCamera;
		Vector2 centerPos = cam.WorldToViewportPoint(target.transform.position 
                                                   + new Vector3(offsetPos.x, offsetPos.y, 0));
		
        if (GuideMgr.instance.mouseTrans)
        {
            GuideMgr.instance.mouseTrans.position = target.transform.position 	
                                                    + new Vector3(offsetPos.x, offsetPos.y, 0)
                                                  ;
        }
		
		ScreenFocus.Instance.Focus(centerPos, targetSize);
	}
	
	void UpdateScenePos()
	{
		Camera cam = Main.instance.CameraCtrl.ControledCamera;
		// Recomputes only when the controlled camera or its position changed since the last tick,
		// so a target that moves under a still camera is not followed.
		if(targetCam != cam || lastPos != cam.transform.position)
		{
			targetCam = cam;
			lastPos = targetCam.transform.position;
			Vector2 centerPos = cam.WorldToViewportPoint(target.transform.position 
			                                             + new Vector3(offsetPos.x, offsetPos.y, 0));
			if (GuideMgr.instance.mouseTrans)
            {
				// The scene viewport point is mapped into UI world space so the pointer sits over
				// the scene object.
				Vector3 worldPos = UICamera.currentCamera.ViewportToWorldPoint(centerPos);
				GuideMgr.instance.mouseTrans.position = worldPos;
            }
			ScreenFocus.Instance.Focus(centerPos, targetSize);
		}
	}

	[HideInInspector]
	public Action OnHide;
	public void Hide()
	{
		if(!doing)
			return ;
		ScreenFocus.Instance.FocusEnabled = false;
		GuideMgr.instance.ShowMouse = false;
		if(OnHide != null)
			OnHide();
	}

	[HideInInspector]
	public Action OnReShow;
	public void ReShow()
	{
		if(!doing)
			return ;
		if(UITipManager.dialogCount <= 0)
        {
			ScreenFocus.Instance.FocusEnabled = true;
			GuideMgr.instance.ShowMouse = useMouse;
	    }
		if(OnReShow != null)
			OnReShow();
	}

	[HideInInspector]
	public GuideMgr.Evt curStep;

	/// <summary>
	/// Called with the object that got input. cb(true) means the input hit this step's target,
	/// after which doing is cleared so Hide and ReShow do nothing. For press, click and tap events
	/// the mask and pointer are hidden first.
	/// </summary>
	public void OnInput(GameObject go, Action<bool> cb)
	{
		if(go == target)
		{
			switch(curStep)
			{
			case GuideMgr.Evt.PressIcon:
			case GuideMgr.Evt.ClickButton:
			case GuideMgr.Evt.ClickIcon:
			case GuideMgr.Evt.TapModel:
			case GuideMgr.Evt.TapEarth:
				Hide();
				break;
			}
			doing = false;
			if(cb != null)
				cb(true);
		}else{
			if(cb != null)
				cb(false);
		}
	}

	/// <summary>
	/// GuideTemplate asks the next step whether an event should advance the guide to it.
	/// </summary>
	public bool OnCheck(GuideMgr.Evt evt)
	{
		return evt == curStep;
	}
	
	[HideInInspector]
	public Action OnEnd;
    public TargetType targetType = TargetType.InUI;
    public string targetPath;
	
	public void End()
	{
		CancelBegin();
		CancelInvoke("UpdateUIPos");
		CancelInvoke("UpdateScenePos");
		ScreenFocus.Instance.FocusEnabled = false;
		GuideMgr.instance.ShowMouse = false;
        
        // Restores the tag saved by GetTarget; if the target was never found, nothing is restored.
        if(target)
            target.gameObject.tag = preTag;

		doing = false;
		if(OnEnd != null)
			OnEnd();
	}

	void OnDestroy()
	{
		doing = false;
        CancelBegin();
		CancelInvoke("UpdateUIPos");
		CancelInvoke("UpdateScenePos");
	}
}
