/*
 * Runs the bag window, which has four tabs of owned items: props, equipment, fragments and gems.
 * OnInit subscribes to system events, requests shop data, finds the fixed controls and registers
 * one UIPage per tab, keyed by its UIBagType. OnOpen switches to the tab passed in args[0].
 * onSwitchTab then shows or hides the sale button, opens that page and calls Sort, which pulls the
 * matching list from BagDataManager and feeds it to the page. The page calls OnItemLoad for each
 * row, and that picks the LoadItem overload from the current tab; each overload fills the BagItem
 * and wires its button. Bag-change events re-run Sort for the visible page, and every listener
 * added in OnInit is removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIBag : UIWin
{
    /// <summary>
    /// Shows the configured empty-list text for the current tab, or nothing when the list has
    /// entries; Sort sets it.
    /// </summary>
    private UILabel tips;
    /// <summary>
    /// Shows the item count for the current tab, filled in by Sort as text:count/limit.
    /// </summary>
    private UILabel count;
    private GameObject btnSale;
    /// <summary>
    /// Anchor for the combine effect; it stays null if the "Pieces/PieceCombin" child is missing,
    /// and OnCombinePieceUpdate checks for that.
    /// </summary>
    private Transform pieceCombin;
	private UITab tab;

    /// <summary>
    /// Holds one page per tab, with the slot given by the UIBagType value cast to int; InitTab
    /// fills it and Sort and onSwitchTab read it.
    /// </summary>
    private UIPage[] itemPages = new UIPage[4];

    private static UIEventListener.VoidDelegate cachedClick;
    protected override void InitActiveItems()
    {
    }

    protected override void OnInit()
    {
        base.OnInit();
        // The five bag-change events all go to OnUpdatePage, which re-sorts only the visible page.
        // Each AddListener here has a matching RemoveListener in OnDestroy, so a new event must be
        // added in both places.
        CSystemEventManager.AddListener(ESystemEventType.UpdateProp, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.UpdateEquip, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.UpdatePiece, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.UpdateGem, OnUpdatePage); 
        CSystemEventManager.AddListener(ESystemEventType.RemoveBagGoods, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.GoddessExperience, OnUpdateGoddess);
        CSystemEventManager.AddListener(ESystemEventType.CombinePiece, OnCombinePieceUpdate);

        MonoSingleton<ShopDataManager>.Instance().RequstShopInfo();
        
        // The delegate reads tab.Current when it runs, so the guide step fires only if the Goods
        // tab is current at that moment.
        OnPlayOpenAnimEnd = delegate
        {
            if (UITab.ToIndex<UIBagType>(tab.Current, UIBagType.Max) == UIBagType.Goods)
            {
                MonoSingleton<GuideMgr>.instance.GuideLevelGift();
            }
        };
        
        // InitItem has to set tips, count and btnSale before any tab switch, because onSwitchTab
        // and Sort write to them.
        InitItem();
        InitTab();
    }
	void OnCombinePieceUpdate(object o)
	{
		// The combine effect and sound play only while the fragment node is active in the
		// hierarchy; on another tab, or with the node missing, the event is ignored.
		if(pieceCombin && pieceCombin.gameObject.activeInHierarchy)
		{
			Magic.PlayMagic("equipcombin","@",pieceCombin, GamePoolType.UIMagic, 0f, null, null);
			Utils.PlayEffectSound(Main.audio,"SoundEffect1","11009",1f);
		}
	}

    /// <summary>
    /// Mirrors the subscriptions from OnInit so the static event manager holds no delegates to a
    /// destroyed window.
    /// </summary>
    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateProp, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateEquip, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.UpdatePiece, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateGem, OnUpdatePage); 
        CSystemEventManager.RemoveListener(ESystemEventType.RemoveBagGoods, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.GoddessExperience, OnUpdateGoddess);
        CSystemEventManager.RemoveListener(ESystemEventType.CombinePiece, OnCombinePieceUpdate);
    }

    void InitItem()
    {
        // Tips and Count are dereferenced right away, so either child missing throws here.
        // PieceCombin is only stored and may be null.
        tips = transform.FindChild("Tips").GetComponent<UILabel>();
        count = transform.FindChild("Count").GetComponent<UILabel>();
        pieceCombin = transform.FindChild("Pieces/PieceCombin");
	
        GameObject btnClose = transform.FindChild("Close").gameObject;
        // Closing the window also advances the guide on a button click, in that order.
        UIEventListener.Get(btnClose).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(this, null, true);
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        };

        GameObject btnShop = transform.FindChild("Top/BtnShop").gameObject;
        UIEventListener.Get(btnShop).onClick = delegate(GameObject go)
        {
            UIManager.Instance().OpenWindow(WinID.UIShop);
        };

        btnSale = transform.FindChild("Sale").gameObject;
        UIEventListener.Get(btnSale).onClick = OnSaleEvent;
    }

    private void InitTab()
    {
        tab = GetComponent<UITab>();
        // Without a UITab component, no pages are registered and onSwitchTab is never hooked.
        if (tab == null)
        {
            Main.LogError("tab is null");
            return;
        }
        tab.Init();
        tab.DefaultTab = UIBagType.Goods.ToString();

        // Each tab item's GameObject name must match a UIBagType member. For example, an item
        // named "Gems" parses to UIBagType.Gems and goes to itemPages[(int)UIBagType.Gems]. A name
        // that doesn't parse makes Enum.Parse throw, and the empty catch skips that item.
        for (int i = 0; i < tab.Items.Count(); ++i)
        {
            try
            {
                WinItem item = tab.Items.ElementAt(i);
                UIBagType index = (UIBagType)Enum.Parse(typeof(UIBagType), item.name);
                UIPage page = item as UIPage;
                if (page == null)
                {
                    Main.LogError(string.Format("there is no page named {0}", item.name));
                    continue;
                }
                page.Init();
                // Pages start hidden; they are opened only through onSwitchTab.
                page.gameObject.SetActive(false);
                // Every page shares this row callback, which looks at the current tab to decide
                // how to read its data.
                page.OnItemLoad = OnItemLoad;
                itemPages[(int)index] = page;
            }
            catch (Exception) { }
        }

        // Hooked only after all pages are registered, so a switch never finds an empty slot for a
        // valid tab.
        tab.onSwitchTab = onSwitchTab;
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        tab.Open(this);
        string tabName = string.Empty;
        // args[0] must be a boxed UIBagType, or the cast throws. With no args, SwitchTo gets an
        // empty name.
        if (args != null && args.Length > 0)
        {
            tabName = ((UIBagType)args[0]).ToString();
        }
        tab.SwitchTo(tabName);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    private void onSwitchTab(UITab.TabItem tabItem)
    {
        // ToIndex yields Max for a tab it can't map, and such a switch is ignored.
        UIBagType index = UITab.ToIndex<UIBagType>(tabItem, UIBagType.Max);
        if (index == UIBagType.Max)
        {
            return;
        }
        // Writes the chosen tab back into the window's args when it has a first slot, replacing
        // the value OnOpen read.
        if (args != null && args.Length > 0)
        {
            args[0] = index;
        }

        UIPage page = itemPages[(int)index];
        // Only Goods hides the sale button; this matches OnSaleEvent, which handles just Equips,
        // Pieces and Gems.
        switch (index)
        {
            case UIBagType.Goods:
                SetSaleButtonShow(false);
                page.Open(this);
                break;
            case UIBagType.Equips:
                SetSaleButtonShow(true);
                page.Open(this);
                break;
            case UIBagType.Pieces:
                SetSaleButtonShow(true);
                page.Open(this);
                break;
            case UIBagType.Gems:
                SetSaleButtonShow(true);
                page.Open(this);
                break;
        }

        // Sort runs after page.Open so the data goes into a page that is already open.
        Sort(index);
    }

    /// <summary>
    /// Each case fetches one BagGoodsType list, sets the tip to empty or to that tab's configured
    /// text, and hands the list to the page. It then writes the count. For example, three equipment
    /// items give "&lt;text 22002&gt;:3/100". Gems use Gem.MaxNum instead of 100 as the limit.
    /// </summary>
    private void Sort(UIBagType type)
    {
        UIPage page = itemPages[(int)type];
        switch (type)
        {
            case UIBagType.Goods:
                List<BagGoods> propList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Prop);
                if (propList.Count > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(29407);
                }

                page.SetData(propList);
                count.text = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(22001),propList.Count,100);
                break;
            case UIBagType.Equips:
                List<BagGoods> equipList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);
                if (equipList.Count > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(29401);
                }

                page.SetData(equipList);
                count.text = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(22002), equipList.Count, 100);
                break;
            case UIBagType.Pieces:
                List<BagGoods> pieceList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Piece);
                if (pieceList.Count > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(29402);
                }

                page.SetData(pieceList);
                count.text = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(22003), pieceList.Count, 100);
                break;
            case UIBagType.Gems:
                List<BagGoods> gemList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Gem);
                if (gemList.Count > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(36203);
                }

                page.SetData(gemList);
                count.text = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(36208), gemList.Count, Gem.MaxNum);
                break;
        }

        // Only when FromOpen is set does the page return to index 0; otherwise the current page
        // position is left as is.
        if (FromOpen)
        {
            page.GoToPage(0);
        }
    }

    /// <summary>
    /// Casts the row data with "as" based on the current tab. If the data doesn't match, the result
    /// is null and LoadItem returns without filling the row, but onPress is still assigned.
    /// </summary>
    private void OnItemLoad(Transform item, object data)
    {
        BagItem cItem = item.GetComponent<BagItem>();
        UIBagType type = UITab.ToIndex<UIBagType>(tab.Current, UIBagType.Max);
        switch (type)
        {
            case UIBagType.Goods:
                Prop prop = data as Prop;
                LoadItem(prop, cItem);
                break;
            case UIBagType.Equips:
                Equip equip = data as Equip;
                LoadItem(equip, cItem);
                break;
            case UIBagType.Pieces:
                Piece piece = data as Piece;
                LoadItem(piece, cItem);
                break;
            case UIBagType.Gems:
                Gem gem = data as Gem;
                LoadItem(gem, cItem);
                break;
        }
        cItem.onPress = OnItemPress;
    }

    /// <summary>
    /// Fills a prop row. The button label depends on whether the prop is a diamond, gift or level
    /// bag, and material props get no button at all.
    /// </summary>
    private void LoadItem(Prop prop, BagItem cItem)
    {
        if (prop == null || cItem == null)
        {
            return;
        }

        cItem.Open(this, 0 ,prop);
        cItem.Icon = prop.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(prop.qualityType);
        bool state = prop.type == PropType.DiamondBag || prop.type == PropType.GiftBag || prop.type == PropType.LevelBag;  
        cItem.BtnName = Config.Instance.GetTextById(state ? 22010 : 22015);
        cItem.Name = BagGoods.GetColorTextOfQualityType(prop.qualityType) + prop.name;
        cItem.Count = string.Format("{0}:{1}", Config.Instance.GetTextById(13108), prop.count);
        cItem.GetButton().SetActive(prop.type != PropType.Material);
        
        // The handler captures prop, so every click acts on the prop this row was loaded with.
        UIEventListener.Get(cItem.GetButton()).onClick = delegate(GameObject go)
        {
            // Gift and level bags first show their contents in UIGoods. canClick is computed
            // before that window opens, and the follow-up runs only when the window returns true
            // and canClick was true.
            if (prop.type == PropType.GiftBag || prop.type == PropType.LevelBag)
            {
                bool canClick = MonoSingleton<BagDataManager>.instance.CanOpenGoods(prop);
                ShowBagOpenInfo info = new ShowBagOpenInfo
                (
                    prop.list,
                    22005,
                    22006,
                    22004,
                    prop.ID,
                    prop.onlyID,
                    canClick
                );

                UIManager.Instance().OpenWindow(WinID.UIGoods, delegate(object message)
                {
                    if (message == null || !(bool)message)
                    {
                        return;
                    }
                    if (!canClick)
                    {
                        return;
                    }
                    if (!string.IsNullOrEmpty(prop.winID))
                    {
                        try
                        {
                            // winID is parsed by enum member name. A bad name is logged, and the
                            // hasEff check below still runs.
                            WinID wid = (WinID)Enum.Parse(typeof(WinID), prop.winID);
                            UIManager.Instance().OpenWindow(wid);
                        }
                        catch (Exception e)
                        {
                            Main.LogException(e);
                        }
                    }
                    // The server use request is sent only when hasEff is exactly 1; other values
                    // only open the window, if one is set.
                    if (prop.hasEff == 1)
                    {
                        MonoSingleton<BagDataManager>.instance.SendUseBagGoodsToServer(prop.onlyID);
                    }
                }, new object[] { info });
            }
            else if (prop.type == PropType.GoddessExperience)
            {
                // Goddess experience props look up the goddess by EffectId. If none is found, the
                // use request is sent directly.
                Dictionary<int, Property> table = Config.Instance.GetTable(Config.Table.Beauty);
                HeroEraProto.BeautyList beaut = FindBeauty(prop.EffectId);
                if (beaut != null)
                {
                    // If the Beauty table has no name for this goddess, 16101 is used as the text
                    // id.
                    int nameID = Property.Get<int>(table, beaut.meiren_id, PID.Name, 16101);
                    string name = Config.instance.GetTextById(nameID);
                    // With limit_timer 0, EffectIdValue 0 shows only a tip, and a non-zero value
                    // asks for confirmation before sending. With a non-zero limit_timer it is the
                    // reverse: 0 sends at once and non-zero shows a tip.
                    if (beaut.limit_timer == 0)
                    {
                        if (prop.EffectIdValue == 0)
                        {
                            UITipManager.Instance().ShowTip(Config.instance.GetTextById(37128), null, null, null, null, 3, name);
                        }
                        else
                        {
                            UITipManager.Instance().ShowTip(37119, delegate(bool ok)
                            {
                                if (ok)
                                {
                                    MonoSingleton<BagDataManager>.instance.SendUseBagGoodsToServer(prop.onlyID);
                                }
                            }, null, null, null, 3, name);
                        }
                    }
                    else
                    {
                        if (prop.EffectIdValue == 0)
                        {
                            MonoSingleton<BagDataManager>.instance.SendUseBagGoodsToServer(prop.onlyID);
                        }
                        else
                        {
                            UITipManager.Instance().ShowTip(37097, null, null, null, null, 3, name);
                        }
                    }
                }
                else
                {
                    MonoSingleton<BagDataManager>.instance.SendUseBagGoodsToServer(prop.onlyID);
                }
            }
            else
            {
                // Other props must pass CanOpenGoods, then follow the same winID and hasEff steps
                // as the bag branch, without a confirmation window.
                if (!MonoSingleton<BagDataManager>.instance.CanOpenGoods(prop))
                {
                    return;
                }
                if (!string.IsNullOrEmpty(prop.winID))
                {
                    try
                    {
                        WinID wid = (WinID)Enum.Parse(typeof(WinID), prop.winID);
                        UIManager.Instance().OpenWindow(wid);
                    }
                    catch (Exception e)
                    {
                        Main.LogException(e);
                    }
                }
                if (prop.hasEff == 1)
                {
                    MonoSingleton<BagDataManager>.instance.SendUseBagGoodsToServer(prop.onlyID);
                }
            }
        };
    }

    /// <summary>
    /// Linear search over goddessList that returns the first entry with a matching meiren_id. It
    /// returns null when the list is null or nothing matches.
    /// </summary>
    private HeroEraProto.BeautyList FindBeauty(int beautyID)
    {
        var beauties = MonoSingleton<BeautyDataManager>.instance.goddessList;
        if (beauties != null)
        {
            foreach (var x in beauties)
            {
                if (x.meiren_id == beautyID)
                {
                    return x;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Equipment rows show level, attributes and formation text. The button opens the strengthen
    /// window in Select mode for this equipment.
    /// </summary>
    private void LoadItem(Equip equip, BagItem cItem)
    {
        if (equip == null || cItem == null)
        {
            return;
        }

        cItem.Open(this, 0, equip);
        cItem.Icon = equip.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(equip.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(equip.qualityType) + equip.name;
        cItem.Level = string.Format("Lv.{0}", equip.lev);
        cItem.Count = equip.GetAttributeInfo();
        cItem.Desc = equip.GetFormationUnitDesc();

        UIEventListener.Get(cItem.GetButton()).onClick = delegate(GameObject go)
        {
            UIManager.Instance().OpenWindow(WinID.UIEquipStength, null, UIEquipStengthType.Select, equip);
        };
    }

    /// <summary>
    /// Fragment rows show count against quantity, for example 3/10. The button's label and action
    /// depend on the fragment's state.
    /// </summary>
    private void LoadItem(Piece piece, BagItem cItem)
    {
        if (piece == null || cItem == null)
        {
            return;
        }

        cItem.Open(this, 0 ,piece);
        cItem.Icon = piece.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(piece.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(piece.qualityType) + piece.name;
        cItem.Level = string.Format("Lv.{0}", piece.lev);
        // "[ff0000]" is an NGUI color tag, so the count turns red for fragments in the NoCombine
        // state.
        string state = piece.state == PieceState.NoCombine ? "[ff0000]" : string.Empty;
        cItem.Count = string.Format("{0}{1}:{2}/{3}", state, Config.Instance.GetTextById(13108), piece.count, piece.quantity);

        switch (piece.state)
        {
            case PieceState.Combine:
                cItem.BtnName = Config.Instance.GetTextById(13130);
                UIEventListener.Get(cItem.GetButton()).onClick = delegate(GameObject go)
                {
                    // Sends only the combine request. The effect is played separately by
                    // OnCombinePieceUpdate when the CombinePiece event arrives.
                    Piece.SendCombineDataToServer(piece.onlyID);
                };
                break;
            // Fragments in the CanRob state only get a label here; any earlier click handler on
            // the row is cleared.
            case PieceState.CanRob:
                cItem.BtnName = Config.Instance.GetTextById(23006);
                UIEventListener.Get(cItem.GetButton()).onClick = null;

                break;
            case PieceState.NoCombine:
                cItem.BtnName = Config.Instance.GetTextById(11065);
                UIEventListener.Get(cItem.GetButton()).onClick = delegate(GameObject go)
                {
                    // World map data is requested first, and UICollect opens with the fragment's
                    // ID only inside the completion callback.
                    MonoSingleton<DunData>.instance.RequestWorldMapData(() =>
                    {
                        UIManager.Instance().OpenWindow(WinID.UICollect, null, piece.ID);
                    });
                   
                };
                break;
        }
    }

    /// <summary>
    /// Gem rows show attribute info; the button opens the gem combine window for this gem.
    /// </summary>
    private void LoadItem(Gem gem, BagItem cItem)
    {
        if (gem == null || cItem == null)
        {
            return;
        }

        cItem.Open(this, 0 ,gem);
        cItem.Icon = gem.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(gem.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(gem.qualityType)+ gem.name;
        cItem.Count = gem.GetAttributeInfo();
        
        UIEventListener.Get(cItem.GetButton()).onClick = delegate(GameObject go)
        {
            UIManager.Instance().OpenWindow(WinID.UIGemCombine, null, gem);
        };
    }

    /// <summary>
    /// Only presses on a child named "Icon" do anything. Equipment opens a show window; props,
    /// fragments and gems attach a UIDetail listener whose lambda calls GetInfo only when the
    /// detail is built.
    /// </summary>
    private void OnItemPress(GameObject go, int onlyID ,object data)
    {
        UIBagType type = UITab.ToIndex<UIBagType>(tab.Current, UIBagType.Max);
        switch (type)
        {
            case UIBagType.Goods:
                Prop prop = data as Prop;
                if (prop != null)
                {
                    if (go.name == "Icon")
                    {
                        UIDetail.AddListener(go, ()=>
                        {
                            return prop.GetInfo();
                        });
                    }
                }
                break;
            case UIBagType.Equips:
                Equip equip = data as Equip;
                if (equip != null)
                {
                    if (go.name == "Icon")
                    {

                        UIManager.Instance().OpenWindow(WinID.UIEquipShow, null, equip, UIEquipShowType.FromEquip);
                    }
                }
                break;
            case UIBagType.Pieces:
                Piece piece = data as Piece;
                if (piece != null)
                {
                    if (go.name == "Icon")
                    {
                        UIDetail.AddListener(go, () =>
                        {
                            return piece.GetInfo();
                        });
                    }
                }
                break;
            case UIBagType.Gems:
                Gem gem = data as Gem;
                if (gem != null)
                {
                    if (go.name == "Icon")
                    {
                        UIDetail.AddListener(go, () =>
                        {
                            return gem.GetInfo();
                        });
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Refreshes only when the current tab's page is active in the hierarchy. Events that arrive
    /// while the window is hidden change nothing, and Sort runs again on the next tab switch.
    /// </summary>
    private void OnUpdatePage(object obj)
    {
        if (tab.Current != null)
        {
            UIBagType index = UITab.ToIndex<UIBagType>(tab.Current, UIBagType.Max);
            UIPage page = tab.Current.item as UIPage;
            if (page && page.gameObject.activeInHierarchy)
            {
                Sort(index);
            }
        }
    }

    private void OnUpdateGoddess(object obj)
    {
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes.
    /// </summary>
    private void SetSaleButtonShow(bool isShow)
    {
        if (btnSale.activeSelf != isShow)
        {
            btnSale.SetActive(isShow);
        }
    }

    /// <summary>
    /// Maps the current tab to a UISaleType; on Goods the switch matches nothing, and the button is
    /// hidden there anyway.
    /// </summary>
    private void OnSaleEvent(GameObject go)
    {
        UIBagType type = UITab.ToIndex<UIBagType>(tab.Current, UIBagType.Max);
        switch (type)
        {
            case UIBagType.Equips:
                UIManager.Instance().OpenWindow(WinID.UISale, null, UISaleType.Equips);
                break;
            case UIBagType.Pieces:
                UIManager.Instance().OpenWindow(WinID.UISale, null, UISaleType.Pieces);
                break;
            case UIBagType.Gems:
                UIManager.Instance().OpenWindow(WinID.UISale, null, UISaleType.Gems);
                break;
        }
    }
}
