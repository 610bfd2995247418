/*
 * Popup that previews a list of reward items, given as GainItemTips with a close delay in seconds
 * used in its tip text. UpdateGoods turns each entry into a BagGoods through BagDataManager and
 * shows it in a grid of GoodsIconItem cells. Cells are cloned from an inactive template on demand
 * and kept in goodIcons for reuse on later opens.
 */
using HeroEraProto;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPreview : UIWin
{
    /// <summary>
    /// Pool of icon cells that persists between openings. It grows as needed and never shrinks.
    /// </summary>
    private List<GoodsIconItem> goodIcons = new List<GoodsIconItem>();
    private UILabel tips;
    private UnityEngine.Transform grid;
    private UIGrid uiGrid;
    private GameObject template;
    private List<GainItemTips> goodsItems = new List<GainItemTips>();
    private List<BagGoods> goodsList = new List<BagGoods>();

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitGrid();
    }

    private void InitItem()
    {
        tips = transform.FindChild("Tips").GetComponent<UILabel>();

        GameObject btnClose = transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(btnClose).onClick = go =>
        {
            UIManager.Instance().CloseWindow(this, null, true);
        };
    }

    private void InitGrid()
    {
        grid = transform.FindChild("Goods/Grid");
        template = grid.GetChild(0).gameObject;
        // The first grid child is kept hidden as the clone template, so it never shows as an item.
        template.SetActive(false);

        uiGrid = grid.GetComponent<UIGrid>();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 2)
        {
            return;
        }
        // args[0] is the item list and args[1] an int number of seconds, placed into the text with
        // ID 36920.
        goodsItems = args[0] as List<GainItemTips>;
        int delayCloseTime = (int)args[1];
        tips.text = string.Format(Config.instance.GetTextById(36920), delayCloseTime);
        UpdateGoods();
    }

    private void UpdateGoods()
    {
        goodsList.Clear();
        foreach (GainItemTips good in goodsItems)
        {
            BagGoods goods = BagDataManager.instance.Create<BagGoods>(good.item_id);
            // Unknown item IDs are logged and dropped, so a cell index can differ from the index
            // of the entry in the input list.
            if (goods != null)
            {
                goods.count = good.num;
                goodsList.Add(goods);
            }
            else
            {
                Main.LogError("物品预览界面找不到相应的物品ID：{0}", good.item_id);
            }
        }
        // Uses whichever list is longer: with 3 pooled cells and 5 goods, cells 0 to 2 are reused
        // and 2 more are cloned; with 5 cells and 2 goods, cells 0 and 1 are filled and 2 to 4 are
        // hidden.
        if (goodIcons.Count <= goodsList.Count)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (i < goodIcons.Count)
                {
                    goodIcons[i].gameObject.SetActive(true);
                    goodIcons[i].Open(this);
                    goodIcons[i].Icon = goodsList[i].icon;
                    goodIcons[i].Quality = BagGoods.GetIconOfQualityType(goodsList[i].qualityType);
                    goodIcons[i].Num = String.Format("×{0}", goodsList[i].count);
                    SetPiece(goodsList[i], goodIcons[i]);
                }
                else
                {
                    // The template is briefly activated so the clone starts active, then hidden
                    // again.
                    template.SetActive(true);
                    GameObject child = NGUITools.AddChild(grid.gameObject, template);
                    template.SetActive(false);
                    child.name = i.ToString();
                    var component = child.GetComponent<GoodsIconItem>();
                    component.Init();
                    goodIcons.Add(component);
                    component.Open(this);
                    component.Icon = goodsList[i].icon;
                    component.Quality = BagGoods.GetIconOfQualityType(goodsList[i].qualityType);
                    component.Num = String.Format("×{0}", goodsList[i].count);
                    SetPiece(goodsList[i], component);
                }
            }
        }
        else
        {
            for (int i = 0; i < goodIcons.Count; i++)
            {
                if (i < goodsList.Count)
                {
                    goodIcons[i].gameObject.SetActive(true);
                    goodIcons[i].Open(this);
                    goodIcons[i].Icon = goodsList[i].icon;
                    goodIcons[i].Quality = BagGoods.GetIconOfQualityType(goodsList[i].qualityType);
                    goodIcons[i].Num = String.Format("×{0}", goodsList[i].count);
                    SetPiece(goodsList[i], goodIcons[i]);
                }
                else
                {
                    goodIcons[i].gameObject.SetActive(false);
                }
            }
        }

        // Scrolling uses the full pool count, including hidden cells, before the layout is
        // rebuilt.
        uiGrid.GoToItem(UIGrid.Arrangement.Vertical, 1, goodIcons.Count);
        uiGrid.Reposition();
    }

    private void SetPiece(BagGoods goods, GoodsIconItem goodsIcon)
    {
        // Clicking a cell shows the item's details. A piece or soul item also gets its overlay
        // sprite, and any other type clears the overlay.
        UIDetail.AddListener(goodsIcon.gameObject, () => goods.GetInfo());
        if (goods.goodsType == BagGoodsType.Piece)
        {
            goodsIcon.Piece = "ui_common_piece";
        }
        else if (goods.goodsType == BagGoodsType.Soul)
        {
            goodsIcon.Piece = "ui_common_soul";
        }
        else
        {
            goodsIcon.Piece = string.Empty;
        }
    }
}
