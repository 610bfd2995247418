/*
 * Runs the series-kill opponent screen: it fetches the day's opponent list and counters from
 * PVPDataManager, builds up to ten opponent rows, starts fights, sells extra list refreshes and
 * hands out yesterday's reward. OnInit wires the widgets through InitItem and must come first,
 * because the property setters and TenKill write to those widgets. OnOpen calls Refresh, which
 * runs at most once per 600 seconds and feeds AnalyticalServerData; that sets the counters, then
 * calls UpdateTargets. Each row's GameObject is renamed to its league id, and Fight,
 * OnFightResult, SetResult and DisplayPlayerInfo parse that name back to find the opponent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HeroEraProto;


public class UITabSeries : UIWin
{
    /// <summary>
    /// Holds row GameObjects by row index and is cleared and refilled by UpdateTargets. The static
    /// MaxCount is initialized before this instance field, so the array has 10 slots.
    /// </summary>
    private GameObject[] btnFights = new GameObject[MaxCount];
    static readonly int MaxCount = 10;
    private List<int> targetIDs = new List<int>();

    /// <summary>
    /// Measured in seconds and compared with Time.time in Refresh, so the screen refetches at most
    /// once every ten minutes however often it is opened.
    /// </summary>
    const int AUTOREFRESHINTERVAL = 600;
    /// <summary>
    /// Walks the children of targetRoot in order and pairs the n-th child with the n-th server
    /// entry. Children beyond the data or beyond MaxCount are hidden. The counters and leagueDic
    /// are reset first, so a rebuilt list carries no state from the previous one. Each row's flag
    /// goes into result and picks its look and click handler: 0 starts a fight, 1 shows the win
    /// mark and adds to winCount, 2 shows the loss mark, and 3 greys the row out and only shows a
    /// tip.
    /// </summary>
    private void UpdateTargets(List<AraneRankProp> tempObj)
    { 
        try
        {
            
            Array.Clear(btnFights, 0, btnFights.Length);
            leagueDic.Clear();
            winCount = 0;
            int itemIdx = 0;

            foreach (Transform item in targetRoot.transform)
            {
                // Every child is re-enabled before the bounds check, so rows greyed out by flag 3
                // on an earlier build start from the normal state.
                UIPVP.SetItemEnable(item.gameObject, true, String.Empty, String.Empty);
                // The MaxCount check also keeps itemIdx inside result and btnFights, which have
                // exactly 10 slots each.
                if (itemIdx >= tempObj.Count || itemIdx >= MaxCount)
                {
                    item.gameObject.SetActive(false);
                    continue;
                }

                // Keyed by league id, which matches the row name that DisplayPlayerInfo parses.
                leagueDic[tempObj[itemIdx].league_id] = tempObj[itemIdx].league_id;
                result[itemIdx] = tempObj[itemIdx].flag;
                item.gameObject.SetActive(true);
                int id = tempObj[itemIdx].league_id;
                // The league id becomes the row name; Fight, SetResult and DisplayPlayerInfo later
                // parse it back with int.TryParse.
                item.gameObject.name = id.ToString();
                // A failure inside one row is logged without stopping the loop. That row stays
                // active with whatever was filled in before the exception.
                try
                {
                        int quality = tempObj[itemIdx].template_id;
                        UISprite pingzhi = item.FindChild("Objs/pingzhi").GetComponent<UISprite>();
                        // The quality frame comes from a hero goods object built from template_id
                        // and quality.
                        int templateId = BagGoods.GetID(BagGoodsType.Hero, tempObj[itemIdx].template_id, tempObj[itemIdx].quality);
                        BagGoods bgDto = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(templateId);
                        pingzhi.spriteName = BagGoods.GetIconOfQualityType(bgDto.qualityType);

                        int sprite = tempObj[itemIdx].league_icon;
                        //get sprite
                        string icon = CPlayerDataManger.GetPlayerSprite(sprite);

                        UILabel txt = item.FindChild("Objs/Name").GetComponent<UILabel>();
                        txt.text = tempObj[itemIdx].league_name;

                        UISprite sprit = item.FindChild("Objs/Icon").GetComponent<UISprite>();
                        sprit.spriteName = icon;
                        txt = item.FindChild("Objs/Rank").GetComponent<UILabel>();
                        
                        txt.text = tempObj[itemIdx].ranking.ToString();
                        Main.Log("rank :i " + itemIdx + " " + tempObj[itemIdx].ranking);
                        Main.Log("Power : i: " + itemIdx + " " + tempObj[itemIdx].power);
                        txt = item.FindChild("Objs/Power").GetComponent<UILabel>();
                        // A power of 0 is displayed as three question marks instead of a number.
                        if (tempObj[itemIdx].power == 0)
                        {
                            txt.text = "???";
                        }
                        else
                        {
                            txt.text = tempObj[itemIdx].power.ToString();
                        }
                        btnFights[itemIdx] = item.gameObject;
                        GameObject btnGo = item.gameObject;
                        UISprite mark = item.FindChild("Objs/Do/BG").GetComponent<UISprite>();
                        mark.gameObject.SetActive(true);

                        GameObject BG_1 = item.FindChild("Objs/BG_1").gameObject;
                        GameObject quality_BG = item.FindChild("Objs/pingzhi").gameObject;

                        // All four sprites are reset to their normal colour here, so that only the
                        // flag 3 branch below leaves them greyed.
                        Utils.SetButtonColor(BG_1, true);
                        Utils.SetButtonColor(quality_BG, true);
                        Utils.SetButtonColor(sprit.gameObject, true);
                        Utils.SetButtonColor(pingzhi.gameObject, true);

                        if(result[itemIdx] == 1)
                        {
                            UIPVP.SetItemEnable(item.gameObject, true , string.Empty, String.Empty);

                            winCount++;
                            mark.spriteName = "PVPshengli";
                            // Clearing onClick keeps a finished opponent from starting another
                            // fight.
                            UIEventListener.Get(btnGo).onClick = null;
                        }else if(result[itemIdx] == 2)
                        {
                            UIPVP.SetItemEnable(item.gameObject, true, string.Empty, String.Empty);

                            mark.spriteName = "PVPshibai";
                            UIEventListener.Get(btnGo).onClick = null;
                        }else if(result[itemIdx] == 0)
                        {
                            UIPVP.SetItemEnable(item.gameObject, true, string.Empty, String.Empty);

                            mark.gameObject.SetActive(false);
                            // btnGo is declared inside the loop, so each handler fights the row it
                            // was built for.
                            UIEventListener.Get(btnGo).onClick = delegate (GameObject go)
                            {
                                Debug.Log("go name :"+go.name);
                                Fight(btnGo.transform);
                            };
                        }
                        else if (result[itemIdx] == 3)
                        {
                            UIPVP.SetItemEnable(item.gameObject, false, string.Empty, String.Empty);
                            Utils.SetButtonColor(BG_1, false);
                            Utils.SetButtonColor(quality_BG, false);
                            Utils.SetButtonColor(sprit.gameObject, false);
                            Utils.SetButtonColor(pingzhi.gameObject, false);

                            mark.gameObject.SetActive(false);
                            UIEventListener.Get(btnGo).onClick = delegate (GameObject go)
                            {
                                Debug.Log("go name :" + go.name);

                                // CheckedFigthResult is true when no entry in the list captured at
                                // build time has flag 2; that case shows tip 37062, otherwise
                                // 37063.
                                if (CheckedFigthResult(tempObj))
                                {
                                    UITipManager.Instance().ShowTip(37062);
                                }
                                else
                                {
                                    UITipManager.Instance().ShowTip(37063);
                                }
                            };
                        }

                        
                        int alvl = tempObj[itemIdx].title_lvl;
                        // Title level 0 is looked up as level 1, so it shows the same colour, name
                        // and icon as level 1.
                        if (alvl == 0)
                            alvl = 1;
                    string nobilityColor = NobilityData.GetColorByLevel(alvl);
                    string nobilityName = nobilityColor + Config.instance.GetTextById(Config.instance.GetColumn<int>(Config.Table.Title, alvl, PID.NameID, 0));
                    string nobilityIcon = Config.instance.GetColumn<string>(Config.Table.Title, alvl, PID.Icon, string.Empty);
                       UISprite nobilityIconPic = item.FindChild("Objs/Nobility/icon").GetComponent<UISprite>();
                        nobilityIconPic.spriteName = nobilityIcon;
                    
                    // Clicking the portrait opens the opponent's formation instead of fighting.
                    // This handler is set on every row that gets this far, whatever its flag.
                    UIEventListener.Get(btnGo.transform.Find("Objs/Icon").gameObject).onClick = delegate (GameObject go)
                    {
                        DisplayPlayerInfo(btnGo.transform);
                    };
                    itemIdx++;
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogException(ex);
                    // itemIdx still advances after an error, so later children stay aligned with
                    // their server entries.
                    itemIdx++;
                }
                
                
            }
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Returns false as soon as any entry has flag 2, and true otherwise, including for an empty
    /// list.
    /// </summary>
    private bool CheckedFigthResult(List<AraneRankProp> tempObj)
    {
        for (int i = 0; i < tempObj.Count; i++)
        {
            if (tempObj[i].flag == 2)
                return false;
        }
        return true;
    }

    HeroEraProto.GetStatus dayRewardStatue;
    /// <summary>
    /// Setting the status also updates the reward button. Can_Get and Can_Not_Get keep it enabled
    /// and differ only in readyReward; Had_Get disables it. Any other value is stored without
    /// touching the button or readyReward.
    /// </summary>
    public HeroEraProto.GetStatus DayRewardStatue
    {
        get
        {
            return dayRewardStatue;
        }
        set
        {
            dayRewardStatue = value;
            if (value == HeroEraProto.GetStatus.get_status_Can_Get)
            {
                Utils.SetButtonEanble(dayReward, true);
                readyReward = true;
            }
            else if (value == HeroEraProto.GetStatus.get_status_Can_Not_Get)
            {
                Utils.SetButtonEanble(dayReward, true);
                readyReward = false;
            }
            else if (value == HeroEraProto.GetStatus.get_status_Had_Get)
            {
                Utils.SetButtonEanble(dayReward, false);
                readyReward = false;
            }
        }
    }

    /// <summary>
    /// When the reward can be claimed, this prices it from the Beheaded row keyed by yesterday's
    /// kill count and shows it in UIGoods. The claim is sent only if that window reports true, and
    /// a zero retcode marks the status Had_Get, which also disables the button. With Can_Not_Get it
    /// opens the reward table window instead; with Had_Get a click does nothing.
    /// </summary>
    void GetDayReward()
    {
        if (DayRewardStatue == HeroEraProto.GetStatus.get_status_Can_Get)
        {
            // A kill count of 0, or the initial -1, returns before any Beheaded row is read, so
            // nothing is shown.
            if (YesterdayKill <= 0)
                return;
            Property pro = Config.instance.GetRow(Config.Table.Beheaded, YesterdayKill);

            int count = pro.GetProperty<int>(PID.Gold);
            int titleConfigId = pro.GetProperty<int>(PID.Title);
            // Each reward is a pair of a fixed item id and an amount. The gold pair carries the
            // row's gold count and the title pair the row's title config id.
            int[] item = new int[2] { 600001, count };
            int[] title = new int[2] { 600005, titleConfigId };

            List<int[]> reward = new List<int[]>();
            reward.Add(item);
            reward.Add(title);

            Main.Log("readyReward 1 : " + readyReward);
            ShowBagOpenInfo info = new ShowBagOpenInfo(reward, GoodsType.GOLD, GoodsType.TITLE, kChest.None, 0, 0, readyReward);
            UIManager.Instance().OpenWindow(WinID.UIGoods, state =>
            {
                if (state != null && (bool)state)
                {
                    MonoSingleton<PVPDataManager>.instance.SendSeriesYesterdayReward(awardReturn =>
                    {
                        if (awardReturn.retcode == 0)
                        {
                            DayRewardStatue = HeroEraProto.GetStatus.get_status_Had_Get;
                            UITipManager.Instance().ShowTip(22002);
                        }
                    });
                }
            }, info);
        }
        else if (DayRewardStatue == HeroEraProto.GetStatus.get_status_Can_Not_Get)
        {
            UIManager.Instance().OpenWindow(WinID.UITabSeriesReward);
        }
    }

    /// <summary>
    /// Sends a challenge for the row's league id and blocks input with MsgWaitingCollider until the
    /// battle scene reports loading or the server refuses. When the battle ends, the main, league
    /// and series windows are reopened in that order, and the row is marked through OnFightResult.
    /// </summary>
    void Fight(Transform target)
    {
        int index;
        // The row name must be a number; UpdateTargets names each row after its league id.
        if (!int.TryParse(target.name, out index))
        {
            Main.LogError(string.Format("target's({0}) name must be index!", target.name));
            return;
        }

        int id;
        int.TryParse(target.name , out id);

        Main.instance.MsgWaitingCollider(Main.LockKey.SendMsg, true);
        MonoSingleton<PVPDataManager>.instance.SendSeriesFightReq(id, (challengeReturn) =>
        {
            if (challengeReturn.retcode == 0)
            {
                VPVP.FightSeries(challengeReturn.camp, Battle.Type.PVPSeries, onLoad =>
                {
                    Main.instance.MsgWaitingCollider(Main.LockKey.SendMsg, false);
                }, (pvpWarResult) =>
                {
                    UIMain main = UIManager.Instance().OpenWindow(WinID.UIMain) as UIMain;
                    UILeague league = UIManager.Instance().OpenWindow(WinID.UILeague) as UILeague;
                    UIManager.Instance().OpenWindow(WinID.UITabSeries);

                    // Any result other than Win counts as a loss, including outcomes that are
                    // neither Win nor Fail.
                    bool success = false;
                    if (pvpWarResult == PVPWarResult.pvp_war_result_Win)
                    {
                        success = true;
                    }
                    else if (pvpWarResult == PVPWarResult.pvp_war_result_Fail)
                    {
                        success = false;
                    }

                    OnFightResult(target, success);
                });
            }
            else
            {
                Main.instance.MsgWaitingCollider(Main.LockKey.SendMsg, false);
                // A non-zero retcode is shown as a tip text id, and the input lock is released
                // because no battle will load.
                UITipManager.Instance().ShowTip(challengeReturn.retcode);
            }
        });
    }

    /// <summary>
    /// Reuses the Transform captured before the battle, so the row is found again by its numeric
    /// name.
    /// </summary>
    private void OnFightResult(Transform target, bool success)
    {
        try
        {
            int index;
            if (!int.TryParse(target.name, out index))
            {
                Main.LogError(string.Format("target's({0}) name must be index!", target.name));
                return;
            }
            SetResult(index, success);
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Looks the row up again by name under targetRoot, shows its result mark and removes its click
    /// handler so it can't be fought twice; a win also increments winCount. The index is the league
    /// id taken from the row name, not the row's position in the list.
    /// </summary>
    private void SetResult(int index, bool passed)
    {
        int idx = index;
        GameObject result = targetRoot.transform.FindChild((index).ToString()).gameObject;
        UISprite mark = result.transform.FindChild("Objs/Do/BG").GetComponent<UISprite>();
        mark.gameObject.SetActive(true);
        UIEventListener.Get(result).onClick = null;
        if (passed)
        {
            UIPVP.SetItemEnable(result, true, string.Empty, string.Empty);
            winCount++;
            mark.spriteName = "PVPshengli";
        }
        else
        {
            UIPVP.SetItemEnable(result, true, string.Empty, String.Empty);
            mark.spriteName = "PVPshibai";
        }
    }

    /// <summary>
    /// hadRefresh starts at -1, so the first server value always differs and runs the setter.
    /// </summary>
    int hadRefresh = -1;
    int maxRefresh = 10;
    /// <summary>
    /// Acts only on a change. It shows the remaining buys as MaxRefresh minus the count: a limit of
    /// 5 with 3 used shows 2. Once 2 have been used it switches the cost tip text, matching the
    /// paid branch in BtnRefreshOnclick, and TenKill hides the buy controls when the limit is
    /// reached.
    /// </summary>
    public int RefreshTimes
    {
        get
        {
            return hadRefresh;
        }
        set
        {
            if (hadRefresh != value)
            {
                hadRefresh = value;
                lTime.text = (MaxRefresh - value).ToString();
                if (hadRefresh >= 2)
                {
                    costTip.GetComponent<UILabel>().text = Config.Instance.GetTextById(31027);
                }
                else
                {
                    costTip.GetComponent<UILabel>().text = Config.Instance.GetTextById(31028);
                }
                TenKill(hadRefresh);
            }
        }
    }

    int currentKill = 0;
    /// <summary>
    /// Unlike the other counters, this setter rewrites its label even when the value is unchanged.
    /// </summary>
    public int CurrentKill
    {
        get
        {
            return currentKill;
        }
        set
        {
            currentKill = value;
            currenKillLabel.text = currentKill.ToString();
        }
    }

    /// <summary>
    /// Starts at -1, which GetDayReward treats the same as zero kills.
    /// </summary>
    int yesterdayKill = -1;
    public int YesterdayKill
    {
        get
        {
            return yesterdayKill;
        }
        set
        {
            if (yesterdayKill != value)
            {
                yesterdayKill = value;
                yesterdayKillLabel.text = yesterdayKill.ToString();
            }
        }
    }

    int bestResult = -1;
    public int BestResult
    {
        get
        {
            return bestResult;
        }
        set
        {
            if (bestResult != value)
            {
                bestResult = value;
                bestResultLabel.text = bestResult.ToString();
            }
        }
    }

    /// <summary>
    /// Read fresh on every access from the VipPrivileges row for the player's current VIP level, so
    /// a VIP change takes effect on the next check. A column with no value gives -1.
    /// </summary>
    private int MaxRefresh
    {
        get
        {
            int vipLevel = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level;
            int buyCount = Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, vipLevel, PID.BuyKillLimit , -1);
            return buyCount;
        }
    }

    /// <summary>
    /// Checks the next buy against the VIP limit: a limit of 3 with 3 used makes val 4, which
    /// disables the button and shows tip 37065 with the limit. The first two buys (counts 0 and 1)
    /// go to the confirm dialog at price 0. From the third on, the player needs at least 20
    /// diamonds and must pass a one-second cooldown, and the price shown is 10.
    /// </summary>
    private void BtnRefreshOnclick(GameObject go)
    {
        int val = RefreshTimes + 1;
        

        if (val > MaxRefresh)
        {
            Utils.SetButtonEanble(btnBuyTimes , false);
            UITipManager.Instance().ShowTip(37065 , null , null , null , null , 3f , MaxRefresh);
            return;
        }

        // Re-enables the button in case an earlier click disabled it at the limit.
        Utils.SetButtonEanble(btnBuyTimes, true);
        if (RefreshTimes >= 2)
        {
            Main.Log("diamond : " + MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond);
            if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond < 20)
            {
                UITipManager.Instance().ShowTip(37066);
                return;
            }

            if (!Utils.CheckCDWithGray(go, 1))
                return;

            ShowBuyRefreshTime(hadRefresh , MaxRefresh , 10,  val);
        }
        else
        {
            ShowBuyRefreshTime(hadRefresh, MaxRefresh, 0, val);
        }
    }

    /// <summary>
    /// Shows confirm tip 37093 with the current count, the limit and the price. Only a confirmed
    /// dialog sends the buy request, and a zero retcode sets RefreshTimes to the val computed at
    /// click time, which runs that setter's label and TenKill updates.
    /// </summary>
    void ShowBuyRefreshTime(int hadRef , int maxRef ,int price , int val)
    {
        UITipManager.Instance().ShowTip(37093,(isTrue) =>
        {
            if (isTrue)
            {
                MonoSingleton<PVPDataManager>.instance.SendSeriesBuyRefreshTime((updateReturn) =>
                 {
                     if (updateReturn.retcode == 0)
                     {
                         RefreshTimes = val;
                         UITipManager.Instance().ShowTip(12004);
                     }
                 });
            }
        } , null , null , null , 0 , hadRefresh , MaxRefresh , price);
    }

    GameObject tiplabel;
    /// <summary>
    /// Passed to the UIGoods window by GetDayReward. The DayRewardStatue setter keeps it true only
    /// while the reward can be claimed.
    /// </summary>
    bool readyReward = true;
    UILabel lTime;
    GameObject btnBuyTimes;

    void InitTimesItem()
    {
        lTime = transform.FindChild("TopRight/Note").GetComponent<UILabel>();
        btnBuyTimes = transform.FindChild("TopRight/Btn1").gameObject;
        UIEventListener.Get(btnBuyTimes).onClick = delegate (GameObject go)
        {
            Debug.Log("Refresh List");
            BtnRefreshOnclick(go);
        };
    }

    protected override void OnInit()
    {
        try
        {
            base.OnInit();
            InitItem();
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    Transform targetRoot;
    bool currentChallenge;
    GameObject btnExplain;
    GameObject tipDialog;
    GameObject tipDialogClose;
    TweenScale tweenscale;
    GameObject btnClose;
    GameObject ColseBG;
    GameObject costTip;
    UILabel currenKillLabel;
    UILabel yesterdayKillLabel;
    UILabel bestResultLabel;
    GameObject dayReward;

    /// <summary>
    /// Caches the widgets that the setters and handlers write to, and wires the buttons. A child
    /// that isn't found throws and is logged, which leaves the fields after it unset.
    /// </summary>
    void InitItem()
    {
        try
        {
            Transform topTrans = transform.FindChild("Top");
            targetRoot = transform.FindChild("Items/Grid");
            InitTimesItem();

            costTip = transform.FindChild("TopRight/costTip").gameObject;
            currenKillLabel = transform.FindChild("TopLeft/Gain").GetComponent<UILabel>();
            yesterdayKillLabel = transform.FindChild("TopLeft/yesterdaykill").GetComponent<UILabel>();
            bestResultLabel = transform.FindChild("TopLeft/bestresult").GetComponent<UILabel>();
            dayReward = transform.FindChild("TopRight/Reward1").gameObject;

            tiplabel = transform.FindChild("TopRight/NoteL").gameObject;

            UIEventListener.Get(dayReward).onClick = delegate
            {
                GetDayReward();
            };

            #region Got tip and close button
            tipDialog = transform.FindChild("TipDialog").gameObject;

            tweenscale = tipDialog.transform.GetComponent<TweenScale>();
            // The tip dialog starts hidden. The explain button shows it and restarts its scale
            // tween, and both the close button and the dialog background hide it again.
            NGUITools.SetActive(tipDialog, false);
            tipDialogClose = tipDialog.transform.FindChild("panel/dialog/close").gameObject;
            btnExplain = transform.FindChild("Bottom/BtnExplain").gameObject;
            UIEventListener.Get(btnExplain).onClick = delegate
            {
                NGUITools.SetActive(tipDialog, true);
                tweenscale.Reset();
                tweenscale.Play(true);
            };
            UIEventListener.Get(tipDialogClose).onClick = delegate
            {
                NGUITools.SetActive(tipDialog, false);
            };

            // Back closes this window through UIManager and opens UIPVP.
            btnClose = transform.FindChild("Back").gameObject;
            UIEventListener.Get(btnClose).onClick = delegate
            {
                UIManager.Instance().CloseWindow(WinID.UITabSeries);
                UIManager.Instance().OpenWindow(WinID.UIPVP);
            };


            ColseBG = tipDialog.transform.FindChild("panel/dialog/CloseBG").gameObject;
            UIEventListener.Get(ColseBG).onClick = delegate
            {
                NGUITools.SetActive(tipDialog, false);
            };

            #endregion
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }


    }

    protected override void OnOpen(object[] args)
    {
        try
        {
            base.OnOpen(args);
            Refresh();
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Holds the server time of the last received data and is sent with the next GetSeriesData
    /// request; it is 0 until the first reply.
    /// </summary>
    int lastUpdatTime = 0;
    /// <summary>
    /// Starting at minus the interval lets the first Refresh pass the throttle: at Time.time 0, 0 -
    /// (-600) = 600, which is not below 600.
    /// </summary>
    float lastRefreshTime = -AUTOREFRESHINTERVAL;
    /// <summary>
    /// A null reply is logged, and a non-zero retcode is ignored without a message. The status and
    /// counters go through their property setters so the labels update, and RefreshTimes runs
    /// TenKill before the rows are rebuilt.
    /// </summary>
    private void AnalyticalServerData(DailyKillListReturn challengeReturn)
    {
        if (challengeReturn == null)
        {
            Main.LogError("GetSeriersDataError!!");
            return;
        }
        if (challengeReturn.retcode == 0)
        {
            DayRewardStatue = challengeReturn.award_flag;
            YesterdayKill = challengeReturn.yesterday_kill_num;
            BestResult = challengeReturn.today_max_kill_num;
            CurrentKill = challengeReturn.today_cur_kill_num;
            RefreshTimes = challengeReturn.reflesh_num;

            foreach (var item in challengeReturn.data)
            {
                if (item.ranking == 0)
                {
                    // Ranking 0 is replaced with 5002 before the rows are built, so it is shown
                    // as 5002.
                    item.ranking = 5002;
                }
            }

            UpdateTargets(challengeReturn.data);
        }
    }

    /// <summary>
    /// A call within 600 seconds of the last accepted one returns at once, so reopening the window
    /// keeps the rows already built. The callback reads dayKillReturn from PVPDataManager rather
    /// than taking the reply as an argument.
    /// </summary>
    private void Refresh()
    {
        if (Time.time - lastRefreshTime < AUTOREFRESHINTERVAL)
        {
            return;
        }
        else
        {
            lastRefreshTime = Time.time;
        }
        MonoSingleton<PVPDataManager>.instance.GetSeriesData(lastUpdatTime, delegate
         {
             lastUpdatTime = (int)TimeMgr.Instance.CurrentServerSecond;
             AnalyticalServerData(MonoSingleton<PVPDataManager>.instance.dayKillReturn);
         });
    }

    /// <summary>
    /// Requests the opponent's formation and opens UILeagueHero with it. A two-second cooldown on
    /// the window's GameObject holds off repeated requests and is ended as soon as the reply
    /// arrives.
    /// </summary>
    private void DisplayPlayerInfo(Transform trans)
    {
        int index;
        if (!int.TryParse(trans.name, out index))
        {
            Main.LogError(string.Format("target's({0}) name must be index!", trans.name));
            return;
        }
        // Throws KeyNotFoundException if the name is not a league id key in leagueDic.
        int pId = leagueDic[index];
        if (!Utils.CheckCDWithGray(gameObject, 2))
            return;

        MonoSingleton<FriendDataManager>.instance.ReqFormation(pId, string.Empty, info =>
        {
            Utils.StopCDWithGray(gameObject);

            UIManager.Instance().OpenWindow(WinID.UILeagueHero, null, info);
        });
    }


    /// <summary>
    /// winCount counts rows with flag 1 plus the wins recorded by SetResult; result holds each
    /// row's server flag by row index; UpdateTargets rebuilds leagueDic with each league id as both
    /// key and value.
    /// </summary>
    private int winCount = 0;
    private int[] result = new int[MaxCount];
    private Dictionary<int, int> leagueDic = new Dictionary<int, int>();

    /// <summary>
    /// Hides the buy button, cost tip, note labels and explain button only when the count equals
    /// the limit exactly; nothing here shows them again.
    /// </summary>
    private void TenKill(int count)
    {
        if (count == MaxRefresh)
        {
            NGUITools.SetActive(btnBuyTimes.gameObject, false);
            NGUITools.SetActive(costTip.gameObject , false);
            NGUITools.SetActive(tiplabel.gameObject, false);
            NGUITools.SetActive(lTime.gameObject, false);
            NGUITools.SetActive(btnExplain, false);
        }
    }
}
