/*
 * Drives the level-reward panel, with one ActItem row per entry of ActDataManager's ClassCfg; each
 * row shows two goods, a level requirement and a fetch button. OnInit builds the rows and
 * subscribes to the level-reward update event. OnOpen requests reward state, fills the row
 * contents once, then sets each row's button and done/undone marks. Rows are matched to config
 * entries by enumeration position, so UpdateAwards and UpdateBtns rely on ClassCfg enumerating in
 * the same order both times.
 */
using UnityEngine;

public class ClassRwd : WinItem
{
    ActItem[] actItems;
    UIGrid uiGrid;

    protected override void OnInit()
    {
        base.OnInit();
        CSystemEventManager.AddListener(ESystemEventType.EN_Lev_Reward_Update, UpdateData);
        InitItem();
        InitAwards();
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Lev_Reward_Update, UpdateData);
    }

    void InitItem()
    {
        GameObject btnClose = transform.FindChild("Close").gameObject;
        UIEventListener.Get(btnClose).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(WinID.UIActInfo);
        };
    }

    void InitAwards()
    {
        Transform parent = transform.FindChild("Awards/Grid");
        actItems = new ActItem[MonoSingleton<ActDataManager>.instance.ClassCfg.Count];
        Utils.CopyFixNumChild(parent, MonoSingleton<ActDataManager>.instance.ClassCfg.Count);
        for (int i = 0; i < actItems.Length; i++)
        {
            Transform trs = parent.GetChild(i);
            trs.name = i.ToString();
            actItems[i] = trs.GetComponent<ActItem>();
            actItems[i].Init();
        }

        uiGrid = parent.GetComponent<UIGrid>();
        uiGrid.Reposition();
    }

    /// <summary>
    /// Set on the first UpdateAwards call so row contents and click handlers are built only once
    /// per instance; later opens only refresh the buttons.
    /// </summary>
    bool updated;
    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        // UpdateBtns below works from the cached state; a later EN_Lev_Reward_Update event runs it
        // again through UpdateData.
        MonoSingleton<ActDataManager>.instance.LevRewardReq(null);

        UpdateAwards();
        UpdateBtns();
    }

    void UpdateAwards()
    {
        if (updated) { return; }
        updated = true;
        int index = 0;
        foreach (var item in MonoSingleton<ActDataManager>.instance.ClassCfg.Values)
        {
            // A null config entry stops the whole loop, so that row and every later row stay
            // unfilled.
            if (item == null) { return; }
            ActItem Item = actItems[index];
            Item.Open(Parent);

            int[] goods = item.GetProperty<int[]>(PID.GoodsID);
            int[] nums = item.GetProperty<int[]>(PID.Number);
            int levNum = item.GetProperty<int>(PID.Conditions);
            // Every row has exactly two icons, so each ClassCfg entry's GoodsID and Number arrays
            // need at least two elements.
            for (int i = 0; i < Item.Icons.Length; i++)
            {
                SetIcons(Item.Icons[i], goods[i], nums[i]);
            }

            Item.Desc = string.Format(Config.instance.GetTextById(32023), levNum);

            // ID, goods and nums are locals of this iteration, so each row's click handler
            // captures its own config entry.
            int ID = item.GetProperty<int>(PID.ID);
            UIEventListener.Get(Item.Btn).onClick = (GameObject go) =>
            {
                // A second click within 2 seconds is ignored; the fetch is then refused if this
                // row's goods would not fit in the bag.
                if (!Utils.CheckCDWithGray(go, 2f, false)) { return; }
                System.Collections.Generic.List<int> goodsID = new System.Collections.Generic.List<int>();
                System.Collections.Generic.List<int> goodsNum = new System.Collections.Generic.List<int>();
                goodsID.AddRange(goods);
                goodsNum.AddRange(nums);
                if (MonoSingleton<BagDataManager>.instance.IsBagFull(goodsID, goodsNum)) { return; }
                MonoSingleton<ActDataManager>.instance.LevRewardFetchReq(ID);
            };
            ++index;
        }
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

        // Every goods type is scaled by ProduceRate and truncated, e.g. 5 at 1.5 shows ×7.
        Item.Num = string.Format("×{0}", (int)(count * MonoSingleton<CPlayerDataManger>.instance.ProduceRate));
        Item.Icon = iconAtlas;
        Item.Quality = qualityAtlas;
        UIDetail.AddListener(Item.gameObject, () => { return goods.GetInfo(); });
    }

    void UpdateBtns()
    {
        bool isNext = true;
        int index = 0;
        // Iterates key/value pairs because RwdGet is looked up by config key, while index follows
        // the row built at the same enumeration position.
        foreach (var item in MonoSingleton<ActDataManager>.instance.ClassCfg)
        {
            if (MonoSingleton<ActDataManager>.instance.RwdGet(item.Key))
            {
                // Claimed rows cancel the cooldown gray started by the click handler before the
                // button is hidden and the Done mark shown.
                Utils.StopCDWithGray(actItems[index].Btn);
                Utils.ShowButton(actItems[index].Btn, false);
                actItems[index].Done = true;
                actItems[index].UnDone = false;
            }
            else
            {
                int levNum = item.Value.GetProperty<int>(PID.Conditions);
                // When the league level meets the condition but the reward is unclaimed, the
                // button shows and neither mark is set; below the level, the row shows UnDone with
                // no button.
                if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level >= levNum)
                {
                    Utils.ShowButton(actItems[index].Btn, true);
                    actItems[index].Done = false;
                    actItems[index].UnDone = false;
                    // Only the first claimable row scrolls the grid; it passes index + 1, so the
                    // third row passes 3 out of actItems.Length.
                    if (isNext)
                    {
                        isNext = false;
                        uiGrid.GoToItem(UIGrid.Arrangement.Vertical, index + 1, actItems.Length);
                    }
                }
                else
                {
                    Utils.ShowButton(actItems[index].Btn, false);
                    actItems[index].Done = false;
                    actItems[index].UnDone = true;
                }
            }
            index++;
        }
    }

    void UpdateData(object obj)
    {
        // Events that arrive while the panel is inactive are dropped; OnOpen refreshes the buttons
        // anyway.
        if (!gameObject.activeInHierarchy) { return; }
        UpdateBtns();
    }
}
