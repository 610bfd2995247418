/*
 * Base shop tab that builds one grid cell per ShopGoods entry and keeps the entries and cells in
 * parallel lists by index. UpdateGoods fully redraws each cell: visibility, text, prices,
 * countdown, limit and click handler. PartUpdate only refreshes prices and limits. Both react to
 * ShopDataManager's system events and are ignored while the tab is inactive. PlayItemsAnim
 * staggers entry animations for the visible cells.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Sellelio.Common;
using Sellelio.Common.Utility;
using Sellelio.Common.Additions;
using Sellelio.Common.UI;
using Sellelio.Common.Manager;
using Sellelio.Common.View;

public class TabShop : WinItem {

    private UIGrid uiGrid;
    /// <summary>
    /// ItemsList[i] describes the cell in Items[i]; both lists must stay the same length and order.
    /// </summary>
    private List<ShopGoods> ItemsList = new List<ShopGoods>();
    private List<WinItem> Items = new List<WinItem>();

    public TabShop() {}

    /// <summary>
    /// Subscribes to shop events, sizes the grid to one child per entry, names each child by its
    /// index and initializes its ShopItem.
    /// </summary>
    protected void SetGoods(List<ShopGoods> list)
    {
        InitLister();
        ItemsList = list;
        Transform grid  = transform.FindChild("Grid");

        Utils.CopyFixNumChild(grid, ItemsList.Count);

        for (var i = 0; i < ItemsList.Count; i ++)
        {
            Transform child = grid.GetChild(i);
            child.name = i.ToString();
            ShopItem item = child.GetComponent<ShopItem>();
            item.Init();
            Items.Add(item);
        }

        uiGrid = grid.GetComponent<UIGrid>();
        uiGrid.Reposition();
    }

    private void InitLister()
    {
        CSystemEventManager.AddListener(ESystemEventType.PartUpdateShop, new Callback<object>(PartUpdate));//监听
        CSystemEventManager.AddListener(ESystemEventType.UpdateShop, new Callback<object>(UpdateGoods));
    }

    private void OnDestroy()
    {
        // New delegates over the same method and target compare equal to the ones added in
        // InitLister.
        CSystemEventManager.RemoveListener(ESystemEventType.PartUpdateShop, new Callback<object>(PartUpdate));
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateShop, new Callback<object>(UpdateGoods));
    }

    protected void UpdateGoods(object o = null) {
        if (!gameObject.activeInHierarchy) { return; }

        var _shopConfig = Config.Instance.GetTable(Config.Table.BuyGold);
        for (var i = 0; i < ItemsList.Count; i ++)
        {
            ShopGoods goods = ItemsList[i];
            // The league level indexes the BuyGold table, and the BagGoldNum found there is
            // formatted into the item name as argument {0}.
            var vipLevel = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_level;
            var priceNum = _shopConfig[vipLevel].GetProperty<int>(PID.BagGoldNum, 0);
            ShopItem item = Items[i] as ShopItem;

            // Cells whose item ID yields no bag goods are hidden and left unfilled.
            var bagGoods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goods.goodsID);
            if (bagGoods == null) {
                item.gameObject.SetActive(false);
                continue;
            }

            // A nonzero TimeID1 hides the cell outside its display window, which runs from
            // ShowTime to EndTime.
            if (goods.timeID1 > 0) {
                if (TimeMgr.Instance.TimeTo(goods.timeID1, PID.ShowTime) < 0 || TimeMgr.Instance.TimeTo(goods.timeID1, PID.EndTime) > 0) {
                    item.gameObject.SetActive(false);
                    continue;
                }
            }

            item.gameObject.SetActive(true);
            item.Open(Parent);

            string name = Config.instance.GetTextById(goods.nameID);
            item.Name = BagGoods.GetColorTextOfQualityType(bagGoods.qualityType) + String.Format(name, priceNum);

            item.Icon = bagGoods.icon;

            item.Desc = Config.Instance.GetTextById(bagGoods.desID);
            item.Quality = BagGoods.GetIconOfQualityType(bagGoods.qualityType);
            int[] price = MonoSingleton<ShopDataManager>.instance.GetPrices(goods.ID);
            item.PrePrice = price[0].ToString();
            item.NowPrice = price[1].ToString();

            // The sale badge and discount label appear only when the listed and charged prices
            // differ.
            if (price[0] != price[1]) {
                item.ShowSale = true;
                item.DiscountName = Config.instance.GetTextById(30525);
            } else {
                item.ShowSale = false;
                item.DiscountName = String.Empty;
            }

            // Entries without a display window count down their discount window; entries with one
            // count down their sale window. Before the begin time the text counts toward the
            // start, and afterwards toward the end.
            if (goods.timeID1 == 0) {
                //折扣时间
                if (goods.timeID2 != 0) {
                    if (TimeMgr.Instance.TimeTo(goods.timeID2, PID.BeginTime) < 0) {
                        item.Time = MonoSingleton<ShopDataManager>.instance.LimitTimeDiscount(TimeMgr.Instance.TimeTo(goods.timeID2, PID.BeginTime), false);
                    } else {
                        item.Time = MonoSingleton<ShopDataManager>.instance.LimitTimeDiscount(TimeMgr.Instance.TimeTo(goods.timeID2, PID.EndTime), true);
                    }
                } else {
                    item.Time = String.Empty;
                }

            } else if (TimeMgr.Instance.TimeTo(goods.timeID1, PID.BeginTime) < 0) {
                item.Time = MonoSingleton<ShopDataManager>.instance.LimitTimeSale(TimeMgr.Instance.TimeTo(goods.timeID1, PID.BeginTime), false);
            } else {
                item.Time = MonoSingleton<ShopDataManager>.instance.LimitTimeSale(TimeMgr.Instance.TimeTo(goods.timeID1, PID.EndTime), true);
            }

            int limitNum = MonoSingleton<ShopDataManager>.instance.LimitNum(goods.ID);
            // The button is enabled only while purchases remain, and a result of 99 shows no limit
            // text.
            if (limitNum > 0) {
                Utils.SetButtonEanble(item.Btn, true);
                if (limitNum == 99) {
                    item.Limit = String.Empty;
                } else {
                    item.Limit = String.Format(Config.instance.GetTextById(30509), limitNum);
                }

                // Assigning onClick replaces the handler from the previous refresh. The closure
                // keeps this refresh's goods and price array, checks the VIP level and currency
                // balance, then opens the buy window with the shop ID.
                UIEventListener.Get(item.Btn).onClick  = delegate(GameObject go) {
                    if (goods.vipLimit > Vip.VipLevel) {
                        UITipManager.Instance().ShowTip(37163, null, null, null, null, 3, goods.vipLimit);
                        return;
                    }

                    if (goods.costType == 600002 && price[1] > MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.diamond) {
                         UITipManager.Instance().ShowTip(20003);
                         return;
                    } else if (goods.costType == 600001 && price[1] > MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.gold) {
                         UITipManager.Instance().ShowTip(22008);
                         return;
                    }

                    UIManager.Instance().OpenWindow(WinID.UIBuy, null, goods.ID);
                };

            } else {
                item.Limit = String.Empty;
                Utils.SetButtonEanble(item.Btn, false);
            }
            UIDetail.AddListener(item.IconBtn, () => {
                return bagGoods.GetInfo();
            });
        }
        // GoToItem runs after Reposition so the scroll uses the laid-out positions.
        uiGrid.Reposition();
        uiGrid.GoToItem(UIGrid.Arrangement.Vertical, 1, ItemsList.Count);
    }

    /// <summary>
    /// Lighter refresh for PartUpdateShop: it updates only prices and limit state and leaves
    /// visibility, text, countdowns and click handlers as UpdateGoods set them.
    /// </summary>
    private void PartUpdate(object o) {
        if (!gameObject.activeInHierarchy) { return; }

        var config = Config.Instance.GetTable(Config.Table.Store);
        for (var i = 0; i < ItemsList.Count; i ++)
        {
            int shopID = ItemsList[i].ID;
            int[] price = MonoSingleton<ShopDataManager>.instance.GetPrices(shopID);

            ShopItem item = Items[i] as ShopItem;

            item.PrePrice   = price[0].ToString();
            item.NowPrice   = price[1].ToString();

            int type = ItemsList[i].type;
            int limitNum = MonoSingleton<ShopDataManager>.instance.LimitNum(shopID);
            // The button stays enabled for any nonzero remaining count.
            if (limitNum != 0) {
                if (limitNum == 99) {
                    item.Limit = String.Empty;
                } else {
                    item.Limit = String.Format(Config.instance.GetTextById(30509), limitNum);
                }
                Utils.SetButtonEanble(item.Btn, true);
            } else {
                item.Limit = String.Empty;
                Utils.SetButtonEanble(item.Btn, false);
            }
        }
    }

    /// <summary>
    /// Visible, active cells get delays in display order; for example, an interval of 0.05 gives 0,
    /// 0.05 and 0.1. All other cells get -1. Every cell is then handed to the parent window, which
    /// plays the animations.
    /// </summary>
    protected void PlayItemsAnim()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (!panel) return;

        int idx = 0;
        for (int i = 0; i < Items.Count; ++i) {
            ShopItem item = Items[i] as ShopItem;
            if (panel.IsVisible(item.transform.position) && item.gameObject.activeSelf) {
                item.AnimDelay = Parent.itemAnimInterval * idx++;
            } else {
                item.AnimDelay = -1;
            }
        }

        Parent.ActiveItems.Clear();
        Parent.ActiveItems.AddRange(Items);
        Parent.PlayItemsAnim();
    }
}
