/*
 * Shows a grid of hero icons for the preview-table row whose level range contains the player's
 * league level. OnInit loads the preview and hero-template tables, finds the grid, picks that
 * row's hero ID array, sizes the grid's children from it and attaches click handlers. OnOpen then
 * fills each child with the sorted heroes, marks which ones the player owns, scrolls the grid and
 * staggers the entry animations of visible icons. CreatePreViewList has to run before
 * UpdatePreViewList, because it sets heroArray and the child count that the update loop walks.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroPreviewItem : WinItem
{
    /// <summary>
    /// 表前D
    /// </summary>
    private Dictionary<int, Property> heroTemplateConfig;
    /// <summary>
    /// 预v列表集合
    /// </summary>
    private Dictionary<int, Property> preViewTable = new Dictionary<int, Property>();

    /// <summary>
    /// 预v列表
    /// </summary>
    private List<Property> heroPreView = new List<Property>();
    /// <summary>
    /// 英雄列表
    /// </summary>
    private List<Hero> heroList = new List<Hero>();
    /// <summary>
    /// 英雄展示状态
    /// </summary>
    private Dictionary<int, UIHeroShowType> heroShowType = new Dictionary<int, UIHeroShowType>();
    /// <summary>
    /// 预v列表
    /// </summary>
    private Transform preViewGrid;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private GameObject btnClose;
    /// <summary>
    /// 当前等䲜
    /// </summary>
    private int myLevel;

    
    private List<WinItem> Item = new List<WinItem>();

    private int[] heroArray;

    protected override void OnInit()
    {
        base.OnInit();
        // The empty dictionary from the field initializer is replaced here by the table instance.
        preViewTable = Config.Instance.GetTable(Config.Table.Preview);
        heroTemplateConfig = Config.Instance.GetTable(Config.Table.HeroTemplate);
        // The level is read only once, at init, so the chosen preview row does not follow level
        // changes while this item exists.
        myLevel = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level;
        InitItem();
        CreatePreViewList();
    }
    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        UpdatePreViewList(preViewGrid, heroArray);
        preViewGrid.GetComponent<UIGrid>().GoToItem(UIGrid.Arrangement.Vertical,1,preViewGrid.childCount);
        PlayAnimation();
    }


    /// <summary>
    /// 初始化信息
    /// </summary>
    void InitItem()
    {
        //预览列表
        preViewGrid = transform.GetComponentInChildren<UIGrid>().transform;
    }


    /// <summary>
    /// 创建预览列表
    /// </summary>
    void CreatePreViewList()
    {
        // The first row whose inclusive range contains myLevel wins; for example, level 10 matches
        // a row with MinLv 5 and MaxLv 10.
        foreach (KeyValuePair<int, Property> kv in preViewTable)
        {
            int minPre = kv.Value.GetProperty<int>(PID.MinLv);
            int maxPre = kv.Value.GetProperty<int>(PID.MaxLv);
            if (myLevel >= minPre && myLevel <= maxPre)
            {
                heroArray = kv.Value.GetProperty<int[]>(PID.GoodsList);
                break;
            }
        }
        // UpdatePreViewList indexes heroList by child position, so the grid must not end up with
        // more children than there are hero IDs.
        Utils.CopyFixNumChild(preViewGrid,heroArray.Length);
        for (int i = 0; i < preViewGrid.transform.childCount; i++)
        {
            HeroIconItem heroIconItem = preViewGrid.transform.GetChild(i).GetComponent<HeroIconItem>();
            heroIconItem.Init();
            // The hero ID is read back from the child's name, which UpdatePreViewList sets, and a
            // fresh Hero is created from it on every click.
            UIEventListener.Get(preViewGrid.transform.GetChild(i).gameObject).onClick = (GameObject go) =>
                {
                    int iD = int.Parse(go.name);
                    Hero hero = MonoSingleton<BagDataManager>.instance.Create<Hero>(iD);
                    // Heroes in the helper's open list open the show window in map-show mode; all
                    // others open in map-hide mode.
                    if (MonoSingleton<HelperDataManager>.instance.openHeroList.Contains(hero.templateID))
                    {
                        UIManager.Instance().OpenWindow(WinID.UIHeroShow,null,hero,UIHeroShowType.HeroMapShow);
                    }
                    else
                    {

                        UIManager.Instance().OpenWindow(WinID.UIHeroShow,null,hero,UIHeroShowType.HeroMapHide);
                    }
                };
        }
    }
    void UpdatePreViewList(Transform itemRoot,int[] data)
    {    
        // Item is cleared before the null check, so with no data PlayAnimation sees an empty list.
        Item.Clear();
        if (data == null)
        {
            return;
        }
        heroList.Clear();
        heroShowType.Clear();
        foreach (int info in data)
        {
            int templateID = info;
            Hero hero = MonoSingleton<BagDataManager>.instance.Create<Hero>(templateID);
            heroList.Add(hero);
        }
        // Heroes are sorted by ascending qualityID; List.Sort is unstable, so heroes of equal
        // quality may swap places between openings.
        heroList.Sort((Hero a, Hero b) =>
        {
            return a.qualityID.CompareTo(b.qualityID);
        });
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            Transform child = itemRoot.GetChild(i);
            // This name is the string the click handler parses back with int.Parse.
            child.name = heroList[i].ID.ToString();
            HeroIconItem heroIconItem = child.GetComponent<HeroIconItem>();
            heroIconItem.Open(transform.parent.GetComponent<UIWin>());
            Item.Add(heroIconItem);
            // A missing Class property defaults to 0 before it is cast to HeroProfession.
            int raceType = heroTemplateConfig[heroList[i].templateID].GetProperty<int>(PID.Class, 0);
            heroIconItem.Icon = heroList[i].icon;
            heroIconItem.Quality = BagGoods.GetIconOfQualityType(heroList[i].qualityType);
            heroIconItem.Profession = BagGoods.GetProfessionIcon((HeroProfession)raceType);
            heroIconItem.HeroName = string.Format("{0}{1}", BagGoods.GetColorTextOfQualityType(heroList[i].qualityType), heroList[i].name);
            // The "have" marker is shown only when HeroDataManager holds a hero with this ID.
            GameObject objHide = child.Find("Objs/have").gameObject;
            if(MonoSingleton<HeroDataManager>.instance.GetHeroByID(heroList[i].ID)== null)
            {
                objHide.SetActive(false);
                // Dictionary.Add throws if the same hero ID occurs twice in the data.
                heroShowType.Add(heroList[i].ID, UIHeroShowType.HeroHide);
            }
            else
            {
                objHide.SetActive(true);
                heroShowType.Add(heroList[i].ID, UIHeroShowType.HeroShow);
            }
        }
        // Reposition runs after every child has been filled, so the grid lays out its final
        // content.
        preViewGrid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void PlayAnimation()
    {
        // Icons that are both active and inside the panel get delays of 0, 1, 2… times
        // itemAnimInterval in order, and all others get -1; with an interval of 0.05 and only the
        // first and third icons visible, the delays are 0, -1, 0.05.
        UIPanel panel = GetComponent<UIPanel>();
        if (!panel) return;
        int visibleNum = 0;
        for (int i = 0; i < Item.Count; i++)
        {
            WinItem wi = Item[i];
            if (panel.IsVisible(wi.transform.position) && wi.gameObject.activeSelf)
            {
                wi.AnimDelay = Parent.itemAnimInterval * visibleNum++;
            }
            else
            {
                wi.AnimDelay = -1;
            }
        }
        // The parent window takes this list as its animated items and then plays them.
        Parent.ActiveItems = Item;
        Parent.PlayItemsAnim(false);
    }
}
