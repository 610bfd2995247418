/*
 * Shows the login reward as a single ActItem row, filled from entry 1 of ActDataManager.DailyCfg
 * with two goods and a fetch button. OnOpen requests the login-reward state, builds the row
 * contents once and sets the button from LoginRwdFetch. The login-reward update event resets the
 * button while the panel is active. The explain button formats the activity end date and two
 * Number values into a text window.
 */
using UnityEngine;

public class LandRwd : WinItem
{
    /// <summary>
    /// InitAwards replaces this value with the ActItem component found under the Item child.
    /// </summary>
    ActItem actItem = new ActItem();

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitAwards();
        CSystemEventManager.AddListener(ESystemEventType.EN_Login_Reward_Update, UpdateData);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Login_Reward_Update, UpdateData);
    }

    void InitItem()
    {
        GameObject btnClose = transform.FindChild("Close").gameObject;
        UIEventListener.Get(btnClose).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(WinID.UIActInfo);
        };

        GameObject btnExplain = transform.FindChild("BtnExplain").gameObject;
        UIEventListener.Get(btnExplain).onClick = (GameObject go) =>
        {
            // TimeID is passed to TimeMgr with PID.EndTime to get the end date; the text receives
            // its year, month and day, then the first two Number values.
            int time = MonoSingleton<ActDataManager>.instance.DailyCfg[1].GetProperty<int>(PID.TimeID);
            System.DateTime endTime = TimeMgr.Instance.GetDateTime(time, PID.EndTime);
            int[] pos = MonoSingleton<ActDataManager>.instance.DailyCfg[1].GetProperty<int[]>(PID.Number);
            string strText = string.Format(Config.instance.GetTextById(32035), endTime.Year, endTime.Month, endTime.Day, pos[0], pos[1]);
            UIManager.Instance().OpenWindow(WinID.UIExplain, null, strText);
        };
    }

    void InitAwards()
    {
        actItem = transform.FindChild("Item").GetComponent<ActItem>();
        actItem.Init();
    }

    /// <summary>
    /// Guards UpdateAwards so the icons and the click handler are set once per instance; later
    /// opens only refresh the button.
    /// </summary>
    bool updated;
    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        MonoSingleton<ActDataManager>.instance.LoginRewardReq(null);
        UpdateAwards();
        SetBtn();
    }

    void UpdateAwards()
    {
        if (updated) { return; }
        updated = true;
        actItem.Open(Parent);

        int[] goods = MonoSingleton<ActDataManager>.instance.DailyCfg[1].GetProperty<int[]>(PID.GoodsID);
        int[] nums = MonoSingleton<ActDataManager>.instance.DailyCfg[1].GetProperty<int[]>(PID.Number);
        // Both icons read goods[i] and nums[i], so DailyCfg[1] needs at least two of each.
        for (int i = 0; i < actItem.Icons.Length; i++)
        {
            SetIcons(actItem.Icons[i], goods[i], nums[i]);
        }

        // The click ignores repeats within 2 seconds; the cooldown gray it starts is stopped again
        // in SetBtn.
        UIEventListener.Get(actItem.Btn).onClick = (GameObject go) =>
        {
            if (!Utils.CheckCDWithGray(go, 2f, false)) { return; }
            MonoSingleton<ActDataManager>.instance.LoginRewardFetchReq();
        };
    }

    void SetIcons(GoodsIconItem Item, int goodsID, int count)
    {
        Item.Open(Parent);

        string iconAtlas = null;
        string qualityAtlas = null;
        BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsID);
        if (goods == null) { return; }
        iconAtlas = goods.icon;
        qualityAtlas = BagGoods.GetIconOfQualityType(goods.qualityType);

        // Every goods type is scaled by ProduceRate and truncated, e.g. 3 at 1.5 shows ×4.
        Item.Num = string.Format("×{0}", (int)(count * MonoSingleton<CPlayerDataManger>.instance.ProduceRate));
        Item.Name = goods.name;
        // Icon and quality are written only when non-null, so goods without an icon name keep the
        // slot's previous sprite.
        if (iconAtlas != null) { Item.Icon = iconAtlas; }
        if (qualityAtlas != null) { Item.Quality = qualityAtlas; }
        UIDetail.AddListener(Item.gameObject, () => { return goods.GetInfo(); });
    }

    void UpdateData(object obj)
    {
        if (!gameObject.activeInHierarchy) { return; }
        SetBtn();
    }

    void SetBtn()
    {
        // Any cooldown gray from the fetch click is stopped before the button is enabled or
        // disabled from the fetched flag.
        Utils.StopCDWithGray(actItem.Btn);
        if (MonoSingleton<ActDataManager>.instance.LoginRwdFetch)
        {
            Utils.SetButtonEanble(actItem.Btn, false);
            actItem.BtnName = Config.instance.GetTextById(18024);
        }
        else
        {
            Utils.SetButtonEanble(actItem.Btn, true);
            actItem.BtnName = Config.instance.GetTextById(18016);
        }
    }
}
