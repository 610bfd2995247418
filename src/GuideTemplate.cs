/*
 * Runs a guide made of GuideStep children named "0", "1" and so on, in order. Begin resets those
 * children, creates inactive effect objects for their SeqEffect components, and shows the step at
 * pos. OnInput marks the current step as hit. Next then advances when the following step's curStep
 * matches the event, or finishes on Evt.End at the last step. Force guides enable a skip button 5
 * seconds after each show or first hit. Statistics are recorded at begin, at each step, at done
 * and at skip.
 */
using EventID;
using UnityEngine;
using System;

public class GuideTemplate : MonoBehaviour 
{	
	public enum Type
	{
		Force,
		UnForce,
	}

    private Type type = Type.UnForce;

	const string beginMark = "GUIDEBegin_";
	const string doneMark = "GUIDEDone_";
	const string skipMark = "GUIDESkip_";
	const string stepMark = "GUIDEStep_";
	
	const int delay = 5;

	private int step;
	/// <summary>
	/// Out-of-range values are ignored, so Step keeps its last valid index; with 3 steps, setting 3
	/// leaves it at 2.
	/// </summary>
	private int Step
	{
		get { return step; }
		set 
		{
			if(value >= guideSteps.Length || value < 0)
				return ;

			if(step != value)
			{
				step = value;
			}
		}
	}

	private GuideStep[] guideSteps;
	/// <summary>
	/// Set once the current step's target got input. Next requires it and clears it after
	/// advancing.
	/// </summary>
	private bool inputed = false;
	
	private uint timerID;

	private void Init()
	{
		int length = transform.childCount;
		guideSteps = new GuideStep[length];
		
		for(int i = 0; i < length; i++)
		{
			// Children are looked up by index name, so a child count of 3 expects children named
			// "0", "1" and "2".
			Transform child = transform.FindChild(i.ToString());
			child.localPosition = Vector3.zero;
			child.localEulerAngles = Vector3.zero;
			child.localScale = Vector3.one;
			guideSteps[i] = child.GetComponent<GuideStep>();
			
			InitEffect(child);
		}
	}
	
	private void InitEffect(Transform parent)
	{
		SeqEffect[] seqEffects = parent.GetComponentsInChildren<SeqEffect>();
		foreach(SeqEffect seqEff in seqEffects)
		{
			UnityEngine.Object eff = null;
			// Only effects whose name is a key in GuideMgr.instance.Effects get an inactive
			// instance under the SeqEffect, named so SeqEffect.Begin can find it with FindChild.
			if(GuideMgr.instance.Effects.TryGetValue(seqEff.effect.name, out eff))
			{
				GameObject obj = GameObject.Instantiate(eff) as GameObject;
                obj.name = seqEff.effect.name;
				Transform trans = obj.transform;
				trans.parent = seqEff.transform;
				trans.localScale = Vector3.one;
				trans.localPosition = Vector3.zero;
				trans.localEulerAngles = Vector3.zero;
				obj.SetActive(false);
			}
		}
	}
	
    public void Begin(Type type, int pos = 0, Action onBegin = null, Action onEnd = null)
	{
		StatisticalDataManager.instance.StatisticalData(beginMark + this.gameObject.name, 1);
        Init();
        this.type = type;        
        Step = pos;
        if (onBegin != null) onBegin();
		Show();
		
		// onEnd is stored after Show, but before any Next call could reach End.
		this.onEnd = onEnd;
	}

	public void Hide()
	{
		guideSteps[Step].Hide();
	}
	
	public void ReShow()
	{
		guideSteps[Step].ReShow();
	}
	
	void Show()
	{
		ShowCancelBtn();
		guideSteps[Step].Begin();
	}
	
	public void OnInput(GameObject go, Action<GuideTemplate.Type, bool> cb)
	{
		guideSteps[Step].OnInput(go, (onTarget)=>
		{
			if(onTarget)
			{
				// Restarts the skip timer on the first hit of each step only.
				if(!inputed)
				{
					ShowCancelBtn();
				}
				inputed = true;
			}
			if(cb != null)
				cb(type, onTarget);
		});
	}
	
	public void Next(GuideMgr.Evt evt)
	{
		if(!inputed)
			return ;

		// At the last step, any event other than Evt.End is ignored.
		if(Step >= guideSteps.Length - 1)
		{
			if(evt == GuideMgr.Evt.End)
			{
				StatisticalDataManager.instance.StatisticalData(stepMark + this.gameObject.name + "_" + Step, 1);
				End();
			}

		}else if(guideSteps[Step + 1].OnCheck(evt))
		{
			StatisticalDataManager.instance.StatisticalData(stepMark + this.gameObject.name + "_" + Step, 1);
			guideSteps[Step].End();
			Step++;
			Show();
			inputed = false;
		}
	}
    
    void ShowCancelBtn()
    {        
        if(type == Type.UnForce) 
			return ;
		// Cancelling disables the skip button and drops the old timer before a new one is
		// scheduled.
		CancelTimer();
		timerID = Utils.DelayCallRealTime(delay, ()=>
        {
			//启用跳过按钮
			if(GuideMgr.instance.OnShowSkip != null)
				GuideMgr.instance.OnShowSkip(true);
		});
    }
	void CancelTimer()
	{
		if(type == Type.UnForce)
			return ;
		//禁用跳过按钮
		if(GuideMgr.instance.OnShowSkip != null)
			GuideMgr.instance.OnShowSkip(false);
		Utils.CancelDelayCallRealTime(timerID);
		timerID = 0;
	}
	
	Action onEnd;
	private void End()
	{
		StatisticalDataManager.instance.StatisticalData(doneMark + this.gameObject.name, 1);
		CancelTimer();

		guideSteps[Step].End();
		
		// End destroys at once and then calls onEnd. QuitGuide uses the deferred Destroy and
		// clears onEnd, so the end callback does not run on quit.
		GameObject.DestroyImmediate(this.gameObject);
		ScreenFocus.Instance.gameObject.SetActive(false);
		
		if (onEnd != null) onEnd();
	}

	public void QuitGuide()
	{
		StatisticalDataManager.instance.StatisticalData(skipMark + this.gameObject.name + "_" + Step, 1);
		CancelTimer();

		guideSteps[Step].End();
		
		GameObject.Destroy(this.gameObject);
		ScreenFocus.Instance.gameObject.SetActive(false);
		onEnd = null;
	}
}
