/*
 * Scrolling ticker that plays queued strings one at a time in a clipped UIPanel. Each string
 * starts at the clip's right edge, waits delaySecond, then slides left until it has fully passed
 * the left edge, and then the next queued string starts. Start needs a child named text with a
 * UILabel and parks the empty label at the left edge, so Update begins idle. Run appends three
 * fixed strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class HorseLamp : MonoBehaviour
{
    List<string> listTextBuffer = new List<string>();
    private const float moveSpeed = 200f / 1000;
    private const float delaySecond = 3;
    private float curDelay = delaySecond;
    private string currentText = null;
    private UILabel labelText;
    private UIPanel panel;
    private float posXBegin;
    private float posXEnd;
    private bool isMoving = false;
    void Start()
    {
        panel = GetComponent<UIPanel>();
        labelText = transform.Find("text").GetComponent<UILabel>();
        posXBegin = panel.clipRange.x + panel.clipRange.z / 2;
        posXEnd = panel.clipRange.x - panel.clipRange.z / 2;
        labelText.transform.localPosition = new Vector3(posXEnd, labelText.transform.localPosition.y, labelText.transform.localPosition.z);
        labelText.text = string.Empty;
    }

    void Update()
    {
        if (labelText.transform.localPosition.x > posXEnd)
        {
            if (curDelay <= 0)
            {
                labelText.transform.Translate(new Vector3(-moveSpeed * Time.deltaTime, 0, 0));
            }
            else
            {
                curDelay -= Time.deltaTime;
            }
        }
        else if (listTextBuffer.Count > 0)
        {
            labelText.text = listTextBuffer[0];
            listTextBuffer.RemoveAt(0);
            labelText.transform.localPosition = new Vector3(posXBegin, labelText.transform.localPosition.y, labelText.transform.localPosition.z);
            // Subtracting the label's scaled width lets its right end clear the clip; e.g. clip
            // center 0, width 400 and label width 300 at scale 1 give posXEnd -500.
            posXEnd = panel.clipRange.x - panel.clipRange.z / 2 - labelText.relativeSize.x * labelText.transform.localScale.x;
            curDelay = delaySecond;
        }
    }
    /// <summary>
    /// 开始跑马灯
    /// </summary>
    public void Run()
    {
        listTextBuffer.Add("广播消息1234567890");
        listTextBuffer.Add("12345");
        listTextBuffer.Add("ABCDEFGHIJKLMNOPQRSTUVWXYZ");
    }
}
