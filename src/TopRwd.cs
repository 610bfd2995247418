/*
 * Shows four ranked reward tiers read from the activity manager's GradeCfg rows 1 to 4, plus a
 * claim button whose state depends on the player's rank. OnOpen fills the icons and counts and
 * then sets the buttons. The update event only redoes the button step, because the tier contents
 * are assumed unchanged. The explain button formats the end date of the timed activity into a text
 * popup.
 */
using UnityEngine;

public class TopRwd : WinItem
{
    private const int Num = 4;
    private GoodsIconItem[] goodsItems = new GoodsIconItem[Num];

    protected override void OnInit()
    {
        base.OnInit();
        CSystemEventManager.AddListener(ESystemEventType.EN_Top_Reward_Update, UpdateData);
        InitItem();
        InitAwards();
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Top_Reward_Update, UpdateData);
    }

    private void InitItem()
    {
        GameObject closeObj = transform.FindChild("Close").gameObject;
        UIEventListener.Get(closeObj).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(WinID.UIActInfo);
        };
        
        GameObject explainObj = transform.FindChild("BtnExplain").gameObject;
        UIEventListener.Get(explainObj).onClick = delegate(GameObject go)
        {
            // The end date always comes from tier 1's TimeID, whichever tier the player holds.
            int timeID = MonoSingleton<ActDataManager>.instance.GradeCfg[1].GetProperty<int>(PID.TimeID);
            System.DateTime time = TimeMgr.Instance.GetDateTime(timeID,PID.EndTime);
            string desc = string.Format(Config.instance.GetTextById(32036),time.Year,time.Month,time.Day);
            UIManager.Instance().OpenWindow(WinID.UIExplain,null,desc);
        };
    }

    private void InitAwards()
    {
        Transform rwdTran = transform.FindChild("Rwds/Grid");
        for (int i = 0; i < Num; i++)
        {
            Transform rankTran = rwdTran.FindChild(i.ToString());
            // A missing tier child is logged and skipped, which leaves that array entry null.
            if (rankTran == null)
            {
                Main.LogError(string.Format("can not find {0} in Grid",i));
                continue;
            }
            goodsItems[i] = rankTran.GetComponent<GoodsIconItem>();
            goodsItems[i].Init();
        }

        // Repositions once after setup so the grid lays out its four children.
        rwdTran.GetComponent<UIGrid>().Reposition();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        UpdateAwards();
        UpdateBtns();
    }

    void UpdateAwards()
    {
        for (int i = 0; i < Num; i++)
        {
            goodsItems[i].Open(Parent);
            // The value read from GoodsID is passed to SetIcons as the goods id.
            int quality = MonoSingleton<ActDataManager>.instance.GradeCfg[i+1].GetProperty<int>(PID.GoodsID);
            int count = MonoSingleton<ActDataManager>.instance.GradeCfg[i+1].GetProperty<int>(PID.Number);
            SetIcons(goodsItems[i], quality, count);
        }
    }

    void SetIcons(GoodsIconItem Item, int goodsID, int count)
    {
        Item.Open(Parent);
        string icon = null;
        string qualityIcon = null;

        BagGoods rwdBagGood = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsID);
        if (rwdBagGood == null)
        {
            // If the goods cannot be created, the item keeps its previous icon, count and click
            // handler.
            return;
        }
        icon = rwdBagGood.icon;
        qualityIcon = BagGoods.GetIconOfQualityType(rwdBagGood.qualityType);
        // The shown count is scaled by the player's produce rate and then truncated. A count of 10
        // at rate 1.25 gives 12.5, which shows as ×12.
        Item.Num = string.Format("×{0}",(int)(count * (MonoSingleton<CPlayerDataManger>.instance.ProduceRate)));
        Item.Icon = icon;
        Item.Quality = qualityIcon;

        UIEventListener.Get(Item.BtnL).onClick = delegate(GameObject go)
        {
            // Gates repeated clicks with a 2-second grayed cooldown; UpdateBtns clears it through
            // StopCDWithGray.
            if (!Utils.CheckCDWithGray(go,2f,false))
                return;
            MonoSingleton<ActDataManager>.instance.TopRewardFetchReq();
        };
    }

    void UpdateBtns()
    {
        int pos = MonoSingleton<ActDataManager>.instance.MyPos;
        int canGetIndex = -1;
        // Maps rank to a tier: ranks 1 to 3 go to tiers 0 to 2, ranks 4 to 10 share tier 3, and
        // any other rank leaves -1, so no tier is claimable.
        if (pos >=1 && pos <= 3 )
        {
            canGetIndex = pos - 1;
        }
        else if (pos >= 4 && pos <= 10)
        {
            canGetIndex = 3;
        }

        for (int i = 0; i < Num; i++)
        {
            Utils.StopCDWithGray(goodsItems[i].BtnL);
            if (canGetIndex == i)
            {
                // Counts as fetched only when the manager's fetch flag is set and TopRewardEnd()
                // is true; otherwise the claim button stays visible.
                bool fecth = MonoSingleton<ActDataManager>.instance.TopRwdFetch && MonoSingleton<ActDataManager>.instance.TopRewardEnd();
                Utils.ShowButton(goodsItems[i].BtnL,!fecth);
                goodsItems[i].Done = fecth;
                goodsItems[i].UnDone = !fecth;
            }
            else if (i > canGetIndex && canGetIndex != -1)
            {
                // Tiers below the player's own get no button and neither mark. With rank 2 (tier
                // 1), tiers 2 and 3 land here and tier 0 falls to the undone branch.
                Utils.ShowButton(goodsItems[i].BtnL, false);
                goodsItems[i].Done = false;
                goodsItems[i].UnDone = false;
            }
            else
            {
                // Reached by tiers above the player's own and by every tier when the rank maps to
                // -1.
                Utils.ShowButton(goodsItems[i].BtnL, false);
                goodsItems[i].Done = false;
                goodsItems[i].UnDone = true;
            }
        }
    }

    /// <summary>
    /// Only the buttons are refreshed, and only while the panel is active.
    /// </summary>
    private void UpdateData(object obj)
    {
        if (gameObject.activeInHierarchy)
        {
            UpdateBtns();
        }
    }
}
