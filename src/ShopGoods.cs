/*
 * Flat record of one Store config row: the constructor copies each property into a public field,
 * and missing properties become 0. ShopDataManager sorts these into lists by label, and TabShop
 * reads the time, cost and VIP fields when drawing and buying.
 */
using UnityEngine;
using System;
using Sellelio.UI;
using Sellelio.Common;
using Sellelio.Common.Manager;
using Sellelio.Common.UI;
using Sellelio.Common.Utility;

public class ShopGoods : IComparable
{
    public int ID;
    public int nameID;
    public int goodsID;
    public int type;
    public int costType;
    public int price;
    public int discount;
    public int disPrice;
    public int single;
    public int server;
    public int vipLimit;
    public int timeID1;
    public int timeID2;
    public int label;

    public ShopGoods(Property prop) {
        Init(prop);
    }

    private void Init(Property prop)
    {
        this.ID         = prop.GetProperty<int>(PID.ID, 0);
        this.nameID     = prop.GetProperty<int>(PID.NameID, 0);
        this.goodsID    = prop.GetProperty<int>(PID.GoodsID, 0);
        this.type       = prop.GetProperty<int>(PID.Type, 0);
        this.costType   = prop.GetProperty<int>(PID.CostType, 0);
        this.price      = prop.GetProperty<int>(PID.Price, 0);
        this.discount   = prop.GetProperty<int>(PID.Discount, 0);
        this.disPrice   = prop.GetProperty<int>(PID.DiscountPrice, 0);
        this.single     = prop.GetProperty<int>(PID.SingleLimited, 0);
        this.server     = prop.GetProperty<int>(PID.ServerLimited, 0);
        this.vipLimit   = prop.GetProperty<int>(PID.VIPLevel, 0);
        this.timeID1    = prop.GetProperty<int>(PID.TimeID1, 0);
        this.timeID2    = prop.GetProperty<int>(PID.TimeID2, 0);
        this.label      = prop.GetProperty<int>(PID.Label, 0);
    }

    /// <summary>
    /// Null sorts first. Items with a discount are reported as greater than items without one. Otherwise, higher
    /// type sorts first, then higher ID. Equal items return 0.
    /// </summary>
    public int CompareTo(object obj) {
        if (null == obj) return -1;
        try {
            // Items compare on type and ID only when both have a discount or both have none;
            // otherwise the discounted one returns 1.
            if ((this.discount == 0) == ((obj as ShopGoods).discount == 0)) {
                if (this.type == (obj as ShopGoods).type)
                {
                    // Arguments are reversed so that higher values sort first. For example,
                    // comparing type 3 with type 1 computes 1.CompareTo(3) = -1, which puts the
                    // type-3 item first.
                    return (obj as ShopGoods).ID.CompareTo(this.ID);
                }
                return (obj as ShopGoods).type.CompareTo(this.type);
            }
            return this.discount != 0 ? 1 : -1;
        } catch (Exception ex) {
            throw new Exception(ex.Message);
        }
    }
}
