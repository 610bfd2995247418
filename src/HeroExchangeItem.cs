/*
 * Builds and drives a grid of exchange entries whose configuration IDs fall in 400000–499999.
 * OnInit reads the HeroExchange table, keeps the matching rows, resizes the grid and wires each
 * child's "btn" and "Icon" clicks. OnOpen fills each child from the row at its index, repositions
 * the grid and starts the staggered entry animation. Rows, GoodsIconItem components and WinItem
 * components sit in lists index-aligned with the grid children, and each child's name carries its
 * row ID for both click handlers. An exchange click checks the cost against SummonCount and the
 * hero bag before sending the request and reporting the server's result.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Sellelio.Common;
using GameUtils;
using Guidance;

public class HeroExchangeItem : WinItem
{
    private Transform heroGrid;

    private UIWin parentWin;

    /// <summary>
    /// Filled from the HeroExchange table in InitItem; UpdateHeroExchangeList scans only its
    /// values.
    /// </summary>
    private Dictionary<int, Property> exchangeTable = new Dictionary<int, Property>();

    /// <summary>
    /// Kept rows in table enumeration order; row i is written into grid child i by
    /// CreateExchangeList.
    /// </summary>
    private List<Property> heroExchange = new List<Property>();
    
    /// <summary>
    /// Per-child GoodsIconItem components collected by AddEventListener, index-aligned with the
    /// grid children.
    /// </summary>
    private List<GoodsIconItem> goodsIconItem = new List<GoodsIconItem>();

    /// <summary>
    /// The same children's WinItem components; PlayAnimation sets their delays and hands this list
    /// to the parent.
    /// </summary>
    private List<WinItem> Item = new List<WinItem>();

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        // Runs after InitItem because it needs both exchangeTable and heroGrid to be set.
        UpdateHeroExchangeList();
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        CreateExchangeList(heroGrid, heroExchange);
        PlayAnimation();
    }

    private void InitItem()
    {
        exchangeTable = Config.Instance.GetTable(Config.Table.HeroExchange);

        heroGrid = gameObject.transform.GetComponentInChildren<UIGrid>().transform;

        parentWin = gameObject.transform.parent.parent.GetComponent<UIWin>();
    }
    void UpdateHeroExchangeList()
    {
        heroExchange.Clear();
        foreach (KeyValuePair<int, Property> item in exchangeTable)
        {
            Property exchangetable = item.Value;
            int dictId = exchangetable.GetProperty<int>(PID.ID);

            // Keeps IDs from 400000 through 499999; for example, 400001 is kept and 500000 is
            // dropped.
            if (dictId >= 400000 && dictId < 500000)
            {
                heroExchange.Add(exchangetable);
            }
        }
        // Called with the kept row count before listeners are attached, so the per-child lists
        // cover the resized grid.
        Utils.CopyFixNumChild(heroGrid, heroExchange.Count);
        AddEventListener(heroGrid);
        
    }

    void AddEventListener(Transform itemRoot)
    {
        // Cleared first so a repeat call does not append duplicates for the same children.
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
            UIEventListener.Get(btnExchange).onClick = (go) =>
            {
                ButtonExchangeOnClick(go);
            };

            GameObject icon = t.FindChild("Icon").gameObject;
            // Clicking the icon opens the hero show window for a Hero built from the ID in the
            // child's name. It therefore depends on CreateExchangeList having renamed the child to
            // a numeric ID.
            UIEventListener.Get(icon).onClick = (go) =>
            {
                int id = int.Parse(go.transform.parent.name);
                Hero hero = MonoSingleton<BagDataManager>.instance.Create<Hero>(id);
                UIManager.Instance().OpenWindow(WinID.UIHeroShow, null, hero, UIHeroShowType.HeroShow);

            };
        }
    }
    /// <summary>
    /// Fills child i from data[i]. The child is renamed to the row ID for both click handlers, and
    /// its icon and quality sprite come from a BagGoods built for that ID. Num is set to the row's
    /// Cost as text.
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
        }
        heroGrid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Visible, active entries get delays of 0, one interval, two intervals and so on, in list
    /// order; hidden or inactive entries get -1. The parent then plays the animation for the whole
    /// list.
    /// </summary>
    void PlayAnimation()
    {
        UIPanel panel = GetComponent<UIPanel>();
        // Without a UIPanel, no delays are set and no animation starts.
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
        // The ID comes from the name set in CreateExchangeList and the cost from the "Num" label
        // text; int.Parse throws on non-numeric text.
        int id = int.Parse(go.transform.parent.name);
        string cost = go.transform.parent.FindChild("Num").GetComponent<UILabel>().text;
        int countCost = int.Parse(cost);
        if (MonoSingleton<HeroDataManager>.instance.SummonCount >= countCost)
        {
            // The bag-full check applies only to IDs in 400000–499999. When CheckFull reports
            // full, tip 37070 is shown and no request is sent.
            if(id >= 400000 && id < 500000)
            {
                //英雄兑换包裹是否已满
                if( MonoSingleton<HeroDataManager>.instance.CheckFull())
                {
                    UITipManager.Instance().ShowTip(37070);
                    return;
                }
            }
            Debug.Log("Go Name :" + id);
            Debug.Log("Count : " + countCost);

            HeroEraProto.RequstChangeHero data = new HeroEraProto.RequstChangeHero();
            data.item_id = id;

            MonoSingleton<CNetworkManager>.instance.SendMessage<HeroEraProto.RequstChangeHero>(data, 23, 14, delegate(Sellelio.Unity.Net.Client.ProtobufCommand response)
            {
                HeroEraProto.RequstChangeHeroRet herotoken = (HeroEraProto.RequstChangeHeroRet)response.Object;
                // A result of 1 shows tip 37067. Any other value shows tip 37068, and the returned
                // value itself is then shown as a tip ID through RewardErrorCallback.
                if (herotoken.is_succuss == 1)
                {
                    UITipManager.Instance().ShowTip(37067);
                }
                else
                {
                    UITipManager.Instance().ShowTip(37068);
                    RewardErrorCallback(herotoken.is_succuss);
                }
            });
        }
        else
        {
            UITipManager.Instance().ShowTip(37069);
        }
    }

    /// <summary>
    /// Uses the server's result code directly as a tip ID; for example, a code of 5 shows tip 5.
    /// </summary>
    private void RewardErrorCallback(int reCode)
    {
        UITipManager.Instance().ShowTip(reCode);
    }
}
