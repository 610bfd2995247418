/*
 * Builds arena rank and series PVP battles, and the reward rows shown for them. Each reward row
 * creates a fixed number of icon children once on init. On every open it turns its Count array
 * into goods IDs and amounts, scales produce resources by ProduceRate, drops zero amounts, fills
 * icons from the left and hides the rest. VPVP closes the league and main windows, preloads the
 * battle scene, spawns both camps from server data and plays the VS sequence. It then either
 * replays a recorded rank fight or hands control to the series battle UI. The handler set on
 * Battle.Instance.OnPVPBattleEnd plays a win or fail sequence and tears the scene down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HeroEraProto;

public class RankDailyRewardItem : WinItem
{
    /// <summary>
    /// Number of reward icons per row; count and goodsIcons are sized from it.
    /// </summary>
    private const int Num = 3;

    private UILabel rewardLabel;

    public int rang;
    /// <summary>
    /// Text written to the sibling RewardLabel at the end of each UpdateGoods.
    /// </summary>
    public string rangStr;

    private int[] count = new int[Num];

    /// <summary>
    /// Callers replace the whole array. UpdateGoods reads indices 0..Num-1, so the array must hold
    /// at least Num values.
    /// </summary>
    public int[] Count
    {
        set {
            count = value;
        }
        get {
            return count;
        }
    }

    private GoodsIconItem[] goodsIcons = new GoodsIconItem[Num];


    protected override void OnInit()
    {
        base.OnInit();
        // RewardLabel is looked up under this item's parent, so the row must sit beside that label
        // in the hierarchy.
        rewardLabel = transform.parent.FindChild("RewardLabel").GetComponent<UILabel>();
        DispalyReward();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Goods are refreshed on every open, using the icons that OnInit already set up.
        UpdateGoods();
    }

    void DispalyReward()
    {
        // The loop below indexes children 0..Num-1, so the transform needs at least Num children
        // after this call.
        Utils.CopyFixNumChild(this.transform, Num);
        for (int i = 0; i < Num; ++i)
        {
            Transform child = this.transform.GetChild(i);
            child.name = i.ToString();
            goodsIcons[i] = child.GetComponent<GoodsIconItem>();
            goodsIcons[i].Init();
        }
        // Lays the icons out again after children were added and renamed.
        this.transform.GetComponent<UIGrid>().Reposition();
    }

    void UpdateGoods()
    {
        List<int[]> list = new List<int[]>();
        for (int i = 0; i < Num; ++i)
        {
            int[] goodsArr = new int[2];
            // Slot i uses goods ID 600001 + i, except the last slot, so rank rows use 600001,
            // 600002 and 600016.
            goodsArr[0] = 600001 + i;
            goodsArr[1] = Count[i];
            if (i == 2)
            {
                goodsArr[0] = 600016;
            }
            SpecialDataType spType = BagDataManager.instance.GetSpecialDataGoodsTypeByID(goodsArr[0]);
            if (spType == SpecialDataType.ProduceResource)
            {
                // Produce resources are multiplied by ProduceRate and truncated. For example, 100
                // at rate 1.5 shows 150, while 1 at rate 0.5 becomes 0 and is dropped below.
                goodsArr[1] = (int)(goodsArr[1] * CPlayerDataManger.Instance().ProduceRate);
            }
            // Zero amounts are skipped, so later rewards shift left. For example, Count {0,5,7}
            // fills icons 0 and 1 and hides icon 2.
            if (goodsArr[1] == 0)
            {
                continue;
            }
            list.Add(goodsArr);
        }

        for (int i = 0; i < Num; i++)
        {
            if (i < list.Count)
            {
                goodsIcons[i].gameObject.SetActive(true);
                // The owning window sits four parents above this item.
                goodsIcons[i].Open(transform.parent.parent.parent.parent.GetComponent<UIWin>());
                int goodsTemplateID = list[i][0];
                int goodsNum = list[i][1];
                BagGoods goods = BagDataManager.instance.Create<BagGoods>(goodsTemplateID);
                if (goods != null)
                {
                    // Pieces and souls get an overlay sprite. Other goods clear it, so an icon
                    // refreshed on a later open does not keep an old overlay.
                    if (goods.goodsType == BagGoodsType.Piece)
                    {
                        goodsIcons[i].Piece = "ui_common_piece";
                    }
                    else if (goods.goodsType == BagGoodsType.Soul)
                    {
                        goodsIcons[i].Piece = "ui_common_soul";
                    }
                    else
                    {
                        goodsIcons[i].Piece = string.Empty;
                    }
                    goodsIcons[i].Icon = goods.icon;
                    goodsIcons[i].Quality = BagGoods.GetIconOfQualityType(goods.qualityType);
                    goodsIcons[i].Name = BagGoods.GetColorTextOfQualityType(goods.qualityType) + goods.name;
                    goodsIcons[i].Num = string.Format("+{0}", goodsNum);
                    // The lambda captures this iteration's goods, so each icon shows its own
                    // details.
                    UIDetail.AddListener(goodsIcons[i].gameObject, () => goods.GetInfo());
                }
            }
            else
            {
                goodsIcons[i].gameObject.SetActive(false);
            }
        }

        rewardLabel.text = rangStr;
    }
}

public class SeriesRewardItem : WinItem
{
    /// <summary>
    /// Series rows show two rewards, 600001 and, after the override below, 600005.
    /// </summary>
    private const int Num = 2;

    private UILabel rewardLabel;

    public int rang;
    public string rangStr;

    private int[] count = new int[Num];

    public int[] Count
    {
        set
        {
            count = value;
        }
        get
        {
            return count;
        }
    }

    private GoodsIconItem[] goodsIcons = new GoodsIconItem[Num];

    protected override void OnInit()
    {
        base.OnInit();
        rewardLabel = transform.parent.FindChild("RewardLabel").GetComponent<UILabel>();
        DispalyReward();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        UpdateGoods();
    }

    void DispalyReward()
    {
        Utils.CopyFixNumChild(this.transform, Num);
        for (int i = 0; i < Num; ++i)
        {
            Transform child = this.transform.GetChild(i);
            child.name = i.ToString();
            goodsIcons[i] = child.GetComponent<GoodsIconItem>();
            goodsIcons[i].Init();
        }
        this.transform.GetComponent<UIGrid>().Reposition();
    }

    void UpdateGoods()
    {
        List<int[]> list = new List<int[]>();
        for (int i = 0; i < Num; ++i)
        {
            int[] goodsArr = new int[2];
            goodsArr[0] = 600001 + i;
            goodsArr[1] = Count[i];
            // Slot 1 is replaced by 600005, so goods 600002 is not shown in series rows.
            if (i == 1)
            {
                goodsArr[0] = 600005;
            }
            SpecialDataType spType = BagDataManager.instance.GetSpecialDataGoodsTypeByID(goodsArr[0]);
            if (spType == SpecialDataType.ProduceResource)
            {
                goodsArr[1] = (int)(goodsArr[1] * CPlayerDataManger.Instance().ProduceRate);
            }
            // Same produce-rate scaling and zero filtering as the rank row.
            if (goodsArr[1] == 0)
            {
                continue;
            }
            list.Add(goodsArr);
        }

        for (int i = 0; i < Num; i++)
        {
            if (i < list.Count)
            {
                goodsIcons[i].gameObject.SetActive(true);
                // Three parents up here, one fewer than in the rank row, so the two rows sit at
                // different depths.
                goodsIcons[i].Open(transform.parent.parent.parent.GetComponent<UIWin>());
                int goodsTemplateID = list[i][0];
                int goodsNum = list[i][1];
                BagGoods goods = BagDataManager.instance.Create<BagGoods>(goodsTemplateID);
                if (goods != null)
                {
                    if (goods.goodsType == BagGoodsType.Piece)
                    {
                        goodsIcons[i].Piece = "ui_common_piece";
                    }
                    else if (goods.goodsType == BagGoodsType.Soul)
                    {
                        goodsIcons[i].Piece = "ui_common_soul";
                    }
                    else
                    {
                        goodsIcons[i].Piece = string.Empty;
                    }
                    goodsIcons[i].Icon = goods.icon;
                    goodsIcons[i].Quality = BagGoods.GetIconOfQualityType(goods.qualityType);
                    goodsIcons[i].Name = BagGoods.GetColorTextOfQualityType(goods.qualityType) + goods.name;
                    goodsIcons[i].Num = string.Format("+{0}", goodsNum);
                    UIDetail.AddListener(goodsIcons[i].gameObject, () => goods.GetInfo());
                }
            }
            else
            {
                goodsIcons[i].gameObject.SetActive(false);
            }
        }

        rewardLabel.text = rangStr;
    }
}

public class VPVP
{
    /// <summary>
    /// Enemy goddess ID for the current fight. Each fight resets it to -1, and CreateRivalTeam then
    /// sets it, turning a server value of 0 into -1.
    /// </summary>
    public static int EnemyBeautyID { set; get; }

    public static void FightRank(ArenaChallengeReturn challengeData, Battle.Type pvpType,int leagueId,
        string enemy_Name, Action<Scene> onSceneLoaded, Action<BattleResultData> onBattleEnd)
    {
        UIManager.Instance().CloseWindow(WinID.UILeague);
        UIManager.Instance().CloseWindow(WinID.UIMain);
        UIManager.Instance().CloseAll();

        EnemyBeautyID = -1;
        int allyGoddess = -1;
        // FightPreload receives two callbacks. The first calls OnEnterFailed; the second spawns
        // the camps from challengeData and starts the VS sequence.
        BattleScene.FightPreload("810001", Battle.EState.WaitForFight, pvpType, () =>
        {
            OnEnterFailed(onBattleEnd);
        }, () =>
        {
            var sb = SceneManager.GetCurrent<BattleScene>();
            // The teams must exist before onSceneLoaded runs and before the VS sequence callback
            // reads allyGoddess and EnemyBeautyID.
            ParseRankData(challengeData, out allyGoddess);
            if (onSceneLoaded != null) onSceneLoaded(sb);

            Main.instance.CameraCtrl.Show = false;

            // Set by PlaySeq's second callback and destroyed in the first; the null check covers
            // the case where it was never set.
            USSequencer seq = null;

            SequencerPlay.PlaySeq("SeqVS", "@", GamePoolType.Temp,UICamera.currentCamera.transform, () =>
            {
                // The speed before the fight is saved here and restored by rankResultHandle, after
                // playback is forced to speed 2.
                int prevSpeed = Battle.Instance.PlaySpeed;
                // 最后的包装回调
                Action<BattleResultData> rankResultHandle = (data) =>
                {
                    Battle.Instance.PlaySpeed = prevSpeed;
                    Battle.Instance.UnInitPlaySpeed();
                    if (onBattleEnd != null) onBattleEnd.Invoke(data);
                };

                Battle.Instance.PlaySpeed = 2;

                if (seq != null) GameObject.Destroy(seq.gameObject);

                Main.instance.CameraCtrl.Show = true;
                UIManager.Instance().OpenWindow(WinID.UIPVPRank);

                UIPVPRank.SetAllyBeautyID(allyGoddess);
                UIPVPRank.SetEnemyBeautyID(EnemyBeautyID);

                // rankIsWin is true when win_league_id differs from leagueId. For example, 12
                // against 7 gives SeqWin, while 7 against 7 gives SeqFail.
                var rankIsWin = challengeData.win_league_id != leagueId ? true : false;
                SetRankFinalAction(rankIsWin, rankResultHandle);
                // 等待2秒后自动播放战斗
                Utils.Instance.DelayCall(2f, () =>
                {
                    Battle.Instance.ShowGrids(false);
                    Battle.Instance.OnRoundStart();
                    // ActionPlayer replays challengeData.data, with Battle.Instance.Quit as its
                    // completion callback.
                    ActionPlayer.Play(challengeData.data, Battle.Instance.Quit);
                }); 
            }, (us) =>
            {
                seq = us;
            });
        });
    }

    private static void SetRankFinalAction(bool isWiner, Action<BattleResultData> onBattleEnd)
    {
        // Replaces any earlier end handler, and the sequence is chosen from isWiner, which is
        // fixed before the replay. When the sequence ends, the goddess IDs reset, the window is
        // destroyed, the scene quits and the main battle resets, and only then does onBattleEnd
        // receive null.
        Battle.Instance.OnPVPBattleEnd = (clear, pvpResult) =>
         {
             var seqName = isWiner ? "SeqWin" : "SeqFail";
             SequencerPlay.PlaySeq(seqName, "@", GamePoolType.Temp, UICamera.currentCamera.transform, () =>
             {
                 UIPVPRank.SetAllyBeautyID(0);
                 UIPVPRank.SetEnemyBeautyID(0);
                 UIManager.Instance().Destroy(WinID.UIPVPRank);
                 clear();
                 SceneManager.CurrentScene.Quit();
                 Battle.ResetMainBattle();
                 if (onBattleEnd != null) onBattleEnd.Invoke(null);
             }, (usq) =>
             {
                 // Both end sequences are set to run for 4 seconds.
                 usq.Duration = 4f;
             });
         };
    }

    private static void OnEnterFailed(Action<BattleResultData> onBattleEnd)
    {
        // Reports anything only when no BattleScene is current, and onBattleEnd then receives
        // null.
        var sb = SceneManager.GetCurrent<BattleScene>();
        if (sb == null)
        {
            if (onBattleEnd != null) onBattleEnd.Invoke(null);
        }
    }

    private static void ParseRankData(ArenaChallengeReturn challengeData, out int allyGoddess)
    {
        // Stays -1 when no ally camp is present.
        allyGoddess = -1;

        for (int i = 0; i < challengeData.camp.Count; i++)
        {
            var tempData = challengeData.camp[i];
            if (tempData.camp_id == CampType.camp_type_Enemy)
            {
                CreateRivalTeam(tempData);
            }
            else if (tempData.camp_id == CampType.camp_type_My_Army)
            {
                allyGoddess = CreateAllyTeam(tempData);
            }
        }
    }

    private static int CreateAllyTeam(PVPCampProp temp)
    {
        var beauty_id = temp.beauty_id;
        // A beauty_id of 0 means no goddess and is mapped to -1, the same as EnemyBeautyID.
        if (beauty_id == 0)
        {
            beauty_id = -1;
        }

        for (int j = 0; j < temp.unit.Count; j++)
        {
            var tempData = temp.unit[j];

            // The server quality is translated through the Type column of the HeroQuality table
            // before it is cast to QualityType.
            int qualtype = Config.Instance.GetColumn<int>(Config.Table.HeroQuality, tempData.quality, PID.Type);

            // The loop index j is passed alongside gird_id, and final_skill_flag becomes
            // ExternFurySkill.
            Entity entity = Battle.Instance.CreateAllyHero(tempData.template_id, tempData.hp, (QualityType)qualtype, tempData.gird_id, j,false);
            entity.ExternFurySkill = tempData.final_skill_flag;
        }

        return beauty_id;
    }

    private static void CreateRivalTeam(PVPCampProp temp)
    {
        EnemyBeautyID = temp.beauty_id;
        if (EnemyBeautyID == 0)
        {
            EnemyBeautyID = -1;
        }
        for (int j = 0; j < temp.unit.Count; j++)
        {
            var tempData = temp.unit[j];

            int qualtype = Config.Instance.GetColumn<int>(Config.Table.HeroQuality, tempData.quality, PID.Type);

            Entity entity = Battle.Instance.CreateRivalHero(tempData.template_id, tempData.hp, (QualityType)qualtype, tempData.gird_id, j);
            entity.ExternFurySkill = tempData.final_skill_flag;
        }
    }

    /// <summary>
    /// Splits camps the same way as ParseRankData, but over a plain camp list. A later camp of the
    /// same side overwrites the earlier goddess ID.
    /// </summary>
    private static void ParseSeriesData(List<PVPCampProp> dailyKillReturn, out int allyGoddess)
    {
        allyGoddess = -1;

        foreach (var item in dailyKillReturn)
        {
            if (item.camp_id == CampType.camp_type_Enemy)
            {
                CreateRivalTeam(item);
            }
            else if (item.camp_id == CampType.camp_type_My_Army)
            {
                allyGoddess = CreateAllyTeam(item);
            }
        }
    }

    /// <summary>
    /// Unlike FightRank, no recording is replayed. After the VS sequence, the battle interface
    /// opens and events announce WaitForFight, the rival goddess and the PVP UI.
    /// </summary>
    public static void FightSeries(List<PVPCampProp> dailyKillReturn, Battle.Type pvpType, Action<Scene> onSceneLoaded, Action<HeroEraProto.PVPWarResult> onBattleEnd)
    {
        USSequencer seq = null;
        EnemyBeautyID = -1;
        int allyGoddess = -1;
        UIManager.Instance().CloseWindow(WinID.UILeague);
        UIManager.Instance().CloseWindow(WinID.UIMain);
        UIManager.Instance().CloseAll();
        BattleScene.FightPreload("810001", Battle.EState.WaitForFight, pvpType, () =>
        {
            OnEnterFailed(onBattleEnd);
        }, () =>
        {
            var battle = Battle.Instance;
            var sb = SceneManager.GetCurrent<BattleScene>();
            // The round counter starts at 0 for a new series fight.
            battle.FightRoundNum = 0;
            ParseSeriesData(dailyKillReturn, out allyGoddess);
            if (onSceneLoaded != null) onSceneLoaded(sb);

            Main.instance.CameraCtrl.Show = false;
            UIManager.Instance().CloseWindow(WinID.UILeague);
            UIManager.Instance().CloseWindow(WinID.UIMain);
            // The end handler is installed before the VS sequence; FightRank instead sets it
            // inside the sequence callback.
            SetSeriesFinalAction(onBattleEnd);
            SequencerPlay.PlaySeq("SeqVS", "@", GamePoolType.Temp, UICamera.currentCamera.transform, () =>
            {
                if (seq != null) GameObject.Destroy(seq.gameObject);

                Main.instance.CameraCtrl.Show = true;
                UIManager.Instance().OpenWindow(WinID.UIBattleInterface);
                CSystemEventManager.Invoke(ESystemEventType.OnStateChange, Battle.EState.WaitForFight);
                CSystemEventManager.Invoke(ESystemEventType.OnUpdateRival, EnemyBeautyID);
                CSystemEventManager.Invoke(ESystemEventType.PVPUI, null);
                battle.CharismaValue = 0;
                battle.EnemyCharismaValue = 0;
            },
            (us) =>
            {
                seq = us;
            }, true);
        });
    }

    /// <summary>
    /// Overload for series fights. With no BattleScene it reports a loss and quits the battle;
    /// without a callback it does nothing.
    /// </summary>
    private static void OnEnterFailed(Action<HeroEraProto.PVPWarResult> onBattleEnd)
    {
        var sb = SceneManager.GetCurrent<BattleScene>();
        if (sb == null && onBattleEnd != null)
        {
            onBattleEnd.Invoke(PVPWarResult.pvp_war_result_Fail);
            Battle.Instance.Quit();
        }
    }

    private static void SetSeriesFinalAction(Action<HeroEraProto.PVPWarResult> onBattleEnd)
    {
        Battle.Instance.OnPVPBattleEnd = (clear, pvpResult) =>
         {
             // Here the server's pvpResult picks the sequence, and onBattleEnd runs before the
             // scene is torn down, the reverse of the rank handler's order.
             var isWin = pvpResult == PVPWarResult.pvp_war_result_Win;
             var seqName = isWin ? "SeqWin" : "SeqFail";
             SequencerPlay.PlaySeq(seqName, "@", GamePoolType.Temp, UICamera.currentCamera.transform, () =>
             {
                 if (onBattleEnd != null) onBattleEnd.Invoke(pvpResult);
                 clear();
                 SceneManager.CurrentScene.Quit();
                 Battle.ResetMainBattle();
             }, (usq) =>
             {
                 usq.Duration = 4f;
             });
         };
    }
}
