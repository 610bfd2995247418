/*
 * Drives the PVP lobby window. It has three level-gated tab buttons, a nobility block (reward
 * button, shop and next-level info), and a ranking list of leagues with a spawned hero model on
 * each row. OnInit wires the buttons once. OnEnable calls RequestPVPInfo at once and then every
 * AutoRefreshInterval seconds. Each successful reply replaces leaguePropList, fills rows
 * "play0".."playN-1" by index, refreshes the nobility display and respawns the models. OnClose and
 * OnDisable stop the repeating request, and OnClose also despawns the models, so a reopened window
 * starts fresh once it is enabled again.
 */
using UnityEngine;
using System.Collections.Generic;
using HeroEraProto;

public class UIPVP : UIWin
{
    // 自动刷新时间
    private const int AutoRefreshInterval = 600;

    /// <summary>
    /// Tab widgets collected once in OnInit and replayed with PlayOpenAnim whenever the window
    /// opens with FromOpen set.
    /// </summary>
    private WinItem[] winItem;
    private GameObject btnRank;
    private GameObject btnSeries;
    private GameObject btnCup;

    /// <summary>
    /// Counts hero model spawns whose callback has not run yet; isModelLoaded turns true only when
    /// it reaches zero.
    /// </summary>
    private int modelLoadedNum;
    private bool isModelLoaded;

    /// <summary>
    /// Starts at 0, so the first request sends time_point 0; each reply then stamps it with the
    /// current server second.
    /// </summary>
    private int lastUpdatTime;

    /// <summary>
    /// League rows from the last successful reply; index i maps to the child "play{i}" under
    /// rankList, for labels, models and click lookups.
    /// </summary>
    private List<PVPHallLeagueProp> leaguePropList;

    protected override void OnInit()
    {
        // Any missing child or component throws here, is logged, and leaves the wiring after that
        // point undone.
        try
        {
            winItem = transform.FindChild("Tab").GetComponentsInChildren<WinItem>();

            // Shows the raw title value until OnNobilityLevelChanged replaces it with the coloured
            // name after the first reply.
            transform.FindChild("Tab/pvplobby/militaryrank/labelmilitary").GetComponent<UILabel>().text = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title.ToString();
            transform.FindChild("Tab/Rank/Label").GetComponent<UILabel>().text = Config.instance.GetTextById(36957);
            transform.FindChild("Tab/Series/Label").GetComponent<UILabel>().text = Config.instance.GetTextById(36958);
            transform.FindChild("Tab/Cup/Label").GetComponent<UILabel>().text = Config.instance.GetTextById(36959);

            btnRank = transform.FindChild("Tab/Rank").gameObject;
            UIEventListener.Get(btnRank).onClick = delegate (GameObject go)
            {
                // Required level for this tab is read from the SystemLev table; the guide advances
                // and this window is swapped for the tab only if CheckLevel passes.
                int l = Config.instance.GetColumn<int>(Config.Table.SystemLev, 25, PID.Level, 20);

                if (MonoSingleton<CPlayerDataManger>.instance.CheckLevel(l))
                {
                    MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
                    UIManager.Instance().CloseWindow(this);
                    UIManager.Instance().OpenWindow(WinID.UITabRank);
                }
            };

            btnSeries = transform.FindChild("Tab/Series").gameObject;
            UIEventListener.Get(btnSeries).onClick = delegate (GameObject go)
            {
                int l = Config.instance.GetColumn<int>(Config.Table.SystemLev, 28, PID.Level, 22);

                if (MonoSingleton<CPlayerDataManger>.instance.CheckLevel(l))
                {
                    MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
                    UIManager.Instance().CloseWindow(this);
                    UIManager.Instance().OpenWindow(WinID.UITabSeries);
                }
            };

            btnCup = transform.FindChild("Tab/Cup").gameObject;
            UIEventListener.Get(btnCup).onClick = delegate (GameObject go)
            {
                int l = Config.instance.GetColumn<int>(Config.Table.SystemLev, 29, PID.Level, 24);

                if (MonoSingleton<CPlayerDataManger>.instance.CheckLevel(l))
                {
                    MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
                    UIManager.Instance().CloseWindow(this);
                    UIManager.Instance().OpenWindow(WinID.UITabCup);
                }
            };

            UIEventListener.Get(transform.FindChild("Tab/pvplobby/militaryrank/BntGetReward").gameObject).onClick = delegate (GameObject go)
            {
                // Three cases: not yet claimed and not claimable shows tip 37045; claimable opens
                // the preview with OK enabled, and confirming sends the claim, refreshing the
                // button label when it completes; already claimed opens the same preview
                // read-only.
                if (!MonoSingleton<NobilityData>.instance.isRewardGet)
                {
                    if (!MonoSingleton<NobilityData>.instance.IsRewardCanGet())
                    {
                        UITipManager.Instance().ShowTip(37045);
                        return;
                    }

                    ShowNobilityRewardTip(() =>
                    {
                        MonoSingleton<NobilityData>.instance.RequestGetReward(delegate ()
                        {
                            UpdateRewardButton();
                        });
                    }, true);
                }
                else
                {
                    ShowNobilityRewardTip(null, false);
                }
            };

            UIEventListener.Get(transform.FindChild("Tab/pvplobby/militaryrank/BntShop").gameObject).onClick = delegate (GameObject go)
            {
                UIManager.Instance().OpenWindow(WinID.UINobilityShop);
            };

            // Advances the guide once the open animation finishes.
            OnPlayOpenAnimEnd = new System.Action(() =>
            {
                MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
            });

            // Subscribed on every init and removed in OnDestroy.
            MonoSingleton<CPlayerDataManger>.instance.actionNobilityLevelChanged += OnNobilityLevelChanged;

            // Closing goes back to the home window rather than to whatever was open before.
            GameObject btnClose = transform.FindChild("BtnClose").gameObject;
            UIEventListener.Get(btnClose).onClick = delegate (GameObject go)
            {
                UIManager.Instance().CloseWindow(this);
                UIManager.Instance().OpenWindow(WinID.UIHome);
            };

        }
        catch(System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Builds the reward preview for the current title_level from the Title table's Reward1 and
    /// Reward2, each an {itemId, count} pair. If either is missing, no window opens. A pair whose
    /// length is not 2 is logged and skipped. For example, Reward1 = {id, 5} becomes the entry
    /// {goods.ID, 5}. The UIGoods callback runs recall only when it returns a boxed true, so
    /// cancelling or a null result claims nothing.
    /// </summary>
    private void ShowNobilityRewardTip(System.Action recall, bool enabelOK)
    {
        int nobilityLevel = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title_level;
        int[][] rewards = new int[2][];
        rewards[0] = Config.instance.GetColumn<int[]>(Config.Table.Title, nobilityLevel, PID.Reward1);
        rewards[1] = Config.instance.GetColumn<int[]>(Config.Table.Title, nobilityLevel, PID.Reward2);

        if (rewards[0] == null || rewards[1] == null)
        {
            return;
        }

        List<int[]> list = new List<int[]>();
        for (int i = 0; i < 2; ++i)
        {
            if (rewards[i].Length != 2)
            {
                Debug.LogError("Wrong config data");
                continue;
            }

            int id = rewards[i][0];
            int count = rewards[i][1];
            BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(id);

            list.Add(new int[] { goods.ID, count });
        }

        ShowBagOpenInfo info = new ShowBagOpenInfo(list, 36991, 0, 12103, 0, 0, enabelOK);
        UIManager.Instance().OpenWindow(WinID.UIGoods,
            (object ok) => {
                if (ok != null && (bool)ok && recall != null)
                {
                    recall();
                }
            },
            new object[] { info
            });

    }

    /// <summary>
    /// Sets the reward button label to one of two texts according to NobilityData.isRewardGet;
    /// called on open and after a claim completes.
    /// </summary>
    private void UpdateRewardButton()
    {
        if (MonoSingleton<NobilityData>.instance.isRewardGet)
        {
            transform.FindChild("Tab/pvplobby/militaryrank/BntGetReward/label").GetComponent<UILabel>().text = Config.instance.GetTextById(18024);
        }
        else
        {
            transform.FindChild("Tab/pvplobby/militaryrank/BntGetReward/label").GetComponent<UILabel>().text = Config.instance.GetTextById(36991);
        }
    }

    /// <summary>
    /// Hides the main camera while the lobby is shown; OnClose turns it back on.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        try
        {
            base.OnOpen(args);

            Main.instance.CameraCtrl.Show = false;
            if (FromOpen)
            {
                for (int i = 0; i < winItem.Length; i++)
                {
                    winItem[i].PlayOpenAnim(0.3f);
                }
            }
            UpdateRewardButton();
            // Clears cached league info in FriendDataManager each time the lobby opens.
            MonoSingleton<FriendDataManager>.instance.ClearLeagueInfo();
        }
        catch(System.Exception e)
        {
            Debug.LogException(e);
        }
    }
    /// <summary>
    /// Also stops the periodic refresh, but OnEnable starts it again when the object is re-enabled.
    /// </summary>
    protected override void OnClose()
    {
        Main.instance.CameraCtrl.Show = true;
        CancelInvoke("RequestPVPInfo");
        ClearHeroModel();
    }

    /// <summary>
    /// Spawns one model per league row under "play{i}/Model", after despawning the previous ones.
    /// The counter is set to the row count before any spawn starts. Each callback puts the model on
    /// the UI layer, resets its transform, plays "idleB" and decrements the counter. With 3 rows
    /// the counter goes 3, 2, 1, 0 and only the third callback sets isModelLoaded. With no rows it
    /// returns before touching anything.
    /// </summary>
    private void LoadHeroModel()
    {
        if (leaguePropList == null || leaguePropList.Count == 0)
        {
            return;
        }
        ClearHeroModel();
        isModelLoaded = false;
        modelLoadedNum = leaguePropList.Count;
        for (int i = 0; i < leaguePropList.Count; i++)
        {
            Transform trans = transform.Find(string.Format("Tab/pvplobby/rankList/play{0}/Model", i));
            int heroArtId = leaguePropList[i].league_icon;
            int modelId = CPlayerDataManger.GetPlayerModelID(heroArtId);

            Model.Spawn(modelId, trans, GamePoolType.Temp, (Model go) =>
            {
                go.SetLayer(Utils.LayerUI);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                go.animation.Play("idleB");

                modelLoadedNum--;
                if (modelLoadedNum == 0)
                {
                    isModelLoaded = true;
                }
            });
        }
    }

    /// <summary>
    /// Despawns every child of each row's Model node. The inner loop ends only once Despawn
    /// detaches the child from that node, since it always reads child 0.
    /// </summary>
    private void ClearHeroModel()
    {
        if (leaguePropList == null)
        {
            return;
        }
        for (int i = 0; i < leaguePropList.Count; i++)
        {
            Transform trans = transform.Find(string.Format("Tab/pvplobby/rankList/play{0}/Model", i));
            while(trans.childCount > 0)
            {
                GameObject go = trans.GetChild(0).gameObject;
                go.GetComponent<Model>().Despawn();
            }
        }
    }

    public static void SetItemEnable(GameObject item, bool enable, string strEnable = "", string strDisable = "")
    {
    }

    /// <summary>
    /// Sends the last update time and handles the reply. lastUpdatTime is stamped on every reply,
    /// whatever the retcode. Only retcode 0 replaces leaguePropList and refreshes the rows.
    /// LoadHeroModel runs in every case, so after a failed reply it respawns the models for the
    /// previous list, or does nothing if there never was one.
    /// </summary>
    private void RequestPVPInfo()
    {
        MainInfoRequest request = new MainInfoRequest();
        request.time_point = lastUpdatTime;

        MonoSingleton<CNetworkManager>.instance.SendMessage<MainInfoRequest>(request, (ushort)cmd.CmdSubType.HERO_ERA_MAININFO_RQ, (ushort)PacketChannel.GameServer,
            delegate (Sellelio.Unity.Net.Client.ProtobufCommand comm)
            {
                lastUpdatTime = (int)TimeMgr.Instance.CurrentServerSecond;

                MainInfoReturn infoReturn = (MainInfoReturn)comm.Object;
                Main.Log("infoReturn.retcode : " + infoReturn.retcode);
                if (infoReturn.retcode == 0)
                {
                    leaguePropList = infoReturn.data;
                    Transform arenaItems = transform.FindChild("Tab").FindChild("pvplobby").FindChild("rankList");
                    for (int i = 0; i < leaguePropList.Count; i++)
                    {
                        // The prefab must contain a "play{i}" node for every returned row, or
                        // FindChild returns null here and this callback throws.
                        arenaItems.FindChild("play" + i).FindChild("labelname").GetComponent<UILabel>().text = leaguePropList[i].league_name.ToString();
                        arenaItems.FindChild("play" + i).FindChild("labelranking").GetComponent<UILabel>().text = leaguePropList[i].league_lvl.ToString();

                        // The frame sprite comes from the quality of the hero built from
                        // template_id and quality; the head sprite comes from league_icon, which
                        // also picks the 3D model.
                        int itemId = BagGoods.GetID(BagGoodsType.Hero, leaguePropList[i].template_id, leaguePropList[i].quality);
                        BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(itemId);
                        string spriteBox = BagGoods.GetIconOfQualityType(goods.qualityType);
                        int iconId = leaguePropList[i].league_icon;
                        string playerHead = CPlayerDataManger.GetPlayerSprite(iconId);
                        arenaItems.FindChild("play" + i).FindChild("pingzhi").GetComponent<UISprite>().spriteName = spriteBox;
                        arenaItems.FindChild("play" + i).FindChild("playicon").GetComponent<UISprite>().spriteName = playerHead;

                        // All rows share one handler, which recovers the row index from the parent
                        // node's name.
                        UIEventListener.Get(arenaItems.FindChild("play" + i).FindChild("collider").gameObject).onClick = OnClickRank123;
                    }

                    OnNobilityLevelChanged();
                    // Rebinds the nobility block's click on each successful reply so it opens the
                    // next-level info.
                    UIEventListener.Get(transform.FindChild("Tab/pvplobby/militaryrank").gameObject).onClick = delegate (GameObject go)
                    {
                        UIManager.Instance().OpenWindow(WinID.UINobilityInfoNextLevel);
                    };
                }

                LoadHeroModel();
            }
        );
    }

    /// <summary>
    /// Subscribed to actionNobilityLevelChanged and also called after each reply. It shows the
    /// title name from the Title table's NameID, with a colour prefix for the level, and the icon
    /// from the same row, which defaults to an empty sprite name.
    /// </summary>
    private void OnNobilityLevelChanged()
    {
        int nobilityLevel = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title_level;
        string nobalityName = NobilityData.GetColorByLevel(nobilityLevel) + Config.instance.GetTextById(Config.instance.GetColumn<int>(Config.Table.Title, nobilityLevel, PID.NameID, 0)).ToString();
        string nobilityIcon = Config.instance.GetColumn<string>(Config.Table.Title, nobilityLevel, PID.Icon, string.Empty);

        transform.FindChild("Tab/pvplobby/militaryrank/labelmilitary").GetComponent<UILabel>().text = nobalityName;
        transform.FindChild("Tab/pvplobby/militaryrank/icon").GetComponent<UISprite>().spriteName = nobilityIcon;
    }

    private void OnClickRank123(GameObject go)
    {
        // The parent is "play{N}", so Substring(4) drops "play"; for "play2" the index is 2, which
        // must be in range of leaguePropList.
        int index = int.Parse(go.transform.parent.gameObject.name.Substring(4));
        // Fetches that league's formation and opens the league hero window with the result.
        MonoSingleton<FriendDataManager>.instance.ReqFormation(leaguePropList[index].league_id, string.Empty, delegate (LeagueInfoProp info)
        {
            UIManager.Instance().OpenWindow(WinID.UILeagueHero, new object[] { info });
        });
    }

    private void OnEnable()
    {
        // Runs the first request at once, then every AutoRefreshInterval seconds (600) while
        // enabled.
        InvokeRepeating("RequestPVPInfo", 0f, AutoRefreshInterval);
    }

    private void OnDisable()
    {
        CancelInvoke("RequestPVPInfo");
    }

    private void OnDestroy()
    {
        // Balances the subscription made in OnInit.
        MonoSingleton<CPlayerDataManger>.instance.actionNobilityLevelChanged -= OnNobilityLevelChanged;
    }
}
