/*
 * Drives a pray window: it builds three day markers, lights one per pray already counted, and
 * shows a reward popup when the reward event arrives. On opening, it either starts a short tip
 * timer, when both prayInfo.one and prayInfo.second are set, or sends today's pray request inside
 * two daily time windows if the goddess template is set. Listeners are added in OnInit and removed
 * only in OnDestroy, so the handlers first check that the window is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pray :  WinItem
{
    const int DaysNum = 3;
    const int GoodsNum = 3;
    const int tipTime = 2;
    const float frateSec = 1f;
    UISlider uiSlider;
    GameObject tipObj;
    UILabel tip;
    UILabel des;
    int leftTime;

    UISprite[] daysIcon = new UISprite[DaysNum];
    GameObject[] hearts = new GameObject[DaysNum];
    UISprite[] goodsIcon = new UISprite[GoodsNum];
    GameObject[] goodsObj = new GameObject[GoodsNum];

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitDays();
        InitGoods();
        CSystemEventManager.AddListener(ESystemEventType.EN_PRAY_DATA_UPDAET, OnPrayDataUpdate);
        CSystemEventManager.AddListener(ESystemEventType.EN_PRAY_REWARD_EVENT, OnPrayReward);
    }
    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_PRAY_DATA_UPDAET, OnPrayDataUpdate);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_PRAY_REWARD_EVENT, OnPrayReward);
    }
    void InitItem()
    {
        tipObj = transform.FindChild("Tip").gameObject;
        tip = tipObj.transform.FindChild("Tip").GetComponent<UILabel>();
        tip.text = Config.Instance.GetTextById(32031);
        tipObj.SetActive(false);

        des = transform.FindChild("Des").GetComponent<UILabel>();
    }

    void InitDays()
    {
        Transform days = transform.FindChild("Days");

        // CopyFixNumChild runs first so that GetChild(i) below finds DaysNum children to rename
        // and wire up.
        Utils.CopyFixNumChild(days, DaysNum);
        for(int i = 0; i < DaysNum; ++i)
        {
            Transform tr = days.GetChild(i);
            tr.name = i.ToString();
            daysIcon[i] = tr.FindChild("BG").GetComponent<UISprite>();
            hearts[i] = tr.FindChild("Heart").gameObject;
            UILabel day = tr.FindChild("Day").GetComponent<UILabel>();
            day.text = string.Format(Config.Instance.GetTextById(32032), i + 1);
        }
        days.GetComponent<UIGrid>().Reposition();
    }

    void InitGoods()
    {
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (MonoSingleton<ActDataManager>.instance.prayInfo.one && MonoSingleton<ActDataManager>.instance.prayInfo.second)
        {
            OnBeginShow();
        }
        else
        {
            double curTime = TimeMgr.Instance.CurrentSecond;
            double dayZeroTime = MonoSingleton<CGameTimer>.instance.gameCurDayZeroTime;
            // Offsets from the day's zero time, with exclusive bounds: the request goes out only
            // between 43200 and 48600 past it, or between 64800 and 70200 past it.
            if ((curTime > dayZeroTime + 43200 && curTime < dayZeroTime + 48600) ||
                (curTime > dayZeroTime + 64800 && curTime < dayZeroTime + 70200))
            {
                if (MonoSingleton<BeautyDataManager>.instance.TemplateID > 0)
                {
                    MonoSingleton<ActDataManager>.Instance().SendTodayPray();
                }
            }
        }
        UpdateDays();
        UpdateGoods();
    }

    void UpdateDays()
    {
        des.text = string.Format(Config.Instance.GetTextById(32030), DaysNum);
        for (int i = 0; i < DaysNum; ++i)
        {
            // The first prayInfo.num days are lit with a heart and the rest are greyed; num 2
            // lights days 1 and 2 and greys day 3.
            if(i < MonoSingleton<ActDataManager>.instance.prayInfo.num)
            {
                daysIcon[i].color = Color.white;
                hearts[i].SetActive(true);
            }
            else
            {
                Utils.SetButtonColor(daysIcon[i].gameObject, false);
                hearts[i].SetActive(false);
            }
        }
    }
    
    void UpdateGoods()
    {
    }

    public void OnPrayDataUpdate(object obj)
    {
        // Listeners stay registered while the window is hidden, so updates are dropped until
        // OnOpen refreshes the window.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        UpdateDays();
        UpdateGoods();
    }

    public void OnPrayReward(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // The event payload must be an ActPrayRewardInfo; the popup shows a single (ID, num) pair,
        // and only when both values are positive.
        ActPrayRewardInfo info = (ActPrayRewardInfo)obj;
        if(info.ID > 0 && info.num > 0)
        {
            List<int[]> rewardList = new List<int[]>();
            rewardList.Add(new int[2] { info.ID, info.num });
            ShowBagOpenInfo showInfo = new ShowBagOpenInfo(rewardList, 18113, 0, 12103, 0, 0, true);
            UIManager.Instance().OpenWindow(WinID.UIGoods, null, showInfo);
        }
    }

    void OnBeginShow()
    {
        // Cancels any running timer first so that repeated opens do not stack InvokeRepeating
        // calls.
        OnCloseShow();
        leftTime = tipTime;
        // The first tick comes after 0.1 s, then one every frateSec. With tipTime 2, the first
        // tick drops leftTime to 1 and shows the tip, and the second drops it to 0 and hides it,
        // so the tip stays up about one second.
        InvokeRepeating("ShowTipCallBack", 0.1f, frateSec);  
    }

    void ShowTipCallBack()
    {
        // A pray reward already received hides the tip at once.
        if(MonoSingleton<ActDataManager>.instance.PrayReward)
        {
            leftTime = 0;
            OnCloseShow();
            return;
        }
        leftTime--;
        if(leftTime <= 0)
        {
            leftTime = 0;
            OnCloseShow();
        }
        else
        {
            tipObj.SetActive(true);
        }
    }

    void OnCloseShow()
    {
        tipObj.SetActive(false);
        CancelInvoke("ShowTipCallBack");
    }

    void OnDisable()
    {
        // Stops the repeating timer whenever the window is disabled.
        CancelInvoke("ShowTipCallBack");
    }
}
