/*
 * Holds the client's shop state. It splits the Store config table into three lists by label and
 * keeps personal and server-wide purchase counts plus three counters for special entries. From
 * these it derives prices, remaining limits and countdown text. Handlers registered in Init update
 * that state from server messages and raise UpdateShop or PartUpdateShop for the shop tabs to
 * redraw. The lists stay empty until the first snapshot handler runs. A purchase deducts currency
 * locally, sends a request, and passes the reply's outcome to a stored callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using ProtoBuf;
using HeroEraProto;
using Sellelio.Common;
using Sellelio.Common.CmdProtoBuf;
using Sellelio.Common.ProtoBuf;
using Sellelio.Common.Additions;
using Sellelio.Common.Manager;
using Sellelio.Common.UI;
using Sellelio.Common.Utility;
using Sellelio.Common.View;
using Sellelio.Proto;
using Sellelio.Proto.Manager;
using Sellelio.UI;
using Sellelio.Unity.Net.Client;

public class ShopDataManager : MonoSingleton<ShopDataManager>
{
    public delegate void RetBuyevent(int ret);

    /// <summary>
    /// Counters for the special entries, read in PurchasedNum and LimitNum: GoldBuyNum_ for 5003,
    /// PVEBuyNum_ for 5001 and PVPBuyNum_ for 5002.
    /// </summary>
    private int GoldBuyNum_  = 0;
    private int PVEBuyNum_   = 0;
    private int PVPBuyNum_   = 0;

    /// <summary>
    /// Shop ID to this player's purchase count; the server-wide counterpart below is keyed the same
    /// way. Entries are only added or overwritten, never removed.
    /// </summary>
    private Dictionary<int, int> shopitemLimit = new Dictionary<int, int>();
    private Dictionary<int, int> shopitemServerLimit = new Dictionary<int, int>();

    /// <summary>
    /// Filled once by InitshopItemType according to each entry's label: 1 goes to goodsList, 2 to
    /// packsList, 5 to hideGoodsList.
    /// </summary>
    private List<ShopGoods> goodsList = new List<ShopGoods>();
    private List<ShopGoods> packsList = new List<ShopGoods>();
    private List<ShopGoods> hideGoodsList = new List<ShopGoods>();

    public RetBuyevent myRetBuyevent;

    /// <summary>
    /// Set only by the snapshot handler; once true, RequstShopInfo sends nothing.
    /// </summary>
    private bool isGetData;
    public bool getData { get { return isGetData; } }

    private bool inited;
    private Dictionary<int, Property> shopConfig;
    /// <summary>
    /// Loads the Store table on first use and reuses it afterwards; all price and limit lookups go
    /// through this cache.
    /// </summary>
    private Dictionary<int, Property> ShopConfig { get {
            if (shopConfig == null) {
                shopConfig = Config.Instance.GetTable(Config.Table.Store);
            }
            return shopConfig;
        }
    }

    /// <summary>
    /// Holds the callback from the latest RequstBuyGood call; the purchase reply invokes whatever
    /// is stored when it arrives.
    /// </summary>
    private Action<bool> OnBuyServerRet;

    /// <summary>
    /// Binds handlers for sub-types 2, 3 and 4 of message group 26: the full snapshot, special
    /// buy-count updates and per-item limit updates.
    /// </summary>
    protected override void Init()
    {
        CNetworkManager.instance.RegistMessageEventHandle((ushort)(26),
                                      (ushort)(2),
                                      GetShopInfoMsgToS,
                                      -1.0f);
        CNetworkManager.instance.RegistMessageEventHandle((ushort)(26),
                                      (ushort)(3),
                                      GetUpdateBuyCountMsgToS,
                                      -1.0f);
        CNetworkManager.instance.RegistMessageEventHandle((ushort)(26),
                                      (ushort)(4),
                                      GetUpdateItemLimitMsgToS,
                                      -1.0f);
    }

    /// <summary>
    /// The inited guard makes this run once, so later snapshots refresh counts without duplicating
    /// list entries.
    /// </summary>
    private void InitshopItemType()
    {
        if (inited == true) {
            return;
        }
        inited = true;

        var _shopConfig = Config.Instance.GetTable(Config.Table.Store);
        foreach (var table in _shopConfig.Values) {
            ShopGoods good = new ShopGoods(table);
            // Entries with label 0 or ID 0 are skipped, and labels other than 1, 2 and 5 land in
            // no list.
            if (good.label == 0 || good.ID == 0) {
                continue;
            }
            if (good.label == 1) {
                goodsList.Add(good);
            } else if (good.label == 2) {
                packsList.Add(good);
            } else if (good.label == 5) {
                hideGoodsList.Add(good);
            }
        }
    }

    /// <summary>
    /// Returns the stored list itself, so a tab that grabbed it before the snapshot still sees
    /// entries added later.
    /// </summary>
    public List<ShopGoods> GetGoods()
    {
        return goodsList;
    }

    public List<ShopGoods> GetPacks()
    {
        return packsList;
    }

    public List<ShopGoods> GetHideGoods()
    {
        return hideGoodsList;
    }

    /// <summary>
    /// A shop ID with no recorded entry counts as 0 purchases; GetServerLimitNum follows the same
    /// rule.
    /// </summary>
    private int GetAlreadyBuyNum(int shopid)
    {
        if (shopitemLimit.ContainsKey(shopid)) {
            return shopitemLimit[shopid];
        }
        return 0;
    }

    private int GetServerLimitNum(int shopid)
    {
        if (shopitemServerLimit.ContainsKey(shopid)) {
            return shopitemServerLimit[shopid];
        }
        return 0;
    }

    /// <summary>
    /// Overwrites the three special counters and merges both limit lists into the dictionaries.
    /// Shop IDs missing from the message keep their previous counts.
    /// </summary>
    private void GetShopInfoMsgToS(ProtobufCommand comm)
    {
        HeroEraProto.sendShopInfo ret = comm.Object as HeroEraProto.sendShopInfo;
        GoldBuyNum_ = ret.buyGoldNum;
        PVEBuyNum_  = ret.BuyPVEnum;
        PVPBuyNum_  = ret.BuyPVPnum;

        for (var i = 0; i < ret.quanfuLimit.Count; i++) {
            shopitemServerLimit[ret.quanfuLimit[i].shopid] = ret.quanfuLimit[i].num;
        }

        for (var j = 0; j < ret.myselfLimit.Count; j++) {
            shopitemLimit[ret.myselfLimit[j].shopid] = ret.myselfLimit[j].num;
        }
        // The flag and the lists are set before UpdateShop fires, so listeners that rebuild on
        // this event already see the goods.
        isGetData = true;
        InitshopItemType();
        CSystemEventManager.Invoke(ESystemEventType.UpdateShop, null);
    }

    /// <summary>
    /// Type 1 updates the gold counter, 2 the PVE counter and 3 the PVP counter. Any other type
    /// changes nothing but still raises PartUpdateShop.
    /// </summary>
    private void GetUpdateBuyCountMsgToS(ProtobufCommand comm)
    {
        HeroEraProto.updateBuyNumInfo ret = comm.Object as HeroEraProto.updateBuyNumInfo;

        if (ret.type == 1) {
            GoldBuyNum_ = ret.num;
        } else if (ret.type == 2) {
            PVEBuyNum_ = ret.num;
        } else if (ret.type == 3) {
            PVPBuyNum_ = ret.num;
        }
        CSystemEventManager.Invoke(ESystemEventType.PartUpdateShop, null);
    }

    /// <summary>
    /// Type 1 writes the server-wide count and type 2 the personal count for the given shop ID.
    /// Other types only raise PartUpdateShop.
    /// </summary>
    private void GetUpdateItemLimitMsgToS(ProtobufCommand comm)
    {
        HeroEraProto.updateLimitNumInfo ret = comm.Object as HeroEraProto.updateLimitNumInfo;
        if (ret.type == 1) {
            if (shopitemServerLimit.ContainsKey(ret.shopid)) {
                shopitemServerLimit[ret.shopid] = ret.num;
            } else {
                shopitemServerLimit[ret.shopid] = ret.num;
            }
        } else if (ret.type == 2) {
            if (shopitemLimit.ContainsKey(ret.shopid)) {
                shopitemLimit[ret.shopid] = ret.num;
            } else {
                shopitemLimit[ret.shopid] = ret.num;
            }
        }
        CSystemEventManager.Invoke(ESystemEventType.PartUpdateShop, null);
    }

    /// <summary>
    /// Sends an empty request in group 26, sub-type 1, and does nothing after a snapshot has been
    /// received.
    /// </summary>
    public void RequstShopInfo()
    {
        if (isGetData == true) { return; }
        MonoSingleton<CNetworkManager>.instance.SendMessage(
                    26,
                    1,
                    null,
                    default(cmd.CmdMainType),
                    10f,
                    null
        );
    }

    /// <summary>
    /// IDs missing from the Store table return 0. The three special IDs read their dedicated
    /// counters; every other ID reads the personal limit dictionary.
    /// </summary>
    public int PurchasedNum(int ID)
    {
        if (ShopConfig.ContainsKey(ID) == false) {
            return 0;
        }
        int shopNum = 0;
        switch (ID) {
            case 5001:
                shopNum = PVEBuyNum_;
                break;
            case 5002:
                shopNum = PVPBuyNum_;
                break;
            case 5003:
                shopNum = GoldBuyNum_;
                break;
            default: {
                if (shopitemLimit.ContainsKey(ID)) {
                    shopNum = shopitemLimit[ID];
                }
                break;
            }
        }
        return shopNum;
    }

    /// <summary>
    /// Returns {listed price, charged price}; both stay 0 when the ID is not in the Store table.
    /// Callers treat a difference between the two as a sale.
    /// </summary>
    public int[] GetPrices(int ID)
    {
        int[] price = new int[2];
        if (ShopConfig.ContainsKey(ID) == false) {
            return price;
        }

        int originalPrice = ShopConfig[ID].GetProperty<int>(PID.Price, -1);

        if (ID == 5001 || ID == 5002 || ID == 5003 || ID == 6001) {
            //特殊商品
            int buyNum = PurchasedNum(ID);
            // The tier index moves one step ahead while purchases remain. For example, 2 bought
            // with 3 left gives buyNum 3, while 2 bought with none left stays 2. The Price table
            // is then read with the configured price and this index.
            buyNum = LimitNum(ID) <= 0 ? buyNum : buyNum + 1;
            price[0] = Config.Instance.GetColumn<int>(
                           Config.Table.Price,
                           originalPrice,
                           buyNum,
                           PID.Price,
                           -1
            );
            // Special entries never show a discount because both slots hold the same tiered price.
            price[1] = price[0];

        } else {
            //折扣
            int disPrice = ShopConfig[ID].GetProperty<int>(PID.DiscountPrice, 0);
            //时间是否在状体
            int id = ShopConfig[ID].GetProperty<int>(PID.TimeID2, 0);

            // A nonzero TimeID2 ties the discount to a time window. The window counts as open when
            // TimeTo(BeginTime) is non-negative and TimeTo(EndTime) is non-positive; outside it
            // both slots show the original price.
            if (id != 0) {

                //时间控制折扣
                //如果在时间段内，返还折扣价，不在时间段还返回原价
                if (TimeMgr.Instance.TimeTo(id, PID.BeginTime) < 0
                   || TimeMgr.Instance.TimeTo(id, PID.EndTime) > 0)
                {
                    price[0] = originalPrice;
                    price[1] = originalPrice;
                } else {
                    price[0] = originalPrice;
                    price[1] = disPrice;
                }

            } else {

                //自定义
                //返回被是否在折扣中
                int discount = ShopConfig[ID].GetProperty<int>(PID.Discount, 0);
                // Without a time window, a Discount flag of exactly 1 turns the discount on; any
                // other value charges the original price.
                if (discount == 1) {
                    price[0] = originalPrice;
                    price[1] = disPrice;
                } else {
                    price[0] = originalPrice;
                    price[1] = originalPrice;
                }

            }
        }

        return price;
    }

    /// <summary>
    /// Searches goods, then packs, then hidden goods, and returns the first match. It returns null
    /// for unknown IDs and before the lists are built.
    /// </summary>
    public ShopGoods GetShopGoodsByShopID(int ID)
    {
        foreach (var item in goodsList) {
            if (item.ID == ID) {
                return item;
            }
        }

        foreach (var item1 in packsList) {
            if (item1.ID == ID) {
                return item1;
            }
        }

        foreach (var item2 in hideGoodsList) {
            if (item2.ID == ID) {
                return item2;
            }
        }
        return null;
    }

    /// <summary>
    /// Reverse lookup from an item ID to its shop ID, searched in the same list order. It returns 0
    /// when nothing matches, and the first entry when several share the same goodsID.
    /// </summary>
    public int GetShopIDByID(int goodsID)
    {
        foreach (var item in goodsList) {
            if (item.goodsID == goodsID) {
                return item.ID;
            }
        }

        foreach (var item1 in packsList) {
            if (item1.goodsID == goodsID) {
                return item1.ID;
            }
        }
        foreach (var item2 in hideGoodsList) {
            if (item2.goodsID == goodsID) {
                return item2.ID;
            }
        }
        return 0;
    }

    /// <summary>
    /// Checks run in a fixed order: remaining limit, then existence, then bag space. Because
    /// LimitNum yields 0 when nothing is left, a sold-out entry reports TimesIsUP before the other
    /// checks.
    /// </summary>
    public CheckResult CheckBuy(int ID, int count)
    {
        var limitNum = LimitNum(ID);
        if (limitNum != -1
           && limitNum < 1) {
            return CheckResult.TimesIsUP;
        }
        var goods = GetShopGoodsByShopID(ID);
        if (goods == null) {
            // Only the missing-goods case shows a tip here; callers handle the other results.
            UITipManager.Instance().ShowTip(11);
            return CheckResult.GoodsNotExist;
        } else if (MonoSingleton<BagDataManager>.instance.CheckAddGoods(goods.goodsID, count) == false) {
            return CheckResult.Full;
        }
        return CheckResult.OK;
    }

    /// <summary>
    /// The cost is the charged price times count. Local currency is deducted before the request is
    /// sent, and a negative result from the deduction aborts without sending.
    /// </summary>
    public void RequstBuyGood(int ID, int count, Action<bool> onBuyServerRet = null)
    {
        ShopGoods good = GetShopGoodsByShopID(ID);
        // Charged price times count; for example, a discounted price of 80 with count 3 costs 240.
        int price      = GetPrices(ID)[1] * count;

        // Cost type 600002 is paid through CostDiamond and 600001 through CostGold. Any other cost
        // type sends the request without a local deduction.
        if (good.costType == 600002) {
            if (MonoSingleton<CPlayerDataManger>.Instance().CostDiamond(price) < 0) {
                return;
            }
        } else if (good.costType == 600001) {
            if (MonoSingleton<CPlayerDataManger>.Instance().CostGold(price) < 0) {
                return;
            }
        }

        OnBuyServerRet = onBuyServerRet;

        HeroEraProto.reqBuyGoods req = new HeroEraProto.reqBuyGoods();
        req.shopid  = ID;
        req.num       = count;
        MonoSingleton<CNetworkManager>.instance.SendMessage<HeroEraProto.reqBuyGoods>(
                        req,
                        26,
                        5,
                        (ProtobufCommand data) => {
                            HeroEraProto.retBuyGoods retData = data.Object as HeroEraProto.retBuyGoods;

                            // Only reply type 1 counts as success. GameCounter records the
                            // purchase only then, while PartUpdateShop fires for either outcome.
                            var bRet = retData.type == 1 ? true : false;
                            Dictionary<string, string> dictionarys = new Dictionary<string, string>();
                            dictionarys["item"] = ID.ToString();
                            if (bRet) {
                                GameCounter.Buy(ID.ToString(), count, price);
                            }

                            Main.LogWarning(string.Format("buy good{0} ret {1}", ID, bRet));

                            if (OnBuyServerRet != null) {
                                OnBuyServerRet(bRet);
                            }
                            CSystemEventManager.Invoke(ESystemEventType.PartUpdateShop, null);
                       },
                       cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO,
                       10f,
                       Utils.DefaultTimeout
        );
    }

    /// <summary>
    /// Per-purchase quantity cap from MaxBuyNum, which defaults to 1 when the property is absent.
    /// </summary>
    public int OneBuyLimitNum(int ID)
    {
        return ShopConfig[ID].GetProperty<int>(PID.MaxBuyNum, 1);
    }

    /// <summary>
    /// Remaining purchases: types 2, 3 and 5 are computed and clamped at 0, and every other type
    /// returns 99, which the tabs show as no limit text.
    /// </summary>
    public int LimitNum(int ID)
    {
        var type_ = ShopConfig[ID].GetProperty<int>(PID.Type, 0);
        if (type_ == 2 || type_ == 3 || type_ == 5) {
            //特殊商品
            if (ID == 5001 || ID == 5002 || ID == 5003) {
                var vipLevel = Vip.VipLevel;
                var vipPrivilege = Config.Instance.GetTable(Config.Table.VipPrivileges);
                // Without a VIP privilege row for the current level, the special entries report 0
                // remaining.
                if (vipPrivilege.Count < 1 || !vipPrivilege.ContainsKey(vipLevel))
                {
                    return 0;
                }

                var reNum = 0;
                if (ID == 5001) {
                    // Cap minus bought; for example, a TiliLimit of 5 with 2 PVE purchases leaves
                    // 3, and 7 purchases clamp to 0.
                    reNum =  vipPrivilege[vipLevel].GetProperty<int>(PID.TiliLimit, 0) - PVEBuyNum_;
                    reNum = reNum < 0 ? 0 : reNum;
                } else if (ID == 5002) {
                    reNum =  vipPrivilege[vipLevel].GetProperty<int>(PID.YuanQiLimit, 0) - PVPBuyNum_;
                    reNum = reNum < 0 ? 0 : reNum;
                } else if (ID == 5003) {
                    reNum =  vipPrivilege[vipLevel].GetProperty<int>(PID.GoldLimit, 0) - GoldBuyNum_;
                    reNum = reNum < 0 ? 0 : reNum;
                }
                return reNum;

            } else {
                if (ShopConfig.ContainsKey(ID) == false) {
                    return 0;
                }
                var config_ = ShopConfig[ID];
                // A positive ServerLimited value makes the shared server-wide count decide.
                // Otherwise the personal SingleLimited cap minus this player's purchases is used.
                if (config_.GetProperty<int>(PID.ServerLimited, 0) > 0)
                {
                    //服务器
                    var servernum = GetServerLimitNum(ID);
                    servernum =  config_.GetProperty<int>(PID.ServerLimited, 0) - servernum;
                    servernum = servernum < 0 ? 0 : servernum;
                    return servernum;
                } else {
                    //个人
                    var shopnum = GetAlreadyBuyNum(ID);
                    var singledata = config_.GetProperty<int>(PID.SingleLimited, 0);
                    shopnum =  config_.GetProperty<int>(PID.SingleLimited, 0) - shopnum;
                    shopnum = shopnum < 0 ? 0 : shopnum;
                    return shopnum;
                }
            }
        }

        return 99;
    }

    /// <summary>
    /// Countdown text for a timed sale: startSale picks the "until end" texts over the "until
    /// start" texts. Only non-positive deltas produce text; positive ones return an empty string.
    /// </summary>
    public string LimitTimeSale(double deltaSeconds, bool startSale)
    {
        string strMsg = String.Empty;

        if (!startSale) {
            if (deltaSeconds <= 0) {
                // The delta is negated and truncated to whole seconds, then the largest unit is
                // chosen. For example, -90000 gives 1 day, -5400 gives 1 hour and -120 gives 2
                // minutes; anything under a minute shows 0 minutes.
                TimeSpan time = new TimeSpan(0, 0, -(int)deltaSeconds);
                if (time.Days > 0) {
                    strMsg = String.Format(Config.Instance.GetTextById(30517), time.Days);
                } else if (time.Hours > 0) {
                    strMsg = String.Format(Config.Instance.GetTextById(30515), time.Hours);
                } else {
                    strMsg = String.Format(Config.Instance.GetTextById(30507), time.Minutes);
                }
            }
        } else {
             if (deltaSeconds <= 0) {
                TimeSpan time2 = new TimeSpan(0, 0, -(int)deltaSeconds);
                 if (time2.Days > 0) {
                    strMsg = String.Format(Config.Instance.GetTextById(30518), time2.Days);
                } else if (time2.Hours > 0) {
                    strMsg = String.Format(Config.Instance.GetTextById(30516), time2.Hours);
                } else {
                    strMsg = String.Format(Config.Instance.GetTextById(30508), time2.Minutes);
                }
             }
        }
        return strMsg;
    }

    /// <summary>
    /// Same unit selection as LimitTimeSale, but with the discount text IDs.
    /// </summary>
    public string LimitTimeDiscount(double deltaSeconds, bool startSale)
    {
        string strMsg = String.Empty;

        if (!startSale) {
            if (deltaSeconds <= 0) {
                TimeSpan time = new TimeSpan(0, 0, -(int)deltaSeconds);
                if (time.Days > 0) {
                    strMsg = String.Format(Config.Instance.GetTextById(30529), time.Days);
                } else if (time.Hours > 0) {
                    strMsg = String.Format(Config.Instance.GetTextById(30527), time.Hours);
                } else {
                    strMsg = String.Format(Config.Instance.GetTextById(30531), time.Minutes);
                }
            }
        } else {
             if (deltaSeconds <= 0) {
                TimeSpan time2 = new TimeSpan(0, 0, -(int)deltaSeconds);
                 if (time2.Days > 0) {
                    strMsg = String.Format(Config.Instance.GetTextById(30530), time2.Days);
                } else if (time2.Hours > 0) {
                    strMsg = String.Format(Config.Instance.GetTextById(30528), time2.Hours);
                } else {
                    strMsg = String.Format(Config.Instance.GetTextById(30532), time2.Minutes);
                }
             }
        }
        return strMsg;
    }

    /// <summary>
    /// This method and the two below return the remaining count for fixed shop IDs 2002, 2001 and
    /// 7004, clamped at 0.
    /// </summary>
    public int CanBuyFriendNum()
    {
        var remaining = LimitNum(2002);
        remaining = remaining < 0 ? 0 : remaining;
        return remaining;
    }

    public int CanBuyHeroNum()
    {
        var remaining = LimitNum(2001);
        remaining = remaining < 0 ? 0 : remaining;
        return remaining;
    }

    public int CanBuyGemNum()
    {
        var remaining = LimitNum(7004);
        remaining = remaining < 0 ? 0 : remaining;
        return remaining;
    }
}
