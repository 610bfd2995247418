/*
 * Daily guide window with an activity tab and a task tab, whose contents are owned by TabActivity
 * and TabTask. UITab reports a tab change to OnSwitchToTab, which opens the matching tab object.
 * OnOpen picks the starting tab from args[0] as a UIDayGuideType, or Activity if there is none,
 * and then sets the two badge counts from DayGuideDataManager.
 */
using UnityEngine;

public class UIDayGuide : UIWin
{
    private string pageType = "Activity";

    [HideInInspector]
    public UILabel tips;
    private Transform activityTip = null;      // 活动提示
    private UILabel activityNum = null;      // 活动数目
    private Transform taskTip = null;      // 任务提示
    private UILabel taskNum = null;      // 任务数目
    private UITab tab;
    private TabActivity tabActivity;        // 活动指南
    private TabTask tabTask;      // 任务指南

    /// <summary>
    /// Write-only badge setter. A value of 0 or less hides the tip, and a positive value shows it
    /// with the number, so 3 shows "3". It needs the fields set by InitItem first.
    /// </summary>
    public int ActivityNum
    {
        set
        {
            if (value > 0)
            {
                activityTip.gameObject.SetActive(true);
                activityNum.text = value.ToString();
            }
            else
            {
                activityTip.gameObject.SetActive(false);
            }
        }
    }

    public int TaskNum
    {
        set
        {
            if (value > 0)
            {
                taskTip.gameObject.SetActive(true);
                taskNum.text = value.ToString();
            }
            else
            {
                taskTip.gameObject.SetActive(false);
            }
        }
    }

    protected override void OnInit()
    {
        // InitItem must run first because it fills the tip fields that the badge setters use.
        InitItem();
        InitTab();
    }

    private void InitItem()
    {
        GameObject go_Close = transform.FindChild("Close").gameObject;
        UIEventListener.Get(go_Close).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };

        tips = transform.FindChild("Tips").GetComponent<UILabel>();
        activityTip = transform.FindChild("ActivityTip");
        activityNum = activityTip.FindChild("Num").GetComponent<UILabel>();
        taskTip = transform.FindChild("TaskTip");
        taskNum = taskTip.FindChild("Num").GetComponent<UILabel>();
    }

    private void InitTab()
    {
        tab = GetComponent<UITab>();
        // Without a UITab the method stops here, and tabActivity, tabTask and the switch callback
        // stay unset.
        if (!tab)
        {
            Main.LogError("tab is null");
            return;
        }

        tab.Init();
        tab.DefaultTab = UIDayGuideType.Activity.ToString();

        tabActivity = GetComponentInChildren<TabActivity>();
        tabActivity.Init();
        // Both tab contents start hidden. Only the one chosen in OnSwitchToTab is opened.
        tabActivity.gameObject.SetActive(false);
        tabTask = GetComponentInChildren<TabTask>();
        tabTask.Init();
        tabTask.gameObject.SetActive(false);

        tab.onSwitchTab = OnSwitchToTab;
    }

    protected override void OnOpen(params System.Object[] args)
    {
        base.OnOpen(args);

        tab.Open(this);

        if (null != args && args.Length > 0)
        {
            // args[0] must be a UIDayGuideType, or the cast throws. Its name is used as the tab
            // key, the same way DefaultTab is set.
            pageType = ((UIDayGuideType)args[0]).ToString();
        }
        else
        {
            pageType = UIDayGuideType.Activity.ToString();
        }
        tab.SwitchTo(pageType);

        ActivityNum = MonoSingleton<DayGuideDataManager>.instance.ActivityFetchNum;
        TaskNum = MonoSingleton<DayGuideDataManager>.instance.TaskFetchNum;
    }

    private void OnSwitchToTab(UITab.TabItem tabItem)
    {
        // ToIndex returns Max for a tab that maps to no UIDayGuideType, and the switch is then
        // ignored.
        UIDayGuideType type = UITab.ToIndex<UIDayGuideType>(tabItem, UIDayGuideType.Max);
        if (type == UIDayGuideType.Max)
        {
            return;
        }

        if (null != args && args.Length > 0)
        {
            // Overwrites the stored first argument with the tab now shown, so the window's args
            // reflect the current tab.
            args[0] = type;
        }

        switch (type)
        {
            case UIDayGuideType.Task:
                tabTask.Open(this);
                break;
            case UIDayGuideType.Activity:
                tabActivity.Open(this);
                break;
        }
    }
}
