/*
 * Lists heroes that can be put into one formation slot, and lets the player place, remove or
 * inspect them. OnOpen takes the slot position and reads its FormationUnit, then calls UpdatePage.
 * UpdatePage builds heroList from the current formation followed by idle heroes and hands it to
 * the UIPage. The page calls OnItemLoad for each item, and LoadItem picks the item's button state
 * from CheckCondition and the hero's formation slot. Button clicks only send requests: the
 * OnFormation event closes the window and advances the guide, and OutFormation rebuilds the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITeamChange : UIWin
{
    private UILabel tips;
    private UILabel command;
    private List<Hero> heroList = new List<Hero>();

    private UIPage page;

    /// <summary>
    /// Formation position this window fills; it is set from args[0] in OnOpen and sent with every
    /// place request.
    /// </summary>
    private int index;

    /// <summary>
    /// Unit at index, read again on each open and on OutFormation; CheckCondition judges every
    /// listed hero against it.
    /// </summary>
    private FormationUnit unit;

    protected override void OnInit()
    {
        InitItem();
        InitPage();
        OnPlayOpenAnimEnd = () => { MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton); };
        // Listeners are added once here and removed in OnDestroy. Both handlers return early while
        // the window is hidden, so events that arrive while it is closed do nothing.
        CSystemEventManager.AddListener(ESystemEventType.OnFormation, OnFormationUpdate);
        CSystemEventManager.AddListener(ESystemEventType.OutFormation, OutFormationUpdate);
    }

    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.OnFormation, OnFormationUpdate);
        CSystemEventManager.RemoveListener(ESystemEventType.OutFormation, OutFormationUpdate);
    }

    private void OutFormationUpdate(object o)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // A slot was emptied, not necessarily this one, so unit is read again for this window's
        // slot before CheckCondition judges heroes against it.
        unit = MonoSingleton<FormationDataManager>.instance.GetFormationUnitByPos(index);
        UpdatePage();
    }

    private void OnFormationUpdate(object o)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // A placement that succeeds ends this step: the window closes and the guide is pushed past
        // ClickButton and then End.
        UIManager.Instance().CloseWindow(this);
        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
    }

    private void InitItem()
    {
        GameObject close = transform.FindChild("Close").gameObject;
        UIEventListener.Get(close).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(this);
        };
        tips = transform.FindChild("Tips").GetComponent<UILabel>();
        command = transform.FindChild("Top/Command").GetComponent<UILabel>();
    }

    private void InitPage()
    {
        page = GetComponentInChildren<UIPage>();
        page.Init();
        page.OnItemLoad = OnItemLoad;
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // If args[0] is missing, index and unit keep their values from the previous opening and
        // the list is not refreshed; otherwise args[0] must be a boxed int.
        if (args == null || args.Length < 1)
        {
            return;
        }
        index = (int)args[0];
        unit = MonoSingleton<FormationDataManager>.instance.GetFormationUnitByPos(index);
        // The page jumps back to its first page only when FromOpen is set; otherwise it keeps its
        // previous position.
        if (FromOpen)
        {
            page.GoToPage(0);
        }
        UpdatePage();
    }

    private void UpdatePage()
    {
        command.text = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(13004), MonoSingleton<FormationDataManager>.instance.TeamCommand, MonoSingleton<CPlayerDataManger>.Instance().CommandMax);
        // The list is rebuilt from scratch on each call, so refreshes after OutFormation do not
        // pile up entries.
        heroList.Clear();
        page.Open(this);
        // Heroes in CurrentFormation come first and null slots are skipped; idle heroes follow in
        // HeroList order.
        foreach (Hero hero in MonoSingleton<FormationDataManager>.instance.CurrentFormation)
        {
            if (hero != null)
            {
                heroList.Add(hero);
            }
        }
        foreach (Hero hero in MonoSingleton<HeroDataManager>.instance.HeroList)
        {
            //在当前界面上阵了
            if (hero.ActiveHero)
            {
                continue;
            }
            //在其它位置上阵了
            if (MonoSingleton<FormationDataManager>.instance.OnFormation(hero.onlyID))
            {
                continue;
            }
            heroList.Add(hero);
        }
        page.SetData(heroList);
        // An empty list shows text 29403 in tips; any hero at all clears it.
        if (heroList.Count > 0)
        {
            tips.text = string.Empty;
        }
        else
        {
            tips.text = Config.instance.GetTextById(29403);
        }
    }

    private void OnItemLoad(Transform item, object data)
    {
        HeroChangeItem cItem = item.GetComponent<HeroChangeItem>();
        Hero hero = data as Hero;
        LoadItem(hero, cItem);
        // onPress is assigned rather than added, so the item forwards each press to OnItemPress
        // once, however often it is loaded.
        cItem.onPress = OnItemPress;
    }

    private void LoadItem(Hero hero, HeroChangeItem cItem)
    {
        if (hero == null || cItem == null)
        {
            return;
        }

        cItem.Open(this, hero.templateID, hero);

        #region 英雄信息
        cItem.Icon = hero.ResID.ToString();
        cItem.Quality = BagGoods.GetIconOfQualityType(hero.qualityType);
        cItem.Profession = BagGoods.GetProfessionIcon(hero.Profession);
        cItem.Name = BagGoods.GetColorTextOfQualityType(hero.qualityType) + hero.name;
        cItem.QualityNum = hero.QualityPerformance > 0 ? string.Format("+{0}", hero.QualityPerformance) : string.Empty;
        cItem.Command = string.Format("{0}:{1}", Config.Instance.GetTextById(13004), hero.Command);
        cItem.Level = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(13006), hero.lev, hero.MaxLev);
        #endregion

        #region 按钮
        // Three button states follow. A hero passing CheckCondition gets an active place button. A
        // hero that fails but sits in the formation gets a remove button, or a greyed label with
        // no handler at teamPos 0. Any other hero gets a greyed place button.
        if (MonoSingleton<FormationDataManager>.instance.CheckCondition(unit, hero))
        {
            Utils.SetButtonColor(cItem.Button, true);
            cItem.BtnName = Config.instance.GetTextById(14002);
            cItem.BtnBg = "tongyonganniu";
            // Each handler is assigned with =, which replaces whatever the button held before. It
            // captures this call's hero and button, and CheckCDTime gates repeated clicks.
            UIEventListener.Get(cItem.Button).onClick = delegate(GameObject go)
            {
                if (Utils.Instance.CheckCDTime(cItem.Button))
                {
                    MonoSingleton<FormationDataManager>.instance.SendFormationsChangeReq(hero.onlyID, index);
                }
            };
        }
        else
        {
            FormationUnit member = MonoSingleton<FormationDataManager>.instance.GetFormationUnit(hero.onlyID);
            if (member != null)
            {
                // At teamPos 0 the click handler is cleared, so that hero cannot be removed from
                // here; any other position sends SendOutFormationReq with that position.
                if (member.teamPos == 0)
                {
                    Utils.SetButtonColor(cItem.Button, false);
                    cItem.BtnName = Config.instance.GetTextById(36915);
                    cItem.BtnBg = "tongyonganniu";
                    UIEventListener.Get(cItem.Button).onClick = null;
                }
                else
                {
                    Utils.SetButtonColor(cItem.Button, true);
                    cItem.BtnName = Config.instance.GetTextById(36914);
                    cItem.BtnBg = "tongyonganniu3";
                    UIEventListener.Get(cItem.Button).onClick = delegate(GameObject go)
                    {
                        if (Utils.Instance.CheckCDTime(cItem.Button))
                        {
                            MonoSingleton<FormationDataManager>.instance.SendOutFormationReq(member.teamPos);
                        }
                    };
                }
            }
            else
            {
                Utils.SetButtonColor(cItem.Button, false);
                cItem.BtnName = Config.instance.GetTextById(14002);
                cItem.BtnBg = "tongyonganniu";
                // The greyed button still reacts: it reruns CheckCondition with the extra true
                // argument, and if that still fails the guide is quit.
                UIEventListener.Get(cItem.Button).onClick = delegate(GameObject go)
                {
                    if (Utils.Instance.CheckCDTime(cItem.Button))
                    {
                        if (!MonoSingleton<FormationDataManager>.instance.CheckCondition(unit, hero, true))
                        {
                            MonoSingleton<GuideMgr>.instance.QuitGuide();
                        }
                    }
                };
            }
        }
        #endregion
    }

    private void OnItemPress(GameObject go, int ID = 0, object data = null)
    {
        // Only presses on the child named Icon open the hero detail window, with data passed on as
        // the Hero to show.
        if (go.name == "Icon")
        {
            Hero tempHero = data as Hero;
            UIManager.Instance().OpenWindow(WinID.UIHeroShow, null, tempHero, UIHeroShowType.HeroShow);
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
    }
}
