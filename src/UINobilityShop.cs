/*
 * Lists up to ten nobility shop goods from NobilityData.listGoodsData and lets the player buy them
 * with conquer coin or refresh the list. InitItem looks up the slot controls once. UpdateDisplay
 * hides every slot and then turns one back on per list entry, and it runs again after each
 * purchase, refresh or coin change. A clicked buy button finds its entry from its parent's name,
 * and refreshes past the free ones cost diamonds after a confirmation.
 */
using UnityEngine;

public class UINobilityShop : UIWin 
{
    /// <summary>
    /// Number of slot objects, Item1 to Item10, in the prefab. List entries past this count are not
    /// shown.
    /// </summary>
    const int MaxItemNum = 10;
    GameObject goBntRefresh;
    UILabel labelRefresh;
    UILabel labelConquerCoin;
    UILabel labelNeedDiamond;
    int needDiamondForRefresh;

    UIGrid gridItems;

    NobilityShopIconItem[] arrayItemCtrl = new NobilityShopIconItem[MaxItemNum];

    protected override void OnInit() 
	{
        base.OnInit();
        InitItem();
	}

    void InitItem()
    {
        gridItems = transform.Find("ItemList").gameObject.GetComponent<UIGrid>();
        for (int i = 0; i < MaxItemNum; ++i)
        {
            arrayItemCtrl[i] = new NobilityShopIconItem();
            arrayItemCtrl[i] = transform.Find("ItemList/Item" + (i+1).ToString()).GetComponent<NobilityShopIconItem>();
            arrayItemCtrl[i].Init();
            arrayItemCtrl[i].Open(this);
            // Every buy button shares one handler, which works out the slot from the button's
            // parent name.
            UIEventListener.Get(arrayItemCtrl[i].BtnL).onClick = OnClickExchange;
        }

        goBntRefresh = transform.Find("Bottom/BntRefresh").gameObject;
        labelRefresh = goBntRefresh.transform.Find("label").GetComponent<UILabel>();
        labelConquerCoin = transform.Find("Bottom/NeedConquerCoin/num").GetComponent<UILabel>();
        labelNeedDiamond = transform.Find("Bottom/NeedDiamond/num").GetComponent<UILabel>();

        UIEventListener.Get(goBntRefresh).onClick = OnRefresh;
        GameObject goBack = transform.Find("BntBack").gameObject;
        UIEventListener.Get(goBack).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };

        // Coin changes from NobilityData redraw the whole list, which recolours the prices.
        NobilityData.instance.actionConquerCoinChanged += OnConquerCoinChanged;
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        UpdateDisplay();

        gridItems.GoToItem(UIGrid.Arrangement.Vertical, 1, NobilityData.instance.listGoodsData.Count);
    }

    void OnClickExchange(GameObject go)
    {
        // The slot index comes from the parent's name after its first four characters, so a parent
        // named Item3 gives 3 and then index 2. Slots must keep that naming for the parse to work.
        string itemName = go.transform.parent.gameObject.name.Substring(4);
        int sel = int.Parse(itemName) - 1;
        if (sel >= NobilityData.instance.listGoodsData.Count)
        {
            Debug.LogError("wrong sel");
            return;
        }
        // Coin is checked locally before sending. The button is then disabled until a redraw sets
        // its state again from the goods data.
        if (NobilityData.instance.listGoodsData[sel].conquerCoin > NobilityData.instance.conquerCoin)
        {
            UITipManager.Instance().ShowTip(37044);
            return;
        }
        Utils.SetButtonEanble(go, false);
        NobilityData.instance.RequestBuyGoods(sel, () =>
        {
            UpdateDisplay();
        });
    }

    void UpdateDisplay()
    {
        // Every slot is hidden first, so a shorter list leaves no stale items on screen.
        ClearItems();
        for (int i = 0; i < NobilityData.instance.listGoodsData.Count; ++i)
        {
            if (i >= arrayItemCtrl.Length)
            {
                Debug.LogError("wrong index");
                break;
            }
            arrayItemCtrl[i].gameObject.SetActive(true);
            BagGoods goods = BagDataManager.instance.Create<BagGoods>(NobilityData.instance.listGoodsData[i].goodsID);
            arrayItemCtrl[i].Name = goods.name;
            arrayItemCtrl[i].Quality = BagGoods.GetIconOfQualityType(goods.qualityType);
            arrayItemCtrl[i].Icon = goods.icon;
            arrayItemCtrl[i].Num = string.Format("{0}", NobilityData.instance.listGoodsData[i].num);
            // piece marks new goods and piece2 marks goods that were already bought.
            arrayItemCtrl[i].piece.gameObject.SetActive(NobilityData.instance.listGoodsData[i].state == NobilityData.GoodsState.GS_NEW);
            arrayItemCtrl[i].piece2.gameObject.SetActive(NobilityData.instance.listGoodsData[i].state == NobilityData.GoodsState.GS_GETTED);
            // The price is shown red when it exceeds the player's current conquer coin, and white
            // otherwise.
            if (NobilityData.instance.listGoodsData[i].conquerCoin > NobilityData.instance.conquerCoin)
            {
                arrayItemCtrl[i].Des = "[FF0000]" + NobilityData.instance.listGoodsData[i].conquerCoin.ToString();
            }
            else
            {
                arrayItemCtrl[i].Des = "[FFFFFF]" + NobilityData.instance.listGoodsData[i].conquerCoin.ToString();
            }

            SetItemState(arrayItemCtrl[i], NobilityData.instance.listGoodsData[i].state);

            // The tooltip closure captures the goods created in this iteration, so each icon shows
            // its own entry.
            UIDetail.AddListener(arrayItemCtrl[i].GetIcon().gameObject, () =>
            {
                return goods.GetInfo();
            });
        }

        labelConquerCoin.text = NobilityData.instance.conquerCoin.ToString();
        // The first two refreshes (refreshTime 0 and 1) are free and hide the diamond cost.
        if (NobilityData.instance.refreshTime < 2)
        {
            labelNeedDiamond.gameObject.SetActive(false);
            labelRefresh.text = Config.instance.GetTextById(17007);
        }
        else
        {
            labelRefresh.text = Config.instance.GetTextById(17008);
            labelNeedDiamond.gameObject.SetActive(true);
            // refreshTime 2 costs 50 and 3 costs 100, with each further refresh adding 50. The
            // value is cached for the confirmation prompt in OnRefresh.
            needDiamondForRefresh = (NobilityData.instance.refreshTime - 2 + 1) * 50;
            labelNeedDiamond.text = string.Format(Config.instance.GetTextById(16016), needDiamondForRefresh);
        }
    }

    void ClearItems()
    {
        for (int i = 0; i < arrayItemCtrl.Length; ++i)
        {
            arrayItemCtrl[i].gameObject.SetActive(false);
        }
    }

    void SetItemState(NobilityShopIconItem item, NobilityData.GoodsState state)
    {
        // Bought goods keep a disabled buy button, and every other state stays clickable.
        Utils.SetButtonEanble(item.BtnL, state != NobilityData.GoodsState.GS_GETTED);
    }

    void OnRefresh(GameObject go)
    {
        // The button is greyed for two seconds to block repeat refresh requests.
        if (!Utils.CheckCDWithGray(go, 2.0f))
            return;

        if (NobilityData.instance.refreshTime >= 2)
        {
            UITipManager.Instance().ShowTip(37055, delegate(bool ret)
            {
                if (ret)
                {
                    // Diamonds are deducted locally before the request, and a negative result
                    // stops the refresh.
                    if(CPlayerDataManger.instance.CostDiamond(needDiamondForRefresh) < 0)
                        return;

                    NobilityData.instance.RequestRefreshGoods(() =>
                    {
                        UpdateDisplay();
                        gridItems.GoToItem(UIGrid.Arrangement.Vertical, 1, NobilityData.instance.listGoodsData.Count);
                        // The redraw and the scroll happen before the animation, so it plays on
                        // slots that are already filled.
                        PlayAnim();
                    });
                }
            }, null, null, null, 3, needDiamondForRefresh);
        }
        else
        {
            NobilityData.instance.RequestRefreshGoods(() =>
            {
                UpdateDisplay();
                gridItems.GoToItem(UIGrid.Arrangement.Vertical, 1, NobilityData.instance.listGoodsData.Count);
                PlayAnim();
            });
        }
    }

    void OnConquerCoinChanged()
    {
        UpdateDisplay();
    }

    void PlayAnim()
    {
        // Collects the item controls under the grid object, which can include inactive slots, and
        // plays each one's open animation with no delay.
        NobilityShopIconItem[] infos = gridItems.gameObject.GetComponentsInChildren<NobilityShopIconItem>();
        foreach (NobilityShopIconItem item in infos)
        {
            item.PlayOpenAnim(0.0f);
        }
    }
}
