/*
 * Builds the charge (recharge) window: one item per row of the charging config table, plus a VIP
 * level, experience bar and progress text. OnInit looks up the widgets and wires the buttons, then
 * calls SetGoods to create the item slots before SetData fills them. SetData depends on that order
 * because it indexes ItemsList by position. Each item's button checks the purchase rules and sends
 * a buy request; a reply carrying an order id starts platform payment with the product, price and
 * player details. VIP display refreshes on open and whenever the league attribute change event
 * fires while the window is active.
 */
using LitJson;
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class UICharge : UIWin 
{
    private UIGrid uiGrid;
    
    // 充值配置表
    private Dictionary<int, Property> ChargeConfig;

    // 充值物品列表（滚动列表用）
    private List<WinItem> ItemsList = new List<WinItem>();

    private UILabel tip;

    private UISlider slider;

    private UILabel vipLabel;

    public UISprite VipNumLeft, VipNumRight;

    private UILabel progress;

    /// <summary>
    /// Shows the VIP level as one or two digit sprites. For 7, the left sprite becomes
    /// "tex_font_7_36" and the right one is hidden. For 12, the left sprite is "tex_font_1_36" and
    /// the right one is "tex_font_2_36".
    /// </summary>
    public int VipNum
    {
        set
        {
            string tempNameL = "tex_font_" + (value / 10) + "_36";
            if (value > 9)
            {
                VipNumRight.enabled = true;
                string tempNameR = "tex_font_" + (value % 10) + "_36";
                VipNumRight.spriteName = tempNameR;
            }
            else
            {
                tempNameL = "tex_font_" + (value % 10) + "_36";
                VipNumRight.enabled = false;
            }
            VipNumLeft.spriteName = tempNameL;
        }
    }

    protected override void OnInit()
    {
        base.OnInit();

        tip = transform.FindChild("Tip").GetComponent<UILabel>();
        VipNumLeft = transform.FindChild("VIP/spLevelL").GetComponent<UISprite>();
        VipNumRight = transform.FindChild("VIP/spLevelR").GetComponent<UISprite>();
        
        vipLabel = transform.FindChild("VIP").GetComponent<UILabel>();
        progress = transform.FindChild("BarRate/Progress").GetComponent<UILabel>();
        slider = transform.FindChild("BarRate").GetComponent<UISlider>();
        
        GameObject btnVip = transform.FindChild("BtnVip").gameObject;
        UIEventListener.Get(btnVip).onClick = delegate
        {
            UIManager.Instance().OpenWindow(WinID.UIVip);
        };

        // 关闭按钮
        GameObject btnClose = transform.FindChild("Close").gameObject;
        UIEventListener.Get(btnClose).onClick = delegate
        {
            UIManager.Instance().CloseWindow(this);
        };

        // SetGoods must run first, because SetData reads ItemsList by index.
        SetGoods();
        SetData();

        // The listener is removed in OnDestroy, so the handler is not called on a destroyed
        // window.
        CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, ShowVIPInfo);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, ShowVIPInfo);
    }

    private void SetGoods()
    {
        ChargeConfig = Config.Instance.GetTable(Config.Table.Charging);
        
        Transform gridTrans = transform.FindChild("Goods/Grid");
        // The loop below calls GetChild for indices 0 to ChargeConfig.Count - 1, so the grid must
        // hold at least that many children after this call.
        Utils.CopyFixNumChild(gridTrans, ChargeConfig.Count);

        for (var i = 0; i < ChargeConfig.Count; i++)
        {
            var tran = gridTrans.GetChild(i);
            // Children are renamed to their index, so slot names match the order in which config
            // rows are paired with them.
            tran.name = i.ToString();

            var item = tran.GetComponent<ChargeItem>();
            item.Init();
            ItemsList.Add(item);
        }

        uiGrid = gridTrans.GetComponent<UIGrid>();
        // Reposition runs once every slot exists, so the grid lays them out together.
        uiGrid.Reposition();
    }

    private void SetData()
    {
        var index = 0;
        // Config rows are paired with slots in the dictionary's enumeration order, using a
        // separate running index.
        foreach (var config in ChargeConfig.Values)
        {
            if (config == null)
            {
                continue;
            }

            var productID = config.GetProperty<int>(PID.ID);

            var desID = config.GetProperty<int>(PID.Des);
            // des holds the description text id as a string, not the text itself. It is only
            // passed to the payment call; the tooltip resolves the text through GetInfo.
            var des = desID.ToString();

            var productNum = config.GetProperty<int>(PID.Base);
            var friut = productNum.ToString();

            var present = config.GetProperty<int>(PID.Give);

            var price = config.GetProperty<int>(PID.Price).ToString();

            var productName = Config.Instance.GetTextById(config.GetProperty<int>(PID.NameID));
            var icon = config.GetProperty<string>(PID.Icon);
            var mark = config.GetProperty<string>(PID.Mark);

            var item = ItemsList[index] as ChargeItem;
            item.Open(this);
            item.Icon = icon;
            item.Mark = mark;
            item.Name = productName;
            // The price number is followed by the ￥ sign, for example "30￥".
            item.Price = string.Format("{0}{1}", price, "￥");
            item.Diamond = friut;
            item.Present = present;
            item.Desc = string.Empty;

            // Product 9000 is tied to Vip.MonthlyCardExpiry here and in CanBuy. Its description is
            // built from row 1 of the VIP package table plus the remaining days.
            if (productID == 9000)   // 月卡特殊展示
            {
                string desc = string.Empty;
                int[] goods2Ids = Config.instance.GetColumn<int[]>(Config.Table.VIPPackage, 1, PID.Goods2ID);
                int[] num2s = Config.instance.GetColumn<int[]>(Config.Table.VIPPackage, 1, PID.Number2);
                // The two columns are read as parallel arrays: goods2Ids[i] is paired with
                // num2s[i]. That pairing only holds when both arrays are present and the same
                // length.
                if (goods2Ids == null || num2s == null || goods2Ids.Length != num2s.Length)
                    continue;
                for (var i = 0; i < goods2Ids.Length; i++)
                {
                    // Only the first matching goods id is used for the description, because the
                    // loop breaks after it.
                    if (goods2Ids[i] == 600002)
                    {
                        desc = Config.GetLanguageWithArgs(38325, num2s[i]);
                        break;
                    }
                }
                if (Vip.MonthlyCardExpiry > 0)
                {
                    TimeSpan span = TimeSpan.FromSeconds(Vip.MonthlyCardExpiry);
                    // Remaining days are only appended once at least one whole day is left. For
                    // example, 190000 seconds gives span.Days 2 and appends the days text, while
                    // 50000 seconds gives 0 and appends nothing.
                    if (span.Days > 0)
                    {
                        desc = string.Format("{0},{1}", desc, Config.GetLanguageWithArgs(38326, span.Days));
                    }
                }
                item.Desc = desc;
            }
            // The tooltip callback captures this iteration's productName and desID. GetInfo
            // resolves the description text each time the tooltip asks for it.
            UIDetail.AddListener(item.gameObject, delegate
            {
                return GetInfo(productName, desID);
            });

            // Each click goes through these checks in order: platform enabled, CanBuy, then the
            // click cooldown. Only then does it record the event and send the buy request.
            UIEventListener.Get(item.Btn).onClick = delegate(GameObject go)
                {
                    if(!PlatformPlugin.IsEnable)
                        return;

                    var leagueName = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_name;
                    var leagueLeve = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level;
                    var leagueId = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_id;
                    var canBuy = CanBuy(productID);
                    if (!canBuy)
                    {
                        var ts = TimeSpan.FromSeconds(Vip.MonthlyCardExpiry);
                        // The refusal tip shows the days and hours left on the monthly card.
                        UITipManager.Instance().ShowTip(37090, null, null, null, null, 3, ts.Days, ts.Hours);
                        return;
                    }
                    if (!Utils.CheckCDWithGray(go))
                    {
                        return;
                    }

                    GameCounter.Event("Pay1");
                    var req = new HeroEraProto.ReqBuyDiamond();
                    req.shopid = productID;
                    // The reply handler only acts when the server returns a non-empty order id.
                    // Without one, nothing is shown and payment is not started.
                    MonoSingleton<CNetworkManager>.Instance().SendMessage<HeroEraProto.ReqBuyDiamond>(req, 26, 7, data =>
                    {
                        var ret = (HeroEraProto.ReqBuyDiamondRet)data.Object;
                        Main.Log("returnBuy : " + ret.ToString());
                        if (!string.IsNullOrEmpty(ret.orderid))
                        {
                            Main.Log("returnBuy.orderid : " + ret.orderid);
                            var tradeNo = ret.orderid;

                            // req.shopid was set from productID, so this assigns the same value
                            // back to the captured variable.
                            productID = req.shopid;

                            // 游戏服务器
                            var server = MonoSingleton<CNetworkManager>.instance.LastServer;
                            Main.Log("Server ID : {0}", server != null ? server.ID : 0);
                            var serverName = server != null ? server.name : "LastLogin";
                            Main.Log("serverName : {0}", serverName);
                            // The argument order in the array below (order id, product id, name,
                            // price twice, "1", description id, server name, league name, level,
                            // id, server id) is what the platform call receives. Reordering it
                            // changes what is sent.
                            PlatformPlugin.Instance.Call(U3DCallback.UniPay,
                                new Action<JsonData>((jsondata) =>
                                {
                                    Debug.Log("UniPay CallBack :" + jsondata.ToString());
                                    Main.Log("Call Pay : " + jsondata.ToString());

                                    // The result code is only logged. Success or failure of the
                                    // payment has no effect on this window.
                                    int a_code = (int)jsondata["code"];

                                    Main.Log("Call Pay Code : " + a_code);

                                    Main.Log("Shop(Charge) : " + jsondata.ToString());
                                }), new object[] { tradeNo, productID.ToString(), productName, price, price, "1", des, serverName, leagueName, leagueLeve, leagueId, server != null ? server.ID : 0 });
                        }
                    }, cmd.CmdMainType.ROOTFRIEND_CS_REPLY_REQ, 10f);
                };

            index++;
        }
    }

    /// <summary>
    /// Returns the two strings the item tooltip shows: index 0 is the product name and index 1 is
    /// the description text looked up by id.
    /// </summary>
    private string[] GetInfo(string name, int desID)
    {
        string[] info = new string[2];
        info[0] = name;
        info[1] = Config.instance.GetTextById(desID);
        return info;
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);

        // This refresh runs even though its listener skips inactive windows, so opening always
        // shows current VIP data.
        ShowVIPInfo();
        PlayAnim();
        Umeng.Analytics.Event(GameCounter.ChargeEnter);
    }

    private void ShowVIPInfo(object o = null)
    {
        // Events that arrive while the window is hidden are ignored. OnOpen refreshes the display
        // when the window is shown again.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        VipNum = Vip.VipLevel;
        // The requirement comes from the next level's config, so the bar shows progress toward
        // level VipLevel + 1.
        var expCfg = Vip.GetExpCfg(Vip.VipLevel + 1);
        int needExp = expCfg.GetProperty<int>(PID.VipExp);
        if (Vip.VipLevel >= Vip.MaxLevel)
        {
            slider.sliderValue = 1;
        }
        else
        {
            // The bar fills in proportion to experience. For example, VipExp 300 and needExp 1000
            // give a fill of 0.3 and progress text "300/1000".
            slider.sliderValue = Vip.VipExp / (float)(needExp);
        }
        var dis = Vip.DistanceNextLevel();
        // The hint is shown only while a positive distance to the next level remains; otherwise it
        // is blanked.
        if (dis > 0)
        {
            tip.text = Config.Instance.GetTextById(36963) + "\n" + Config.GetLanguageWithArgs(36964, dis, Vip.VipLevel + 1);
        }
        else
        {
            tip.text = string.Empty;
        }
        progress.text = string.Format("{0}/{1}", Vip.VipExp, needExp);
    }

    protected override void InitActiveItems()
    {
        var panel = transform.FindChild("Goods").GetComponent<UIPanel>();
        // Gives the base window the item grid and the clipping panel of the goods list.
        InitGridActiveItems(uiGrid, panel);
    }

    private bool CanBuy(int productID)
    {
        var canBuy = true;
        switch (productID)  // 月卡大于三天则不能买
        {
            case 9000:
                var span = Vip.MonthlyCardExpiry;   // In Second
                // The monthly card is only offered while less than 259200 seconds (three days)
                // remain. For example, 200000 seconds left allows the purchase and 300000 refuses
                // it.
                canBuy = span < 259200;
                break;
        }
        return canBuy;
    }

    private void PlayAnim()
    {
        var panel = GetComponent<UIPanel>();
        if (!panel) return;

        var count = 0;
        // Only items that are visible in the panel and active get a staggered delay. The count
        // advances only for those, so the third visible item waits 2 × itemAnimInterval. Other
        // items get -1.
        for (var index = 0; index < ItemsList.Count; index++)
        {
            var item = ItemsList[index] as ChargeItem;
            if (panel.IsVisible(item.BG) && item.gameObject.activeSelf)
            {
                item.AnimDelay = itemAnimInterval * count++;
            }
            else
            {
                item.AnimDelay = -1;
            }
        }
        ActiveItems.Clear();
        // All items are handed to the base animation, including those marked -1.
        ActiveItems.AddRange(ItemsList);
        PlayItemsAnim(false);
    }
}
