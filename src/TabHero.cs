/*
 * Fills a grid of hero icons from a list of int pairs, reusing pooled icon objects and counting
 * how many of the heroes are open. The parent map window opens this tab with a List<int[]> in
 * args[0]. UpdateItems reuses or clones pooled items. UpdateItem fills each item from the hero
 * template and career tables and sets its click to open the hero-show window. PlayItemsAnim then
 * hands the pool to the parent for a staggered entry animation. The parent must be a UIHeroMap,
 * because UpdateItems writes the open/total text into its Count label.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TabHero : WinItem
{
   
	private Dictionary<int, Property> heroTemplateConfig;
	private Dictionary<int, Property> CareerConfig;

    /// <summary>
    /// Pool of icon items in grid order. It only grows; surplus items are hidden, not destroyed.
    /// </summary>
    private List<WinItem> Items = new List<WinItem>();
    private Transform grid;
    private UIGrid uiGrid;
    private GameObject template;

    /// <summary>
    /// Number of entries in the current list whose hero id is in the open-hero list. UpdateItems
    /// resets it on every call.
    /// </summary>
    private int openNum;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
		heroTemplateConfig = Config.Instance.GetTable(Config.Table.HeroTemplate);
		CareerConfig = Config.Instance.GetTable(Config.Table.Career);
    }

    private void InitItem()
    {
        grid = transform.FindChild("Grid");
        // The grid's first child is the hidden template that new items are cloned from.
        template = grid.GetChild(0).gameObject;
        template.SetActive(false);
        uiGrid = grid.GetComponent<UIGrid>();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null) return;
        if (args.Length < 1) return;
        List<int[]> list = (List<int[]>)args[0];
        UpdateItems(list);
        uiGrid.GoToItem(UIGrid.Arrangement.Vertical, 1, list.Count);
        PlayItemsAnim();
    }

    private void UpdateItems(List<int[]> list)
    {
        if (list == null)
        {
            return;
        }
        openNum = 0;
        // Both branches keep pool and list aligned by index. With 2 pooled items and a 4-entry
        // list, items 0 and 1 are updated and clones named "2" and "3" are added. With 5 pooled
        // items and a 3-entry list, items 0 to 2 are updated and items 3 and 4 are hidden.
        if (Items.Count <= list.Count)
        {
            for (var i = 0; i < list.Count; i++)
            {
                if (i < Items.Count)
                {
                    var item = Items[i] as HeroIconItem;
                    UpdateItem(item, list, i);
                }
                else
                {
                    // The template is activated only for the clone, so the copy starts active
                    // while the template stays hidden.
                    template.SetActive(true);
                    var o = NGUITools.AddChild(grid.gameObject, template);
                    template.SetActive(false);
                    o.name = i.ToString();
                    var item = o.GetComponent<HeroIconItem>();
                    item.Init();
                    Items.Add(item);
                    UpdateItem(item, list, i);
                }
            }
        }
        else
        {
            for (var i = 0; i < Items.Count; i++)
            {
                if (i < list.Count)
                {
                    var item = Items[i] as HeroIconItem;
                    UpdateItem(item, list, i);
                }
                else
                {
                    Items[i].gameObject.SetActive(false);
                }
            }
        }
        // After layout, the parent's Count label gets open/total; for example, 3 open heroes out
        // of 8 entries shows "3/8".
        uiGrid.Reposition();
        (Parent as UIHeroMap).Count.text = string.Format("{0}/{1}",openNum,list.Count);
    }

    private void UpdateItem(HeroIconItem item, List<int[]> list, int i)
    {
        item.gameObject.SetActive(true);
        item.Open(Parent);
        item.EnableIcon = true;
        item.EnableProfession = true;
        item.EnableQuality = true;
        // data[1] is the hero template key for every lookup below, and data[0] is the value the
        // click passes to the hero-show window.
        int[] data = list[i];
        int icon = heroTemplateConfig[data[1]].GetProperty<int>(PID.Resource, 0);
		int quality = heroTemplateConfig[data[1]].GetProperty<int>(PID.Class, 0);
		int name = heroTemplateConfig[data[1]].GetProperty<int>(PID.Name, 0);
        int classValue = heroTemplateConfig[data[1]].GetProperty<int>(PID.Class, 0);
		// The career row is keyed by the template's PID.Class value, which is the same value used
		// for the profession icon.
		int desid = CareerConfig[classValue].GetProperty<int>(PID.DesID);
		int lvlTempId = heroTemplateConfig[data[1]].GetProperty<int>(PID.ID, 0);
        item.Icon = icon.ToString();
		item.Profession = BagGoods.GetProfessionIcon((HeroProfession)quality);
		item.HeroName = Config.instance.GetTextById(name);
		item.HeroProfessionDesc = Config.instance.GetTextById(desid);
        // An open hero adds one to openNum, gets State false and opens the show window in
        // HeroMapShow mode. Any other hero gets State true and HeroMapHide mode.
        if (MonoSingleton<HelperDataManager>.instance.openHeroList.Contains(data[1]))
        {
            openNum += 1;
            item.State = false;
            // The lambda captures this call's data array, so each item's click uses its own
            // entry's data[0].
            UIEventListener.Get(item.gameObject).onClick = (go) => UIManager.Instance().OpenWindow(WinID.UIHeroShow, null, data[0],UIHeroShowType.HeroMapShow);
        }
        else
        {
            item.State = true;
            UIEventListener.Get(item.gameObject).onClick = (go) => UIManager.Instance().OpenWindow(WinID.UIHeroShow, null, data[0], UIHeroShowType.HeroMapHide);
        }
    }

    private void PlayItemsAnim()
    {
        var panel = GetComponent<UIPanel>();
        if (!panel)
        {
            return;
        }
        var n = 0;
        for (var i = 0; i < Items.Count; i++)
        {
            var item = Items[i] as HeroIconItem;
            // Only active items whose icon is visible in the panel get a delay, counted in visible
            // order. With an interval of 0.1, the first visible item gets 0 and the third gets
            // 0.2. Every other item gets -1.
            if (panel.IsVisible(item.iconSprite) && item.gameObject.activeSelf)
            {
                item.AnimDelay = Parent.itemAnimInterval * n++;
            }
            else
            {
                item.AnimDelay = -1;
            }
        }
        // The whole pool, hidden items included, replaces the parent's active item list before the
        // parent plays the animation.
        Parent.ActiveItems.Clear();
        Parent.ActiveItems.AddRange(Items);
        Parent.PlayItemsAnim(false);
    }
}
