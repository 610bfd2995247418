/*
 * Runs the shop window, which holds a goods tab and a packs tab. OnInit requests shop data, wires
 * the close and charge buttons, and sets up the tab control with both tab panels hidden. Each open
 * picks a tab from the arguments and switches to it. OnSwitchToTab then opens the matching panel.
 */
using UnityEngine;

public class UIShop : UIWin
{

    UITab tab;

    #region tabs

    TabGoods tabGoods;
    TabPacks tabPacks;


    #endregion

    UIShopType tabIndex;

    #region 初始化

    protected override void OnInit()
    {
        base.OnInit();
        // The shop data request goes out once, at window initialization, not on every open.
        MonoSingleton<ShopDataManager>.Instance().RequstShopInfo();
        InitItem();
        InitTab();
    }

    void InitItem()
    {
        GameObject go = transform.FindChild("Close").gameObject;
        UIEventListener.Get(go).onClick =
            (GameObject uiGo) =>
            {
                UIManager.Instance().CloseWindow(this, showDefaultWin: true);
            };

        GameObject btnCharge = transform.FindChild("BtnCharge").gameObject;
        UIEventListener.Get(btnCharge).onClick =
            (GameObject uiGo) =>
            {
                Utils.TryOpenUICharge();
            };

    }


    void InitTab()
    {
        // The tab control must sit on this same GameObject. Without it, initialization stops here
        // and neither tab panel is set up.
        tab = GetComponent<UITab>();
        if (tab == null)
        {
            Main.LogError("tab is null");
            return;
        }

        tab.Init();
        tab.DefaultTab = UIShopType.Goods.ToString();
        
        tabGoods = transform.GetComponentInChildren<TabGoods>();
        tabGoods.Init();
        // Both panels start hidden, so only the panel that OnSwitchToTab opens becomes visible.
        tabGoods.gameObject.SetActive(false);

        tabPacks = transform.GetComponentInChildren<TabPacks>();
        tabPacks.Init();
        tabPacks.gameObject.SetActive(false);

        tab.onSwitchTab = OnSwitchToTab;
    }

    #endregion



    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        tab.Open(this);

        // With no arguments, tabIndex keeps the value from the last switch, so the window reopens
        // on the tab last shown. The cast unboxes args[0] and throws if it is not a UIShopType.
        if (args != null && args.Length > 0)
        {
            tabIndex = (UIShopType)args[0];
        }

        tab.SwitchTo(tabIndex.ToString());

        
        UIManager.Instance().CloseWindow(WinID.UIDunBar);
    }



    #region tab

    void OnSwitchToTab(UITab.TabItem tabItem)
    {
        // UIShopType.Max is the fallback value for a tab item that maps to no shop type. The check
        // below then ignores the switch.
        tabIndex = UITab.ToIndex<UIShopType>(tabItem, UIShopType.Max);
        if (tabIndex == UIShopType.Max)
        {
            return;
        }

        switch (tabIndex)
        {
            case UIShopType.Goods:
                tabGoods.Open(this);
                break;
            case UIShopType.Packs:
                tabPacks.Open(this);
                break;
        }

    }

    #endregion


    protected override void InitActiveItems()
    {
    }
}
