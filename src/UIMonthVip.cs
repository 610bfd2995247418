/*
 * Shows the monthly card's reward goods for the current VIP level, the time left on the card, and
 * one button that either claims the daily reward or, when no card is active, closes this window
 * and opens the charge window. OnInit looks up child objects, wires both buttons and subscribes to
 * the MonthVIPDailyRwd system event, which OnDestroy unsubscribes. OnOpen rebuilds the reward
 * icons and then refreshes the tip and button state. Reward icons are cloned from a hidden
 * template under the grid and kept in rwds so later openings can reuse them.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIMonthVip : UIWin
{
    private UIGrid uiGrid;
    private GameObject grid;
    private GameObject template;

    private GameObject btnGet;
    private UILabel btnGetName;
    private UILabel tip;

    /// <summary>
    /// Icon items cloned from the template. The list only grows; entries beyond the current reward
    /// count are hidden, not destroyed.
    /// </summary>
    List<GoodsIconItem> rwds = new List<GoodsIconItem>();
    protected override void OnInit()
    {
        base.OnInit();
        this.btnGet = this.transform.FindChild("btnGet").gameObject;
        this.btnGetName = btnGet.GetComponentInChildren<UILabel>();
        // Vip state is read when the button is clicked, not when it is wired, so the handler
        // follows the latest card and VIP level.
        UIEventListener.Get(btnGet.gameObject).onClick = delegate(GameObject go)
        {
            #region 接收每日奖励
            // MonthlyCardExpiry is used as seconds remaining; zero or less means no active card.
            if (Vip.MonthlyCardExpiry > 0)
            {
                if (!Vip.Instance.HasRevicedDaily(Vip.VipLevel))
                {
                    Vip.Instance.RequestReceiveReward(Vip.RewardType.kDailyRewards, Vip.VipLevel);
                }
            }
            else
            {
                UIManager.Instance().CloseWindow(this, null, true);
                UIManager.Instance().OpenWindow(WinID.UICharge);
            }
            #endregion
        };
        GameObject btn = this.transform.FindChild("btnClose").gameObject;
        UIEventListener.Get(btn).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(this, null, true);
        };
        InitItem();
        // When the daily reward event arrives, the handler refreshes the button state.
        CSystemEventManager.AddListener(ESystemEventType.MonthVIPDailyRwd, OnMonthVIPDailyRwd);
    }
    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.MonthVIPDailyRwd, OnMonthVIPDailyRwd);
    }

    void OnMonthVIPDailyRwd(object o)
    {
        // A hidden window skips the refresh, because OnOpen calls UpdateInfo again the next time
        // the window opens.
        if (this.gameObject.activeInHierarchy)
        {
            UpdateInfo();
        }
    }
    private void InitItem()
    {
        this.tip = this.transform.FindChild("Tip").GetComponent<UILabel>();
        this.grid = this.transform.FindChild("Rwd/Grid").gameObject;
        // The grid's first child serves as the prototype. It is hidden so it never shows as a
        // reward itself.
        this.template = this.grid.transform.GetChild(0).gameObject;
        this.template.SetActive(false);
        this.uiGrid = this.grid.GetComponent<UIGrid>();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        UpdateRwds();
        UpdateInfo();
    }

    /// <summary>
    /// 更新奖励内容
    /// </summary>
    private void UpdateRwds()
    {
        // Goods IDs and counts are parallel arrays from the VIPPackage row for the current VIP
        // level. If either is missing or their lengths differ, the existing icons are left as they
        // are.
        int[] good = Config.instance.GetColumn<int[]>(Config.Table.VIPPackage, Vip.VipLevel, PID.Goods2ID);
        int[] counts = Config.instance.GetColumn<int[]>(Config.Table.VIPPackage, Vip.VipLevel, PID.Number2);
        if(null == good || null == counts || good.Length != counts.Length)
        {
            return;
        }

        // Only the shortfall is created. For example, 3 existing items and 5 goods create items
        // named "3" and "4".
        int count = this.rwds.Count;
        for (int n = count; n < good.Length; ++n)
        {
            // The template is switched on briefly so the clone starts active, then switched off
            // again.
            this.template.SetActive(true);
            GameObject t = NGUITools.AddChild(this.grid, this.template);
            this.template.SetActive(false);
            t.name = n.ToString();
            GoodsIconItem Item = t.GetComponent<GoodsIconItem>();            
            Item.Init();
            this.rwds.Add(Item);
        }

        // Surplus items are hidden. For example, 5 items with 3 goods hide items 3 and 4.
        for (int i = 0; i < this.rwds.Count; i++)
        {
            if (i < good.Length)
            {
                this.rwds[i].gameObject.SetActive(true);
                SetIcons(this.rwds[i], good[i], counts[i]);
            }
            else
            {
                this.rwds[i].gameObject.SetActive(false);
            }
        }
        // Lays the grid out again after the children's visibility has changed.
        uiGrid.Reposition();
    }
    private void SetIcons(GoodsIconItem Item, int goodsID,int count)
    {
        Item.Open(this);

        string iconName = null;
        string qualityIconName = null;

        BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsID);

        iconName = goods.icon;
        qualityIconName = BagGoods.GetIconOfQualityType(goods.qualityType);
        Item.Num = string.Format("×{0}", count);
        Item.Icon = iconName;
        Item.Quality = qualityIconName;
        // Piece and Soul goods get an overlay sprite. Other types clear it so a reused item does
        // not keep a previous overlay.
        if (goods.goodsType == BagGoodsType.Piece)
        {
            Item.Piece = "ui_common_piece";
        }
        else if(goods.goodsType == BagGoodsType.Soul)
        {
            Item.Piece = "ui_common_soul";
        }
        else
        {
            Item.Piece = string.Empty;
        }
        // The detail text is produced by the lambda when it is requested, not when the listener is
        // added.
        UIDetail.AddListener(Item.gameObject, () => { return goods.GetInfo(); });
    }

    private void UpdateInfo()
    {
        if (Vip.MonthlyCardExpiry > 0)
        {
            // For example, 90061 seconds gives 1 day, 1 hour and 1 minute, which are passed as
            // arguments to language text 36983.
            System.TimeSpan ts = System.TimeSpan.FromSeconds(Vip.MonthlyCardExpiry);
            if (ts.TotalSeconds > 0)
            {
                tip.text = Config.GetLanguageWithArgs(36983, ts.Days, ts.Hours, ts.Minutes);
            }
            // Once the daily reward for the current VIP level has been received, the button is
            // disabled.
            if (Vip.Instance.HasRevicedDaily(Vip.VipLevel))
            {
                Utils.SetButtonEanble(this.btnGet, false);
                btnGetName.text = Config.instance.GetTextById(31026);
            }
            else
            {
                Utils.SetButtonEanble(this.btnGet, true);
                btnGetName.text = Config.instance.GetTextById(18016);
            }
        }
        else
        {
            // With no card, the tip is cleared and the button stays enabled, so a click leads to
            // the charge window.
            this.tip.text = string.Empty;
            Utils.SetButtonEanble(this.btnGet, true);
            this.btnGetName.text = Config.instance.GetTextById(36962);
        }


    }
}
