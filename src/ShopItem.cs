/*
 * Binds the child widgets of one shop grid cell under "Objs" and exposes them as setters, so
 * TabShop can fill a cell without touching its hierarchy. Required widgets are found directly by
 * path. Optional ones go through Utils.GetChild, and their setters check the field before writing,
 * so a prefab without such a child simply ignores that value.
 */
using UnityEngine;
using Sellelio.locus;
using Sellelio.UI;
using Sellelio.Common;
using Sellelio.Common.View;
using Sellelio.Common.Utility;
using Sellelio.Common.Manager;
using Sellelio.Common.Additions;

public class ShopItem : WinItem
{
    private UISprite icon;
    private GameObject iconBtn;//icon按钮，用来显示小窗口

    private UILabel lblName;

    private UILabel nowPrice;
    private Transform prePriceRoot;//折扣标签的根物体
    private UILabel prePrice;

    private UISprite sale;//折扣标签

    private GameObject btn;//立即购买按钮
    private UISprite btnBG;

    private UISprite quality;//品质旗帜

    private UILabel discount;//随机商店的折扣
    private UILabel discountName;//折后价
    private UILabel limit;//限购次数
    private UILabel time;//倒计时
    private UILabel desc;//说明描述

    public UISprite IconSprite { get { return icon; } }

    /// <summary>
    /// The sprite name is resolved through the parent window's DAtlas, so this setter needs Parent
    /// to be set.
    /// </summary>
    public string Icon { set { Parent.DAtlas.SetSprite(icon, value); } }
    public GameObject IconBtn { get { return iconBtn; } }

    public string Name { set { lblName.text = value; } }

    public string NowPrice { set { nowPrice.text = value; } }

    public string PrePrice { set { prePrice.text = value; } }

    /// <summary>
    /// One flag toggles both the sale badge and the struck-out original price, keeping them in
    /// step.
    /// </summary>
    public bool ShowSale
    {
        set {
            //折扣标签，折前价
            sale.enabled = value;
            prePriceRoot.gameObject.SetActive(value);
        }
    }

    public GameObject Btn { get { return btn; } }

    public UISprite BtnBG { get { return btnBG; } }

    public string Quality {
        set {
            // Quality, Discount, DiscountName, Limit, Time and Desc all skip writing when their
            // optional widget was not found.
            if (quality) {
                Parent.DAtlas.SetSprite(quality, value);
            }
        }
    }

    public string Discount {
        set {
            if (discount) {
                discount.text = value;
            }
        }
    }

    public string DiscountName {
        set {
            if (discountName) {
                discountName.text = value;
            }
        }
    }

    public string Limit {
        set {
            if (limit) {
                limit.text = value;
            }
        }
    }//限购次数

    public string Time {
        set {
            if (time) {
                time.text = value;
            }
        }
    }

    public string Desc {
        set {
            if (desc) {
                desc.text = value;
            }
        }
    }

    /// <summary>
    /// Must run before any setter because it fills every widget field. Paths are relative to the
    /// "Objs" child.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();

        var menu = transform.FindChild("Objs");
        var objs = menu.transform;

        iconBtn = objs.FindChild("Icon").gameObject;
        icon    = objs.FindChild("Icon/BG").GetComponent<UISprite>();

        lblName = objs.FindChild("Name").GetComponent<UILabel>();

        nowPrice = objs.FindChild("NowPrice/NowPrice").GetComponent<UILabel>();
        prePriceRoot = objs.FindChild("PrePrice");
        prePrice = objs.FindChild("PrePrice/PrePrice").GetComponent<UILabel>();

        sale = objs.FindChild("Sale").GetComponent<UISprite>();

        btn = objs.FindChild("Btn").gameObject;
        btnBG = objs.FindChild("Btn/BG").GetComponent<UISprite>();

        discount = Utils.GetChild<UILabel>(objs, "Discount");
        discountName = Utils.GetChild<UILabel>(objs, "NowPrice/zhehouPrice");
        limit    = Utils.GetChild<UILabel>(objs, "Limit");
        desc     = Utils.GetChild<UILabel>(objs, "Desc");
        time     = Utils.GetChild<UILabel>(objs, "Time");
        quality = Utils.GetChild<UISprite>(objs, "Icon/Quality");

    }
}
