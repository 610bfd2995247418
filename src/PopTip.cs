/*
 * Shows floating tip text from the UI/PopTip prefab. Create parents the tip and stores its anchor.
 * SetText wraps the text to RowWidth, sizes the background sprite around the label and realigns
 * the tip on its anchor. Awake must run before SetText because it caches the widgets, their
 * scale-based sizes and the two alpha tweens.
 */
using UnityEngine;

public class PopTip : MonoBehaviour
{
    TweenAlpha[] arrayTweenAlpha = new TweenAlpha[2];
    GameObject goRootBk = null;
    UISprite spriteBk = null;
    UILabel labelWords = null;
    string wordsCache = null;
    int rowNum = 0;
    public int MaxWordNumPerRow = 9;
    public float RowWidth = 200;
    int minBgWidth = 0;
    int minBgHeight = 0;
    int fontHeight = 0;
    int fontWidth = 0;
    public int WordSpaceHor = 40;
    public int WordSpaceVer = 40;
    float bkRateX = 0;
    float bkRateY = 0;
    Vector3 tipPos;
    Vector3 tipScale;

    void Awake()
    {
        goRootBk = transform.Find("Panel/bk_root").gameObject;
        spriteBk = transform.Find("Panel/bk_root/bk").GetComponent<UISprite>();
        labelWords = transform.Find("Panel/label").GetComponent<UILabel>();
        // Widget sizes live in localScale here, so the label's scale gives one character's size
        // and the sprite's starting scale becomes the smallest allowed background.
        fontWidth = (int)labelWords.transform.localScale.x;
        fontHeight = (int)labelWords.transform.localScale.y;
        minBgWidth = (int)spriteBk.transform.localScale.x;
        minBgHeight = (int)spriteBk.transform.localScale.y;
        bkRateX = goRootBk.transform.localScale.x;
        bkRateY = goRootBk.transform.localScale.y;
        arrayTweenAlpha[0] = spriteBk.GetComponent<TweenAlpha>();
        arrayTweenAlpha[1] = labelWords.GetComponent<TweenAlpha>();
    }

    void Update()
    {
    }

    public void SetText(string textValue)
    {
        if (textValue != wordsCache)
        {
            string words = AdjustWordsByRowWidth(textValue);
            wordsCache = labelWords.text = words;
            labelWords.ProcessText();
            // A single row is centered on the label's origin, while text with several rows is
            // left-pivoted so the rows line up.
            if (rowNum == 1)
            {
                labelWords.pivot = UIWidget.Pivot.Center;
                ResetLabelPos();
            }
            else
            {
                labelWords.pivot = UIWidget.Pivot.Left;
            }

            AdjustBkByWords();
            AlignPosition();
        }
    }

    void ResetLabelPos()
    {
        Vector3 pos = labelWords.transform.localPosition;
        labelWords.transform.localPosition = new Vector3(0, 0, pos.z);
    }

    /// <summary>
    /// Drops existing newlines and adds characters back one at a time, measuring the label after
    /// each one; once fontWidth times the measured width reaches RowWidth, that character moves to
    /// a new row. For example, with fontWidth 20 and RowWidth 200, the wrap happens when the width
    /// reaches 10.
    /// </summary>
    string AdjustWordsByRowWidth(string words)
    {
        string wordsNew = string.Empty;
        rowNum = 1;
        for (int i = 0; i < words.Length; i++)
        {
            if (words[i] == '\n')
                continue;
            
            wordsNew += words[i];
            labelWords.text = wordsNew;
            labelWords.ProcessText();
            if (fontWidth * labelWords.relativeSize.x >= RowWidth)
            {
                wordsNew = wordsNew.Substring(0, wordsNew.Length - 1);
                wordsNew += "\n";
                wordsNew += words[i];
                rowNum++;
            }
        }

        return wordsNew;
    }

    /// <summary>
    /// Breaks after every MaxWordNumPerRow characters but never after the last one; with 9 per row
    /// and 20 characters, breaks follow characters 9 and 18, which gives rowNum 3.
    /// </summary>
    string AdjustWordsByWordsNum(string words)
    {
        string wordsNew = string.Empty;
        rowNum = 1;
        int wordNumRow = 0;
        for (int i = 0; i < words.Length; i++)
        {
            if (words[i] == '\n')
                continue;

            wordsNew += words[i];
            wordNumRow++;
            if (wordNumRow == MaxWordNumPerRow && i != words.Length -1)
            {
                wordsNew += "\n";
                rowNum++;
                wordNumRow = 0;
            }
        }
        return wordsNew;
    }

    void AdjustBkByWords()
    {
        // Dividing by the bk_root scale turns the label size into the child sprite's local units;
        // fontWidth 20, relative width 8 and bkRateX 2 give 80, and 40 of padding makes 120.
        int boxWidth = (int)(fontWidth *  labelWords.relativeSize.x / bkRateX) + WordSpaceHor;
        int boxHeight = (int)(fontHeight * labelWords.relativeSize.y / bkRateY) + WordSpaceVer;
        // Short text never shrinks the background below its prefab size.
        if (boxWidth < minBgWidth)
            boxWidth = minBgWidth;

        if (boxHeight < minBgHeight)
            boxHeight = minBgHeight;
        spriteBk.transform.localScale = new Vector3(boxWidth,boxHeight ,1);
    }

    static public PopTip Create(Transform transParent, Vector3 pos, Vector3 scale)
    {
        GameObject goCache = Resources.Load("UI/PopTip") as GameObject;
        // Logs an error and returns null when the prefab or its PopTip component is missing.
        if (goCache == null)
        {
            Debug.LogError("no PopTip");
            return null;
        }
        GameObject goNew = Instantiate(goCache) as GameObject;
        PopTip popTip = goNew.GetComponent<PopTip>();
        if (popTip == null)
        {
            Debug.LogError("no PopTip");
            return null;
        }
        popTip.tipPos = pos;
        popTip.tipScale = scale;
        popTip.transform.parent = transParent;
        popTip.transform.localScale = scale;
        popTip.gameObject.SetActive(true);
        return popTip;
    }

    public void Show(bool bShow)
    {
        if (bShow)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            // The tweens are re-enabled and reset before hiding, so they begin again from the
            // start the next time the tip is shown.
            ResetAlphaTween();
            this.gameObject.SetActive(false);
        }
    }

    void ResetAlphaTween()
    {
        foreach (var item in arrayTweenAlpha)
        {
            item.enabled = true;
            item.Reset();
        }
    }

    public void AlignPosition()
    {
        transform.position = tipPos;
        // Half of the background's world size; the offsets move the tip right and up by that much
        // from tipPos.
        Vector3 boundsNow = GetWorldScale(spriteBk.transform) * 0.5f;
        Vector3 offsetRight = transform.right * boundsNow.x;
        Vector3 offsetUp = transform.up * boundsNow.y;

        transform.position = tipPos +  offsetRight + offsetUp;
    }

    Vector3 GetWorldScale(Transform t)
    {
        Vector3 scale = t.localScale;
        // Multiplies in the local scale of every ancestor; rotation is ignored.
        for (; t && t.parent; t = t.parent)
        {
            scale = Vector3.Scale(scale, t.parent.localScale);
        }
        return scale;
    }

    void LateUpdate()
    {
        // LookRotation of world forward is the identity rotation, so after all Update calls the
        // tip ends each frame unrotated in world space.
        transform.rotation = Quaternion.LookRotation(Vector3.forward);
    }
}
