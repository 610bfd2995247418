/*
 * Tracks how a dungeon battle ended and which result window to show for it. A league-upgrade event
 * selects the upgrade panel. The battle result, passed in through
 * OnGetDungeonBattleFinishCallBack, keeps that choice on success, or else picks a win, friendship
 * or fail panel and the matching sequence name. OpenDunFinishSeq plays that sequence under the UI
 * camera and, once it completes, OpenDunUI opens the chosen window. ExitDunFinishUI leaves the
 * battle and plays effects for heroes dropped in it that the player had not yet unlocked, while
 * poker reward messages are relayed as system events.
 */
using UnityEngine;
using System.Collections.Generic;
using Sellelio.Common;
using Sellelio.Unity.Net.Client;
using retcode;
using System;
using HeroEraProto;
using cmd;
using USpeedUI;
using data;
using PCustomDataType;

public class CDungeonFinishDataManager : MonoSingleton<CDungeonFinishDataManager>
{
    /// <summary>
    /// Panel to open after the battle; written by the upgrade event handler,
    /// OnGetDungeonBattleFinishCallBack and ExitLeagueUpgradePanelAfter, and read by OpenDunUI.
    /// </summary>
    public EBattleWinShowPanelType currentBattleFinishShowType_;

    /// <summary>
    /// League values copied field by field from the upgrade event payload into this separate
    /// object, so four of its fields are overwritten on every upgrade event.
    /// </summary>
    public HeroEraProto.LeagueBasicInfo preLeagueInfo_ = new LeagueBasicInfo();
    public EBattleElitePrizeType prizeType_ = EBattleElitePrizeType.EN_PRIZE_BEFORE;

    /// <summary>
    /// The player's CommandMax as read at the moment the upgrade event arrives, before anything
    /// else changes it.
    /// </summary>
    public int preCommondMax;

    /// <summary>
    /// Holds the list object taken from the last reward-list message; listeners of the list event
    /// read it from here rather than from the event payload.
    /// </summary>
    public List<HeroEraProto.PokerItem> rewordPokerGoodsList_ = new List<HeroEraProto.PokerItem>();

    public List<int> listRewardItems = new List<int>();
    /// <summary>
    /// Item IDs of hero drops whose hero was not in openHeroList, kept in drop order; played and
    /// then emptied by ExitDunFinishUI.
    /// </summary>
    List<int> listGoodsGetInWar = new List<int>();

    /// <summary>
    /// Compared against the VIP RewardLimit and used as the column key of the diamond price lookup.
    /// </summary>
    public int currentOpenPokerTimes_ = 0;

    /// <summary>
    /// Subscribes to the upgrade and item-drop events and registers the two poker-reward message
    /// handlers with the network manager.
    /// </summary>
    protected override void Init()
    {
        CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_UPGRADE, GetLeagueUpgradeMessageShowPanelCallBack);
        CSystemEventManager.AddListener(ESystemEventType.OnItemDrop, OnItemDrop);

        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle((int)cmd.CmdRootType.CMD_ROOT_FB, (int)cmd.CmdMainType.FRIEND_SC_REWARD_RESULT, ServerSendToEliteSuccessRewardListDataCallBack);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle((int)cmd.CmdRootType.CMD_ROOT_FB, (int)cmd.CmdMainType.FRIEND_SC_OPEN_POKER_RETURN, ServerSendToEliteOpenPokerReturnCallBack);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_UPGRADE, GetLeagueUpgradeMessageShowPanelCallBack);
        CSystemEventManager.RemoveListener(ESystemEventType.OnItemDrop, OnItemDrop);
    }

    /// <summary>
    /// The list is stored before the event is raised because the event carries no payload and its
    /// handlers read rewordPokerGoodsList_.
    /// </summary>
    public void ServerSendToEliteSuccessRewardListDataCallBack(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        HeroEraProto.FBPokerRewardList pokerItemlist = (HeroEraProto.FBPokerRewardList)comm.Object;
        rewordPokerGoodsList_ = pokerItemlist.item;

        CSystemEventManager.Invoke(ESystemEventType.EN_DUNGEON_SUC_OPEN_POKER_GOODS_LIST_DATA_EVENT, null);
    }

    /// <summary>
    /// The parsed reply itself becomes the event payload; nothing is stored here.
    /// </summary>
    public void ServerSendToEliteOpenPokerReturnCallBack(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        HeroEraProto.OpenAPokerReturn pokerItem = (HeroEraProto.OpenAPokerReturn)comm.Object;

        CSystemEventManager.Invoke(ESystemEventType.EN_DUNGEON_SUC_OPEN_POKER_RETURN_EVENT, pokerItem);
    }

    /// <summary>
    /// Sends an empty open request through the cooldown send with a 1.5 second interval and returns
    /// that call's result unchanged.
    /// </summary>
    public bool SendToServerOpenPokerRequest()
    {
        return MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD<HeroEraProto.OpenAPokerRequest>(new HeroEraProto.OpenAPokerRequest(), CmdRootType.CMD_ROOT_FB, CmdMainType.ROOTFRIEND_CS_REPLY_REQ, 1.5f, null);
    }
   
    /// <summary>
    /// Normal and elite stages show the friendship panel when the battle helper reports a valid
    /// friend league ID; otherwise a normal stage gives the normal win panel, an elite stage the
    /// elite panel, and any other stage type the normal win panel.
    /// </summary>
    public void ExitLeagueUpgradePanelAfter()
    {
        DunType dunType = (DunType)MonoSingleton<DunData>.instance.GetDunType(MapScene.selDunID);
        if (dunType == DunType.EN_EACT_NORMAL_COPY)
        {
            if (MonoSingleton<BattleHelperData>.Instance().IsValidFriendLeagueID)
            {
                currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_BATTLE_COUNT_FRIEND_TYPE;
            }
            else
            {
                currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_BATTLE_NORMAL_WIN_TYPE;
            }
        }
        else if (dunType == DunType.EN_EACT_ELITE_COPY)
        {
            if (MonoSingleton<BattleHelperData>.Instance().IsValidFriendLeagueID)
            {
                currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_BATTLE_COUNT_FRIEND_TYPE;
            }
            else
            {
                currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_BATTLE_ELITE_WIN_TYPE;
            }
        }
        else
        {
            currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_BATTLE_NORMAL_WIN_TYPE;
        } 
    }

    /// <summary>
    /// Maps a star count to a bonus percentage: 2 stars give 50, 3 give 100, and any other count,
    /// including 0 or 1, gives 0.
    /// </summary>
    public int GetAddPrecentCountByStar(int starCount)
    {
        if (starCount == 2)
        {
            return 50;
        }
        else if (starCount == 3)
        {
            return 100;
        }
        return 0;
    }

    /// <summary>
    /// Records the new league values and the command maximum, then selects the upgrade panel so
    /// that a later successful result keeps it. Outside the battle stage it loads the package for
    /// the player's league level plus one, e.g. level 7 loads 8.
    /// </summary>
    void GetLeagueUpgradeMessageShowPanelCallBack(object obj)
    {
        HeroEraProto.LeagueBasicInfo leagueBasicInfo = (HeroEraProto.LeagueBasicInfo)obj;
        preLeagueInfo_.league_level = leagueBasicInfo.league_level;
        preCommondMax = MonoSingleton<CPlayerDataManger>.Instance().CommandMax;
        preLeagueInfo_.max_hero_number = leagueBasicInfo.max_hero_number;
        preLeagueInfo_.max_friend_number = leagueBasicInfo.max_friend_number;
        preLeagueInfo_.pve_energy = leagueBasicInfo.pve_energy;
        currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_BATTLE_LEAGUE_UPGRADE_TYPE;
        if (Main.instance.CurStage != StageType.Battle)
        {
            UILoadPackage.Load((object)(MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level + 1));
        }
    }

    /// <summary>
    /// Effect name played by OpenDunFinishSeq; only OnGetDungeonBattleFinishCallBack sets it, so
    /// that call has to come first.
    /// </summary>
    string seqDunFinishName;
    /// <summary>
    /// On success the upgrade panel stays if it was already chosen, otherwise the panel is worked
    /// out from the stage type; any failure code selects the fail panel, replacing an upgrade
    /// choice.
    /// </summary>
    public void OnGetDungeonBattleFinishCallBack(RetCodeType reType)
    {
        if (reType == RetCodeType.RET_SUCCESS)
        {
            seqDunFinishName = "SeqWin";
            if (currentBattleFinishShowType_ != EBattleWinShowPanelType.EN_BATTLE_LEAGUE_UPGRADE_TYPE)
            {
                ExitLeagueUpgradePanelAfter();
            }
        }
        else
        {
            seqDunFinishName = "SeqFail";
            currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_BATTLE_FAIL_TYPE;
        }
    }

    /// <summary>
    /// Lowers the background music to 0.2 while the sequence plays and restores it when the
    /// sequence ends; the stage is switched to MainUI and any earlier sequence removed before the
    /// new one starts.
    /// </summary>
    public void OpenDunFinishSeq()
    {
        AudioSource bgmSource = SceneManager.CurrentScene.AudioBGM;
        // Original volume kept for the completion callback; 0 when the scene has no music source.
        float cam = bgmSource ? bgmSource.volume : 0;
        if (bgmSource)
            bgmSource.volume = 0.2f;
        Main.instance.SetCurretStage(StageType.MainUI);
        ClearWinAndFailSeq();
        Utils.Instance.PlayDunFinishEffect(seqDunFinishName, (seq) =>
        {
            // The spawned sequence is parented to the UI camera with zero local position and
            // rotation and unit scale.
            seq.transform.parent = Main.instance.UICamera.transform;
            seq.transform.localPosition = Vector3.zero;
            seq.transform.localScale = Vector3.one;
            seq.transform.localEulerAngles = Vector3.zero;
            // Renamed so ClearWinAndFailSeq can find it, the win sequence and the fail sequence alike.
            seq.gameObject.name = "SeqWinAndFail";
            if (seqDunFinishName == "SeqWin")
            {
                // Only the win sequence gets its star counter enabled and set to the stars DunData
                // stored for the last battle.
                var star = seq.gameObject.transform.Find("xingxing").GetComponent<NumCtrl>();
                star.enabled = true;
                star.Count = MonoSingleton<DunData>.instance.resultData.getStar;
            }
        }, (param) =>
        {
            // Runs when the sequence ends: the volume is restored first, then the result window is
            // opened.
            if (bgmSource)
                bgmSource.volume = cam;
            CDungeonFinishDataManager.Instance().OpenDunUI();

        });
    }

    /// <summary>
    /// True while the opened count is below the RewardLimit in the row for the player's VIP level;
    /// e.g. a limit of 3 allows counts 0, 1 and 2 and refuses 3.
    /// </summary>
    public bool JudgeCurrentVipCanOpenPokerReward()
    {
        int vipType = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.vip_level;

        if (currentOpenPokerTimes_ < Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, vipType, PID.RewardLimit))
        {
            return true;
        }
        return false;
    }

    public int  GetVipOpenPokerHaveDiamondPrice()
    {
        // A lookup result of -1 is returned as 0; any other value is returned unchanged.
        int price = Config.Instance.GetColumn<int>(Config.Table.Price,  107,  currentOpenPokerTimes_,PID.Price);
        if (price == -1)
        {
            return 0;
        }
        else
        {
            return price;
        }   
    }

    public void OpenDunUI()
    {
        // The dungeon bar closes in every case; a panel type not listed in the switch opens no
        // window.
        UIManager.Instance().CloseWindow(WinID.UIDunBar);
        switch (CDungeonFinishDataManager.Instance().currentBattleFinishShowType_)
        {
            case EBattleWinShowPanelType.EN_BATTLE_FAIL_TYPE:
                UIManager.Instance().OpenWindow(WinID.UIDunFail);
                break;
            case EBattleWinShowPanelType.EN_BATTLE_LEAGUE_UPGRADE_TYPE:
                UIManager.Instance().OpenWindow(WinID.UIDunLevelUpgrade);
                break;
            case EBattleWinShowPanelType.EN_BATTLE_NORMAL_WIN_TYPE:
                UIManager.Instance().OpenWindow(WinID.UIDunWin);
                break;

            case EBattleWinShowPanelType.EN_BATTLE_ELITE_WIN_TYPE:
                UIManager.Instance().OpenWindow(WinID.UIDunEliteReward);
                break;

            case EBattleWinShowPanelType.EN_BATTLE_COUNT_FRIEND_TYPE:
                UIManager.Instance().OpenWindow(WinID.UIDunFriendshipCount);
                break;
        }
    }

    public void ExitDunFinishUI(bool isBackDunScene, bool done = true)
    {
        // The return flag is stored in MapScene before QuitBattle runs, and the sequence object is
        // removed afterwards.
        MapScene.isBackMapScene = isBackDunScene;
        MapScene.QuitBattle();
        ClearWinAndFailSeq();
        // Hero effects play only when a battle instance still exists; the list is emptied either
        // way.
        if (Battle.Instance != null)
        {
            Battle.Instance.OnDunDone(done);
            foreach (int item in listGoodsGetInWar)
            {
                Utils.Instance.PlayNewHeroEffect(item);
            }
        }
        // Emptied only once the loop above has played the new heroes' effects.
        CDungeonFinishDataManager.Instance().ClearGoodsGetInWar();
    }

    public void ClearGoodsGetInWar()
    {
        listGoodsGetInWar.Clear();
    }
 
    /// <summary>
    /// Only hero items are recorded. The hero ID is the item ID with its last digit dropped, modulo
    /// 10000: item 1234567 gives 123456 % 10000 = 3456. Items whose hero is already in openHeroList
    /// are skipped, and a new hero dropped twice is added twice.
    /// </summary>
    void OnItemDrop(object obj)
    {
        int itemId = (int)obj;
        BagGoodsType bagGoodType = BagGoods.GetTypeByID(itemId);
        if (bagGoodType == BagGoodsType.Hero)
        {
            int heroId = itemId / 10 % 10000;
            bool isHaveHero = false;
            foreach (int id in MonoSingleton<HelperDataManager>.instance.openHeroList)
            {
                if (id == heroId)
                {
                    isHaveHero = true;
                    break;
                }
            }
            if (!isHaveHero)
            {
                listGoodsGetInWar.Add(itemId);
            }
        }

    }

    public void ClearWinAndFailSeq()
    {
        // Does nothing without a current UI camera; otherwise only a direct child named
        // SeqWinAndFail is destroyed.
        if (!UICamera.current)
            return;
        Transform sa = UICamera.current.transform.Find("SeqWinAndFail");
        if (sa != null)
        {
            Destroy(sa.gameObject);
        }
    }

}
