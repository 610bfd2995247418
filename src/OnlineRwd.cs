/*
 * Shows the online-time reward: up to Num goods for the current OnlineReward config row, a status
 * text, a countdown and a fetch button. Two events drive it. The time event refreshes the
 * countdown and the matching status, while the reward-update event also stops the button cooldown
 * and rebuilds the goods. OnOpen runs the same refresh as the reward-update event. All state is
 * read from ActDataManager's onlineReward and strLeftTime.
 */
using UnityEngine;

public class OnlineRwd : WinItem
{
    /// <summary>
    /// Six slots are built, so kept rewards after the sixth are not shown.
    /// </summary>
    const int Num = 6;
    GameObject btnSure;
    UILabel desc;
    UILabel time;

    GoodsIconItem[] goodsIcons = new GoodsIconItem[Num];

    protected override void OnInit()
    {
        base.OnInit();
        CSystemEventManager.AddListener(ESystemEventType.EN_OnlineRwd_Time, UpdateTime);
        CSystemEventManager.AddListener(ESystemEventType.EN_Online_Reward_Update, UpdateData);

        InitItem();
        InitGoods();
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_OnlineRwd_Time, UpdateTime);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Online_Reward_Update, UpdateData);
    }

    void InitItem()
    {
        GameObject btnClose = transform.FindChild("Close").gameObject;
        UIEventListener.Get(btnClose).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(WinID.UIActInfo);
        };

        btnSure = transform.FindChild("BtnSure").gameObject;
        desc = transform.FindChild("Desc").GetComponent<UILabel>();
        time = transform.FindChild("Time").GetComponent<UILabel>();

        UIEventListener.Get(btnSure).onClick = (GameObject go) =>
        {
            if (!Utils.CheckCDWithGray(go, 2f, false)) { return; }
            MonoSingleton<ActDataManager>.Instance().OnlineRewardFetchReq();
        };
    }

    void InitGoods()
    {
        Transform tfGoods = transform.FindChild("Goods");
        Utils.CopyFixNumChild(tfGoods, Num);

        for (int i = 0; i < Num; i++)
        {
            Transform tr = tfGoods.GetChild(i);
            tr.name = i.ToString();
            goodsIcons[i] = tr.GetComponent<GoodsIconItem>();
            goodsIcons[i].Init();
        }

        tfGoods.GetComponent<UIGrid>().Reposition();
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);

        // Opening shows the same view the reward-update event would produce.
        UpdateData(null);
        UpdateGoods();
    }

    void UpdateGoods()
    {
        Property pro = Config.instance.GetRow(Config.Table.OnlineReward, MonoSingleton<ActDataManager>.instance.onlineReward.ID);
        // A missing row, or a state of 2 or more, returns early and leaves the slots as last
        // drawn.
        if (pro == null || MonoSingleton<ActDataManager>.instance.onlineReward.state >= 2) { return; }

        int[] goods = pro.GetProperty<int[]>(PID.Reward);
        int[] nums = pro.GetProperty<int[]>(PID.Number);

        if (goods == null || nums == null) { return; }

        System.Collections.Generic.List<int[]> goodses = new System.Collections.Generic.List<int[]>();
        for (int i = 0; i < goods.Length; i++)
        {
            // Each reward becomes an {id, count} pair so zero counts can be dropped before slots
            // are assigned.
            int[] r = new int[2];
            r[0] = goods[i];
            r[1] = nums[i];
            SpecialDataType goodsType = MonoSingleton<BagDataManager>.instance.GetSpecialDataGoodsTypeByID(r[0]);
            if (goodsType == SpecialDataType.Gold)
            {
                // Only gold is scaled by ProduceRate here, truncating toward zero; e.g. 10 gold at
                // 0.05 gives 0 and is dropped by the next check.
                r[1] = (int)(r[1] * MonoSingleton<CPlayerDataManger>.Instance().ProduceRate);
            }
            // Dropping zero counts shifts later rewards left, so slot i shows the i-th kept
            // reward, not the i-th config entry.
            if (r[1] == 0) { continue; }
            goodses.Add(r);
        }

        for (int i = 0; i < Num; i++)
        {
            // Slots past the kept rewards are hidden, e.g. three kept rewards show slots 0-2 and
            // hide 3-5.
            if (i < goodses.Count)
            {
                goodsIcons[i].gameObject.SetActive(true);
                goodsIcons[i].Open(Parent);
                int goodsID = goodses[i][0];
                int count = goodses[i][1];
                BagGoods bag = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsID);
                // If a goods ID does not build a BagGoods, the slot stays visible with its
                // previous content.
                if (bag != null)
                {
                    if (bag.goodsType == BagGoodsType.Piece)
                    {
                        goodsIcons[i].Piece = "ui_common_piece";
                    }
                    else if (bag.goodsType == BagGoodsType.Soul)
                    {
                        goodsIcons[i].Piece = "ui_common_soul";
                    }
                    else
                    {
                        goodsIcons[i].Piece = string.Empty;
                    }

                    goodsIcons[i].Icon = bag.icon;
                    goodsIcons[i].Quality = BagGoods.GetIconOfQualityType(bag.qualityType);
                    goodsIcons[i].Name = BagGoods.GetColorTextOfQualityType(bag.qualityType) + bag.name;
                    // The count is shown with a plus sign rather than the × style used in the
                    // other panels.
                    goodsIcons[i].Num = string.Format("+{0}", count);
                    UIDetail.AddListener(goodsIcons[i].gameObject, () => { return bag.GetInfo(); });
                }
            }
            else
            {
                goodsIcons[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs on each time event; only the countdown text and the matching status and button state
    /// are refreshed, and the goods are untouched.
    /// </summary>
    void UpdateTime(object obj)
    {
        if (!gameObject.activeInHierarchy) { return; }

        time.text = MonoSingleton<ActDataManager>.instance.strLeftTime;
        // A state outside these three cases changes only the countdown text.
        switch ((ActOnlineRwdType)MonoSingleton<ActDataManager>.instance.onlineReward.state)
        {
            case ActOnlineRwdType.NOT_FETCH_TIME:   //未到领取时间
                desc.text = Config.instance.GetTextById(32027);
                Utils.SetButtonEanble(btnSure, false);
                break;
            case ActOnlineRwdType.CAN_FETCH:    //可以领取
                desc.text = Config.instance.GetTextById(32028);
                Utils.SetButtonEanble(btnSure, true);
                break;
            case ActOnlineRwdType.FINISH_FETCH: //已经领取完
                desc.text = Config.instance.GetTextById(32029);
                Utils.SetButtonEanble(btnSure, false);
                break;
        }
    }

    void UpdateData(object obj)
    {
        if (!gameObject.activeInHierarchy) { return; }
        // Cancels the cooldown gray from the fetch click before the button state is set from the
        // new reward state.
        Utils.StopCDWithGray(btnSure);
        switch ((ActOnlineRwdType)MonoSingleton<ActDataManager>.instance.onlineReward.state)
        {
            case ActOnlineRwdType.NOT_FETCH_TIME:
                desc.text = Config.instance.GetTextById(32027);
                time.text = MonoSingleton<ActDataManager>.instance.strLeftTime;
                Utils.SetButtonEanble(btnSure, false);
                break;
            case ActOnlineRwdType.CAN_FETCH:
                desc.text = Config.instance.GetTextById(32028);
                // The countdown is cleared while the reward can be fetched; before and after
                // fetching it shows strLeftTime.
                time.text = string.Empty;
                Utils.SetButtonEanble(btnSure, true);
                break;
            case ActOnlineRwdType.FINISH_FETCH:
                desc.text = Config.instance.GetTextById(32029);
                time.text = MonoSingleton<ActDataManager>.instance.strLeftTime;
                Utils.SetButtonEanble(btnSure, false);
                break;
        }
        // Rebuilt after every reward update, so the slots follow any change of onlineReward.ID.
        UpdateGoods();
    }
}
