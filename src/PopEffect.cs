/*
 * Shows a text bubble. SetText wraps the text to RowWidth by measuring the label one character at
 * a time, centres single-line text, and scales the background sprite to the text size plus
 * padding, never below its starting size. PrintText types a string at 0.2-second intervals through
 * an InvokeQueue, calling SetText with the growing text each time. All sizes come from localScale
 * values read in Awake from the Panel/bk_root, bk and label nodes.
 */
using UnityEngine;

public class PopEffect : MonoBehaviour {

    public int MaxWordNumPerRow = 9;
    public float RowWidth = 200f;
    public int WordSpaceHor = 40;
    public int WordSpaceVer = 40;

    private GameObject goRootBk = null;
    private UISprite spriteBk = null;
    private UILabel labelWords = null;
    private string wordsCache = null;
    private int rowNum = 0;
    private int minBgWidth = 0;
    private int minBgHeight = 0;
    private int fontHeight = 0;
    private int fontWidth = 0;
    private float bkRateX = 0f;
    private float bkRateY = 0f;

    private TweenAlpha[] arrayTweenAlpha = new TweenAlpha[2];

    private Vector3 tipPos;
    private Vector3 tipScale;
    private InvokeQueue queue = new InvokeQueue();

    void Awake()
    {
        goRootBk = transform.Find("Panel/bk_root").gameObject;
        spriteBk = transform.Find("Panel/bk_root/bk").GetComponent<UISprite>();
        labelWords = transform.Find("Panel/label").GetComponent<UILabel>();

        // The label scale serves as the font size and the sprite scale as the minimum background
        // size; casting to int drops fractions.
        fontWidth = (int)(labelWords.transform.localScale.x);
        fontHeight = (int)(labelWords.transform.localScale.y);
        minBgWidth = (int)(spriteBk.transform.localScale.x);
        minBgHeight = (int)(spriteBk.transform.localScale.y);

        // The bk_root scale later divides the text size, so the sprite's size after scaling by its
        // parent matches the text.
        bkRateX = goRootBk.transform.localScale.x;
        bkRateY = goRootBk.transform.localScale.y;



        arrayTweenAlpha[0] = spriteBk.GetComponent<TweenAlpha>();
        arrayTweenAlpha[1] = labelWords.GetComponent<TweenAlpha>();
    }

	// Update is called once per frame
	void Update () 
    {
        
	}

    public void SetText(string textValue)
    {
        // wordsCache holds the wrapped string, so the same input skips the work only when wrapping
        // did not change it.
        if (textValue != wordsCache)
        {
            //按自动换行
            string strTemp = AdjustWordsByRowWidth(textValue);
            labelWords.text = wordsCache = strTemp;
            labelWords.ProcessText();

            // rowNum was just counted by AdjustWordsByRowWidth.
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
        }
    }

    /// <summary>
    /// 单行时，位置居中
    /// </summary>
    private void ResetLabelPos()
    {
        Vector3 tempPos = labelWords.transform.localPosition;
        labelWords.transform.localPosition = new Vector3(0.0f, 0.0f, tempPos.z);
    }

    /// <summary>
    /// 动态增加换行
    /// </summary>
    /// <param name="words">原始字符串</param>
    /// <returns>修改后的字符串</returns>
    private string AdjustWordsByRowWidth(string words)
    {
        string strProcess = string.Empty;
        rowNum = 1;
        // Existing newlines are dropped and rebuilt. Each character is rendered into labelWords to
        // measure it, and when fontWidth * relativeSize.x reaches RowWidth, that character moves
        // to a new row. With fontWidth 20 and RowWidth 200, the character that brings
        // relativeSize.x to 10 starts row 2.
        for (int i = 0; i < words.Length; ++i)
        {
            if (words[i] == '\n')
                continue;
            //防止将颜色标记[ffffff]/[-]
            if (words[i] == '[' && i + 7 < words.Length && words[i+7] == ']')
            {
                strProcess += words.Substring(i, 8);
                i+=7;
                continue;                
            }
            strProcess += words[i];
            labelWords.text = strProcess;
            labelWords.ProcessText();
            //大于指定宽度进行换行
            if (fontWidth * labelWords.relativeSize.x >= RowWidth) 
            {
                strProcess = strProcess.Substring(0, strProcess.Length - 1);
                strProcess += "\n";
                strProcess += words[i];
                rowNum += 1;
            }
        }
        return strProcess;
    }

    /// <summary>
    /// 每limit个字进行换行
    /// </summary>
    /// <param name="words">原始字符串</param>
    /// <returns>处理后的字符串</returns>
    private string AdjustWordsByWordsNum(string words)
    {
        string strProcess = string.Empty;
        rowNum = 1;
        int limit = 0;
        for (int i = 0; i < words.Length; ++i)
        {
            if (words[i] == '\n')
                continue;
            strProcess += words[i];
            ++limit;
            if (limit == MaxWordNumPerRow &&
                i != words.Length - 1)
            {
                strProcess += "\n";
                rowNum += 1;
                limit = 0;
            }
        }
        return strProcess;
    }

    /// <summary>
    /// 改变背景的宽高适配进行换行过后的字符
    /// </summary>
    private void AdjustBkByWords()
    {
        // For example, relativeSize.x 5, fontWidth 20, bkRateX 1 and WordSpaceHor 40 give a width
        // of 140, raised to minBgWidth if that is larger.
        int bkWidth = (int)(fontWidth * labelWords.relativeSize.x / bkRateX) + WordSpaceHor;
        int bkHeight = (int)(fontHeight * labelWords.relativeSize.y / bkRateY) + WordSpaceVer;
        if (bkWidth < minBgWidth)
            bkWidth = minBgWidth;
        if (bkHeight < minBgHeight)
            bkHeight = minBgHeight;
        spriteBk.transform.localScale = new Vector3(bkWidth, bkHeight, 1.0f);
        
    }

	public void PrintText(string strText)
	{
        queue.Clear();
        // Output starts from a single space, which stays at the front of the printed text.
        strOutput = " ";

        queue.playInterval = 0.2f;
        char tempc;
        // Each character is queued with its own callback, which appends it and re-wraps the whole
        // text.
        foreach (var item in strText)
        {
            tempc = item;
            queue.Play(tempc, (ret) =>
            {
                strOutput += ret;
                SetText(strOutput);
            }
            );
        }
	}

    string strOutput;

    void OnDisable()
    {
        // Pending characters are dropped when the bubble is disabled.
        queue.Clear();
    }
}
