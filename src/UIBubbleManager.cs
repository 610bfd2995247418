/*
 * CUnitBubbleCreator queues floating-text requests, each holding a target, font, text and due time
 * on the creator's own clock. Update spawns the requests that are due: it instantiates the prefab,
 * moves it under UIManager and initializes its CUnitBubble, which places and animates the label.
 * Awake publishes the instance for the static Instance accessor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CBubbleInfo
{
    public Transform targetTransform_;          //指向的目标
    /// <summary>
    /// The font is resolved by name when the request is added.
    /// </summary>
    public UIFont    uiFont_;                   //字体,EL_font_son,EL_font_none,EL_font_smiley ( 0,1,2)

    public string    strText_;                  //显示的文字
    public float     fStartTime_;               //开始时间
}

public class CUnitBubbleCreator : MonoBehaviour
{
    public GameObject prefab;
    public GameObject anchorRoot_;

    /// <summary>
    /// The clock sums scaled deltaTime, so pending delays stop while the time scale is 0.
    /// </summary>
    private float fTime = 0;

    private static CUnitBubbleCreator instance_ = null;
    private List<CBubbleInfo> unitBubbleCacheList_ = new List<CBubbleInfo>();               //加入创建缓存

    void Awake()
    {
        instance_ = this;
    }

    void Update()
    {
        fTime += Time.deltaTime;
        if (unitBubbleCacheList_.Count > 0)
        {
            // The list is walked backwards so RemoveAt does not skip entries. Requests that are
            // due in the same frame therefore spawn in reverse order of adding.
            for (int index = unitBubbleCacheList_.Count - 1; index >= 0; --index)
            {
                if (unitBubbleCacheList_[index].fStartTime_ <= fTime)
                {
					CreateBubble(unitBubbleCacheList_[index]);
					unitBubbleCacheList_.RemoveAt(index);
                }
            }
        }

    }

    public static CUnitBubbleCreator Instance()
    {
        return instance_;
    }

    /// <summary>
    /// 增加对话框
    /// </summary>
    /// <param name="targetTransform">指向的目标</param>
    /// <param name="strFontName">字体资源名 UI/Atlace/字体/item/小 字体名称错误不显示</param>
    /// <param name="strText">显示的文字</param>
    /// <param name="fDelayTime">出现间隔(nby:0)</param>
    public void AddBubble(Transform targetTransform, string strFontName, string strText,float fDelayTime = 0)
    {
		UIFont uiFont = Utils.FindUIFontByName(strFontName);
		// Each call replaces anchorRoot_ with the newest target's object, and every pending bubble
		// is first parented there. A null target throws here.
		anchorRoot_ = targetTransform.gameObject;
        // If the font name cannot be found, the request is dropped without notice.
        if (prefab != null && uiFont != null && anchorRoot_ != null)
        {
            CBubbleInfo bubbleInfo = new CBubbleInfo();
            bubbleInfo.targetTransform_ = targetTransform;
            bubbleInfo.uiFont_ = uiFont;
            bubbleInfo.strText_     = strText;
            // The due time is clock plus delay. For example, at 12.5 with a delay of 0.3 the
            // bubble spawns at 12.8, and a delay of 0 spawns it on the next Update.
            bubbleInfo.fStartTime_  = fTime + fDelayTime;

            unitBubbleCacheList_.Add(bubbleInfo);
        }
    }

    private void CreateBubble(CBubbleInfo bubbleInfo)
    {

		try
		{
			GameObject go = Instantiate(prefab) as GameObject;
			Transform goTF = go.transform;
			
			if(goTF == null)
			{
				Main.LogError("Try to access a empty transform.");
				return;
			}
			goTF.parent = anchorRoot_.transform;
			
			CUnitBubble unitBubble = go.GetComponent<CUnitBubble>();
			// If the prefab lacks CUnitBubble or the target is gone, the instance stays under
			// anchorRoot_ without text or positioning.
			if (unitBubble != null && bubbleInfo.targetTransform_ != null)
			{
				unitBubble.target_ = bubbleInfo.targetTransform_;
				unitBubble.transform.parent = UIManager.Instance().transform;
				unitBubble.Initialize(bubbleInfo.strText_, bubbleInfo.uiFont_);
			}
		}
		catch(System.Exception e)
		{
			// The text is logged with the exception so the failing request can be identified.
			Main.LogError("BubbleInfo : " + bubbleInfo.strText_);
			Debug.LogException(e);
		}

    }

	void OnDestroy()
	{
		// Clearing drops requests not yet spawned, so they never appear.
		this.unitBubbleCacheList_.Clear();
	}
}
