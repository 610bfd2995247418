/*
 * Shows the goods granted by a summon, one slot per entry in a list of int pairs (goods id,
 * count). OnInit caches two grids, one with ten slots and one with a single slot. OnOpen picks the
 * single-slot grid when the list has one entry and the ten-slot grid otherwise. UpdateGoodsIcon
 * then fills one GoodsItem per entry from a BagGoods created by id. The close buttons also drive
 * the guide.
 */
using UnityEngine;
using Msg;
using System.Collections.Generic;

public class UITenSummonReward : UIWin
{
    /// <summary>
    /// Capacity of the multi-goods grid. Entry i is drawn into items[i], so a list shown there may
    /// hold at most this many entries.
    /// </summary>
    private const int Num = 10;

    private GoodsItem[] items1 = new GoodsItem[Num];

    private GoodsItem[] items2 = new GoodsItem[1];

    private UITenSummonReward instance;

    private UILabel title;

    private UILabel tips;

    private Transform root1;

    private Transform root2;

    private GameObject btnSure;

    private UILabel btnSureName;

    private UISprite btnSureBg;

    private ShowBagOpenInfo showBagInfo;

    private List<int[]> goodsList;

    private int dataNum;

    protected override void OnInit()
    {
        base.OnInit();
        // instance is this window itself, handed to every GoodsItem.Open along with this.
        instance = this;
        InitItem();
        InitGoodsIcon(root1, items1);
        InitGoodsIcon(root2, items2);
        OnPlayOpenAnimEnd = delegate()
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
        };
    }

    private void InitItem()
    {
        title = transform.FindChild("Top/Title").GetComponent<UILabel>();
        tips = transform.FindChild("Top/Tips").GetComponent<UILabel>();
        root1 = transform.FindChild("Goods/Grid1");
        root2 = transform.FindChild("Goods/Grid2");

        GameObject btnClose = transform.FindChild("BtnClose").gameObject;

        btnSure = transform.FindChild("BtnSure").gameObject;
        btnSureBg = btnSure.transform.FindChild("BG").GetComponent<UISprite>();
        btnSureName = btnSure.transform.FindChild("Label").GetComponent<UILabel>();
        // The close and sure buttons advance the guide past ClickButton and then show the
        // formation tip. The separate Close object shows the tip without advancing the guide.
        UIEventListener.Get(btnClose).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(this);
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
            MonoSingleton<GuideMgr>.instance.FormationTip();
        };

        UIEventListener.Get(btnSure).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(this);
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
            MonoSingleton<GuideMgr>.instance.FormationTip();
        };

        GameObject close = transform.FindChild("Close").gameObject;
        UIEventListener.Get(close).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(this);
            MonoSingleton<GuideMgr>.instance.FormationTip();
        };
    }

    private void InitGoodsIcon(Transform root, GoodsItem[] items)
    {
        // Each child's GoodsItem goes to items[i] and is renamed to its index, so the grid may not
        // have more children than the array holds. Reposition then lays the children out.
        for (int i = 0; i < root.transform.childCount; i++)
        {
            GoodsItem item = root.GetChild(i).GetComponent<GoodsItem>();
            item.Init();
            item.name = i.ToString();
            items[i] = item;
        }
        root.GetComponent<UIGrid>().Reposition();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 1)
        {
            return;
        }
        // The list handed in by the previous opening is emptied before the new list replaces it.
        if (goodsList != null)
        {
            goodsList.Clear();
        }
        goodsList = (List<int[]>)args[0];
        // Exactly one entry uses the single-slot grid; zero or several use the ten-slot grid.
        if (goodsList.Count == 1)
        {
            NGUITools.SetActive(root1.gameObject, false);
            NGUITools.SetActive(root2.gameObject, true);
            UpdateGoodsIcon(items2);
        }
        else
        {
            NGUITools.SetActive(root1.gameObject, true);
            NGUITools.SetActive(root2.gameObject, false);
            UpdateGoodsIcon(items1);
        }
    }

    private void UpdateGoodsIcon(GoodsItem[] items)
    {
        if (goodsList == null)
        {
            return;
        }

        int count = 0;

        for (int i = 0; i < goodsList.Count; i++)
        {
            // Each entry is read as [0] goods id and [1] count, so it needs at least two elements.
            int ID = goodsList[i][0];
            int goodsCount = goodsList[i][1];
            GoodsItem goodsItem = items[i];
            goodsItem.Open(this, instance);
            BagGoods bagGoods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(ID);
            if (bagGoods != null)
            {
                goodsItem.ShowOthers = true;
                // Pieces and souls get an overlay sprite; other goods types hide it.
                if (bagGoods.goodsType == BagGoodsType.Piece)
                {
                    goodsItem.ShowPiece = true;
                    goodsItem.Piece = "ui_common_piece";
                }
                else if (bagGoods.goodsType == BagGoodsType.Soul)
                {
                    goodsItem.ShowPiece = true;
                    goodsItem.Piece = "ui_common_soul";
                }
                else
                {
                    goodsItem.ShowPiece = false;
                }
                goodsItem.Icon = bagGoods.icon;
                goodsItem.Quality = BagGoods.GetIconOfQualityType(bagGoods.qualityType);
                goodsItem.Name = BagGoods.GetColorTextOfQualityType(bagGoods.qualityType) + bagGoods.name;
                goodsItem.Count = string.Format("+{0}", goodsCount);
                // bagGoods is declared inside the loop, so each detail listener captures its own
                // goods and builds its info only when asked.
                UIDetail.AddListener(goodsItem.gameObject, delegate
                {
                    return bagGoods.GetInfo();
                });
            }
            else
            {
                // An id the bag manager cannot create leaves the slot with the placeholder icon
                // and its other parts hidden.
                goodsItem.ShowOthers = false;
                goodsItem.Icon = "tubiaodi1";
            }
            count++;
        }
    }
}
