/*
 * Shows the current page of a UIPage as "current/total" in a child label named "Count", using
 * one-based numbering.
 */
using UnityEngine;

public class UIPageIndicator : WinItem
{
    UILabel cCount;
    int count;
    int current;
    public int Count
    {
        set
        {
            // Only stores the total. The label picks up the new count the next time Current is
            // set.
            if (count != value)
            {
                count = value;
            }
        }
    }
    public int Current
    {
        get
        {
            return current;
        }
        set
        {
            if (value < 0)
                return;
            current = value;
            if (cCount)
            {
                // Zero-based index 0 with 3 pages displays as "1/3".
                cCount.text = string.Format("{0}/{1}", current + 1, count);
            }
        }
    }
    protected override void OnInit()
    {
        cCount = transform.FindChild("Count").GetComponent<UILabel>();
    }
}
