/*
 * Drives one pooled floating tip: UITipManager calls OnInit once after creating it, then ShowText
 * for each message. ShowText stores the message in its TipTextInfo and shows it at once, or half a
 * second later when the static counter says another tip is pending or visible. ShowTipContent
 * restarts the move and fade tweens, sets the label, sizes the background and schedules
 * DurHideWin, which hides the object and lowers the counter. Clicking the label passes a link
 * parsed from the text to the static OnClickUrl handler.
 */
using System;
using UnityEngine;

/// <summary>
/// 飘动弹出提示
/// </summary>
public class UITipText : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each ShowText call; a delayed show displays whatever text was stored last.
    /// </summary>
    TipTextInfo info = new TipTextInfo();

    UILabel lblContent;
    Transform bg;

    /// <summary>
    /// 标题position.
    /// </summary>
    TweenPosition tweenPostion;
    TweenAlpha tweenAlphaContent, tweenAlphaBG;

	/// <summary>
	/// One-shot handler: it is cleared after the first link click, whether or not it was set.
	/// </summary>
	public static System.Action<string> OnClickUrl = null;
    private string url;
    
    /// <summary>
    /// Static, so it counts pending or visible tips across every instance, not just this one.
    /// </summary>
    private static int currentTipCount = 0; // 当前提示数目

    void InitItem()
    {
        tweenPostion = gameObject.GetComponent<TweenPosition>();

        tweenAlphaContent = transform.FindChild("panel/content").GetComponent<TweenAlpha>();
        tweenAlphaBG = transform.FindChild("panel/BG").GetComponent<TweenAlpha>();
        Transform panel = transform.FindChild("panel");
        lblContent = panel.FindChild("content").GetComponent<UILabel>();
        // Reacts only when the current text held a link.
        UIEventListener.Get(lblContent.gameObject).onClick = go =>
        {
            if(!string.IsNullOrEmpty(url))
            {
                if(OnClickUrl!=null)
                    OnClickUrl(url);
                OnClickUrl = null;
            }
        };
        bg = panel.FindChild("BG");
    }

    public void OnInit()
    {
        InitItem();
    }

    public void ShowText(string content, float durTime = 2f)
    {
        try
        {
            info.strContent = content;
            info.durTime = durTime;
            
            // 提示的时间间隔为0.5秒
            if (currentTipCount != 0)
            {
                // Invoke looks the method up by its name string, so renaming ShowTipContent
                // silently stops delayed tips.
                Invoke("ShowTipContent", 0.5f);
            }
            else
            {
                ShowTipContent();
            }
            
            // Raised on both paths and lowered once in DurHideWin.
            currentTipCount += 1;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// 显示tips内容方法
    /// </summary>
    private void ShowTipContent()
    {
        // The object is made active first, which also marks it as busy for GetTextTip.
        gameObject.SetActive(true);
        if (info == null)
        {
            return;
        }
        
        if (tweenPostion)
        {
            tweenPostion.Reset();
            tweenPostion.Play(true);
        }
        if (tweenAlphaContent)
        {
            tweenAlphaContent.Reset();
            tweenAlphaContent.Play(true);
        }
        if (tweenAlphaBG)
        {
            tweenAlphaBG.Reset();
            tweenAlphaBG.Play(true);
        }
        lblContent.transform.localScale = new Vector3(30, 30, 1);

        if (lblContent)
        {
            lblContent.text = info.strContent;
            // The Url setter also sets the label colour: green when a link is found, white
            // otherwise.
            Url = info.strContent;
        }
        
        AdjustBgWidthByText();
        
        // The hide timer starts when the text appears, so a delayed tip is active for 0.5 seconds
        // plus durTime.
        Invoke("DurHideWin",info.durTime);
    }
    

    /// <summary>
    /// Durs the hide window.
    /// </summary>
    void DurHideWin()
    {
        gameObject.SetActive(false);
        currentTipCount -= 1;
    }
    
    /// <summary>
    /// 根据文本的长度和layout的类型设置背景的长宽
    /// </summary>
    void AdjustBgWidthByText()
    {
        if (bg.gameObject.activeSelf)
        {
            int worldLength = lblContent.text.Length;
            bg.localScale = new Vector3(334f, 74.31f, 1);
            
            // One unit of 33.4 per character plus one spare: 5 characters give 200.4; 13
            // characters give 467.6, above 450, so the width is capped at 450 and the height
            // becomes 1.2 × 74.31 = 89.172.
            float Delta = worldLength * 33.4f + 33.4f;
            if (Delta > 450f)
            {
                bg.localScale = new Vector3(450f, 1.2f * bg.localScale.y, 1f);
            } 
            else
            {
                Debug.Log("worldLength :" + worldLength * 33.4f);
                bg.localScale = new Vector3(Delta, bg.localScale.y, bg.localScale.z);
            }
        }
    }
    
    public string Url
    {
        get{return url;}
        private set
        {
            lblContent.color = Color.white;
            // Looks for an opening link marker in angle brackets; text without one clears url and
            // keeps the label white.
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
            
            // Keeps the text between the brackets: with the marker at index 2 and '>' at index 20,
            // the 17 characters from index 3 to 19 are taken.
            url = value.Substring(i + 1, e - i - 1);
            lblContent.color = new Color(51f/255f, 1f, 51f/255f);
        }
        
    }
}
