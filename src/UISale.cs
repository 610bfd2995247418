/*
 * Runs a window for selling bag goods and for picking heroes to merge into an upgrade hero, with
 * one UIPage per type and seven types handled in each switch. OnInit finds the widgets, builds
 * three quality check boxes and registers the pages, which are keyed by their object names. OnOpen
 * reads the type and optional hero, then SwitchTo shows that page and Sort fills it; each loaded
 * row comes back through OnItemLoad to a typed LoadItem. Sale picks live in SaleDataManager
 * (OnlyIDList, TotalMoney) and merge picks in HeroDataManager (UpgradeHeros, TotalExp,
 * TotalMoney). Every toggle updates those lists and then calls OnUpdateExp, which rewrites the
 * bottom labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISale : UIWin
{
    /// <summary>
    /// Number of quality check boxes. InitSelect sets up exactly this many, and OnCheck maps box i
    /// to quality type i + 1.
    /// </summary>
    private const int Num = 3;
    /// <summary>
    /// Texts for the check box labels, indexed the same way as Checks and Marks, so the array needs
    /// at least Num entries.
    /// </summary>
    private string[] names = new string[] { "白色", "绿色", "蓝色" };
    /// <summary>
    /// These widgets are found once in InitItem under Tips, Bottom, Top and Title, and are
    /// rewritten later by SwitchTo, Sort and SetShowInfo.
    /// </summary>
    private UILabel tips;
    private GameObject btnSure;
    private UISprite totalIcon;
    private UILabel select;
    private UILabel info;
    private UILabel total;
    private GameObject exp;
    private UILabel count;
    private UILabel need;
    private UILabel topic;

    //type-items
    Transform checkRoot;
    /// <summary>
    /// OnCheck compares the clicked object against these entries to tell which box was hit.
    /// </summary>
    private GameObject[] Checks = new GameObject[Num];
    /// <summary>
    /// Each box's on or off state is held only in the enabled flag of its tick sprite.
    /// </summary>
    private UISprite[] Marks = new UISprite[Num];

    /// <summary>
    /// Maps each page type to its UIPage and is filled in InitPage from the child object names. If
    /// a type has no matching child, pages[type] throws KeyNotFoundException when that type is
    /// opened or refreshed.
    /// </summary>
    private Dictionary<UISaleType, UIPage> pages = new Dictionary<UISaleType, UIPage>();
    /// <summary>
    /// InitPage replaces this with every UIPage found under the window, and SwitchTo walks it to
    /// show exactly one page.
    /// </summary>
    private UIPage[] itemPages = new UIPage[7];
    /// <summary>
    /// Set in OnOpen and kept between opens when no argument is passed. The item, press, click and
    /// check handlers all branch on it.
    /// </summary>
    private UISaleType pageType;
    /// <summary>
    /// Target hero for merge mode. It is passed to SortSaleHero and CountHeroFullLevNeedExp and is
    /// required before a merge page is shown.
    /// </summary>
    private Hero upgradeHero;
    /// <summary>
    /// Assigned from SaleDataManager.instance in OnInit; the check-box code and SetShowInfo read
    /// SaleDataManager.instance directly instead.
    /// </summary>
    private SaleDataManager saleMgr;

    /// <summary>
    /// Widget lookups run before the pages are set up. The RemoveBagGoods listener added here is
    /// removed in OnDestroy, so the two calls must stay paired.
    /// </summary>
    protected override void OnInit()
    {
        saleMgr = SaleDataManager.instance;
        InitItem();
        InitSelect();
        InitPage();
        // When the open animation ends, the guide gets a button-click event and then an icon-click
        // event.
        OnPlayOpenAnimEnd = () =>
        {
            GuideMgr.instance.Next(GuideMgr.Evt.ClickButton);
            GuideMgr.instance.Next(GuideMgr.Evt.ClickIcon);
        };
        CSystemEventManager.AddListener(ESystemEventType.RemoveBagGoods, OnUpdatePage);
    }

    /// <summary>
    /// Unity calls this when the window object is destroyed. Removing the listener stops
    /// bag-removal events from reaching a dead window.
    /// </summary>
    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.RemoveBagGoods, OnUpdatePage);
    }

    #region InitItem
    private void InitItem()
    {
        // Closing clears the merge picks in HeroDataManager so they do not carry over. The sale
        // picks are cleared instead on the next open where FromOpen is true.
        GameObject close = transform.FindChild("Close").gameObject;
        UIEventListener.Get(close).onClick = (go) =>
        {
            HeroDataManager.instance.ClearUpgradeHero();
            UIManager.Instance().CloseWindow(this);
        };
        tips = transform.FindChild("Tips").GetComponent<UILabel>();

        GameObject bottom = transform.FindChild("Bottom").gameObject;
        btnSure = bottom.transform.FindChild("BtnSure").gameObject;
        totalIcon = bottom.transform.FindChild("Total/Sprite").GetComponent<UISprite>();
        select = bottom.transform.FindChild("Select/Select").GetComponent<UILabel>();
        info = bottom.transform.FindChild("Total/Info").GetComponent<UILabel>();
        total = bottom.transform.FindChild("Total/Total").GetComponent<UILabel>();

        GameObject top = transform.FindChild("Top").gameObject;
        exp = top.transform.FindChild("Exp").gameObject;
        need = top.transform.FindChild("Need").GetComponent<UILabel>();
        count = top.transform.FindChild("Count").GetComponent<UILabel>();

        GameObject title = transform.FindChild("Title").gameObject;
        topic = title.transform.FindChild("Topic").GetComponent<UILabel>();

        // The sure button sells the current picks, or in merge mode just closes the window.
        UIEventListener.Get(btnSure).onClick = OnClickSure;
    }
    #endregion InitItem

    #region Init Select
    private void InitSelect()
    {
        checkRoot = transform.FindChild("CheckRoot");
        // Runs before the loop, which reads children 0 to Num-1 of checkRoot by index, so that
        // many children must exist.
        Utils.CopyFixNumChild(checkRoot, Num);
        for (int i = 0; i < Num; i++)
        {
            GameObject go = checkRoot.GetChild(i).gameObject;
            go.name = i.ToString();
            Checks[i] = go;
            Marks[i] = go.transform.FindChild("Mark").GetComponent<UISprite>();
            // Every box starts unticked, which matches an empty selection.
            Marks[i].enabled = false;
            UILabel label = go.transform.FindChild("Label").GetComponent<UILabel>();
            label.text = names[i];
            // All boxes share OnCheck, which works out which box was clicked by comparing object
            // references.
            UIEventListener.Get(Checks[i]).onClick = OnCheck;
        }
        // The grid is laid out again once the children are in place.
        checkRoot.GetComponent<UIGrid>().Reposition();
    }
    #endregion Init Select

    #region InitPage
    private void InitPage()
    {
        // Only UIPage components under this window take part, and their order here is the order
        // SwitchTo walks.
        itemPages = transform.GetComponentsInChildren<UIPage>();
        foreach (var item in itemPages)
        {
            // Each page object's name must exactly match a UISaleType member. Enum.Parse throws
            // ArgumentException otherwise, and the throw is outside the try, so pages after it are
            // not registered.
            UISaleType type = (UISaleType)Enum.Parse(typeof(UISaleType), item.gameObject.name);
            // Assigning through the indexer means a later page with the same name replaces the
            // earlier one in the map, though both stay in itemPages.
            pages[type] = item;
            try
            {
                if (item == null)
                {
                    Main.LogError("there is no page");//不要移除，企划会填错
                    continue;
                }
                // Each page is initialised, hidden until SwitchTo picks it, and given OnItemLoad
                // as the callback that fills its rows.
                item.Init();
                item.gameObject.SetActive(false);
                item.OnItemLoad = OnItemLoad;
            }
            catch (Exception)
            {
            }
        }
    }
    #endregion
    #region Base Method
    /// <summary>
    /// args[0] is cast to UISaleType and args[1] to Hero, and a value of another type throws
    /// InvalidCastException. Without arguments the previous pageType and upgradeHero are reused.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        if (args != null && args.Length > 0)
        {
            pageType = (UISaleType)args[0];
            if (args.Length >= 2)
            {
                upgradeHero = (Hero)args[1];
            }
        }
        // Merge mode needs a target hero. Without one, OnOpen returns before any page is shown or
        // filled.
        if (pageType == UISaleType.MergeHeros)
        {
            if (upgradeHero == null)
                return;
        }
        // When FromOpen is true, the merge picks, the sale picks and the ticked boxes are all
        // cleared. Otherwise the earlier selection and the current page position stay as they
        // were.
        if (FromOpen)
        {
            HeroDataManager.instance.ClearUpgradeHero();
            SaleDataManager.instance.ClearSaleData();
            ResetCheck();
        }
        // SwitchTo runs first so the page is active and titled before UpdatePage opens and fills
        // it.
        SwitchTo(pageType);
        UpdatePage(pageType);
    }

    /// <summary>
    /// Shows only the page whose object name equals type.ToString() and hides the others. It then
    /// sets the title, the need text, the exp row and the total icon for that type.
    /// </summary>
    private void SwitchTo(UISaleType type)
    {
        foreach (var item in itemPages)
        {
            if (item.gameObject.name == type.ToString())
            {
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
        // Every type starts with this icon, and only MergeHeros swaps it for the exp sprite, so
        // switching back from merge restores it.
        totalIcon.spriteName = "icon_item_600001";
        switch (type)
        {
            case UISaleType.Equips:
                topic.text = Config.Instance.GetTextById(23004);
                // Sale pages clear the need text and hide the exp row, which only merge mode uses.
                need.text = string.Empty;
                exp.SetActive(false);
                break;
            case UISaleType.Pieces:
                topic.text = Config.Instance.GetTextById(23014);
                need.text = string.Empty;
                exp.SetActive(false);
                break;
            case UISaleType.Gems:
                topic.text = Config.Instance.GetTextById(36240);
                need.text = string.Empty;
                exp.SetActive(false);
                break;
            case UISaleType.Heros:
                topic.text = Config.Instance.GetTextById(13015);
                need.text = string.Empty;
                exp.SetActive(false);
                break;
            case UISaleType.Souls:
                topic.text = Config.Instance.GetTextById(13135);
                need.text = string.Empty;
                exp.SetActive(false);
                break;
            case UISaleType.MergeHeros:
                // The merge page goes back to its first page on every switch. Other pages do so
                // only in Sort on a fresh open.
                pages[type].GoToPage(0);
                topic.text = Config.Instance.GetTextById(13118);
                need.text = Config.Instance.GetTextById(13117);
                exp.SetActive(true);
                totalIcon.spriteName = "ui_face_exp";
                break;
            case UISaleType.Skills:
                topic.text = Config.Instance.GetTextById(37021);
                need.text = string.Empty;
                exp.SetActive(false);
                break;
        }
    }
    #endregion

    #region Update
    /// <summary>
    /// Opens the page with this window as owner, fills it, then updates the bottom labels. The page
    /// is looked up by pageType, and every caller passes that same value as type.
    /// </summary>
    private void UpdatePage(UISaleType type)
    {
        UIPage page = pages[pageType];
        page.Open(this);
        Sort(type);
        OnUpdateExp();
    }

    /// <summary>
    /// For each type, this pushes the sorted list from SaleDataManager into the page. The tip text
    /// is shown only when the manager's count for that type is zero and is cleared otherwise.
    /// </summary>
    private void Sort(UISaleType type)
    {
        UIPage page = pages[pageType];
        switch (type)
        {
            case UISaleType.Equips:
                page.SetData(saleMgr.SortSaleEquip());
                if (saleMgr.EquipNum > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(29401);
                }
                break;
            case UISaleType.Pieces:
                page.SetData(saleMgr.SortSalePiece());
                if (saleMgr.PieceNum > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(29402);
                }
                break;
            case UISaleType.Gems:
                page.SetData(saleMgr.SortSaleGem());
                if (saleMgr.GemNum > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(36203);
                }
                break;
            case UISaleType.Heros:
                // The hero list and the merge list both come from SortSaleHero and differ only in
                // the argument: null here, upgradeHero in merge mode.
                page.SetData(saleMgr.SortSaleHero(null));
                if (saleMgr.HeroNum > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(29403);
                }
                break;
            case UISaleType.Souls:
                page.SetData(saleMgr.SortSaleSoul());
                if (saleMgr.SoulNum > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(29404);
                }
                break;
            case UISaleType.MergeHeros:
                page.SetData(saleMgr.SortSaleHero(upgradeHero));
                // Merge mode uses HeroNum and the same empty tip as the hero sale page.
                if (saleMgr.HeroNum > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(29403);
                }
                break;
            case UISaleType.Skills:
                page.SetData(saleMgr.SortSaleSkillPiece());
                if (saleMgr.SkillPieceNum > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(37022);
                }
                break;
        }
        // A fresh open goes back to the first page. Refreshes after a bag change, or a reopen
        // without FromOpen, keep the current page.
        if (FromOpen)
            page.GoToPage(0);
    }
    #endregion

    #region Load Item
    /// <summary>
    /// The page calls this for each row it loads. The data is cast with 'as' according to pageType,
    /// so an object of another type becomes null and LoadItem returns without filling the row.
    /// </summary>
    private void OnItemLoad(Transform item, object data)
    {
        SaleItem cItem = item.GetComponent<SaleItem>();
        switch (pageType)
        {
            case UISaleType.Equips:
                Equip equip = data as Equip;
                LoadItem(equip, cItem);
                break;
            case UISaleType.Pieces:
                Piece piece = data as Piece;
                LoadItem(piece, cItem);
                break;
            case UISaleType.Gems:
                Gem gem = data as Gem;
                LoadItem(gem, cItem);
                break;
            case UISaleType.Heros:
                Hero hero = data as Hero;
                LoadItem(hero, cItem, false);
                break;
            case UISaleType.Souls:
                Soul soul = data as Soul;
                LoadItem(soul, cItem);
                break;
            case UISaleType.MergeHeros:
                Hero mergeHero = data as Hero;
                LoadItem(mergeHero, cItem, true);
                break;
            case UISaleType.Skills:
                SkillPiece skill = data as SkillPiece;
                LoadItem(skill, cItem);
                break;
        }
        // The press handler is set on every loaded row, even when LoadItem returned early.
        cItem.onPress = OnItemPress;
    }

    /// <summary>
    /// Fills an equip row and makes it a toggle. Each click adds or removes the equip's onlyID and
    /// adds or subtracts its sale money from the total, so ticking and then unticking nets to zero.
    /// </summary>
    private void LoadItem(Equip equip, SaleItem cItem)
    {
        if (equip == null || cItem == null)
            return;
        cItem.Open(this, 0, equip);

        cItem.Icon = equip.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(equip.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(equip.qualityType) + equip.name;
        cItem.Gold = saleMgr.CountEquipSaleMoney(equip).ToString();
        cItem.Level = string.Format("{0}:{1}", Config.Instance.GetTextById(13006), equip.lev);
        cItem.Attack = equip.GetAttributeInfo();

        // The tick is taken from OnlyIDList and not from the row, so a row that is loaded again
        // shows the stored selection.
        if (saleMgr.OnlyIDList.Contains(equip.onlyID))
        {
            cItem.Mark = true;
        }
        else
        {
            cItem.Mark = false;
        }
        // Assigning onClick replaces any handler set on this object before, so a reloaded row acts
        // only for its current data.
        UIEventListener.Get(cItem.gameObject).onClick = (go) =>
        {
            if (cItem.Mark)
            {
                cItem.Mark = false;
                saleMgr.RemoveSaleItem(equip.onlyID);
                //减去钱
                saleMgr.UpdateSaleEquipTotalMoney(equip, false);
            }
            else
            {
                cItem.Mark = true;
                saleMgr.AddSaleItem(equip.onlyID);
                //加上钱
                saleMgr.UpdateSaleEquipTotalMoney(equip, true);
            }
            // Each toggle ends by rewriting the bottom count and total labels.
            OnUpdateExp();
        };
    }

    /// <summary>
    /// Same toggle as for equips, keyed by the piece's onlyID. The row also shows the piece count.
    /// </summary>
    private void LoadItem(Piece piece, SaleItem cItem)
    {
        if (piece == null || cItem == null)
            return;
        cItem.Open(this, 0, piece);

        cItem.Icon = piece.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(piece.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(piece.qualityType) + piece.name;
        cItem.Gold = saleMgr.CountPieceSaleMoney(piece).ToString();
        cItem.Count = string.Format("{0}:{1}", Config.Instance.GetTextById(13108), piece.count);

        if (saleMgr.OnlyIDList.Contains(piece.onlyID))
        {
            cItem.Mark = true;
        }
        else
        {
            cItem.Mark = false;
        }
        UIEventListener.Get(cItem.gameObject).onClick = (go) =>
        {
            if (cItem.Mark)
            {
                cItem.Mark = false;
                saleMgr.RemoveSaleItem(piece.onlyID);
                //减去钱
                saleMgr.UpdateSalePieceTotalMoney(piece, false);
            }
            else
            {
                cItem.Mark = true;
                saleMgr.AddSaleItem(piece.onlyID);
                //加上钱
                saleMgr.UpdateSalePieceTotalMoney(piece, true);
            }
            OnUpdateExp();
        };
    }

    /// <summary>
    /// Same toggle as for equips, keyed by the gem's onlyID. The row shows the gem's attribute
    /// text.
    /// </summary>
    private void LoadItem(Gem gem, SaleItem cItem)
    {
        if (gem == null || cItem == null)
            return;
        cItem.Open(this, 0, gem);

        cItem.Icon = gem.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(gem.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(gem.qualityType) + gem.name;
        cItem.Gold = saleMgr.CountGemSaleMoney(gem).ToString();
        cItem.Attack = gem.GetAttributeInfo();

        if (saleMgr.OnlyIDList.Contains(gem.onlyID))
        {
            cItem.Mark = true;
        }
        else
        {
            cItem.Mark = false;
        }
        UIEventListener.Get(cItem.gameObject).onClick = (go) =>
        {
            if (cItem.Mark)
            {
                cItem.Mark = false;
                saleMgr.RemoveSaleItem(gem.onlyID);
                //减去钱
                saleMgr.UpdateSaleGemTotalMoney(gem, false);
            }
            else
            {
                cItem.Mark = true;
                saleMgr.AddSaleItem(gem.onlyID);
                //加上钱
                saleMgr.UpdateSaleGemTotalMoney(gem, true);
            }
            OnUpdateExp();
        };
    }

    /// <summary>
    /// Hero rows work in two modes. For sale they toggle onlyID and sale money in SaleDataManager.
    /// For merge they toggle the Hero object, its experience and its cost in HeroDataManager.
    /// </summary>
    private void LoadItem(Hero hero, SaleItem cItem, bool isMergeHeros)
    {
        if (hero == null || cItem == null)
            return;
        cItem.Open(this, hero.templateID, hero);
        cItem.Icon = hero.ResID.ToString();
        // A QualityPerformance above zero is shown with a plus sign, so 2 becomes "+2". Zero or
        // below shows nothing.
        cItem.QualityNum = hero.QualityPerformance > 0 ? string.Format("+{0}", hero.QualityPerformance) : string.Empty;
        cItem.Quality = BagGoods.GetIconOfQualityType(hero.qualityType);
        cItem.Profession = BagGoods.GetProfessionIcon(hero.baseHero.profession);
        cItem.Name = BagGoods.GetColorTextOfQualityType(hero.qualityType) + hero.name;
        cItem.Command = string.Format("{0}:{1}", Config.Instance.GetTextById(13004), hero.Command);
        cItem.Level = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(13006), hero.lev, hero.MaxLev);

        if (!isMergeHeros)
        {
            // Heroes above level 100 hide the gold field. At exactly 100 the price is still shown.
            if (hero.lev > 100)
            {
                cItem.GoldObj = false;
            }
            else
            {
                cItem.GoldObj = true;
                cItem.Gold = saleMgr.CountHeroSaleMoney(hero).ToString();
            }

            if (saleMgr.OnlyIDList.Contains(hero.onlyID))
            {
                cItem.Mark = true;
            }
            else
            {
                cItem.Mark = false;
            }
            UIEventListener.Get(cItem.gameObject).onClick = (go) =>
            {
                if (cItem.Mark)
                {
                    cItem.Mark = false;
                    //减去钱
                    saleMgr.UpdateSaleHeroTotalMoney(hero, false);
                    saleMgr.RemoveSaleItem(hero.onlyID);
                }
                else
                {
                    cItem.Mark = true;
                    //加上钱
                    saleMgr.UpdateSaleHeroTotalMoney(hero, true);
                    saleMgr.AddSaleItem(hero.onlyID);
                }
                OnUpdateExp();
            };
        }
        else
        {
            // In merge mode the gold field shows the experience this hero yields, read from the
            // HeroLevel table at the hero's level in the SwallowGainExp column.
            int exp = Config.Instance.GetColumn<int>(Config.Table.HeroLevel, hero.lev, PID.SwallowGainExp, 0);
            cItem.Gold = exp.ToString();
            // Merge picks are matched by Hero reference in UpgradeHeros, not by onlyID.
            if (HeroDataManager.instance.UpgradeHeros.Contains(hero))
            {
                cItem.Mark = true;
            }
            else
            {
                cItem.Mark = false;
            }
            UIEventListener.Get(cItem.gameObject).onClick = (go) =>
            {
                if (cItem.Mark)
                {
                    cItem.Mark = false;
                    // The totals are changed together with list membership, so TotalExp and
                    // TotalMoney stay in step with UpgradeHeros.
                    HeroDataManager.instance.TotalExpAndMoney(hero, false);
                    HeroDataManager.instance.RemoveUpgradeHero(hero);
                }
                else
                {
                    cItem.Mark = true;
                    HeroDataManager.instance.TotalExpAndMoney(hero, true);
                    HeroDataManager.instance.AddUpgradeHero(hero);
                    // Only ticking a hero advances the guide; unticking does not.
                    GuideMgr.instance.Next(GuideMgr.Evt.ClickButton);
                }
                OnUpdateExp();
            };
        }
    }

    /// <summary>
    /// Same toggle as for equips, keyed by the soul's onlyID. The profession icon is looked up from
    /// the soul's template id, not from a hero.
    /// </summary>
    private void LoadItem(Soul soul, SaleItem cItem)
    {
        if (soul == null || cItem == null)
            return;
        cItem.Open(this, soul.templateID, soul);
        cItem.Icon = soul.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(soul.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(soul.qualityType) + soul.name;
        cItem.Profession = BagGoods.GetProfessionIcon(Soul.GetProfession(soul.templateID));

        cItem.Count = string.Format("{0}:{1}", Config.Instance.GetTextById(13108), soul.count);
        cItem.Gold = saleMgr.CountSoulSaleMoney(soul).ToString();
        if (saleMgr.OnlyIDList.Contains(soul.onlyID))
        {
            cItem.Mark = true;
        }
        else
        {
            cItem.Mark = false;
        }
        UIEventListener.Get(cItem.gameObject).onClick = (go) =>
        {
            if (cItem.Mark)
            {
                cItem.Mark = false;
                saleMgr.RemoveSaleItem(soul.onlyID);
                //减去钱
                saleMgr.UpdateSaleSoulTotalMoney(soul, false);
            }
            else
            {
                cItem.Mark = true;
                saleMgr.AddSaleItem(soul.onlyID);
                //加上钱
                saleMgr.UpdateSaleSoulTotalMoney(soul, true);
            }
            OnUpdateExp();
        };
    }

    /// <summary>
    /// Same toggle as for equips, keyed by the skill piece's onlyID. The row shows the count.
    /// </summary>
    private void LoadItem(SkillPiece data, SaleItem cItem)
    {
        if (data == null || cItem == null)
            return;
        cItem.Open(this, 0, data);

        cItem.Icon = data.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(data.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(data.qualityType) + data.name;
        cItem.Gold = saleMgr.CountSkillPieceSaleMoney(data).ToString();
        cItem.Count = string.Format("{0}:{1}", Config.Instance.GetTextById(13108), data.count);

        if (saleMgr.OnlyIDList.Contains(data.onlyID))
        {
            cItem.Mark = true;
        }
        else
        {
            cItem.Mark = false;
        }
        UIEventListener.Get(cItem.gameObject).onClick = (go) =>
        {
            if (cItem.Mark)
            {
                cItem.Mark = false;
                saleMgr.RemoveSaleItem(data.onlyID);
                //减去钱
                saleMgr.UpdateSaleSkillPieceTotalMoney(data, false);
            }
            else
            {
                cItem.Mark = true;
                saleMgr.AddSaleItem(data.onlyID);
                //加上钱
                saleMgr.UpdateSaleSkillPieceTotalMoney(data, true);
            }
            OnUpdateExp();
        };
    }
    #endregion

    #region Item Press Show
    /// <summary>
    /// On press, this registers a UIDetail callback for the row object that returns the item's info
    /// text. The data is cast by pageType, and the info is read only when the callback runs.
    /// </summary>
    void OnItemPress(GameObject go, int ID, object data)
    {
        switch (pageType)
        {
            case UISaleType.Equips:
                Equip equip = data as Equip;
                UIDetail.AddListener(go, () =>
                {
                    return equip.GetInfo();
                });
                break;
            case UISaleType.Pieces:
                Piece piece = data as Piece;
                UIDetail.AddListener(go, () =>
                {
                    return piece.GetInfo();
                });
                break;
            case UISaleType.Gems:
                Gem gem = data as Gem;
                UIDetail.AddListener(go, () =>
                {
                    return gem.GetInfo();
                });
                break;
            case UISaleType.Heros:
                Hero hero = data as Hero;
                UIDetail.AddListener(go, () =>
                {
                    return hero.GetInfo();
                });
                break;
            case UISaleType.Souls:
                Soul soul = data as Soul;
                UIDetail.AddListener(go, () =>
                {
                    return soul.GetInfo();
                });
                break;
            case UISaleType.MergeHeros:
                Hero mergeHero = data as Hero;
                UIDetail.AddListener(go, () =>
                {
                    return mergeHero.GetInfo();
                });
                break;
            case UISaleType.Skills:
                SkillPiece skill = data as SkillPiece;
                UIDetail.AddListener(go, () =>
                {
                    return skill.GetInfo();
                });
                break;
        }
    }
    #endregion

    /// <summary>
    /// Handles the bag-removal event, but only while the current page is active in the hierarchy;
    /// the Unity bool test is also false for a destroyed page. Only SaleDataManager's picks are
    /// cleared here, so the merge picks and the check-box ticks stay as they were.
    /// </summary>
    void OnUpdatePage(object obj)
    {
        UIPage page = pages[pageType];
        if (page && page.gameObject.activeInHierarchy)
        {
            saleMgr.ClearSaleData();
            Sort(pageType);
            OnUpdateExp();
        }
    }

    #region OnClick
    /// <summary>
    /// The handler returns early when Utils.CheckCDWithGray(go, 2f) is false. Pieces, gems, heroes
    /// and souls ask for confirmation with a tip when their high-quality check is true. Equips pass
    /// the send as a callback to JugeEquipSale, skills send at once, and merge mode closes the
    /// window with the picks left in HeroDataManager.
    /// </summary>
    void OnClickSure(GameObject go)
    {
        if (!Utils.CheckCDWithGray(go, 2f))
            return;
        switch (pageType)
        {
            case UISaleType.Equips:
                // The send happens only if JugeEquipSale invokes this callback.
                saleMgr.JugeEquipSale(() =>
                {
                    saleMgr.SendSaleReq(HeroEraProto.SellItemType.ITEM_SELL_TYPE_PACKITEM);
                });
                break;
            case UISaleType.Pieces:
                if (saleMgr.JugePieceHighQuality())
                {
                    // The request is sent only when the tip's callback reports true, and declining
                    // leaves the selection unchanged.
                    UITipManager.Instance().ShowTip(18007, (sure) =>
                    {
                        if (sure)
                        {
                            saleMgr.SendSaleReq(HeroEraProto.SellItemType.ITEM_SELL_TYPE_PACKITEM);
                        }
                    });
                }
                else
                {
                    saleMgr.SendSaleReq(HeroEraProto.SellItemType.ITEM_SELL_TYPE_PACKITEM);
                }
                break;
            case UISaleType.Gems:
                if (saleMgr.JugeGemHighQuality())
                {
                    UITipManager.Instance().ShowTip(37042, (sure) =>
                    {
                        if (sure)
                        {
                            saleMgr.SendSaleReq(HeroEraProto.SellItemType.ITEM_SELL_TYPE_PACKITEM);
                        }
                    });
                }
                else
                {
                    saleMgr.SendSaleReq(HeroEraProto.SellItemType.ITEM_SELL_TYPE_PACKITEM);
                }
                break;
            case UISaleType.Heros:
                if (saleMgr.JugeHeroHighQuality())
                {
                    UITipManager.Instance().ShowTip(12001, (sure) =>
                    {
                        if (sure)
                        {
                            // Heroes are sold with the HERO sell type; every other sale page uses
                            // PACKITEM.
                            saleMgr.SendSaleReq(HeroEraProto.SellItemType.ITEM_SELL_TYPE_HERO);
                        }
                    });
                }
                else
                {
                    saleMgr.SendSaleReq(HeroEraProto.SellItemType.ITEM_SELL_TYPE_HERO);
                }
                break;
            case UISaleType.Souls:
                if (saleMgr.JugeSoulHighQuality())
                {
                    UITipManager.Instance().ShowTip(12016, (sure) =>
                    {
                        if (sure)
                        {
                            saleMgr.SendSaleReq(HeroEraProto.SellItemType.ITEM_SELL_TYPE_PACKITEM);
                        }
                    });
                }
                else
                {
                    saleMgr.SendSaleReq(HeroEraProto.SellItemType.ITEM_SELL_TYPE_PACKITEM);
                }
                break;
            case UISaleType.MergeHeros:
                UIManager.Instance().CloseWindow(this);
                GuideMgr.instance.Next(GuideMgr.Evt.ClickButton);
                break;
            case UISaleType.Skills:
                saleMgr.SendSaleReq(HeroEraProto.SellItemType.ITEM_SELL_TYPE_PACKITEM);
                break;
        }
    }
    #endregion OnClick

    #region OnUpDataExp
    /// <summary>
    /// Every sale page shows the count of selected ids and the money total. Only MergeHeros shows
    /// the hero count, the total experience and the needed experience.
    /// </summary>
    void OnUpdateExp()
    {
        switch (pageType)
        {
            case UISaleType.Equips:
                SetShowInfo(true);
                break;
            case UISaleType.Pieces:
                SetShowInfo(true);
                break;
            case UISaleType.Gems:
                SetShowInfo(true);
                break;
            case UISaleType.Heros:
                SetShowInfo(true);
                break;
            case UISaleType.Souls:
                SetShowInfo(true);
                break;
            case UISaleType.MergeHeros:
                SetShowInfo(false);
                break;
            case UISaleType.Skills:
                SetShowInfo(true);
                break;
        }
    }

    /// <summary>
    /// When isGold is true, the labels are read from SaleDataManager and the need count is blanked.
    /// When it is false, they are read from HeroDataManager.
    /// </summary>
    private void SetShowInfo(bool isGold)
    {
        if (isGold)
        {
            select.text = SaleDataManager.instance.OnlyIDList.Count.ToString();
            total.text = SaleDataManager.instance.TotalMoney.ToString();
            info.text = Config.instance.GetTextById(13110);
            count.text = string.Empty;
        }
        else
        {
            select.text = HeroDataManager.instance.UpgradeHeros.Count.ToString();
            total.text = HeroDataManager.instance.TotalExp.ToString();
            info.text = Config.instance.GetTextById(13119);
            // Shows how much experience the target hero still needs, as computed by
            // HeroDataManager for upgradeHero.
            count.text = HeroDataManager.instance.CountHeroFullLevNeedExp(upgradeHero).ToString();
        }
    }
    #endregion

    #region OnCheck
    /// <summary>
    /// Only unticks the boxes; OnOpen clears the selections they made separately.
    /// </summary>
    private void ResetCheck()
    {
        Marks[0].enabled = false;
        Marks[1].enabled = false;
        Marks[2].enabled = false;
    }

    /// <summary>
    /// Does nothing while the current page holds no items. Box 0 selects quality type 1, box 1 type
    /// 2 and box 2 type 3. Ticking a box adds every item of that quality, and unticking removes
    /// them.
    /// </summary>
    private void OnCheck(GameObject go)
    {
        if (pages[pageType].Num <= 0)
            return;
        if (go == Checks[0])
        {
            Marks[0].enabled = !Marks[0].enabled;
            SelectGoods(Marks[0].enabled, 1);
            // Only the first box advances the guide.
            GuideMgr.instance.Next(GuideMgr.Evt.ClickButton);
        }
        else if (go == Checks[1])
        {
            Marks[1].enabled = !Marks[1].enabled;
            SelectGoods(Marks[1].enabled, 2);
        }
        else if (go == Checks[2])
        {
            Marks[2].enabled = !Marks[2].enabled;
            SelectGoods(Marks[2].enabled, 3);
        }
        OnUpdateExp();
        // The page is refreshed after the lists change, because a row's tick is only set from them
        // when the row is loaded.
        pages[pageType].Refresh();
    }

    /// <summary>
    /// Walks the manager list for the page type and adds or removes items whose qualityType, cast
    /// to int, equals QualityType. The Contains checks keep this from double counting: an item
    /// ticked by hand and then covered by its box is neither added nor priced twice.
    /// </summary>
    private void SelectGoods(bool select, int QualityType)
    {
        switch (pageType)
        {
            case UISaleType.Equips:
                {
                    // Null entries in the manager lists are skipped in every branch.
                    foreach (var item in SaleDataManager.instance.equipList)
                    {
                        if (item == null)
                            continue;
                        if ((int)item.qualityType == QualityType)
                        {
                            if (select)
                            {
                                if (!SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.AddSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSaleEquipTotalMoney(item, true);
                                }
                            }
                            else
                            {
                                if (SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.RemoveSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSaleEquipTotalMoney(item, false);
                                }
                            }
                        }
                    }
                    break;
                }
            case UISaleType.Pieces:
                {
                    foreach (var item in SaleDataManager.instance.pieceList)
                    {
                        if (item == null)
                            continue;
                        if ((int)item.qualityType == QualityType)
                        {
                            if (select)
                            {
                                if (!SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.AddSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSalePieceTotalMoney(item, true);
                                }
                            }
                            else
                            {
                                if (SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.RemoveSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSalePieceTotalMoney(item, false);
                                }
                            }
                        }
                    }
                    break;
                }
            case UISaleType.Gems:
                {
                    foreach (var item in SaleDataManager.instance.gemList)
                    {
                        if (item == null)
                            continue;
                        if ((int)item.qualityType == QualityType)
                        {
                            if (select)
                            {
                                if (!SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.AddSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSaleGemTotalMoney(item, true);
                                }
                            }
                            else
                            {
                                if (SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.RemoveSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSaleGemTotalMoney(item, false);
                                }
                            }
                        }
                    }
                    break;
                }
            case UISaleType.Heros:
                {
                    foreach (var item in SaleDataManager.instance.heroList)
                    {
                        if (item == null)
                            continue;
                        if ((int)item.qualityType == QualityType)
                        {
                            if (select)
                            {
                                if (!SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.AddSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSaleHeroTotalMoney(item, true);
                                }
                            }
                            else
                            {
                                if (SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.RemoveSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSaleHeroTotalMoney(item, false);
                                }
                            }
                        }
                    }
                    break;
                }
            case UISaleType.Souls:
                {
                    foreach (var item in SaleDataManager.instance.soulList)
                    {
                        if (item == null)
                            continue;
                        if ((int)item.qualityType == QualityType)
                        {
                            if (select)
                            {
                                if (!SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.AddSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSaleSoulTotalMoney(item, true);
                                }
                            }
                            else
                            {
                                if (SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.RemoveSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSaleSoulTotalMoney(item, false);
                                }
                            }
                        }
                    }
                    break;
                }
            case UISaleType.MergeHeros:
                {
                    // Only the merge branch checks for a missing hero list and returns without
                    // selecting anything.
                    if (SaleDataManager.instance.heroList == null)
                    {
                        return;
                    }
                    // The player's gold and the experience the target still needs are read once,
                    // before the loop, and every added hero is compared against them.
                    int goldNum = CPlayerDataManger.instance.leagueBasicInfo.gold;
                    int needExp = HeroDataManager.instance.CountHeroFullLevNeedExp(upgradeHero);
                    foreach (var item in SaleDataManager.instance.heroList)
                    {
                        if (item == null)
                            continue;
                        if ((int)item.qualityType == QualityType)
                        {
                            if (select)
                            {
                                if (!HeroDataManager.instance.UpgradeHeros.Contains(item))
                                {
                                    HeroDataManager.instance.AddUpgradeHero(item);
                                    HeroDataManager.instance.TotalExpAndMoney(item, true);
                                    // After each hero is added, the loop stops with a tip if the
                                    // merge cost now exceeds the player's gold. The hero that
                                    // crossed the limit stays selected.
                                    if (HeroDataManager.instance.TotalMoney > goldNum)
                                    {
                                        UITipManager.Instance().ShowTip(37017);
                                        break;
                                    }
                                    // The loop also stops once the experience reaches the need. If
                                    // TotalExp goes 200, 400, 600 against a need of 500, it stops
                                    // at 600 with a tip and three heroes picked. At exactly 500 it
                                    // stops with no tip.
                                    if (HeroDataManager.instance.TotalExp >= needExp)
                                    {
                                        if (HeroDataManager.instance.TotalExp == needExp)
                                        {
                                            break;
                                        }
                                        UITipManager.Instance().ShowTip(37018);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Unticking removes every picked hero of that quality, whatever
                                // the gold or experience limits.
                                if (HeroDataManager.instance.UpgradeHeros.Contains(item))
                                {
                                    HeroDataManager.instance.RemoveUpgradeHero(item);
                                    HeroDataManager.instance.TotalExpAndMoney(item, false);
                                }
                            }
                        }
                    }
                    break;
                }
            case UISaleType.Skills:
                {
                    // Skill pieces follow the same add-or-remove rule as the other sale lists.
                    foreach (var item in SaleDataManager.instance.skillPieceList)
                    {
                        if (item == null)
                            continue;
                        if ((int)item.qualityType == QualityType)
                        {
                            if (select)
                            {
                                if (!SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.AddSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSaleSkillPieceTotalMoney(item, true);
                                }
                            }
                            else
                            {
                                if (SaleDataManager.instance.OnlyIDList.Contains(item.onlyID))
                                {
                                    SaleDataManager.instance.RemoveSaleItem(item.onlyID);
                                    SaleDataManager.instance.UpdateSaleSkillPieceTotalMoney(item, false);
                                }
                            }
                        }
                    }
                    break;
                }
        }
    }
    #endregion
}
