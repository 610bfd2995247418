/*
 * Guide effect placed under a GuideStep. On the step's OnBegin it finds its child named
 * effect.name, moves itself over the target, and shows that child after delay seconds. OnHide and
 * OnReShow toggle the child, OnEnd deactivates the whole object, and OnDestroy unsubscribes.
 * Subclasses override Play to add content.
 */
using UnityEngine;

public class SeqEffect : MonoBehaviour 
{
	[System.Serializable]
	public class Effect
	{
        public string name;
		public string[] effParams;
        public Vector2 offset = Vector2.zero;
	}
    
    public Effect effect;
	protected string[] effParams;

	public float delay = 0.0f;

	TargetType targetType;
	GameObject target;
	Vector3 targetPos;

	GuideStep guide;

	protected virtual void Awake()
	{
		try
		{
			// The parent must carry a GuideStep; if it does not, the exception is only logged and
			// no events are wired.
			guide = transform.parent.GetComponent<GuideStep>();
			guide.OnBegin += Begin;
			guide.OnHide += Hide;
			guide.OnReShow += Show;
			guide.OnEnd += End;
		}catch(System.Exception e)
        {
            Main.LogException(e);
		}
	}
    
	private void Begin(GameObject go, TargetType type)
	{
		if (effect == null || go == null)
			return ;
		target = go;
		targetType = type;
        effParams = effect.effParams;
		child = transform.FindChild(effect.name);

		SetPosition();
		Invoke("Play", delay);
	}

	protected virtual void Play()
	{
		Show();
	}

	void Hide()
	{
		CancelInvoke("Play");
		if (child) child.gameObject.SetActive(false);
	}

	void Show()
	{
		// The child is shown only when no tip dialog is open.
		if (child && UITipManager.dialogCount <= 0)
			child.gameObject.SetActive(true);
	}
	
	Transform child;
	void SetPosition()
	{
        // A non-zero offset sets that local position instead of following the target; in both
        // cases z is set to -300.
        if (effect.offset != Vector2.zero)
        {
            transform.localPosition = new Vector3(effect.offset.x, effect.offset.y, -300.0f);
        }
        else
        {
            targetPos = target.transform.position;
            switch (targetType)
            {
                case TargetType.InUI:
                    break;
                case TargetType.InScene:
                case TargetType.InBattle:
                    // Scene and battle targets are projected through Camera.main to the screen,
                    // then back into UI camera world space.
                    Vector2 screenPos = Camera.main.WorldToScreenPoint(targetPos);
                    targetPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
                    break;
            }
            
            transform.position = targetPos;
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -300.0f);    
        }		
	}
	
	void End()
	{
		CancelInvoke("Play");
        gameObject.SetActive(false);
	}


	void OnDestroy()
	{
		guide.OnBegin -= Begin;
		guide.OnHide -= Hide;
		guide.OnReShow -= Show;
		guide.OnEnd -= End;
	}
}
