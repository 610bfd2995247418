/*
 * Runs a purchase dialog for one shop entry. OnOpen takes the shop ID, shows the goods icon,
 * quality frame and name, then loads the purchase limits and the unit price. The four step buttons
 * share OnButton, which keeps num between 1 and the smaller limit capped at 99, then refreshes the
 * button states and the total price. Confirm checks a 2-second cooldown and
 * ShopDataManager.CheckBuy before requesting the purchase, and the window closes when the
 * request's callback runs.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIBuy : UIWin
{
    private UILabel lblNum;
    private UILabel lblPrice;
    private UISprite icon;
    private UISprite quality;
    private UILabel name;

    private GameObject btnAdd1;
    private GameObject btnAdd2;
    private GameObject btnCut1;
    private GameObject btnCut2;


    protected override void OnInit()
    {
        base.OnInit();

        InitItem();
        InitIcon();
    }

    void InitItem()
    {
        lblNum = transform.FindChild("Num/Num").GetComponent<UILabel>();
        lblPrice = transform.FindChild("Price/Price").GetComponent<UILabel>();

        btnAdd1 = transform.FindChild("BtnAdd1").gameObject;
        btnAdd2 = transform.FindChild("BtnAdd2").gameObject;
        btnCut1 = transform.FindChild("BtnCut1").gameObject;
        btnCut2 = transform.FindChild("BtnCut2").gameObject;

        UIEventListener.Get(btnAdd1).onClick = OnButton;
        UIEventListener.Get(btnAdd2).onClick = OnButton;
        UIEventListener.Get(btnCut1).onClick = OnButton;
        UIEventListener.Get(btnCut2).onClick = OnButton;

        var btnSure = transform.FindChild("BtnSure").gameObject;
        var btnCancle = transform.FindChild("BtnCancle").gameObject;

        UIEventListener.Get(btnSure).onClick = (GameObject go) =>
        {
            if (!Utils.CheckCDWithGray(go, 2))
                return;
            // Only a SUCCUSS result sends the request; any other result leaves the dialog open.
            CheckResult check = MonoSingleton<ShopDataManager>.instance.CheckBuy(ID, num);
            if (check != CheckResult.SUCCUSS)
                return;
            MonoSingleton<ShopDataManager>.instance.RequstBuyGood(ID, num, (bool succuss) =>
            {
                // The callback closes the dialog without looking at the success flag.
                UIManager.Instance().CloseWindow(WinID.UIBuy);
            });
        };
        UIEventListener.Get(btnCancle).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(WinID.UIBuy);
        };
    }

    void InitIcon()
    {
        icon = transform.FindChild("Icon/Icon").GetComponent<UISprite>();
        quality = transform.FindChild("Icon/Quality").GetComponent<UISprite>();
        name = transform.FindChild("Icon/Name").GetComponent<UILabel>();
    }

    /// <summary>
    /// ID is the shop entry id from args[0]. num is the chosen quantity and is reset to 1 on every
    /// open.
    /// </summary>
    private int ID;
    private int num = 1;
    private int price;
    /// <summary>
    /// singleNum comes from OneBuyLimitNum and maxNum from LimitNum, and the smaller of the two
    /// bounds num.
    /// </summary>
    private int singleNum;
    private int maxNum;

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 1)
        {
            return;
        }
        ID = (int)args[0];

        UpdateIcon();
        UpdateInfo();
        UpdateButtonState();
    }

    private void UpdateIcon()
    {

        var goods = MonoSingleton<ShopDataManager>.instance.GetShopGoodsByShopID(ID);
        // If no bag goods can be created for the goods id, the icon area keeps whatever it showed
        // before.
        var good = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goods.goodsID);
        if (good == null)
        {
            return;
        }
        Dictionary<int, Property> goldList = Config.Instance.GetTable(Config.Table.BuyGold);
        int leagueLevl = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_level;
        // The name template is formatted with the gold amount from the BuyGold row that matches
        // the player's league level, so that row must exist for the level.
        int goldNum = goldList[leagueLevl].GetProperty<int>(PID.BagGoldNum);
        string str = Config.instance.GetTextById(goods.nameID);
        name.text = BagGoods.GetColorTextOfQualityType(good.qualityType) + string.Format(str, goldNum);
        DAtlas.SetSprite(icon, good.icon);
        DAtlas.SetSprite(quality, BagGoods.GetIconOfQualityType(good.qualityType));
    }

    private void UpdateInfo()
    {
        singleNum = MonoSingleton<ShopDataManager>.instance.OneBuyLimitNum(ID);
        maxNum = MonoSingleton<ShopDataManager>.instance.LimitNum(ID);
        num = 1;
        lblNum.text = num.ToString();

        // The unit price is the second element of the array returned by GetPrices.
        price = MonoSingleton<ShopDataManager>.instance.GetPrices(ID)[1];
        lblPrice.text = price.ToString();
    }

    private void UpdateButtonState()
    {
        // With a per-purchase limit of 1 or less, the quantity buttons are hidden because num
        // cannot leave 1.
        ShowBtns(singleNum > 1);
        Utils.SetButtonEanble(btnCut1, true);
        Utils.SetButtonEanble(btnCut2, true);
        Utils.SetButtonEanble(btnAdd1, true);
        Utils.SetButtonEanble(btnAdd2, true);

        if (num <= 1)
        {
            Utils.SetButtonEanble(btnCut1, false);
            Utils.SetButtonEanble(btnCut2, false);
        }

        // The add buttons grey out once num reaches min(singleNum, maxNum) or 99, matching the
        // clamps in OnButton.
        if (num >= Mathf.Min(singleNum, maxNum))
        {
            Utils.SetButtonEanble(btnAdd1, false);
            Utils.SetButtonEanble(btnAdd2, false);
        }
        else if (num >= 99)
        {
            Utils.SetButtonEanble(btnAdd1, false);
            Utils.SetButtonEanble(btnAdd2, false);
        }
    }

    void ShowBtns(bool show)
    {
        btnCut1.SetActive(show);
        btnCut2.SetActive(show);
        btnAdd1.SetActive(show);
        btnAdd2.SetActive(show);
    }

    void OnButton(GameObject go)
    {
        int limit = 0;
        // Buttons are told apart by GameObject name, so the four buttons need distinct names.
        if (go.name == btnAdd1.name)
        {
            num++;
            // Example: singleNum 5 and maxNum 3 give a limit of 3. From num 1, the +10 button
            // reaches 11 and is clamped to 3.
            limit = Mathf.Min(singleNum, maxNum);
            if (num > limit)
            {
                num = limit;
            }
            num = (num > 99) ? (99) : num;
        }
        else if (go.name == btnAdd2.name)
        {
            num += 10;
            limit = Mathf.Min(singleNum, maxNum);
            if (num > limit)
            {
                num = limit;
            }
            num = (num > 99) ? (99) : num;
        }
        else if (go.name == btnCut1.name)
        {
            num--;
            if (num < 1)
            {
                num = 1;
            }
            num = (num < 1) ? (1) : num;
        }
        else if (go.name == btnCut2.name)
        {
            // From num 3, the -10 button gives -7, which is raised back to 1.
            num -= 10;
            if (num < 1)
            {
                num = 1;
            }
            num = (num < 1) ? (1) : num;
        }
        UpdateButtonState();
        lblNum.text = num.ToString();
        // The label shows the total for the chosen quantity; for example, a quantity of 3 at price
        // 20 shows 60.
        int totalPrice = num * price;
        lblPrice.text = totalPrice.ToString();
    }
}
