/*
 * Builds and drives a grid of exchange entries whose configuration IDs fall in 500000–599999.
 * OnInit reads the HeroExchange table, keeps the matching rows in derbrisExchange, resizes the
 * grid with Utils.CopyFixNumChild for that row count and wires each child's "btn" click. OnOpen
 * then fills each child from the row at the same index, repositions the grid and staggers the
 * entry animation. Rows, GoodsIconItem components and WinItem components are kept in lists
 * index-aligned with the grid children, so OnInit has to run before OnOpen. A click reads the
 * entry ID from the child's name and the cost from its "Num" label, then sends an exchange request
 * if SummonCount covers the cost.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;
using Sellelio.Common;
using GameUtils;

public class DerbrisExchangeItem : WinItem
{
    private Transform derbrisGrid;

    private UIWin parentWin;
    
    /// <summary>
    /// Filled from the HeroExchange config table in InitItem; only its values are scanned, the keys
    /// are not used.
    /// </summary>
    private Dictionary<int, Property> exchangeTable = new Dictionary<int, Property>();

    /// <summary>
    /// Rows kept by UpdateHeroExchangeList in table enumeration order; row i is what
    /// CreateExchangeList writes into grid child i.
    /// </summary>
    private List<Property> derbrisExchange = new List<Property>();

    /// <summary>
    /// GoodsIconItem components collected in child order by AddEventListener, so index i refers to
    /// grid child i.
    /// </summary>
    private List<GoodsIconItem> goodsIconItem = new List<GoodsIconItem>();

    /// <summary>
    /// WinItem components of the same children, in the same order; PlayAnimation sets their delays
    /// and passes this list to the parent as ActiveItems.
    /// </summary>
    private List<WinItem> Item = new List<WinItem>();

    protected override void OnInit()
    {
        try
        {
        base.OnInit();
        InitItem();
        }
        catch (System.Exception)
        {
            
        }
    }

    protected override void OnOpen(params object[] args)
    {
        try
        {
        base.OnOpen(args);
        CreateExchangeList(derbrisGrid, derbrisExchange);
        PlayAnimation();
    }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    private void InitItem()
    {
        try
        {
        exchangeTable = Config.Instance.GetTable(Config.Table.HeroExchange);

        derbrisGrid = gameObject.transform.GetComponentInChildren<UIGrid>().transform;

        // The owning window is looked up two levels above this object; each entry's
        // GoodsIconItem.Open receives it in CreateExchangeList.
        parentWin = gameObject.transform.parent.parent.GetComponent<UIWin>();

        UpdateHeroExchangeList();
    }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

    void UpdateHeroExchangeList()
    {
        derbrisExchange.Clear();
        foreach (KeyValuePair<int, Property> item in exchangeTable)
        {
            Property exchangetable = item.Value;
            int dictId = exchangetable.GetProperty<int>(PID.ID);

            // Keeps IDs from 500000 up to 599999; for example, 512345 is kept, while 499999 and
            // 600000 are dropped.
            if (dictId >= 500000 && dictId < 600000)
            {
                derbrisExchange.Add(exchangetable);
            }
        }
        // Called with the kept row count before the listeners are attached, so the per-child lists
        // built below cover the resized grid.
        Utils.CopyFixNumChild(derbrisGrid, derbrisExchange.Count);
        AddEventListener(derbrisGrid);

    }

    void AddEventListener(Transform itemRoot)
    {
        // Both lists are cleared first so a repeat call does not append duplicates for the same
        // children.
        goodsIconItem.Clear();
        Item.Clear();
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            Transform t = itemRoot.GetChild(i);
            GoodsIconItem goods = t.GetComponent<GoodsIconItem>();
            Item.Add(t.GetComponent<WinItem>());
            goods.Init();
            goodsIconItem.Add(goods);
            GameObject btnExchange = t.FindChild("btn").gameObject;
            // Assigning onClick rather than adding to it replaces any handler set on this button
            // by an earlier call.
            UIEventListener.Get(btnExchange).onClick = (go) =>
            {
                ButtonExchangeOnClick(go);

            };
        }
    }
    /// <summary>
    /// Fills child i from data[i]. The child is renamed to the row ID, which ButtonExchangeOnClick
    /// parses back later. Its icon and quality sprite come from a BagGoods built for that ID, and
    /// Num is set to the row's Cost as text.
    /// </summary>
    void CreateExchangeList(Transform itemRoot, List<Property> data)
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            int itemId = data[i].GetProperty<int>(PID.ID);
            int cost = data[i].GetProperty<int>(PID.Cost);
            Transform t = itemRoot.GetChild(i);
            t.name = itemId.ToString();

            goodsIconItem[i].Open(parentWin);
            BagGoods bagGoods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(itemId);

            goodsIconItem[i].Icon = bagGoods.icon;
            goodsIconItem[i].Num = cost.ToString();
            goodsIconItem[i].Quality = BagGoods.GetIconOfQualityType(bagGoods.qualityType);
            // Every entry in this grid gets the same fixed piece sprite name.
            goodsIconItem[i].Piece = "ui_common_soul";
        }
        // Reposition runs once, after every child has been filled and renamed.
        derbrisGrid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Each visible and active entry gets a delay of itemAnimInterval times its rank among visible
    /// entries, and every other entry gets -1. For example, with an interval of 0.1 and only
    /// entries 0 and 2 visible, their delays are 0 and 0.1. The parent then plays the animation for
    /// the whole list.
    /// </summary>
    void PlayAnimation()
    {
        UIPanel panel = GetComponent<UIPanel>();
        // Without a UIPanel on this object, no delays are set and no animation starts.
        if (!panel)
            return;
        int inScreen = 0;
        for (int i = 0; i < Item.Count; i++)
        {
            WinItem item = Item[i];
            if (panel.IsVisible(item.transform.position) && item.gameObject.activeSelf)
            {
                item.AnimDelay = Parent.itemAnimInterval * (inScreen++);
            }
            else
            {
                item.AnimDelay = -1;
            }
        }
        Parent.ActiveItems = Item;
        Parent.PlayItemsAnim(false);
    }

    void ButtonExchangeOnClick(GameObject go)
    {
        // The entry ID comes from the parent's name set in CreateExchangeList, and the cost comes
        // from its "Num" label; int.Parse throws if either text is not a plain integer.
        int id = int.Parse(go.transform.parent.name);
        string cost = go.transform.parent.FindChild("Num").GetComponent<UILabel>().text;
        int countCost = int.Parse(cost);
        // The cost check is local: a SummonCount of 30 against a cost of 30 passes and sends the
        // request, while 29 shows tip 37069 instead.
        if (MonoSingleton<HeroDataManager>.instance.SummonCount >= countCost)
        {
            Debug.Log("Go Name :" + id);
            Debug.Log("Count : " + countCost);

            HeroEraProto.RequstChangeHero data = new HeroEraProto.RequstChangeHero();
            data.item_id = id;

            MonoSingleton<CNetworkManager>.instance.SendMessage<HeroEraProto.RequstChangeHero>(data, 23, 14, delegate(Sellelio.Unity.Net.Client.ProtobufCommand response)
            {
                HeroEraProto.RequstChangeHeroRet herotoken = (HeroEraProto.RequstChangeHeroRet)response.Object;
                // An is_succuss of 1 picks tip 37067; any other value picks tip 37068.
                if (herotoken.is_succuss == 1)
                {
                    UITipManager.Instance().ShowTip(37067);
                }
                else
                {
                    UITipManager.Instance().ShowTip(37068);
                }
            });
        }
        else
        {
            UITipManager.Instance().ShowTip(37069);
        }
    }
}
