/*
 * Shows the activity-dungeon window as a grid of rows, one row per route, each with three dungeon
 * slots that show stars, energy cost, required level and an enter button. UIActivityDun.Refresh
 * sorts the active zone's routes and opens one visible row per route through
 * UIActiveDunItem.OnOpen, which fills the widgets and enables the buttons. While the window is
 * open, RefreshTime runs every second to update each shown countdown, and it rebuilds the list
 * once any countdown reaches zero. A slot click goes back to the window's OnItemClicked, which
 * stores the selection in MapScene's static fields and then either enters the dungeon or passes it
 * to BattlePath.
 */
using Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One grid row bound to a RouteItem; the child groups _Dun1, _Dun2 and _Dun3 show listDun entries
/// 0, 1 and 2.
/// </summary>
public class UIActiveDunItem : DragItem
{
    UILabel lblName;
    UILabel enterTimes;
    UISprite dunBk;

    UILabel dunLevel1;
    UILabel dunLevel2;
    UILabel dunLevel3;
    CStar dunStar1;
    CStar dunStar2;
    CStar dunStar3;
    UILabel dunStrength1;
    UILabel dunStrength2;
    UILabel dunStrength3;
    GameObject dunBtn1;
    GameObject dunBtn2;
    GameObject dunBtn3;
    UILabel leftTime;
    GameObject openFlag; // 存在副本: 没开放

    /// <summary>
    /// Route from the latest OnOpen; LeftTime and the three click handlers read it, so OnOpen must
    /// set it before either of them runs.
    /// </summary>
    RouteItem data;

    public string Name
    {
        set
        {
            lblName.text = value;
        }
    }

    /// <summary>
    /// Zero or fewer entries left are prefixed with an NGUI red colour tag; text 18019 is a format
    /// string that receives the count.
    /// </summary>
    public int EnterTimes
    {
        set
        {
            if (value <= 0)
            {
                enterTimes.text = "[ff0000]" + string.Format(Config.instance.GetTextById(18019), value);
            }
            else
            {
                enterTimes.text = string.Format(Config.instance.GetTextById(18019), value);
            }
        }
    }

    public string DunBk
    {
        set
        {
            dunBk.spriteName = value;
        }
    }

    /// <summary>
    /// The required level turns red when the league level is below it, e.g. a requirement of 30
    /// with league level 25 gives "[ff0000]Lv.30". DunLevel2 and DunLevel3 apply the same rule to
    /// their slots.
    /// </summary>
    public int DunLevel1
    {
        set
        {
            if (CPlayerDataManger.Instance().leagueBasicInfo.league_level < value)
            {
                dunLevel1.text = "[ff0000]Lv." + value;
            }
            else
            {
                dunLevel1.text = "Lv." + value;
            }
        }
    }
    public int DunLevel2
    {
        set
        {
            if (CPlayerDataManger.Instance().leagueBasicInfo.league_level < value)
            {
                dunLevel2.text = "[ff0000]Lv." + value;
            }
            else
            {
                dunLevel2.text = "Lv." + value;
            }
        }
    }
    public int DunLevel3
    {
        set
        {
            if (CPlayerDataManger.Instance().leagueBasicInfo.league_level < value)
            {
                dunLevel3.text = "[ff0000]Lv." + value;
            }
            else
            {
                dunLevel3.text = "Lv." + value;
            }
        }
    }
    public int DunStar1
    {
        set
        {
            dunStar1.SetStar(value);
        }
    }
    public int DunStar2
    {
        set
        {
            dunStar2.SetStar(value);
        }
    }
    public int DunStar3
    {
        set
        {
            dunStar3.SetStar(value);
        }
    }
    /// <summary>
    /// The energy cost turns red only when pve_energy is lower, e.g. a cost of 12 with 10 energy;
    /// equal values show plain.
    /// </summary>
    public int DunStrength1
    {
        set
        {
            if (CPlayerDataManger.Instance().leagueBasicInfo.pve_energy < value)
            {
                dunStrength1.text = "[ff0000]" + value;
            }
            else
            {
                dunStrength1.text = value.ToString();
            }
        }
    }
    public int DunStrength2
    {
        set
        {
            if (CPlayerDataManger.Instance().leagueBasicInfo.pve_energy < value)
            {
                dunStrength2.text = "[ff0000]" + value;
            }
            else
            {
                dunStrength2.text = value.ToString();
            }
        }
    }
    public int DunStrength3
    {
        set
        {
            if (CPlayerDataManger.Instance().leagueBasicInfo.pve_energy < value)
            {
                dunStrength3.text = "[ff0000]" + value;
            }
            else
            {
                dunStrength3.text = value.ToString();
            }
        }
    }

    /// <summary>
    /// OnOpen computes the enable state; the setter only forwards it to Utils.SetButtonEanble.
    /// </summary>
    public bool DunBtn1
    {
        set
        {
            Utils.SetButtonEanble(dunBtn1, value);
        }
    }
    public bool DunBtn2
    {
        set
        {
            Utils.SetButtonEanble(dunBtn2, value);
        }
    }
    public bool DunBtn3
    {
        set
        {
            Utils.SetButtonEanble(dunBtn3, value);
        }
    }

    /// <summary>
    /// The label style comes from data.downTime's type, not from value: not-started shows text
    /// 18020 in red and shows openFlag, while starting shows text 18011 and hides it. Any other
    /// type leaves both the label and the flag unchanged.
    /// </summary>
    public int LeftTime
    {
        set
        {
            if (data.downTime.eDownTimeType == EDownTimeType.ETimeNoStart)
            {
                leftTime.text = "[ff0000]" + Config.Instance.GetTextById(18020) + ":" + Utils.FormatTime(value);
                openFlag.SetActive(true);
            }
            else if (data.downTime.eDownTimeType == EDownTimeType.ETimeStarting)
            {
                leftTime.text = Config.Instance.GetTextById(18011) + ":" + Utils.FormatTime(value);
                openFlag.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Widgets are found by child name, so the prefab needs _Name, _Times, spriteBg, _LeftTime,
    /// _OpenFlag, and _Dun1 to _Dun3, each holding _Strength, _Star, _Btn and _Level.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();

        lblName = transform.FindChild("_Name").GetComponent<UILabel>();
        enterTimes = transform.FindChild("_Times").GetComponent<UILabel>();
        dunBk = transform.FindChild("spriteBg").GetComponent<UISprite>();

        Transform dun1 = transform.FindChild("_Dun1");
        dunStrength1 = dun1.FindChild("_Strength").GetComponent<UILabel>();
        dunStar1 = dun1.FindChild("_Star").GetComponent<CStar>();
        dunBtn1 = dun1.FindChild("_Btn").gameObject;
        dunLevel1 = dun1.FindChild("_Level").GetComponent<UILabel>();
        RegDraggableButton(dunBtn1);
        // The lambda reads the data field at click time, so it uses the route from the latest
        // OnOpen; the click does nothing when Parent is not a UIActivityDun.
        UIEventListener.Get(dunBtn1).onClick = (go) =>
        {
            UIActivityDun parent = Parent as UIActivityDun;
            if (parent)
            {
                parent.OnItemClicked(go, data);
            }
        };

        Transform dun2 = transform.FindChild("_Dun2");
        dunStar2 = dun2.FindChild("_Star").GetComponent<CStar>();
        dunStrength2 = dun2.FindChild("_Strength").GetComponent<UILabel>();
        dunBtn2 = dun2.FindChild("_Btn").gameObject;
        dunLevel2 = dun2.FindChild("_Level").GetComponent<UILabel>();
        RegDraggableButton(dunBtn2);
        UIEventListener.Get(dunBtn2).onClick = (go) =>
        {
            UIActivityDun parent = Parent as UIActivityDun;
            if (parent)
            {
                parent.OnItemClicked(go, data);
            }
        };

        Transform dun3 = transform.FindChild("_Dun3");
        dunStar3 = dun3.FindChild("_Star").GetComponent<CStar>();
        dunStrength3 = dun3.FindChild("_Strength").GetComponent<UILabel>();
        dunBtn3 = dun3.FindChild("_Btn").gameObject;
        dunLevel3 = dun3.FindChild("_Level").GetComponent<UILabel>();
        RegDraggableButton(dunBtn3);
        UIEventListener.Get(dunBtn3).onClick = (go) =>
        {
            UIActivityDun parent = Parent as UIActivityDun;
            if (parent)
            {
                parent.OnItemClicked(go, data);
            }
        };

        leftTime = transform.FindChild("_LeftTime").GetComponent<UILabel>();
        openFlag = transform.FindChild("_OpenFlag").gameObject;
    }

    /// <summary>
    /// Needs args[0] to be a RouteItem; with no args or another type it logs and returns before
    /// touching any widget.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        if (args.Length < 1)
        {
            Main.LogError("Call Open must with data param");
            return;
        }

        data = args[0] as RouteItem;
        if (data == null)
        {
            Main.LogError("Call Open must with data param");
            return;
        }

        // The slots below read listDun indices 0 to 2; this check logs a different count but does
        // not return.
        if (data.listDun.Count != 3)
        {
            Main.LogError("count num is wrong");
        }

        // 名字
        Name = Config.Instance.GetTextById(Config.Instance.GetColumn<int>(Config.Table.AreaScene, data.routeID, PID.Name));

        // 剩余进入次数
        EnterTimes = data.enterTimeRemained;
        // 背景
        DunBk = Config.instance.GetColumn<string>(Config.Table.ActivityDunBG, data.routeID, PID.Name, string.Empty);

        // 星星
        DunStar1 = data.listDun[0].starNum;
        DunStar2 = data.listDun[1].starNum;
        DunStar3 = data.listDun[2].starNum;

        // 体力
        DunStrength1 = data.listDun[0].energyCost;
        DunStrength2 = data.listDun[1].energyCost;
        DunStrength3 = data.listDun[2].energyCost;

        // 等级
        DunLevel1 = ISingleton<ConditionConfig>.Instance().GetLevelByID(data.listDun[0].condtionID);
        DunLevel2 = ISingleton<ConditionConfig>.Instance().GetLevelByID(data.listDun[1].condtionID);
        DunLevel3 = ISingleton<ConditionConfig>.Instance().GetLevelByID(data.listDun[2].condtionID);

        // 剩余时间
        LeftTime = data.downTime.showDownTime;

        // A slot's button is enabled only when the league level reaches the slot's required level,
        // at least one entry is left and the countdown is in the starting state. For example,
        // level 32 against a requirement of 30, with 2 entries left while starting, enables it.
        bool btn1 = CPlayerDataManger.Instance().leagueBasicInfo.league_level >= ISingleton<ConditionConfig>.Instance().GetLevelByID(data.listDun[0].condtionID);
        bool btn2 = CPlayerDataManger.Instance().leagueBasicInfo.league_level >= ISingleton<ConditionConfig>.Instance().GetLevelByID(data.listDun[1].condtionID);
        bool btn3 = CPlayerDataManger.Instance().leagueBasicInfo.league_level >= ISingleton<ConditionConfig>.Instance().GetLevelByID(data.listDun[2].condtionID);

        DunBtn1 = btn1 && data.enterTimeRemained > 0 && data.downTime.eDownTimeType == EDownTimeType.ETimeStarting;
        DunBtn2 = btn2 && data.enterTimeRemained > 0 && data.downTime.eDownTimeType == EDownTimeType.ETimeStarting;
        DunBtn3 = btn3 && data.enterTimeRemained > 0 && data.downTime.eDownTimeType == EDownTimeType.ETimeStarting;
    }

    /// <summary>
    /// RefreshTime calls this every second; the value comes from routeItem, but LeftTime still
    /// picks the style from the data field set by OnOpen.
    /// </summary>
    public void UpdateLeftTime(RouteItem routeItem)
    {
        LeftTime = routeItem.downTime.showDownTime;
    }
}

/// <summary>
/// Window that owns the rows, keeps their countdowns ticking and turns slot clicks into dungeon
/// entry.
/// </summary>
public class UIActivityDun : UIWin
{
    UIActiveDunItem[] items;
    public Action<int, int> OnClicked;

    protected override void OnInit()
    {
        InitItem();
        InitNetwork();
        OnPlayOpenAnimEnd = () =>
        {
        };
    }

    private void InitNetwork()
    {
    }

    private void InitItem()
    {
        UIGrid grid = gameObject.GetComponentInChildren<UIGrid>();
        // The grid's children are fixed to 8 before the rows are collected, so the length of items
        // caps how many routes Refresh can show.
        Utils.CopyFixNumChild(grid.transform, 8);
        items = grid.GetComponentsInChildren<UIActiveDunItem>();
        foreach (UIActiveDunItem item in items)
            item.Init();
        grid.Reposition();

        UIEventListener.Get(transform.Find("Close").gameObject).onClick = (obj) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
    }

    /// <summary>
    /// The slot is found from the clicked button's parent name: _Dun1 and _Dun2 are matched by
    /// name, and anything else counts as slot 3. Only a dungeon state of EN_CSDS_OPEN enters the
    /// dungeon; any other state goes to BattlePath.DealCanNotComeInScene.
    /// </summary>
    public void OnItemClicked(GameObject go, RouteItem data)
    {
        MapScene.selRouteID = data.routeID;
        MapScene.selZoneID = DunData.activeDunZonID;
        if (go.transform.parent.name.Equals("_Dun1"))
        {
            MapScene.selDunID = data.listDun[0].dunID;
            MapScene.selRouteIndex = data.listDun[0].routeIndex;
        }
        else if (go.transform.parent.name.Equals("_Dun2"))
        {
            MapScene.selDunID = data.listDun[1].dunID;
            MapScene.selRouteIndex = data.listDun[1].routeIndex;
        }
        else
        {
            MapScene.selDunID = data.listDun[2].dunID;
            MapScene.selRouteIndex = data.listDun[2].routeIndex;
        }
        // The lookup uses the zone, route and dungeon IDs just stored in MapScene, so those
        // assignments must come first.
        DunItem item = DunData.instance.FindDunItem(DunData.instance.FindRoute(MapScene.selZoneID, MapScene.selRouteID), MapScene.selDunID);
        DunData.instance.UpdateActiveDunState(item);
        if (item.state != DunState.EN_CSDS_OPEN)
        {
            BattlePath.DealCanNotComeInScene(item);
        }
        else
            MapScene.CurrentScene.EnterDun();
    }

    protected override void OnOpen(params object[] args)
    {
        Refresh();
        // Runs RefreshTime at once and then every second until OnClose cancels it.
        InvokeRepeating("RefreshTime", 0, 1f);
    }

    protected override void OnClose()
    {
        CancelInvoke("RefreshTime");
    }

    void Refresh()
    {
        List<RouteItem> tempList = DunData.Instance().dictZoneID2Data[DunData.activeDunZonID].listRoute;
        // Sorts the shared route list in place by the first dungeon's required level, then by that
        // dungeon's ID. For example, two routes at level 20 with IDs 105 and 103 put the route
        // with 103 first. RefreshTime indexes tempList by row position, so it depends on this
        // order.
        tempList.Sort(delegate(RouteItem route1, RouteItem route2)
        {
            int level1 = DunData.Instance().GetNeedLevel(route1.listDun[0]);
            int level2 = DunData.Instance().GetNeedLevel(route2.listDun[0]);

            int unioId1 = route1.listDun[0].dunID;
            int unioId2 = route2.listDun[0].dunID;

            if (level1 != level2)
            {
                return level1 - level2;
            }
            return unioId1 - unioId2;
        });
       
        int routeCount = tempList.Count;

        // With more routes than rows, the method logs and returns without changing any row.
        if (routeCount > items.Length)
        {
            Main.LogError("too many activity!!!");
            return;
        }

        for (int i = 0; i < items.Length; i++)
        {
            UIActiveDunItem item = items[i];
            if (i >= routeCount)
            {
                item.gameObject.SetActive(false);
                continue;
            }
            
            // Down times are updated before the visibility check, so ETimeNoVisible reflects the
            // current time.
            DunData.Instance().UpdateDownTime(tempList[i]);
            
            if (tempList[i].downTime.eDownTimeType == EDownTimeType.ETimeNoVisible)
            {
                item.gameObject.SetActive(false);
                continue;
            }

            item.gameObject.SetActive(true);
            item.Open(this, tempList[i]);
        }
        // Lays out the grid again after rows were shown or hidden.
        items[0].transform.parent.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Row i pairs with tempList[i], the order Refresh left, and hidden rows are skipped. When any
    /// shown countdown is zero or below, a full Refresh re-sorts the routes, updates which rows are
    /// visible and reopens them with their new state.
    /// </summary>
    void RefreshTime()
    {
        bool refreshFlag = false;
        List<RouteItem> tempList = DunData.Instance().dictZoneID2Data[DunData.activeDunZonID].listRoute;
        for (int i = 0; i < items.Length; i++)
        {
            UIActiveDunItem item = items[i];
            if (!item.gameObject.activeSelf)
                continue;

            DunData.Instance().UpdateDownTime(tempList[i]);
            item.UpdateLeftTime(tempList[i]);

            if (tempList[i].downTime.showDownTime <= 0)
            {
                refreshFlag = true;
            }
        }

        if (refreshFlag)
        {
            Refresh();
        }
    }
}
