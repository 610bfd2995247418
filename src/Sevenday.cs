/*
 * Shows a seven-slot reward panel whose slots stand for consecutive days, each bound to a config
 * row keyed 1 to 7 and marked claimed, pending or claimable from the activity manager's day count.
 * Opening the panel sends a data request and draws the cached state at once. The update event
 * redraws the panel when new data arrives, but only while it is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sevenday : WinItem
{
    private const int Num = 7;
    private AwardItem[] awards = new AwardItem[Num];
    private Dictionary<int, Property> sevendayCfg;
    private UIGrid uiGrid;
    private ActSevernDay sevenday;

    protected override void OnInit()
    {
        base.OnInit();
        InitRwds();
        InitItem();
        CSystemEventManager.AddListener(ESystemEventType.EN_Sevenday_Update, UpdateData);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Sevenday_Update, UpdateData);
    }

    private void InitItem()
    {
        GameObject closeObj = transform.FindChild("Close").gameObject;
        UIEventListener.Get(closeObj).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(WinID.UIActInfo);
        };
        
    }

    private void InitRwds()
    {
        Transform rwdTran = transform.FindChild("Awards/Grid");
        uiGrid = rwdTran.GetComponent<UIGrid>();
        for (int i = 0; i < Num; i++)
        {
            // Slots are looked up by the child names 0 to 6 under Awards/Grid, so the prefab must
            // contain exactly these names.
            awards[i] = rwdTran.FindChild((i).ToString()).GetComponent<AwardItem>();
            awards[i].Init();
        }

        // Rows in this table are keyed from 1, matching slot index plus one in UpdateRwds.
        sevendayCfg = Config.instance.GetTable(Config.Table.Sevenday);
        if(sevendayCfg == null)
        {
            Main.LogError("Config: Sevenday read failed!");
        }
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // The reply to this request arrives later through EN_Sevenday_Update; the draw below uses
        // whatever data the manager already holds.
        MonoSingleton<ActDataManager>.instance.SevenDayPresentReq();
        UpdateRwds();
    }

    void UpdateRwds()
    {
        sevenday = MonoSingleton<ActDataManager>.instance.sevenday;
        for (int i = 0; i < Num; i++)
        {
            awards[i].Open(Parent,sevendayCfg[i+1]);
            awards[i].DayNum = string.Format(Config.Instance.GetTextById(32005), (i+1));
            // Slots before allDays are claimed and lose their button, and the rest start disabled.
            // For example, allDays 3 marks slots 0 to 2 done and slots 3 to 6 undone.
            if (i < sevenday.allDays)
            {
                Utils.ShowButton(awards[i].Btn, false);
                awards[i].Done = true;
                awards[i].UnDone = false;
            }
            else
            {
                Utils.SetButtonEanble(awards[i].Btn, false);
                awards[i].Done = false;
                awards[i].UnDone = true;
            }
        }

        // If today's reward is not yet fetched, the slot at index allDays is turned back on as the
        // claimable one. With allDays 3, slot 3 gets an enabled button and neither mark. Assigning
        // onClick replaces any earlier handler, so repeated redraws do not stack requests.
        if (!sevenday.fetchToday)
        {
            var index = sevenday.allDays;
            Utils.SetButtonEanble(awards[index].Btn, true);
            awards[index].Done = false;
            awards[index].UnDone = false;
            UIEventListener.Get(awards[index].Btn).onClick = delegate(GameObject go)
                {
                    MonoSingleton<ActDataManager>.Instance().SevenDayFetchReq();
                };
        }
        // Scrolls the grid so the slot for the current day count is in view.
        uiGrid.GoToItem(UIGrid.Arrangement.Vertical, sevenday.allDays, Num);
    }


    /// <summary>
    /// Skips the redraw while the panel is hidden, because OnOpen redraws on the next show.
    /// </summary>
    private void UpdateData(object obj)
    {
        if (gameObject.activeInHierarchy)
        {
            UpdateRwds();
        }
    }

}
