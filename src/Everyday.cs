/*
 * Runs the daily sign-in panel. It builds Num goods slots from the Sign config table, one per day
 * keyed 1 to Num, and reads day count, signed days and today's state from
 * ActDataManager.everyDayInfo on each open. OnOpen records whether it got arguments, fills the
 * featured hero icon from row 99, refreshes the slots and the sign button, then scrolls to the
 * current day. The sign-update event redraws everything, while the reward-update event only marks
 * the current day's slot.
 */
using UnityEngine;

public class Everyday : WinItem
{
    GameObject btnSign;
    UILabel btnSignName;
    UILabel info;
    GameObject descRoot;
    UILabel desc;
    UILabel tips;

    System.Collections.Generic.Dictionary<int, Property> signCfg;

    UIGrid uiGrid;

    int serverday = -1;
    /// <summary>
    /// True when OnOpen received any argument; the close button then also calls
    /// UIAct.TryTopenWelfareOfWorld after closing the window.
    /// </summary>
    bool pupuped = false;

    /// <summary>
    /// The slot count is fixed at 31; slots beyond everyDayInfo.daysNum are hidden, and InitGoods
    /// reads Sign rows 1 through 31.
    /// </summary>
    const int Num = 31;
    GoodsIconItem[] goodsIcons = new GoodsIconItem[Num];
    /// <summary>
    /// Parallel to goodsIcons: bagGoods[i] holds day i+1's first reward with its count, or null
    /// when that row has no goods or numbers.
    /// </summary>
    BagGoods[] bagGoods = new BagGoods[Num];

    ActEveryDay everyDayInfo;

    protected override void OnInit()
    {
        base.OnInit();
        InitListeners();
        InitItem();
        InitGoods();
    }

    void InitListeners()
    {
        CSystemEventManager.AddListener(ESystemEventType.EN_Everyday_Sign_Update, UpdateData);
        CSystemEventManager.AddListener(ESystemEventType.EN_Everyday_Reward_Update, SignUpdate);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Everyday_Sign_Update, UpdateData);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Everyday_Reward_Update, SignUpdate);
    }

    void InitItem()
    {
        GameObject btnClose = transform.FindChild("Close").gameObject;
        UIEventListener.Get(btnClose).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(WinID.UIActInfo);
            if (pupuped)
            {
                UIAct.TryTopenWelfareOfWorld();
            }
        };

        signCfg = Config.instance.GetTable(Config.Table.Sign);
        if (signCfg == null)
        {
            Main.LogError("read Sign Config is failed!");
        }

        Transform tfBottom = transform.FindChild("Bottom");
        info = tfBottom.FindChild("Info").GetComponent<UILabel>();
        descRoot = tfBottom.FindChild("Desc").gameObject;
        desc = tfBottom.FindChild("Desc/Desc").GetComponent<UILabel>();
        tips = tfBottom.FindChild("Tips").GetComponent<UILabel>();
        btnSign = tfBottom.FindChild("BtnSign").gameObject;
        btnSignName = tfBottom.FindChild("BtnSign/Label").GetComponent<UILabel>();

        UIEventListener.Get(btnSign).onClick = OnBtnSign;
    }

    void UpdateIcon()
    {
        GoodsIconItem item = transform.FindChild("Item").GetComponent<GoodsIconItem>();
        // Row 99 of the Sign table holds the featured reward. An empty GoodsID list hides the
        // slot, and only the first ID is shown, built as a Hero.
        int[] goodses = Config.instance.GetColumn<int[]>(Config.Table.Sign, 99, PID.GoodsID);
        if (goodses.Length == 0) {
            item.gameObject.SetActive(false);
            return;
        }

        Hero hero = MonoSingleton<BagDataManager>.instance.Create<Hero>(goodses[0]);
        // If the ID does not build a Hero, the slot is left as it was, without Init, content or a
        // click handler.
        if (hero == null) { return; }
        // Init runs on every open here, while the day slots are initialised once in InitGoods.
        item.Init();
        item.Open(Parent);
        item.Icon = hero.icon;
        item.Quality = BagGoods.GetIconOfQualityType(hero.qualityType);
        item.Name = string.Format(Config.instance.GetTextById(32054), BagGoods.GetColorTextOfQualityType(hero.qualityType) + hero.name);
        // Piece and soul items get an overlay sprite; any other type clears it, so the slot does
        // not keep an earlier overlay.
        if (hero.goodsType == BagGoodsType.Piece)
        {
            item.Piece = "ui_common_piece";
        }
        else if (hero.goodsType == BagGoodsType.Soul)
        {
            item.Piece = "ui_common_soul";
        }
        else {
            item.Piece = string.Empty;
        }

        UIEventListener.Get(item.gameObject).onClick = (GameObject go) =>
        {
            UIManager.Instance().OpenWindow(WinID.UIHeroShow, null, hero, UIHeroShowType.HeroShow);
        };
    }

    void InitGoods()
    {
        Transform tfGoods = transform.FindChild("Goods/Grid");
        Utils.CopyFixNumChild(tfGoods, Num);

        for (int i = 0; i < Num; i++)
        {
            Transform tr = tfGoods.GetChild(i);
            tr.name = i.ToString();
            goodsIcons[i] = tr.GetComponent<GoodsIconItem>();
            goodsIcons[i].Init();

            // Slots are zero-based but Sign rows are keyed from 1, so slot i reads row i + 1.
            int[] goodses = signCfg[i + 1].GetProperty<int[]>(PID.GoodsID);
            int[] nums = signCfg[i + 1].GetProperty<int[]>(PID.Number);
            if (goodses != null && nums != null)
            {
                // Only the first goods ID and the first count of each day are kept; the count is
                // stored on the built goods for UpdateGoods to display.
                bagGoods[i] = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodses[0]);
                bagGoods[i].count = nums[0];
            }
        }

        uiGrid = tfGoods.GetComponent<UIGrid>();
        uiGrid.Reposition();
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);

        // args must be non-null here; any argument at all sets pupuped, whatever its value.
        if (args.Length > 0)
        {
            pupuped = true;
        }
        else
        {
            pupuped = false;
        }

        // Re-read on each open and shared by every refresh method, so the event handlers depend on
        // OnOpen having run first.
        everyDayInfo = MonoSingleton<ActDataManager>.instance.everyDayInfo;

        UpdateIcon();

        UpdateGoods();
        SetSignInfo();

        // Scrolls the grid to curDay out of daysNum, both taken straight from everyDayInfo.
        uiGrid.GoToItem(UIGrid.Arrangement.Vertical, everyDayInfo.curDay, everyDayInfo.daysNum);
    }

    void UpdateGoods()
    {
        for (int i = 0; i < Num; i++)
        {
            GoodsIconItem good = goodsIcons[i];
            // Slots past daysNum are hidden, e.g. a 30-day period shows slots 0-29 and hides slot
            // 30.
            if (i < everyDayInfo.daysNum)
            {
                good.gameObject.SetActive(true);
                good.Open(Parent);
                BagGoods bg = bagGoods[i];
                if (bg != null)
                {
                    good.Icon = bg.icon;
                    good.Quality = BagGoods.GetIconOfQualityType(bg.qualityType);
                    good.Num = string.Format("×{0}", bg.count);

                    int vip = signCfg[i + 1].GetProperty<int>(PID.VipLv);
                    int vipMax = signCfg[i + 1].GetProperty<int>(PID.VipRewardTimes);
                    // A VipRewardTimes of 0 hides the side button; otherwise the row's DesID picks
                    // the text, which is formatted with VipLv and VipRewardTimes.
                    if (vipMax == 0)
                    {
                        good.BtnL.SetActive(false);
                    }
                    else
                    {
                        good.BtnL.SetActive(true);
                        int desID = signCfg[i + 1].GetProperty<int>(PID.DesID);
                        good.BtnLName = string.Format(Config.instance.GetTextById(desID), vip, vipMax);
                    }

                    if (bg.goodsType == BagGoodsType.Piece)
                    {
                        good.Piece = "ui_common_piece";
                    }
                    else if (bg.goodsType == BagGoodsType.Soul)
                    {
                        good.Piece = "ui_common_soul";
                    }
                    else
                    {
                        good.Piece = string.Empty;
                    }

                    // The first allSignDays slots are marked signed, e.g. 5 signed days marks
                    // slots 0-4 and clears every later slot.
                    if (i < everyDayInfo.allSignDays)
                    {
                        good.Mark = true;
                        good.Done = true;
                    }
                    else
                    {
                        good.Mark = false;
                        good.Done = false;
                    }

                    // bg is a per-iteration local, so each popup shows its own day's goods.
                    UIDetail.AddListener(good.gameObject, () => { return bg.GetInfo(); });
                }
            }
            else
            {
                good.gameObject.SetActive(false);
            }
        }
    }

    void UpdateGoods(int day)
    {
        // day is 1-based, so day 1 marks slot 0; zero or a negative value marks nothing.
        if (day <= 0)
        {
            return;
        }

        // Only this slot's marks change, and the grid then scrolls to the same day.
        goodsIcons[day - 1].Mark = true;
        goodsIcons[day - 1].Done = true;
        uiGrid.GoToItem(UIGrid.Arrangement.Vertical, day, everyDayInfo.daysNum);
    }

    void SetSignInfo()
    {
        // The label is formatted with the signed days and the days left, e.g. 5 signed out of 30
        // passes 5 and 25.
        info.text = string.Format(Config.Instance.GetTextById(32012),
        everyDayInfo.allSignDays, everyDayInfo.daysNum - everyDayInfo.allSignDays);

        // The description root is hidden in both branches; only the button text and its enabled
        // state depend on signToday.
        if (everyDayInfo.signToday)
        {
            btnSignName.text = Config.Instance.GetTextById(32016);
            Utils.SetButtonEanble(btnSign, false);
            descRoot.SetActive(false);
        }
        else
        {
            btnSignName.text = Config.Instance.GetTextById(32014);
            Utils.SetButtonEanble(btnSign, true);
            descRoot.SetActive(false);
        }
    }

    void OnBtnSign(GameObject go)
    {
        // A click within 2 seconds of the last one is ignored.
        if (!Utils.Instance.CheckCDTime(go, 2f, false)) { return; }
        MonoSingleton<ActDataManager>.Instance().EveryDayTodaySignReq();
    }

    void UpdateData(object obj)
    {
        // Dropped while inactive; OnOpen rebuilds everything from everyDayInfo on the next open.
        if (!gameObject.activeInHierarchy)
            return;

        UpdateGoods();
        SetSignInfo();
    }

    void SignUpdate(object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;

        // Marks only the current day's slot instead of redrawing all Num slots.
        UpdateGoods(everyDayInfo.curDay);
        SetSignInfo();
    }
}
