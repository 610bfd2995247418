/*
 * Shows a window of activity buttons built from the activities config table, one button per table
 * row, each tagged by storing its activity id as the GameObject name. OnInit builds the buttons
 * and subscribes the event overload of UpdateBtns to a set of system events. OnOpen, and each of
 * those events while the window is active, recompute every button's visibility and badge from the
 * activity data singletons and then re-lay the grid. A click parses the id back from the button
 * name and opens the matching detail window. The static helpers let other code open the sign-in or
 * world-welfare page without this window.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UIAct : UIWin
{
    /// <summary>
    /// Parent of the cloned button items; child index i is the item stored at btns[i].
    /// </summary>
    private Transform grid;
    private UIGrid uiGrid;
    /// <summary>
    /// One entry per activities-table row, in the order the table's values enumerate; its length
    /// bounds the loops in UpdateBtns and PlayAnim.
    /// </summary>
    private ActBtn[] btns;

    protected override void OnInit()
    {
        base.OnInit();
        InitListeners();
        InitItem();
        InitBtns();
        // Runs after the window's open animation finishes and advances the guide by its icon-click
        // step.
        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickIcon);
        };
    }

    private void InitListeners()
    {
        // Every event here routes to the object-taking UpdateBtns overload, which refreshes only
        // while the window is active in the hierarchy; this list must stay mirrored in Destroy so
        // no handler outlives the window.
        CSystemEventManager.AddListener(ESystemEventType.EN_Sevenday_Update, UpdateBtns);
        CSystemEventManager.AddListener(ESystemEventType.OnlineRwdCanGet, UpdateBtns);
        CSystemEventManager.AddListener(ESystemEventType.EN_Online_Reward_Update, UpdateBtns);
        CSystemEventManager.AddListener(ESystemEventType.EN_Everyday_Sign_Update, UpdateBtns);
        CSystemEventManager.AddListener(ESystemEventType.EN_Everyday_Reward_Update, UpdateBtns);
        CSystemEventManager.AddListener(ESystemEventType.EN_Lev_Reward_Update, UpdateBtns);
        CSystemEventManager.AddListener(ESystemEventType.EN_Login_Reward_Update, UpdateBtns);
        CSystemEventManager.AddListener(ESystemEventType.EN_Top_Reward_Update, UpdateBtns);
        CSystemEventManager.AddListener(ESystemEventType.EN_WelfareOfWorld_Update, UpdateBtns);
        CSystemEventManager.AddListener(ESystemEventType.EN_WinSton_Update, UpdateBtns);
        CSystemEventManager.AddListener(ESystemEventType.UpdateInvestment, UpdateBtns);

    }

    /// <summary>
    /// Unity calls this when the window object is destroyed; dropping the listeners here stops the
    /// event manager from calling UpdateBtns on a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        Destroy();
    }

    private void Destroy()
    {
        // Each removal pairs with one AddListener in InitListeners; an event added there but not
        // removed here would keep calling into this object.
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Sevenday_Update, UpdateBtns);
        CSystemEventManager.RemoveListener(ESystemEventType.OnlineRwdCanGet, UpdateBtns);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Online_Reward_Update, UpdateBtns);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Everyday_Sign_Update, UpdateBtns);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Everyday_Reward_Update, UpdateBtns);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Lev_Reward_Update, UpdateBtns);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Login_Reward_Update, UpdateBtns);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Top_Reward_Update, UpdateBtns);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_WelfareOfWorld_Update, UpdateBtns);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_WinSton_Update, UpdateBtns);
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateInvestment, UpdateBtns);
    }

    private void InitItem()
    {
        GameObject close = transform.FindChild("Close").gameObject;
        // The Close child closes this window through UIManager rather than destroying it, so the
        // listeners stay registered.
        UIEventListener.Get(close).onClick = (go) => { UIManager.Instance().CloseWindow(this); };
    }

    private void InitBtns()
    {
        grid = transform.FindChild("Btns/Grid");
        var activitys = Config.instance.GetTable(Config.Table.Activities);
        // With no activities table the method returns before btns and uiGrid are assigned.
        if (activitys == null)
            return;

        btns = new ActBtn[activitys.Count];
        // The loop below reads grid.GetChild(index) for every row, so after this call the grid
        // must hold at least activitys.Count children.
        Utils.CopyFixNumChild(grid, activitys.Count);
        int index = 0;
        foreach (var table in activitys.Values)
        {
            var temp = grid.GetChild(index);
            btns[index] = temp.GetComponent<ActBtn>();
            btns[index].Init();
            // NameID is a text id, resolved to display text through GetTextById below; the icon
            // falls back to an empty string when the row has none.
            int name = table.GetProperty<int>(PID.NameID);
            string icon = table.GetProperty<string>(PID.Icon, string.Empty);
            int act = table.GetProperty<int>(PID.ActID);

            btns[index].Name = Config.instance.GetTextById(name);
            btns[index].Icon = icon;
            // The activity id becomes the object name, and UpdateBtns and OnButton recover it with
            // int.TryParse; a row whose ActID is 3 yields a button named "3".
            btns[index].gameObject.name = act.ToString();

            // All buttons share one click handler and are told apart only by their object names.
            UIEventListener.Get(btns[index].gameObject).onClick = OnButton;
            index++;
        }
        uiGrid = grid.GetComponent<UIGrid>();
        // Laid out once here after every item is filled; UpdateBtns lays the grid out again
        // whenever visibility changes.
        uiGrid.Reposition();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Refreshing before PlayAnim matters because PlayAnim reads each button's activeSelf to
        // decide which ones animate.
        UpdateBtns();
        PlayAnim();
    }

    /// <summary>
    /// Sets each button's active state and its Num badge, where an empty string clears the badge
    /// and a number shows how many items are pending. A button whose name doesn't parse as an int,
    /// or whose id matches no case, is left as it was.
    /// </summary>
    private void UpdateBtns()
    {
        for (int i = 0; i < btns.Length; i++)
		{
            int type;
            if (int.TryParse(btns[i].gameObject.name, out type))
            {
                switch ((UIActType)type)
                {
                    case UIActType.Sevenday:
                        // Hidden once the seven-day activity has ended; otherwise the badge reads
                        // "1" until today's reward is fetched.
                        if (!MonoSingleton<ActDataManager>.instance.SevenDayEnd)
                        {
                            btns[i].gameObject.SetActive(true);

                            if (MonoSingleton<ActDataManager>.instance.sevenday.fetchToday)
                                btns[i].Num = string.Empty;
                            else btns[i].Num = "1";
                        }
                        else
                            btns[i].gameObject.SetActive(false);
                        break;

                    case UIActType.Everyday:
                        btns[i].gameObject.SetActive(true);
                        // Always shown; the badge reads "1" until today's sign-in is done.
                        if (MonoSingleton<ActDataManager>.instance.everyDayInfo.signToday)
                            btns[i].Num = string.Empty;
                        else btns[i].Num = "1";
                        break;

                    case UIActType.Online:
                        // State 2 hides the button, state 0 shows it without a badge, and any
                        // other state shows it with "1".
                        if (MonoSingleton<ActDataManager>.instance.onlineReward.state == 2)
                            btns[i].gameObject.SetActive(false);
                        else
                        {
                            btns[i].gameObject.SetActive(true);
                            if (MonoSingleton<ActDataManager>.instance.onlineReward.state == 0)
                                btns[i].Num = string.Empty;
                            else btns[i].Num = "1";
                        }
                        break;

                    case UIActType.ClassRwd:
                        btns[i].gameObject.SetActive(true);

                        // The badge carries the count itself, so a ShowCount of 3 shows "3"; zero
                        // or a negative count clears it.
                        int count = MonoSingleton<ActDataManager>.instance.ShowCount();
                        if (count > 0)
                            btns[i].Num = count.ToString();
                        else btns[i].Num = string.Empty;
                        break;

                    case UIActType.LandRwd:
                        // Hidden when ShowLoginReward is false; when shown, the badge reads "1"
                        // until LoginRwdFetch becomes true.
                        if (!MonoSingleton<ActDataManager>.instance.ShowLoginReward())
                            btns[i].gameObject.SetActive(false);
                        else
                        {
                            btns[i].gameObject.SetActive(true);
                            if (MonoSingleton<ActDataManager>.instance.LoginRwdFetch)
                                btns[i].Num = string.Empty;
                            else btns[i].Num = "1";
                        }
                        break;

                    case UIActType.TopRwd:
                        btns[i].gameObject.SetActive(true);
                        // The badge appears only when the reward is not yet fetched, MyPos is
                        // positive and TopRewardEnd returns true; any one failing clears it, e.g.
                        // MyPos 0 gives no badge.
                        if (MonoSingleton<ActDataManager>.instance.TopRwdFetch || MonoSingleton<ActDataManager>.instance.MyPos <= 0
                            || !MonoSingleton<ActDataManager>.instance.TopRewardEnd())
                            btns[i].Num = string.Empty;
                        else
                            btns[i].Num = "1";
                        break;
                    case UIActType.WelfareOfWorld:
                        // The required league level is read from the SystemLev table; players
                        // below it get a hidden button with no badge.
                        int worldLev = Config.Instance.GetColumn<int>(Config.Table.SystemLev, 31, PID.Level);
                        if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level >= worldLev)
                        {
                            btns[i].gameObject.SetActive(true);
                            double curr = TimeMgr.Instance.CurrentSecond;
                            double zero = MonoSingleton<CGameTimer>.instance.gameCurDayZeroTime;
                            // Two windows counted in seconds from the game day's zero time, both
                            // exclusive: 13 to 16 hours and 19 to 22 hours after it. Zero plus 14
                            // × 3600 = 50400 seconds falls in the first, while exactly 16 × 3600
                            // falls in neither. OnButton and TryTopenWelfareOfWorld repeat these
                            // bounds, so all three must change together.
                            if ((curr > zero + 13 * 3600 && curr < zero + 16 * 3600) ||
                                (curr > zero + 19 * 3600 && curr < zero + 22 * 3600))
                            {
                                btns[i].Num = "1";
                                // The welfare data request is sent on every refresh that lands
                                // inside a window, not only the first one.
                                MonoSingleton<ActDataManager>.instance.WelfareOfWorldReq();
                            }
                            else btns[i].Num = string.Empty;
                        }
                        else
                        {
                            btns[i].Num = string.Empty;
                            btns[i].gameObject.SetActive(false);
                        }
                        break;
                    case UIActType.WinStone:
                        if (MonoSingleton<ActiveRewardData>.instance.IsWinStoneAvailable())
                        {
                            btns[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            btns[i].gameObject.SetActive(false);
                        }
                        // This button never carries a badge, whichever way its visibility goes.
                        btns[i].Num = string.Empty;
                        break;
                    case UIActType.Investment:
                        int opened = MonoSingleton<InvestmentManager>.Instance().CountOfOpened();
                        int fetchable = MonoSingleton<InvestmentManager>.Instance().CountOfFetchable();
                        int invested = MonoSingleton<InvestmentManager>.Instance().CountOfInvested();
                        // The badge shows the fetchable count, and the button is shown when at
                        // least one entry is opened or invested.
                        btns[i].Num = fetchable > 0 ? fetchable.ToString() : string.Empty;
                        if (opened > 0 || invested > 0)
                            NGUITools.SetActive(btns[i].gameObject, true);
                        else
                            NGUITools.SetActive(btns[i].gameObject, false);
                        // A for loop's variable is shared by every iteration, so the lambda gets
                        // this per-iteration copy; capturing i would read a later value when the
                        // reply arrives.
                        int pos = i;
                        // Whatever type the reply carries, the callback shows the button, so a
                        // hide set just above can be reversed once the request returns.
                        MonoSingleton<InvestmentManager>.Instance().Request((Investment.Type t) =>
                        {
                            NGUITools.SetActive(btns[pos].gameObject, true);
                        });
                        break;
                    case UIActType.Gift:
                        // Always shown and never badged.
                        btns[i].Num = string.Empty;
                        btns[i].gameObject.SetActive(true);
                        break;
                }
            }
		}
        uiGrid.Reposition();
        // Scrolling to a grid item happens only when the base class's FromOpen flag is set;
        // event-driven refreshes only re-lay the grid.
        if (FromOpen)
            uiGrid.GoToItem(UIGrid.Arrangement.Vertical, 1, 10);
    }

    /// <summary>
    /// The first six activity types open UIActInfo with the type as the first argument, which
    /// UIActInfo.OnOpen casts back to pick the page; the last three open their own windows. Names
    /// that don't parse, or match no case, do nothing.
    /// </summary>
    private void OnButton(GameObject go)
    {
        int type;
        if (int.TryParse(go.name, out type))
        {
            switch ((UIActType)type)
            {
                case UIActType.Sevenday:
                    UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.Sevenday);
                    break;
                case UIActType.Everyday:
                    UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.Everyday);
                    break;
                case UIActType.Online:
                    UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.Online);
                    break;
                case UIActType.ClassRwd:
                    UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.ClassRwd);
                    break;
                case UIActType.LandRwd:
                    UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.LandRwd);
                    break;
                case UIActType.TopRwd:
                    UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.TopRwd);
                    break;
                case UIActType.WelfareOfWorld:
                    // Same level and time-window checks as UpdateBtns; the trailing bool tells
                    // UIActInfo whether now is inside a window, and below the required level
                    // nothing opens.
                    int worldLev = Config.Instance.GetColumn<int>(Config.Table.SystemLev, 31, PID.Level);
                    if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level >= worldLev)
                    {
                        double curr = TimeMgr.Instance.CurrentSecond;
                        double zero = MonoSingleton<CGameTimer>.instance.gameCurDayZeroTime;
                        if ((curr > zero + 13 * 3600 && curr < zero + 16 * 3600) ||
                            (curr > zero + 19 * 3600 && curr < zero + 22 * 3600))
                            UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.WelfareOfWorld, true);
                        else
                            UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.WelfareOfWorld, false);
                    }
                    break;
                case UIActType.WinStone:
                    UIManager.Instance().OpenWindow(WinID.UIWinStone);
                    break;
                case UIActType.Investment:
                    UIManager.Instance().OpenWindow(WinID.UIInvestment);
                    break;
                case UIActType.Gift:
                    UIManager.Instance().OpenWindow(WinID.UIGift);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// When the window is inactive the refresh is skipped; OnOpen catches up by refreshing on the
    /// next open.
    /// </summary>
    private void UpdateBtns(object obj)
    {
        if (this.gameObject.activeInHierarchy)
            UpdateBtns();
    }

    /// <summary>
    /// Reports through cb whether today's sign-in is done: true when already signed, false after
    /// opening the Everyday page with its flag set. Both the window and cb run inside the
    /// HasSignedToday callback, so they happen only when that callback is called; cb may be null.
    /// </summary>
    public static void TryToOpenSignGUI(Action<bool> cb)
    {
        bool isSignIn = true;
        MonoSingleton<ActDataManager>.Instance().HasSignedToday(signed =>
        {
            if (!signed)
            {
                UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.Everyday, true);
                isSignIn = false;
            }
            if (cb != null) 
            {
                cb(isSignIn);
            }
        });
    }

    /// <summary>
    /// Unlike the button path, this opens the page only inside a time window and only after
    /// WelfareOfWorldReq calls back. Below the required level, or outside both windows, it does
    /// nothing.
    /// </summary>
    public static void TryTopenWelfareOfWorld()
    {
        double curr = TimeMgr.Instance.CurrentSecond;
        double zero = MonoSingleton<CGameTimer>.instance.gameCurDayZeroTime;
        int worldLev = Config.Instance.GetColumn<int>(Config.Table.SystemLev, 31, PID.Level);
        if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level < worldLev) return;
        if ((curr > zero + 13 * 3600 && curr < zero + 16 * 3600) ||
            (curr > zero + 19 * 3600 && curr < zero + 22 * 3600))
        {
            MonoSingleton<ActDataManager>.instance.WelfareOfWorldReq(() =>
            {
                UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.WelfareOfWorld, true);
            });
        }
    }

    /// <summary>
    /// Staggers the open animations: buttons that are both visible in the Btns panel and active get
    /// delays of itemAnimInterval × 0, 1, 2 and so on, in array order; e.g. with an interval of 0.1
    /// the third such button waits 0.2. All other buttons get -1.
    /// </summary>
    private void PlayAnim()
    {
        UIPanel p_actp = transform.FindChild("Btns").GetComponent<UIPanel>();
        // Without a UIPanel on Btns, no delays are set and no animation plays.
        if (!p_actp)
            return;

        int index = 0;
        for (int i = 0; i < btns.Length; i++)
        {
            ActBtn btn = btns[i];
            if (p_actp.IsVisible(btn.Bg) && btn.gameObject.activeSelf)
            {
                btn.AnimDelay = itemAnimInterval * index;
                ++index;
            }
            else
                btn.AnimDelay = -1;
        }

        ActiveItems.Clear();
        // Every button is handed to the base list, including those whose delay is -1.
        ActiveItems.AddRange(btns);
        PlayItemsAnim(false);
    }
}
