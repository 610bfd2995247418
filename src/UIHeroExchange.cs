/*
 * Shows a tabbed window with Hero and Derbris tabs plus a label with the summon count. OnInit
 * finds the Back button and the label and listens for UPDATE_SUMMON_COUNT. Each OnOpen rebuilds
 * the tab from the Content and Tab children, opens it, selects the Hero tab and seeds SummonCount
 * from HeroDataManager. A tab switch goes through OnSwitchToTab, which opens the WinItem named
 * after the chosen ExchangeType.
 */
using UnityEngine;
using System;

public class UIHeroExchange : UIWin
{

    Transform	 btnClose;

    int exchangeNum = 0;

    UILabel summonLabel;

    int summonConut;

	UITab tab;

    protected override void OnInit()
    {
        try
        {
            base.OnInit();
            InitItem();
            CSystemEventManager.AddListener(ESystemEventType.UPDATE_SUMMON_COUNT, OnUpdateSummonCount);
        }
        catch (Exception e)
        {
        }
    }

    void OnUpdateSummonCount(object obj)
    {
        // The event payload must be a boxed int, or the cast throws.
        SummonCount = (int)obj;
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.UPDATE_SUMMON_COUNT, OnUpdateSummonCount);
    }

    protected override void OnOpen(params object[] args)
    {
        try
        {
            base.OnOpen(args);
            // InitTab runs on every open, so tab.Init and each WinItem.Init are repeated each time
            // the window opens.
            InitTab();
            tab.Open(this);
            SwitchTo(ExchangeType.Max);
            tab.SwitchTo(ExchangeType.Hero.ToString());
            SummonCount = MonoSingleton<HeroDataManager>.instance.SummonCount;
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    void InitItem()
    {
        try
        {
            btnClose = transform.FindChild("Back");

            summonLabel = transform.FindChild("summonLabel").GetComponent<UILabel>();

            UIEventListener.Get(btnClose.gameObject).onClick = (GameObject go) =>
            {
                UIManager.Instance().CloseWindow(this);
            };
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
    }

    


    public int SummonCount
    {
        get
        {
            return summonConut;
        }
        // The label is written even when the value is unchanged, so assigning the same count still
        // refreshes the text.
        set
        {
            if (summonConut != value)
            {
                summonConut = value;
            }
            summonLabel.text = summonConut.ToString();
            
        }
    }

	public UITab Tab
	{
		get
		{
			return this.tab;
		}
	}

	void InitTab()
	{
		tab = GetComponent<UITab>();
		if (tab == null)
		{
			Main.LogError("tab is null");
			return;
		}
		// Only direct children are scanned, matched by the exact names "Content" and "Tab".
		foreach (Transform tr in transform)
		{
			if (tr.name == "Content")
			{
				tab.tabItemRoot = tr;
			}
			else if (tr.name == "Tab")
			{
				tab.tabRoot = tr;
			}
		}
		tab.Init();
		tab.DefaultTab = ExchangeType.Hero.ToString();
		tab.onSwitchTab = OnSwitchToTab;
		foreach (WinItem winItem in tab.Items)
		{
			// Each item is initialized in its own try, so one failing item is logged and the
			// others are still initialized.
			try
			{
				if (winItem != null)
				{
					winItem.Init();
				}
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}
		}
	}

	void OnSwitchToTab (UITab.TabItem tabItem)
	{
		// ToIndex falls back to Max when the tab item maps to no ExchangeType; nothing is opened
		// in that case.
		ExchangeType type = UITab.ToIndex(tabItem, ExchangeType.Max);
		if(type == ExchangeType.Max)
		{
			return;
        }

        SwitchTo(type);

        WinItem winItem = this.tab.GetItem(type.ToString());
		if (winItem == null)
			return;
        
		switch (type)
		{
		case ExchangeType.Hero:
			break;
		case ExchangeType.Derbris:
			break;	
		}
		winItem.Open(this);
	}

    void SwitchTo(ExchangeType type = ExchangeType.Max)
    {
        // Both branches activate the tab root and the item root, so either argument leaves both
        // visible.
        if (type == ExchangeType.Max)
        {
			this.tab.tabRoot.gameObject.SetActive(true);
			this.tab.tabItemRoot.gameObject.SetActive(true);
        }
        else
        {
			this.tab.tabRoot.gameObject.SetActive(true);
			this.tab.tabItemRoot.gameObject.SetActive(true);
        }
    }
}
