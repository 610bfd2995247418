/*
 * Runs the hero upgrade and evolve window. On init, the close button is wired to go back to the
 * team window, and a tab bar is set up with two tab panels that start hidden. On open, args[0]
 * supplies the hero and args[1] the starting tab. The window switches to that tab and shows the
 * hero's model with a static camera. Each tab switch opens the matching panel for the hero and
 * clears the other mode's hero in HeroDataManager.
 */
using UnityEngine;

public class UIHeroUE : UIWin
{
    private UITab tab;
    private TabUpgrade tabUpgrade;
    private TabEvolve tabEvolve;

    private Hero hero;
    protected override void OnInit()
    {
        InitItem();
        InitTab();
    }

    private void InitItem()
    {
        GameObject go = this.transform.FindChild("BtnClose").gameObject;
        // Closing is a swap: this window closes and the team window opens in its place.
        UIEventListener.Get(go).onClick = delegate (GameObject obj) {
            UIManager.Instance().CloseWindow(this);
            UIManager.Instance().OpenWindow(WinID.UITeam);
        };
    }

    private void InitTab()
    {
        tab = GetComponent<UITab>();
        if (!tab)
        {
            Main.LogError("tab is null");
            return;
        }

        tab.Init();
        // Tab ids are enum names, so the default is the string "Upgrade", the same form that
        // OnOpen passes to SwitchTo.
        tab.DefaultTab = UIHeroUEType.Upgrade.ToString();

        tabUpgrade = transform.GetComponentInChildren<TabUpgrade>();
        tabUpgrade.Init();
        tabUpgrade.gameObject.SetActive(false);
        tabEvolve = transform.GetComponentInChildren<TabEvolve>();
        tabEvolve.Init();
        tabEvolve.gameObject.SetActive(false);

        tab.onSwitchTab = OnSwitchToTab;
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        tab.Open(this);
        // The tab bar opens before the argument checks, so with fewer than two arguments the
        // window shows tabs but no hero or model.
        if (args == null || args.Length < 2) return;
        hero = args[0] as Hero;
        if (hero == null) return;

        string tabIdx = "";

        // args[1] must hold an int. For example, the int value of UIHeroUEType.Evolve becomes the
        // tab id "Evolve".
        tabIdx = ((UIHeroUEType)(int)args[1]).ToString();
        tab.SwitchTo(tabIdx);

        ModelView.Enter((ModelView mv) =>
        {
            mv.SetModel(ModelViewType.Hero, hero);
            mv.ShowModel(ModelViewType.Hero);
            mv.SwipeEnabled = false;
            Main.instance.CameraCtrl.CameraType = CameraControl.CamType.Static;
        });
    }

    private void OnSwitchToTab(UITab.TabItem tabItem)
    {
        UIHeroUEType idx = UITab.ToIndex<UIHeroUEType>(tabItem, UIHeroUEType.Max);
        // The chosen tab is written back into args[1], so the stored open arguments match the tab
        // now shown.
        if (args != null && args.Length > 1)
        {
            args[1] = idx;
        }

        if (idx == UIHeroUEType.Max) return;

        switch (idx)
        {
            case UIHeroUEType.Upgrade:
                {
                    tabUpgrade.Open(this, hero);
                    // Only one pending hero is kept at a time: opening Upgrade clears the evolve
                    // hero, and opening Evolve clears the upgrade hero.
                    MonoSingleton<HeroDataManager>.instance.ClearEvolveHero();
                    break;
                }
            case UIHeroUEType.Evolve:
                {
                    tabEvolve.Open(this, hero);
                    MonoSingleton<HeroDataManager>.instance.ClearUpgradeHero();
                    break;
                }
        }
    }
}
