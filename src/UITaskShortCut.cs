/*
 * Hosts a tab bar whose task page is a TaskShortCutItem, and advances the guide when the open
 * animation ends and when the window is closed. OnInit wires the close button and the tab. OnOpen
 * picks the page from a TaskTabType argument, or else reuses pageType, which starts as "Task", and
 * switches the tab to it. The tab callback maps the chosen tab back to TaskTabType and opens the
 * task page; the Activity tab does nothing.
 */
using UnityEngine;

public class UITaskShortCut : UIWin
{
    private UITab tab;

    private  TaskShortCutItem tabTask;

    /// <summary>
    /// Kept between opens, so opening with no argument returns to the last page asked for.
    /// </summary>
    private string pageType = "Task";
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnInit()
    {
        this.InitItem();
        this.InitTab();


        this.OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        };
    }

    private void InitItem()
    {
		var pClose = transform.FindChild("Close").gameObject;
        // Closes first, then sends ClickButton and End to the guide in that order.
        UIEventListener.Get(pClose).onClick = (p) =>
        {
            UIManager.Instance().CloseWindow(this);
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
        };
	}

    private void InitTab()
	{
        this.tab = GetComponent<UITab>();
        // Without a UITab everything after this return is skipped, including the switch callback
        // and the task item.
        if (!this.tab)
        {
            Main.LogError("tab is null");
            return;
        }
        this.tab.Init();

        // The default tab is named by the enum's string form, the same form pageType uses.
        this.tab.DefaultTab = TaskTabType.Task.ToString();

        // The task page is initialized and then hidden until the tab callback opens it.
        tabTask = transform.GetComponentInChildren<TaskShortCutItem>();
        this.tabTask.Init();
        this.tabTask.gameObject.SetActive(false);

        this.tab.onSwitchTab = this.OnSwitchToTab;
    }
    
    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        this.tab.Open(this);
        if (args != null && args.Length > 0)
        {
            // The first argument must be a TaskTabType; the cast throws for other types.
            this.pageType = ((TaskTabType)args[0]).ToString();
        }
        this.tab.SwitchTo(this.pageType);
       
    }
    
    #region 各个功能按钮实现
    /// <summary>
    /// 切换页签
    /// </summary>
    void OnSwitchToTab(UITab.TabItem tabItem)
    {
        // Max is the fallback for an unrecognised tab and is ignored.
        TaskTabType type = tabItem.ToIndex<TaskTabType>(TaskTabType.Max);
        if (type == TaskTabType.Max)
        {
            return;
        }
        // Writes the chosen type back into the open arguments so they match the tab now shown.
        if (args != null && args.Length > 0)
        {
            args[0] = type;
        }

        switch (type)
        {
            case TaskTabType.Activity:
                break;

            case TaskTabType.Task:
                tabTask.Open(this);
                break;
                
        }
    }

    #endregion
}
