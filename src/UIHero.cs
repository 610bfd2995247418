/*
 * Shows a three-tab window listing heroes, souls and skill pieces. Each tab is backed by a UIPage
 * whose rows are HeroItem components. OnInit finds widgets, binds each tab item to a page by
 * parsing its object name as a UIHeroType, and subscribes to system events that OnDestroy removes
 * again. Switching tabs updates the count label, opens the page and reloads its data. Each row is
 * filled through OnItemLoad, which dispatches on the current tab to one of three LoadItem
 * overloads. Data events refresh the visible page, and a soul-combine event plays an effect before
 * opening the hero display window.
 */
using UnityEngine;
using System;

public class UIHero : UIWin
{
    private UILabel tips;
    private GameObject btnSale;
    private GameObject btnSpilt;
    private GameObject countObj;
    private UILabel count;
    /// <summary>
    /// Starts at Max, which matches no case in OnClickButton. Sale and split clicks therefore do
    /// nothing until a tab has been switched to.
    /// </summary>
    private UIHeroType tabIndex = UIHeroType.Max;
    /// <summary>
    /// Indexed by (int)UIHeroType. A tab whose enum value falls outside this array throws in
    /// InitTab and is skipped by the catch.
    /// </summary>
    private UIPage[] itemPages = new UIPage[3];
    private UITab tab;

    private Transform effectPos;
    /// <summary>
    /// Holds the result of GetEatHeroNum, refreshed by Sort on the Heros tab. LoadItem(Hero) shows
    /// a red tip on upgradable heroes when it is zero or less.
    /// </summary>
    private int num;

    protected override void OnInit()
    {
        InitItem();
        InitTab();
        InitListeners();
    }

    void InitListeners()
    {
        // Every subscription here is paired with a RemoveListener in OnDestroy using the same
        // handler, so adding an event means adding both.
        CSystemEventManager.AddListener(ESystemEventType.LockHero, OnLockHero);
        CSystemEventManager.AddListener(ESystemEventType.FormationUpdate, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.HeroListUpdate, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.UpdateGenericSoul, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.UpdateSoul, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.CombineSoul, OnCombineSoul);
        CSystemEventManager.AddListener(ESystemEventType.UpdateSkillPiece, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.RemoveBagGoods, OnUpdatePage);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.LockHero, OnLockHero);
        CSystemEventManager.RemoveListener(ESystemEventType.FormationUpdate, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.HeroListUpdate, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateGenericSoul, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateSoul, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.CombineSoul, OnCombineSoul);
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateSkillPiece, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.RemoveBagGoods, OnUpdatePage);
    }

    void OnLockHero(object o)
    {
        // A lock change reloads only the hero page data, whichever tab is visible; the count and
        // tip labels are not refreshed.
        UIPage page = itemPages[(int)UIHeroType.Heros];
        page.SetData(MonoSingleton<HeroDataManager>.instance.HeroList);
    }

    void InitItem()
    {

        GameObject btnClose = transform.FindChild("Close").gameObject;
        UIEventListener.Get(btnClose).onClick = delegate
        {
            UIManager.Instance().CloseWindow(this);
        };

        tips = transform.FindChild("Tips").GetComponent<UILabel>();
        GameObject top = transform.FindChild("Top").gameObject;
        btnSale = top.transform.FindChild("BtnSale").gameObject;
        btnSpilt = top.transform.FindChild("BtnSpilt").gameObject;
        countObj = transform.FindChild("Bottom/Count").gameObject;
        count = countObj.GetComponent<UILabel>();

        UIEventListener.Get(btnSale).onClick = OnClickButton;
        UIEventListener.Get(btnSpilt).onClick = OnClickButton;
    }

    void InitTab()
    {
        tab = GetComponent<UITab>();
        if (!tab)
        {
            Main.LogError("tab is null");
            return;
        }
        tab.Init();
        tab.DefaultTab = UIHeroType.Heros.ToString();
        foreach (WinItem winItem in tab.Items)
        {
            // A tab item whose name does not parse as a UIHeroType throws, and the empty catch
            // leaves that item without a page.
            try
            {
                //假设当前tab的名字和枚举相同
                UIHeroType index = (UIHeroType)Enum.Parse(typeof(UIHeroType), winItem.name);
                UIPage page = winItem as UIPage;
                if (!page)
                    continue;
                page.Init();
                // Pages start hidden. Their rows are filled through OnItemLoad once data is set.
                page.gameObject.SetActive(false);
                page.OnItemLoad = OnItemLoad;
                itemPages[(int)index] = page;
            }
            catch (Exception)
            {
            }
        }
        tab.onSwitchTab = OnSwitchToTab;
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        tab.Open(this);
        string defaultTab = string.Empty;
        if (args != null && args.Length > 0)
        {
            // args[0] must be a boxed UIHeroType, or the cast throws. Its name is what SwitchTo
            // receives.
            defaultTab = ((UIHeroType)args[0]).ToString();
        }
        tab.SwitchTo(defaultTab);
    }

    private void OnSwitchToTab(UITab.TabItem tab)
    {
        tabIndex = tab.ToIndex<UIHeroType>();
        //防止下次打开选中武将页
        if (args != null && args.Length > 0)
        {
            // OnOpen reads args[0] as the tab to show, so writing the current tab back makes a
            // later open with these same arguments land on it.
            args[0] = tabIndex;
        }
        WinItem winItem = tab.item;
        // The count label is set first; the page is opened before Sort gives it data.
        SetShowInfo(tabIndex);
        winItem.Open(this);
        Sort(tabIndex);
    }

    private void SetShowInfo(UIHeroType tab)
    {
        switch (tab)
        {
            case UIHeroType.Heros:
                countObj.SetActive(true);
                // The label reads "<text>:current/max". For example, 12 heroes with a maximum of
                // 50 gives "<text>:12/50".
                count.text = String.Format("{0}:{1}/{2}", Config.Instance.GetTextById(13108), MonoSingleton<HeroDataManager>.instance.HerosNum, MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.max_hero_number);
                break;
            case UIHeroType.Souls:
                // The Souls tab hides the count label entirely.
                countObj.SetActive(false);
                break;
            case UIHeroType.Skills:
                countObj.SetActive(true);
                // Skill pieces are counted against a fixed 100 rather than a player value.
                count.text = String.Format("{0}:{1}/{2}", Config.Instance.GetTextById(13108), SkillPiece.Num(), 100);
                break;
        }
    }


    private void Sort(UIHeroType type)
    {
        UIPage page = itemPages[(int)type];
        switch (type)
        {
            case UIHeroType.Heros:
                // num is refreshed before SetData so that rows loaded from this data read the
                // current value.
                num = MonoSingleton<HeroDataManager>.instance.GetEatHeroNum();
                page.SetData(MonoSingleton<HeroDataManager>.instance.HeroList);
                // The tip text appears only when the list is empty.
                if (MonoSingleton<HeroDataManager>.instance.HeroList.Count > 0)
                    tips.text = String.Empty;
                else
                    tips.text = Config.instance.GetTextById(29403);
                break;
            case UIHeroType.Souls:
                page.SetData(MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Soul));
                if (Soul.Num() > 0)
                    tips.text = String.Empty;
                else
                    tips.text = Config.instance.GetTextById(29404);
                break;
            case UIHeroType.Skills:
                page.SetData(MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.SkillPiece));
                if (SkillPiece.Num() > 0)
                    tips.text = String.Empty;
                else
                    tips.text = Config.instance.GetTextById(37022);
                break;
        }
    }

    private void OnItemLoad(Transform item, object data)
    {
        HeroItem cItem = item.GetComponent<HeroItem>();
        // Reads the tab from tab.Current rather than the tabIndex field.
        UIHeroType tabIndex = tab.Current.ToIndex<UIHeroType>();
        switch (tabIndex)
        {
            case UIHeroType.Heros:
                // A mismatched data type gives null through as, and LoadItem then returns without
                // filling the row.
                Hero hero = data as Hero;
                LoadItem(hero, cItem);
                break;
            case UIHeroType.Souls:
                Soul soul = data as Soul;
                LoadItem(soul, cItem);
                break;
            case UIHeroType.Skills:
                SkillPiece skill = data as SkillPiece;
                LoadItem(skill, cItem);
                break;
        }
        cItem.onPress = OnItemPress;
    }

    void LoadItem(Hero hero, HeroItem cItem)
    {
        if (hero == null || cItem == null) return;
        cItem.Open(this, hero.templateID, hero);
        cItem.Icon = hero.ResID.ToString();
        // For example, a QualityPerformance of 2 shows "+2"; zero or less shows nothing.
        cItem.QualityNum = hero.QualityPerformance > 0 ? String.Format("+{0}", hero.QualityPerformance) : String.Empty;
        cItem.Quality = BagGoods.GetIconOfQualityType(hero.qualityType);
        cItem.Profession = BagGoods.GetProfessionIcon(hero.Profession);
        cItem.Name = BagGoods.GetColorTextOfQualityType(hero.qualityType) + hero.name;
        cItem.Command = String.Format("{0}:{1}", Config.Instance.GetTextById(13004), hero.Command);
        cItem.Level = String.Format("{0}:{1}/{2}", Config.Instance.GetTextById(13006), hero.lev, hero.MaxLev);
        cItem.LockObj = hero.locked ? true : false;

        // The right button is chosen in order: an active hero gets a disabled button, a hero below
        // max level gets upgrade, and a hero at max level gets evolve, depending on the evolve
        // condition.
        if (hero.ActiveHero)
        {
            cItem.Tip = String.Empty;
            cItem.BtnRName = "[ff0000]" + Config.instance.GetTextById(13141);
            Utils.SetButtonEanble(cItem.ButtonR, false);
        }
        else if (hero.lev < hero.MaxLev)
        {
            if (num <= 0)
                cItem.Tip = "[ff0000]" + Config.instance.GetTextById(13104);
            else 
                cItem.Tip = String.Empty;
            cItem.BtnRName = Config.instance.GetTextById(13103);
            Utils.SetButtonEanble(cItem.ButtonR, true);
            // Assigning onClick replaces any handler that an earlier load left on this button.
            UIEventListener.Get(cItem.ButtonR).onClick = delegate
            {
                MonoSingleton<HeroDataManager>.instance.ClearUpgradeHero();
                UIManager.Instance().OpenWindow(WinID.UIHeroUE, null, hero, UIHeroUEType.Upgrade);
            };
        }
        else
        {
            HeroItemTips tips = MonoSingleton<HeroDataManager>.instance.GetHeroEvolveCondition(hero);
            // LackMaterial and LackGold keep the button enabled with a red tip, MaxQuality
            // disables it, and any other result clears the tip.
            switch (tips)
            {
                case HeroItemTips.LackMaterial:
                    Utils.SetButtonEanble(cItem.ButtonR, true);
                    cItem.BtnRName = Config.instance.GetTextById(13102);
                    cItem.Tip = "[ff0000]" + Config.instance.GetTextById(13104);
                    break;
                case HeroItemTips.MaxQuality:
                    Utils.SetButtonEanble(cItem.ButtonR, false);
                    cItem.BtnRName = "[ff0000]" + Config.instance.GetTextById(13106);
                    break;
                case HeroItemTips.LackGold:
                    Utils.SetButtonEanble(cItem.ButtonR, true);
                    cItem.BtnRName = Config.instance.GetTextById(13102);
                    cItem.Tip = "[ff0000]" + Config.instance.GetTextById(13139);
                    break;
                default:
                    Utils.SetButtonEanble(cItem.ButtonR, true);
                    cItem.BtnRName = Config.instance.GetTextById(13102);
                    cItem.Tip = String.Empty;
                    break;
            }
            UIEventListener.Get(cItem.ButtonR).onClick = delegate
            {
                MonoSingleton<HeroDataManager>.instance.ClearEvolveHero();
                UIManager.Instance().OpenWindow(WinID.UIHeroUE, null, hero, UIHeroUEType.Evolve);
            };
        }
        // Heroes placed in a formation get a blue info line; others get none.
        bool onFormation = MonoSingleton<FormationDataManager>.instance.OnFormation(hero.onlyID);
        if (onFormation)
        {
            cItem.Info = "[0000ff]" + Config.instance.GetTextById(13101);
        }
        else
        {
            cItem.Info = String.Empty;
        }
    }

    void LoadItem(Soul soul, HeroItem cItem)
    {
        if (soul == null || cItem == null) return;
        cItem.Open(this, soul.templateID, soul);
        cItem.Icon = soul.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(soul.qualityType);
        cItem.Profession = BagGoods.GetProfessionIcon(Soul.GetProfession(soul.templateID));
        cItem.Name = BagGoods.GetColorTextOfQualityType(soul.qualityType) + soul.name;
        cItem.Progress = String.Empty;
        cItem.Num = String.Format("{0}:{1}", Config.Instance.GetTextById(13108), soul.count);
        cItem.BtnRName = Config.Instance.GetTextById(11065);
        UIEventListener.Get(cItem.ButtonR).onClick = delegate
        {
            // World map data is requested first, and UICollect opens with the soul's ID only in
            // that request's callback.
            MonoSingleton<DunData>.instance.RequestWorldMapData(delegate
            {
                UIManager.Instance().OpenWindow(WinID.UICollect, null, soul.ID);
            });
        };
    }

    void LoadItem(SkillPiece skill, HeroItem cItem)
    {
        if (skill == null || cItem == null) return;
        cItem.Open(this, skill.templateID, skill);
        cItem.Icon = skill.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(skill.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(skill.qualityType) + skill.name;
        cItem.Num = String.Format("{0}:{1}", Config.Instance.GetTextById(13108), skill.count);
        UIEventListener.Get(cItem.ButtonR).onClick = delegate
        {
            UIManager.Instance().OpenWindow(WinID.UICollect, null, skill.ID);
        };
    }

    void OnItemPress(GameObject go, int ID, object data)
    {
        UIHeroType tabIndex = tab.Current.ToIndex<UIHeroType>();
        // Only presses on a child named "Icon" do anything.
        if (go.name == "Icon")
        {
            switch (tabIndex)
            {
                case UIHeroType.Heros:
                    Hero hero = data as Hero;
                    UIManager.Instance().OpenWindow(WinID.UIHeroShow, null, hero, UIHeroShowType.HeroLockShow);
                    break;
                case UIHeroType.Souls:
                    Soul soul = data as Soul;
                    // For souls and skill pieces, a press registers a UIDetail listener on the
                    // icon instead of opening a window. GetInfo runs only when the listener asks
                    // for the text.
                    UIDetail.AddListener(go, () =>
                    {
                        return soul.GetInfo();
                    });
                    break;
                case UIHeroType.Skills:
                    SkillPiece skill = data as SkillPiece;
                    UIDetail.AddListener(go, () =>
                    {
                        return skill.GetInfo();
                    });
                    break;
            }
        }
    }

    private void OnUpdatePage(object obj = null)
    {
        // Refreshes only when the current tab's page is active in the hierarchy. Events arriving
        // while it is hidden are ignored, and the next tab switch reloads the page through Sort.
        if (tab.Current != null)
        {
            UIPage page = tab.Current.item as UIPage;
            if (page && page.gameObject.activeInHierarchy)
            {
                UIHeroType index = tab.Current.ToIndex<UIHeroType>();
                Sort(index);
                SetShowInfo(index);
            }
        }
    }

    void OnCombineSoul(object obj)
    {
        // Combine results are ignored while this window is inactive.
        if (!gameObject.activeInHierarchy)
            return;
        VoidCallback recall = delegate
        {
            Utils.PlayEffectSound(Main.audio, "SoundEffect1", "11004");
            Hero hero = obj as Hero;
            UIManager.Instance().OpenWindow(WinID.UIHeroShow, null, hero, UIHeroShowType.HeroShow);
        };
        // The effect is mounted on the window's parent unless effectPos is set.
        var mount = transform.parent;
        if (effectPos != null)
            mount = effectPos;
        Magic.PlayMagic(
            "herocombin", "@",
            mount,
            GamePoolType.UIMagic,
            0.0f,
            null,
            delegate(GameObject go)
            {
                // The window opens after the effect's DestroyThisTime delay, or 1.2 seconds when
                // the effect has none. For example, a destroyTime of 2 opens the hero window 2
                // seconds after the effect spawns.
                float destroyTime = 1.2f;
                DestroyThisTime des = go.GetComponent<DestroyThisTime>();
                if (des != null)
                    destroyTime = des.destroyTime;
                ParticleSystem particle = go.GetComponentInChildren<ParticleSystem>();
                if (particle != null)
                {
                    // Stopping and then playing restarts the particles from the beginning.
                    particle.Stop();
                    particle.Play();
                }
                Utils.Instance.DelayCall(destroyTime, recall);
            });
    }

    void OnClickButton(GameObject go)
    {
        // The sale button acts on each tab; the split button dismisses heroes on the hero tab.
        switch (tabIndex)
        {
            case UIHeroType.Heros:
                if (go.name == btnSale.name)
                {
                    UIManager.Instance().OpenWindow(WinID.UISale, null, UISaleType.Heros);
                }
                else if (go.name == btnSpilt.name)
                {
                    UIManager.Instance().OpenWindow(WinID.UIHeroDepot, null, UIHeroDepotType.ResolveHero);
                }
                break;
            case UIHeroType.Souls:
                if (go.name == btnSale.name)
                {
                    UIManager.Instance().OpenWindow(WinID.UISale, null, UISaleType.Souls);
                }
                break;
            case UIHeroType.Skills:
                if (go.name == btnSale.name)
                {
                    UIManager.Instance().OpenWindow(WinID.UISale, null, UISaleType.Skills);
                }
                break;
        }
    }
}
