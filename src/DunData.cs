/*
 * Keeps the client-side model of the dungeon map: zones hold routes and routes hold dungeons,
 * built from config tables at Init into two dictionaries that share the same DunItem objects.
 * Server replies then mark progress: the world-map reply marks dungeons passed up to the last one
 * won and opens zones, zone-detail replies fill stars and entry counts, and battle results update
 * stars, counts and zone unlocking. Availability is read from condition tables (an earlier dungeon
 * passed, a league level), and star totals drive the zone treasure states in CalcStarData. It also
 * sends sweep, buy, reward, quit and cooldown requests and runs a sweep cooldown timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Sellelio.Common;
using Sellelio.Common.UI;
using Sellelio.Common.UI.ScreenSolutions;
using Sellelio.Resource;
using HeroEraProto;

public class DunData : MonoSingleton<DunData>
{
    protected override void Init()
    {
        // Config is loaded before the handlers are registered, so the dictionaries are filled
        // before any reply looks up IDs in them.
        LoadDunConfigData();
        RegistCallbackOnServer();
    }
    //------------------------------------------------
   
    public Dictionary<int, ZoneItem> dictZoneID2Data  = new Dictionary<int, ZoneItem>();
    /// <summary>
    /// Every DunItem here is the same object as the one in its route's listDun, so a change made
    /// through either path is seen through both. The zone dictionary holds each zone's routes in
    /// table order.
    /// </summary>
    public Dictionary<int, DunItem> dictDunID2Data = new Dictionary<int, DunItem>();


    /// <summary>
    /// Filled by SaveBattleResult for the last won battle; the finish sequence reads its star
    /// count.
    /// </summary>
    public BattleResultData resultData = new BattleResultData();

    /// <summary>
    /// Filled by SavePassBattleResult with the totals of the last sweep.
    /// </summary>
    public PassBattleResultData passResultData = new PassBattleResultData();

    /// <summary>
    /// Zone IDs whose detail reply has been applied; RequestZoneMapData answers these from memory
    /// without a request.
    /// </summary>
    List<int> listZoneDataGot = new List<int>();

    /// <summary>
    /// Set once a world-map reply is fully applied; after that RequestWorldMapData calls back at
    /// once from cached data.
    /// </summary>
    bool isWorldDataGot = false;
  
    public static int minZoneID = 1;    // 世界第一关卡的区域ID
    public static int maxZoneID = 16;

    /// <summary>
    /// Zone in which SaveActiveDunData looks up the routes named by the world-map reply.
    /// </summary>
    public static int activeDunZonID;

    /// <summary>
    /// 回调
    /// </summary>
    Action recallEnterDun;
    /// <summary>
    /// Each slot holds only the latest callback, so a second request sent before the reply replaces
    /// the first callback.
    /// </summary>
    Action recallWorldMapData;
    Action recallZoneMapData;
    /// <summary>
    /// Called after the DunResult event with the same success flag.
    /// </summary>
    public Action<bool> OnBattleResult;
    /// <summary>
    /// Receives the remaining seconds and their text on each tick of the sweep cooldown.
    /// </summary>
    public Action<int, string> OnFastDunCD;

    /// <summary>
    /// Ticks once per interval of 1; len holds the remaining length, and 0 or less means idle.
    /// </summary>
    Utils.CDTimer fastDunCD = new Utils.CDTimer() { interval = 1 };
    public Utils.CDTimer FastDunCD
    {
        get
        {
            return fastDunCD;
        }
    }

    /// <summary>
    /// 注册服务器的所有消息，有些还是应该放在这个文件的
    /// </summary>
    private void RegistCallbackOnServer()
    {
        // Command 19 sub-IDs map to zone detail, enter, battle result, additive data and the daily
        // reset; the zone-detail and enter requests below send on 19/19 and 19/3 and are answered
        // here.
        CNetworkManager.instance.RegistMessageEventHandle(19, 19, OnRequestZoneMapData, -1);
        CNetworkManager.instance.RegistMessageEventHandle(19, 3, OnRequestEnterDun, -1);
        CNetworkManager.instance.RegistMessageEventHandle(19, 6, _OnBattleResult, -1);
        CNetworkManager.instance.RegistMessageEventHandle(19, 4, OnDunAdditiveData, -1);
        CNetworkManager.instance.RegistMessageEventHandle(19, 11, OnResetEnterNum, -1);
    }

    #region About Request
    /// <summary>
    /// 直接复用传来的世界地图数据
    /// </summary>
    /// <param name="recall"></param>
    public bool RequestWorldMapData(Action recall)
    {
        // With cached data the callback runs synchronously and true is returned; otherwise the
        // callback is stored and the result of the cooldown send is returned.
        if (isWorldDataGot)
        {
            if (recall != null)
            {
                recall();
            }
            return true;
        }
        recallWorldMapData = recall;
        return CNetworkManager.instance.SendMessageWithCD(cmd.CmdRootType.CMD_ROOT_FB, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER, 3,
                                                          OnWorldMapData, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER, 10);
    }


    private void OnWorldMapData(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        // A null reply still fires the callback, but changes no data and leaves isWorldDataGot
        // false.
        if (comm == null)
        {
            if (recallWorldMapData != null)
            {
                recallWorldMapData();
            }
            return;
        }
        AreaFBDataReturn ret = (AreaFBDataReturn)comm.Object;

        int lastPassedRouteID = ret.last_win_common_area_fb_id;
        int lastPassedNormalDun = ret.last_win_common_son_fb_id;
        
        // Order matters: active routes first, then the last normal dungeon, then all earlier
        // passes, and only then zone unlocking, which reads the passed flags set before it. An
        // unknown dungeon ID returns early without setting the flag or firing the callback.
        SaveActiveDunData(ret.activity_area_fb);
        if (lastPassedNormalDun > 0)
        {
            DunItem tmpDunItem;
            if (!dictDunID2Data.TryGetValue(lastPassedNormalDun, out tmpDunItem))
            {
                Main.LogError("wrong dunID");
                return;
            }
            tmpDunItem.isPassed = true;
            tmpDunItem.isAvailable = true;
            tmpDunItem.isReachLevel = true;
            // The selected dungeon becomes the last normal dungeon won.
            MapScene.selDunID = lastPassedNormalDun;
        }
        SetAllPassedDunByLastDun(ret.last_win_common_son_fb_id, ret.last_win_elite_son_fb_id);

        SetLastZoneData(lastPassedRouteID, lastPassedNormalDun);
       
        isWorldDataGot = true;

        if (recallWorldMapData != null)
        {
            recallWorldMapData();
        }
    }


    /// <summary>
    /// 请求地图某个区域的数据
    /// </summary>
    /// <param name="zoneID"></param>
    public void RequestZoneMapData(int zoneID, Action recall)
    {
        // A cached zone only has availability recomputed before the callback. Otherwise selZoneID
        // is set, and the reply handler applies the data to whatever selZoneID holds when it
        // arrives, so changing it before the reply changes which zone is filled.
        if (IsZoneDataGot(zoneID))
        {
            UpdateDunAvailable();
            if (recall != null)
            {
                recall();
            }
            return;
        }
        MapScene.selZoneID = zoneID;

        BigAreaFBDetailDataRequest request = new BigAreaFBDetailDataRequest();
        request.big_area_id = zoneID;

        recallZoneMapData = recall;
        CNetworkManager.instance.SendMessage(request, 19, 19);
    }

    /// <summary>
    /// Every dungeon listed in the reply is marked passed, available and level-reached, with its
    /// remaining entries, stars and buy count copied from the reply.
    /// </summary>
    private void OnRequestZoneMapData(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        BigAreaFBDetailDataReturn ret = (BigAreaFBDetailDataReturn)comm.Object;
        foreach (AreaFBDetailProp data in ret.area_fb_detial)
        {
            RouteItem routeItemTemp = FindRoute(MapScene.selZoneID, data.area_fb_id);
            if (routeItemTemp == null)
            {
                Main.LogError("data is wrong");
            }

            foreach (FBProp dunData in data.fb)
            {
                DunItem dunItemTemp;
                dictDunID2Data.TryGetValue(dunData.fb_id, out dunItemTemp);
                if (dunItemTemp == null)
                {
                    Main.LogError("data is wrong");
                }
                dunItemTemp.enterNum = dunData.remain_times;
                dunItemTemp.starNum = dunData.star;
                dunItemTemp.boughtNum = dunData.buy_count;

                dunItemTemp.isPassed = true;
                dunItemTemp.isAvailable = true;
                dunItemTemp.isReachLevel = true;
            }
        }

        // An unknown selected zone returns before the zone is recorded, so a later request for it
        // asks the server again.
        if (!dictZoneID2Data.ContainsKey(MapScene.selZoneID))
        {
            Main.LogError("MapScene.selZoneID : {0}", MapScene.selZoneID);
            return;
        }
        ZoneItem zoneItemTemp = dictZoneID2Data[MapScene.selZoneID];
        // Reward steps are stored before CalcStarData, which compares them against each treasure's
        // star need.
        zoneItemTemp.normalRewardStep = ret.common_already_star;
        zoneItemTemp.eliteRewardStep = ret.elite_already_star;
        CalcStarData(MapScene.selZoneID);

        UpdateDunAvailable();

        listZoneDataGot.Add(MapScene.selZoneID);

        if (recallZoneMapData != null)
        {
            recallZoneMapData();
        }
    }


    /// <summary>
    /// 请求进入副本,返回战斗包
    /// </summary>
    /// <param name="routeID"></param>
    /// <param name="dunID"></param>
    public void RequestEnterDun(int routeID, int dunID, Action recall)
    {
        // The stage type comes from the dungeon dictionary, whose indexer throws
        // KeyNotFoundException for an unknown dunID. League level and prestige are recorded after
        // the request is sent.
        recallEnterDun = recall;

        FBType dunType = (FBType)dictDunID2Data[dunID].dunType;

        FBBattleRequest requestInfo = new FBBattleRequest();
        requestInfo.fb_type = dunType;
        requestInfo.area_fb_id = routeID;
        requestInfo.fb_id = dunID;

        CNetworkManager.instance.SendMessage(requestInfo, 19, 3);
        CPlayerDataManger.instance.levelBeforeEnterDun = CPlayerDataManger.instance.leagueBasicInfo.league_level;
		CPlayerDataManger.instance.expValueBeforeEnterDun = CPlayerDataManger.instance.leagueBasicInfo.prestige;
    }

    void OnRequestEnterDun(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {

        if (comm == null)
        {
            return;
        }
        FBBattleReturn ret = (FBBattleReturn)comm.Object;

        retcode.RetCodeType res = (retcode.RetCodeType)ret.retcode;
        // Failure shows a tip for any retcode except 1100 and skips the callback; success clears
        // isOpenNewZone before the callback.
        if (res != retcode.RetCodeType.RET_SUCCESS)
        {
            if (ret.retcode != 1100)
            {
                UITipManager.Instance().ShowTip(ret.retcode);
            }
            return;
        }
        else
        {
            MapScene.isOpenNewZone = false;
        }

        if (recallEnterDun != null)
        {
            recallEnterDun();
        }

    }


    /// <summary>
    /// 每日0点重置经验副本挑战次数
    /// </summary>
    /// <param name="comm"></param>
    void OnResetEnterNum(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        // Only elite stages are reset: remaining entries go back to the config EnterNum and bought
        // count and stars to 0; other stage types are untouched.
        foreach (var pair in dictDunID2Data)
        {
            DunItem dunItem = pair.Value;
            if (dunItem.dunType == DunType.EN_EACT_ELITE_COPY)
            {
                dunItem.enterNum = Config.Instance.GetColumn<int>(Config.Table.Scene, dunItem.dunID, PID.EnterNum, 0);
                dunItem.boughtNum = 0;
                dunItem.starNum = 0;
            }
        }
    }

    /// <summary>
    /// Failure goes through BattleFail, which reports RET_FAIL to the finish manager; success saves
    /// the result first, so resultData is filled before the finish manager is told. Both paths then
    /// raise DunResult and call OnBattleResult.
    /// </summary>
    void _OnBattleResult(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        FBBattleResult ret = (FBBattleResult)comm.Object;

        retcode.RetCodeType res = (retcode.RetCodeType)ret.retcode;
        bool isSucceed = true;

        if (res != retcode.RetCodeType.RET_SUCCESS)
        {
            isSucceed = false;
            BattleFail();
        }
        else
        {
            SaveBattleResult(ret);
            MonoSingleton<CDungeonFinishDataManager>.Instance().OnGetDungeonBattleFinishCallBack((retcode.RetCodeType)ret.retcode);
        }
        CSystemEventManager.Invoke(ESystemEventType.DunResult, isSucceed);
        if (OnBattleResult != null)
        {
            OnBattleResult(isSucceed);
        }
    }
    /// <summary>
    /// 请求获取冷却时间
    /// </summary>
    public void SendRequestCDTimeToServer()
    {
        // Asks for the type-1 cooldown; the reply's end_time goes to SetFastCD, and a null reply
        // is only logged.
        GetCDTimeRequest request = new GetCDTimeRequest();
        request.type = 1;

        CNetworkManager.instance.SendMessage<GetCDTimeRequest>(request, 24, 1, delegate(Sellelio.Unity.Net.Client.ProtobufCommand data)
                                                      {
                                                          if (data == null)
                                                          {
                                                              Main.LogError("fail to send message");
                                                              return;
                                                          }
                                                          GetCDTimeReturn ret = (GetCDTimeReturn)data.Object;

                                                          SetFastCD(ret.end_time);
                                                      });
    }

    /// <summary>
    /// 请求删除冷却时间
    /// </summary>
    public void SendRequestDeleteCDTimeToServer()
    {
        DeleteCDTimeRequest request = new DeleteCDTimeRequest();
        request.type = 1;
        // Success and failure show different tips, but either way the cooldown length is set to 0
        // and the update event is raised.
        CNetworkManager.instance.SendMessage<DeleteCDTimeRequest>(request, 24, 2, delegate(Sellelio.Unity.Net.Client.ProtobufCommand data)
        {
            if (data == null)
            {
                return;
            }
            DeleteCDTimeReturn ret = (DeleteCDTimeReturn)data.Object;

            if (ret.retcode == (int)retcode.RetCodeType.RET_SUCCESS)
            {
                UITipManager.Instance().ShowTip(15013);
            }
            else
            {
                UITipManager.Instance().ShowTip(15014);
            }

            fastDunCD.len = 0;
            CSystemEventManager.Invoke(ESystemEventType.EN_DUN_CD_TIME_UPDATE, null);
        });
    }


    /// <summary>
    /// 请求消耗pvp积分副本
    /// </summary>
    /// <param name="routeID"></param>
    /// <param name="dunID"></param>
    public void RequestPassDunByCD(int routeID, int dunID, Action recall)
    {
        // Single sweep: the request type follows the stage type, and other stage types are logged.
        // Any non-null reply calls DoFastDun, which adds cooldown after both success and failure;
        // only success saves results and calls back.
        UseCDFBBattleRequest request = new UseCDFBBattleRequest();
        request.fb_id = dunID;
        request.area_fb_id = routeID;

        DunItem dunItemTemp;
        dictDunID2Data.TryGetValue(dunID, out dunItemTemp);
        if (dunItemTemp == null)
        {
            Main.LogError("wrong dunID");
            return;
        }
        if (dunItemTemp.dunType == DunType.EN_EACT_NORMAL_COPY)
        {
            request.fb_type = FBType.fb_type_Common;
        }
        else if (dunItemTemp.dunType == DunType.EN_EACT_ELITE_COPY)
        {
            request.fb_type = FBType.fb_type_Elite;
        }
        else
        {
            Main.LogError("wrong dun type");
        }
        request.sweep_type = FBSweepType.fb_sweep_type_one;

        CNetworkManager.instance.SendMessage(request, 19, 15, delegate(Sellelio.Unity.Net.Client.ProtobufCommand message)
        {
            if (message == null)
            {
                return;
            }
            UseCDFBBattleReturn response = (UseCDFBBattleReturn)message.Object;
            if (response.retcode == (int)retcode.RetCodeType.RET_SUCCESS)
            {
                SavePassBattleResult(response.total_prestige, response.total_gold, response.sweep_reward, response.ret_reason);
                if (recall != null)
                {
                    recall();
                }
            }
            else
            {
                UITipManager.Instance().ShowTip(response.retcode);
            }
            DoFastDun();
        });

    }

    /// <summary>
    /// Ten-times sweep always sends the common type, and its reply does not touch the cooldown.
    /// </summary>
    public void RequestTenPassDun(int routeID, int dunID, Action recall)
    {
        UseCDFBBattleRequest request = new UseCDFBBattleRequest();
        request.fb_id = dunID;
        request.area_fb_id = routeID;
        request.fb_type = FBType.fb_type_Common;

        request.sweep_type = FBSweepType.fb_sweep_type_ten;
        CNetworkManager.instance.SendMessage(request, 19, 15, delegate(Sellelio.Unity.Net.Client.ProtobufCommand message)
        {
            if (message == null)
            {
                return;
            }
            UseCDFBBattleReturn response = (UseCDFBBattleReturn)message.Object;
            if (response.retcode == (int)retcode.RetCodeType.RET_SUCCESS)
            {
                SavePassBattleResult(response.total_prestige, response.total_gold, response.sweep_reward, response.ret_reason);
                if (recall != null)
                {
                    recall();
                }
            }
            else
            {
                UITipManager.Instance().ShowTip(response.retcode);
            }
        });
    }


    /// <summary>
    /// 请求购买副本进入次数
    /// </summary>
    /// <param name="dunID"></param>
    public void SendShopEliteTimesToServer(int zoneID, int routeID, int dunID, Action recall)
    {
        // On success the stage found through zoneID and routeID gains one remaining entry and one
        // bought count before the tip and callback.
        BuyEliteFBCountRequest request = new BuyEliteFBCountRequest();
        request.area_fb_id = routeID;
        request.fb_id = dunID;

        CNetworkManager.instance.SendMessage(request
        , 19, 12
        , delegate(Sellelio.Unity.Net.Client.ProtobufCommand data)
        {
            if (data == null)
            {
                return;
            }
            BuyEliteFBCountReturn ret = (BuyEliteFBCountReturn)data.Object;

            if (ret.retcode == (int)retcode.RetCodeType.RET_SUCCESS)
            {
                DunItem dunTemp = FindDunItem(FindRoute(zoneID, routeID), dunID);
                dunTemp.enterNum += 1;
                dunTemp.boughtNum += 1;
                UITipManager.Instance().ShowTip(12004);

                if (recall != null)
                {
                    recall();
                }
            }
            else
            {
                UITipManager.Instance().ShowTip(ret.retcode);
            }
        });
    }

    void OnDunAdditiveData(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        UpdateAreaFBAllStarInfo ret = (UpdateAreaFBAllStarInfo)comm.Object;

    }

    /// <summary>
    /// 请求领取副本大礼包
    /// </summary>
    public void SendDungeonGetRewardToServer(int zoneID, DunType dunType, Action callback)
    {
        // The reward type follows dunType, and other types are logged. On success the already_star
        // from the reply becomes the claimed step for the returned type, and CalcStarData recounts
        // the treasures; an unknown zone returns silently and a null reply is ignored.
        GetBigAreaBoxRewardRequest request = new GetBigAreaBoxRewardRequest();
        request.big_area_id = zoneID;
        if (dunType == DunType.EN_EACT_NORMAL_COPY)
        {
            request.type = BigAreaRewardType.big_area_reward_type_common;
        }
        else if (dunType == DunType.EN_EACT_ELITE_COPY)
        {
            request.type = BigAreaRewardType.big_area_reward_type_elite;
        }
        else
        {
            Main.LogError("wrong type");
        }

        CNetworkManager.instance.SendMessage(request, 19, 16, delegate(Sellelio.Unity.Net.Client.ProtobufCommand data)
        {
            if (data != null)
            {
                GetBigAreaBoxRewardReturn ret = data.Object as GetBigAreaBoxRewardReturn;
                if (ret.retcode == (int)retcode.RetCodeType.RET_SUCCESS)
                {
                    ZoneItem zoneItem;
                    if (!dictZoneID2Data.TryGetValue(zoneID, out zoneItem))
                    {
                        return;
                    }


                    if (ret.type == BigAreaRewardType.big_area_reward_type_common)
                    {
                        dictZoneID2Data[zoneID].normalRewardStep = ret.already_star;
                    }
                    else if (ret.type == BigAreaRewardType.big_area_reward_type_elite)
                    {
                        dictZoneID2Data[zoneID].eliteRewardStep = ret.already_star;
                    }

                    CalcStarData(zoneID);
                    if (callback != null)
                    {
                        callback();
                    }
                }
                else
                {
                    UITipManager.Instance().ShowTip(ret.retcode);
                }
            }
        });
    }
    /// <summary>
    /// 请求战败退出副本
    /// </summary>
    public void SendQuitBattle()
    {
        //tips:退出副本并且通知服务器战斗失败
        QuitFBBattleRequest request = new QuitFBBattleRequest();

        // Success marks the battle lost and quits it; failure raises SetSurrender with false and
        // shows the tip.
        CNetworkManager.instance.SendMessage(request, 19, 14
        , delegate(Sellelio.Unity.Net.Client.ProtobufCommand data)
        {
            if (data == null)
            {
                return;
            }
            QuitFBBattleReturn ret = (QuitFBBattleReturn)data.Object;

            if (ret.retcode == (int)retcode.RetCodeType.RET_SUCCESS)
            {
                BattleFail();
                Battle.Instance.Quit();
            }
            else
            {
                CSystemEventManager.Invoke(ESystemEventType.SetSurrender, false);
                UITipManager.Instance().ShowTip(ret.retcode);
            }
        });
    }


    /// <summary>
    /// 返回副本的时候请求数据
    /// </summary>
    public void RequestUsedData()
    {
        // Three independent requests; no order between their replies is relied on here.
        SendRequestCDTimeToServer();

        // 友情副本
        FriendDataManager.instance.RequstFriendList();

        // 购买副本和精英副本和商店绑定
        ShopDataManager.instance.RequstShopInfo();
    }
    #endregion


    /// <summary>
    /// 载入副本
    /// </summary>
    private void LoadDunConfigData()
    {
        // Each AreaScene row is one route; a zone is created when its first route is seen.
        // zoneIndex numbers zones 1, 2, 3 in the order first seen, whatever their IDs.
        // dictDunID2Data is not cleared here and SetDunList adds to it with Add, which throws on
        // an ID already present.
        dictZoneID2Data.Clear();
        int zoneIndex = 1;


        Dictionary<int, Property> tableDunData = Config.instance.GetTable(Config.Table.AreaScene);
        foreach (var pair in tableDunData)
        {
            Property prop = pair.Value;
            int zoneID = prop.GetProperty<int>(PID.ZoneID, 0);
            ZoneItem zoneItemTemp;
            

            if (!dictZoneID2Data.TryGetValue(zoneID, out zoneItemTemp))
            {
                dictZoneID2Data.Add(zoneID, new ZoneItem());
                dictZoneID2Data[zoneID].zoneID = zoneID;
                int nameID = Config.Instance.GetColumn<int>(Config.Table.ZoneConfig, zoneID, PID.Name, 0);
                dictZoneID2Data[zoneID].zoneName = Config.Instance.GetTextById(nameID);
                dictZoneID2Data[zoneID].isPassed = false;
                dictZoneID2Data[zoneID].isAvailable = false;
                dictZoneID2Data[zoneID].zoneIndex = zoneIndex++;

                string zoneLevel = Config.Instance.GetColumn<string>(Config.Table.ZoneConfig, zoneID, PID.Level, string.Empty);
                dictZoneID2Data[zoneID].zoneLevel = zoneLevel;
                dictZoneID2Data[zoneID].listRoute = new List<RouteItem>();
                dictZoneID2Data[zoneID].posIndex = Config.Instance.GetColumn<int>(Config.Table.ZoneConfig, zoneID, PID.Pos, 0);
                LoadTreasureData(zoneID);
            }

            RouteItem temp = new RouteItem();
            // routeIndex is the route's 1-based position in its zone: the third route read for a
            // zone gets 3.
            temp.routeIndex = dictZoneID2Data[zoneID].listRoute.Count + 1;
            temp.routeID = prop.GetProperty<int>(PID.ID, 0);
            temp.maxEnterTime = prop.GetProperty<int>(PID.EnterNum, 0);
            // Remaining entries start at the configured maximum until the server reports usage.
            temp.enterTimeRemained = temp.maxEnterTime;
            temp.listDun = new List<DunItem>();
            SetDunList(zoneID, temp.routeID, temp.routeIndex, prop, ref temp.listDun);

            dictZoneID2Data[zoneID].listRoute.Add(temp);
        }
    }

    /// <summary>
    /// Scans the whole star-reward table for each zone; type 1 rows go to the normal list and type
    /// 2 rows to the elite list, and other types and other zones are ignored. CalcStarData treats
    /// the first unclaimed entry in this list order as the next target.
    /// </summary>
    private void LoadTreasureData(int zoneID)
    {
        dictZoneID2Data[zoneID].listNoramlTreasure = new List<TreasureData>();
        dictZoneID2Data[zoneID].listEliteTreasure = new List<TreasureData>();
        Dictionary<int, Property> zoneStarConfig = Config.instance.GetTable(Config.Table.ZoneStarReward);
        if (zoneStarConfig == null)
        {
            return;
        }

        foreach (var starConfig in zoneStarConfig)
        {
            int tmpZoneID = starConfig.Value.GetProperty<int>(PID.ZoneID);
            int tmpType = starConfig.Value.GetProperty<int>(PID.StarRewardType);
            int starNum = starConfig.Value.GetProperty<int>(PID.StarNum);
            List<int[]> rewardList = starConfig.Value.GetProperty<List<int[]>>(PID.StarReward);
            TreasureData data = new TreasureData();
            // Every treasure starts locked; CalcStarData promotes it to available or claimed.
            data.state = TreausreState.TS_LOCK;
            data.needStar = starNum;
            data.listReward = rewardList;

            if (tmpZoneID == zoneID && tmpType == 1)
            {
                dictZoneID2Data[zoneID].listNoramlTreasure.Add(data);
            }
            else if (tmpZoneID == zoneID && tmpType == 2)
            {
                dictZoneID2Data[zoneID].listEliteTreasure.Add(data);
            }
        }
    }

    private void SetDunList(int zoneID, int routeID, int routeIndex, Property prop, ref List<DunItem> listDunItem)
    {
        // A route row without a scene list keeps an empty dungeon list.
        int[] arrayOfSceneID = prop.GetProperty<int[]>(PID.SceneList);

        if (arrayOfSceneID == null)
        {
            return;
        }

        foreach (var dunIDTemp in arrayOfSceneID)
        {
            DunType dunType = (DunType)Config.Instance.GetColumn<int>(Config.Table.Scene, dunIDTemp, PID.SceneType, 0);

            DunItem dunItemTemp = new DunItem();
            dunItemTemp.dunID = dunIDTemp;
            // dunIDNext is 0 when the config gives no next stage; GetNextDunID reads 0 as no next
            // stage.
            dunItemTemp.dunIDNext = Config.Instance.GetColumn<int>(Config.Table.Scene, dunItemTemp.dunID, PID.BackSceneID, 0);
            dunItemTemp.zoneID = zoneID;
            dunItemTemp.routeID = routeID;
            dunItemTemp.routeIndex = routeIndex;
            // dunIndex is 1-based within the route, counted from the dungeons already added.
            dunItemTemp.dunIndex = listDunItem.Count + 1;
            dunItemTemp.heroID = Config.Instance.GetColumn<int>(Config.Table.Scene, dunItemTemp.dunID, PID.HeroIcon, 0);
            int nameID = Config.Instance.GetColumn<int>(Config.Table.Scene, dunItemTemp.dunID, PID.Name, 0);
            dunItemTemp.dunName = Config.Instance.GetTextById(nameID);
            int descID = Config.Instance.GetColumn<int>(Config.Table.Scene, dunItemTemp.dunID, PID.Desc, 0);
            dunItemTemp.dunDesc = Config.Instance.GetTextById(descID);
            dunItemTemp.sceneResID = Config.Instance.GetColumn<string>(Config.Table.Scene, dunItemTemp.dunID, PID.SceneResource, string.Empty);
            dunItemTemp.dunType = dunType;
            dunItemTemp.condtionID = Config.Instance.GetColumn<int>(Config.Table.Scene, dunItemTemp.dunID, PID.OpenCondition, 0);
            dunItemTemp.energyCost = Config.Instance.GetColumn<int>(Config.Table.Scene, dunItemTemp.dunID, PID.PVEEnergy, 0);
            dunItemTemp.passRewardPrestige = Config.Instance.GetColumn<int>(Config.Table.Scene, dunItemTemp.dunID, PID.PrestigeReward, 0);
            dunItemTemp.passRewardGold = Config.Instance.GetColumn<int>(Config.Table.Scene, dunItemTemp.dunID, PID.GoldReward, 0);
            dunItemTemp.arrayEnemyWave = Config.Instance.GetColumn<int[]>(Config.Table.Scene, dunItemTemp.dunID, PID.NPCTeamID, null);
            dunItemTemp.enterNum = Config.Instance.GetColumn<int>(Config.Table.Scene, dunItemTemp.dunID, PID.EnterNum, 0);
            dunItemTemp.dunQuality = 0;
            dunItemTemp.starNum = 0;
            dunItemTemp.boughtNum = 0;
            // Progress flags start false and the state starts not-open; server replies and
            // UpdateDunAvailable set them later.
            dunItemTemp.isAvailable = false;
            dunItemTemp.isReachLevel = false;
            dunItemTemp.state = DunState.EN_CSDS_NO_OPEN;

            listDunItem.Add(dunItemTemp);
            dictDunID2Data.Add(dunItemTemp.dunID, dunItemTemp);
        }
    }

    /// <summary>
    /// 更新副本状态
    /// </summary>
    /// <param name="dunItem"></param>
    public void UpdateDunState(DunItem dunItem)
    {
        // Checks in priority order: locked, equipment full, heroes full, not enough energy, no
        // entries left. So cost 6 with 5 energy gives the energy state even when entries are 0.
        // Normal stages are never blocked by their entry count.
        if (!dunItem.isAvailable ||
            !dunItem.isReachLevel)
        {
            dunItem.state = DunState.EN_CSDS_NO_OPEN;
        }
        else if (Equip.CheckFull())
        {
            dunItem.state = DunState.EN_CSDS_EQUIP_FULL;
        }
        else if (HeroDataManager.instance.CheckFull())
        {
            dunItem.state = DunState.EN_CSDS_HERO_FULL;
        }
        else if (dunItem.energyCost > CPlayerDataManger.instance.leagueBasicInfo.pve_energy)
        {
            dunItem.state = DunState.EN_CSDS_NO_PVE;
        }
        else if (dunItem.enterNum <= 0 && dunItem.dunType != DunType.EN_EACT_NORMAL_COPY)
        {
            dunItem.state = DunState.EN_CSDS_DUN_TIMES;
        }
        else
        {
            dunItem.state = DunState.EN_CSDS_OPEN;
        }
    }

    /// <summary>
    /// Variant for active stages: skips the availability check and tests the route's shared
    /// remaining entries instead of the stage's own count.
    /// </summary>
    public void UpdateActiveDunState(DunItem dunItem)
    {
        var routeItem = FindRoute(dunItem.zoneID, dunItem.routeID);

        if (Equip.CheckFull())
        {
            dunItem.state = DunState.EN_CSDS_EQUIP_FULL;
        }
        else if (HeroDataManager.instance.CheckFull())
        {
            dunItem.state = DunState.EN_CSDS_HERO_FULL;
        }
        else if (dunItem.energyCost > CPlayerDataManger.instance.leagueBasicInfo.pve_energy)
        {
            dunItem.state = DunState.EN_CSDS_NO_PVE;
        }
        else if (routeItem.enterTimeRemained <= 0)
        {
            dunItem.state = DunState.EN_CSDS_DUN_TIMES;
        }
        else
        {
            dunItem.state = DunState.EN_CSDS_OPEN;
        }
    }

    /// <summary>
    /// 初始化地图区域数据
    /// </summary>
    private void SetLastZoneData(int lastPassedRouteID, int lastPassedDunID)
    {
        // Route ID 0 means nothing passed yet: the first zone opens and zone 1 is selected.
        if (lastPassedRouteID == 0)
        {
            dictZoneID2Data[minZoneID].isAvailable = true;
            MapScene.selZoneID = 1;
            return;
        }

        DunItem dunItem;
        if (!dictDunID2Data.TryGetValue(lastPassedDunID, out dunItem))
        {
            Debug.LogError("wrong dun index");
            return;
        }

        //检查区域是否已通关
        int zoneID = GetZoneIDIncludeRouteID(lastPassedRouteID);

        dictZoneID2Data[zoneID].isAvailable = true;
        dictZoneID2Data[zoneID].isPassed = true;

        MapScene.selZoneID = zoneID;
        foreach (RouteItem route in dictZoneID2Data[zoneID].listRoute)
        {
            if (route.listDun.Count == 0)
            {
                Main.LogError("No dun in the route");
            }
            // A route's type is judged from its first dungeon; non-normal routes don't affect zone
            // completion.
            if (route.listDun[0].dunType != DunType.EN_EACT_NORMAL_COPY)
            {
                continue;
            }
            if (route.routeID > lastPassedRouteID)
            {
                dictZoneID2Data[zoneID].isPassed = false;
                break;
            }
        }

        int nextDunID;
        // Even with every normal route done, the zone stays passed only if the next normal stage's
        // conditions are met; with no next stage it stays passed.
        if (dictZoneID2Data[zoneID].isPassed &&
             GetNextDunID(lastPassedDunID, out nextDunID))
        {
            DunItem nextNormalDunItem = dictDunID2Data[nextDunID];
            if (!IsConditionReached(nextNormalDunItem.condtionID))
            {
                dictZoneID2Data[zoneID].isPassed = false;
            }
        }

        //若区域已通关则开启下一区域
        if (dictZoneID2Data[zoneID].isPassed)
        {
            int nextZoneID = zoneID + 1;
            // The next zone opens only when a zone with that ID exists.
            if (dictZoneID2Data.ContainsKey(nextZoneID) &&
                 !dictZoneID2Data[nextZoneID].isAvailable)
            {
                dictZoneID2Data[nextZoneID].isAvailable = true;
                MapScene.selZoneID = nextZoneID;
                // isOpenNewZone is set only when the stage's own route is the route reported as
                // last passed.
                if (dunItem.routeID == lastPassedRouteID)
                {
                    MapScene.isOpenNewZone = true;
                }
            }
        }

        //将前面区域初始化
        foreach (var pair in dictZoneID2Data)
        {
            // Every zone with a lower ID is marked available and passed.
            if (pair.Key < zoneID)
            {
                pair.Value.isAvailable = true;
                pair.Value.isPassed = true;
            }
        }
    }


    /// <summary>
    /// Called after an elite route is completed. The zone becomes passed when the conditions of the
    /// stage following its highest-ID normal stage are met; this never clears isPassed. A passed
    /// zone opens and selects zone ID + 1.
    /// </summary>
    private void CheckOpenNextZone(int zoneID)
    {
        int nextDunID;
        int lastPassedDunID = GetLastNormalDunID(zoneID);
        if (GetNextDunID(lastPassedDunID, out nextDunID))
        {
            DunItem nextNormalDunItem = dictDunID2Data[nextDunID];
            if (IsConditionReached(nextNormalDunItem.condtionID))
            {
                dictZoneID2Data[zoneID].isPassed = true;
            }
        }
        if (dictZoneID2Data[zoneID].isPassed)
        {
            int nextZoneID = zoneID + 1;
            // Same bound as in SetLastZoneData: the next zone opens only when a zone with that ID
            // exists.
            if (dictZoneID2Data.ContainsKey(nextZoneID) && !dictZoneID2Data[nextZoneID].isAvailable)
            {
                dictZoneID2Data[nextZoneID].isAvailable = true;
                MapScene.selZoneID = nextZoneID;
            }
        }
    }

    /// <summary>
    /// 设置所有副本不可进入
    /// </summary>
    private void SetAllPassedDunByLastDun(int lastPassedNormalDun, int lastPassedEliteDun)
    {
        // Run separately for the last normal and last elite stage. In that stage's route, stages
        // with an ID not above it are marked passed, and its next stage is made available. Earlier
        // routes of the same type in that zone, and all same-type routes in zones with lower IDs,
        // are marked passed. An unknown normal ID returns before the elite pass runs.
        if (lastPassedNormalDun > 0)
        {
            DunItem dunItemTemp;
            if (!dictDunID2Data.TryGetValue(lastPassedNormalDun, out dunItemTemp))
            {
                Main.LogError("wrong dun ID");
                return;
            }

            RouteItem route = FindRoute(dunItemTemp.zoneID, dunItemTemp.routeID);
            foreach (DunItem dunData in route.listDun)
            { //将此大关卡内的副本设置为不可挑战
                // Relies on stage IDs rising along the route: with stages 1001 to 1008 and last
                // won 1005, stages 1001 to 1005 are marked.
                if (dunData.dunID <= lastPassedNormalDun)
                {
                    dunData.isPassed = true;
                    dunData.isAvailable = true;
                    dunData.isReachLevel = true;
                }
            }
            int nextDunID;
            DunItem nextNormalDunItem;
            if (GetNextDunID(lastPassedNormalDun, out nextDunID) &&
                 dictDunID2Data.TryGetValue(nextDunID, out nextNormalDunItem))
            {
                nextNormalDunItem.isAvailable = true;
            }

            ZoneItem zone = dictZoneID2Data[dunItemTemp.zoneID];
            foreach (RouteItem routeTemp in zone.listRoute)
            {//将这个zone里的这个大关卡之前的所有小关卡设置为可挑战
                if (routeTemp.routeID < route.routeID && routeTemp.listDun[0].dunType == DunType.EN_EACT_NORMAL_COPY)
                {
                    foreach (DunItem dunItemTemp2 in routeTemp.listDun)
                    {
                        dunItemTemp2.isPassed = true;
                        dunItemTemp2.isAvailable = true;
                        dunItemTemp2.isReachLevel = true;
                    }
                }
            }
            foreach (var pair in dictZoneID2Data)
            {
                if (pair.Value.zoneID < dunItemTemp.zoneID)
                {
                    foreach (RouteItem routeTemp in pair.Value.listRoute)
                    {
                        if (routeTemp.listDun[0].dunType == DunType.EN_EACT_NORMAL_COPY)
                        {
                            foreach (DunItem dunItemTemp2 in routeTemp.listDun)
                            {
                                dunItemTemp2.isPassed = true;
                                dunItemTemp2.isAvailable = true;
                                dunItemTemp2.isReachLevel = true;
                            }
                        }
                    }
                }
            }
        }
        // Same steps as above, applied to elite routes only.
        if (lastPassedEliteDun > 0)
        {
            DunItem dunItemTemp;
            if (!dictDunID2Data.TryGetValue(lastPassedEliteDun, out dunItemTemp))
            {
                Main.LogError("wrong dun ID");
                return;
            }

            RouteItem route = FindRoute(dunItemTemp.zoneID, dunItemTemp.routeID);
            foreach (DunItem dunData in route.listDun)
            { //将此大关卡内的副本设置为不可挑战
                if (dunData.dunID <= lastPassedEliteDun)
                {
                    dunData.isPassed = true;
                    dunData.isAvailable = true;
                    dunData.isReachLevel = true;
                }
            }
            int nextDunID;
            DunItem nextEliteDunItem;
            if (GetNextDunID(lastPassedEliteDun, out nextDunID) &&
                 dictDunID2Data.TryGetValue(nextDunID, out nextEliteDunItem))
            {
                nextEliteDunItem.isAvailable = true;
            }

            ZoneItem zone = dictZoneID2Data[dunItemTemp.zoneID];
            foreach (RouteItem routeTemp in zone.listRoute)
            {//将这个zone里的这个大关卡之前的所有小关卡设置为可挑战
                if (routeTemp.routeID < route.routeID && routeTemp.listDun[0].dunType == DunType.EN_EACT_ELITE_COPY)
                {
                    foreach (DunItem dunItemTemp2 in routeTemp.listDun)
                    {
                        dunItemTemp2.isPassed = true;
                        dunItemTemp2.isAvailable = true;
                        dunItemTemp2.isReachLevel = true;
                    }
                }
            }
            foreach (var pair in dictZoneID2Data)
            {
                if (pair.Value.zoneID < dunItemTemp.zoneID)
                {
                    foreach (RouteItem routeTemp in pair.Value.listRoute)
                    {
                        if (routeTemp.listDun[0].dunType == DunType.EN_EACT_ELITE_COPY)
                        {
                            foreach (DunItem dunItemTemp2 in routeTemp.listDun)
                            {
                                dunItemTemp2.isPassed = true;
                                dunItemTemp2.isAvailable = true;
                                dunItemTemp2.isReachLevel = true;
                            }
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// 通过ID找到该路线属于哪个区域下
    /// </summary>
    private int GetZoneIDIncludeRouteID(int routeID)
    {
        // Linear search over every zone's routes; returns -1 when no route has that ID.
        foreach (var pairTemp in dictZoneID2Data)
        {
            foreach (RouteItem route in pairTemp.Value.listRoute)
            {
                if (route.routeID == routeID)
                {
                    return pairTemp.Key;
                }
            }
        }
        Main.LogError("can't find routeID");
        return -1;
    }


    /// <summary>
    /// 找到一个路线
    /// </summary>
    public RouteItem FindRoute(int zoneID, int routeID)
    {
        // The zone indexer throws for an unknown zone; an unknown route in a known zone gives null
        // after logging.
        foreach (RouteItem route in dictZoneID2Data[zoneID].listRoute)
        {
            if (route.routeID == routeID)
            {
                return route;
            }
        }
        Main.LogError("can't find routeID");
        return null;
    }

    /// <summary>
    /// 找到一个副本
    /// </summary>
    public DunItem FindDunItem(RouteItem route, int dunID)
    {
        // Returns null without logging when the stage is not in the route.
        foreach (DunItem dunItem in route.listDun)
        {
            if (dunItem.dunID == dunID)
            {
                return dunItem;
            }
        }
        return null;
    }
    /// <summary>
    /// Matches the route by its 1-based position (routeIndex), not its route ID.
    /// </summary>
    public DunItem FindDunItem(int zoneID, int routeIndex, int dunID)
    {
        foreach (RouteItem route in dictZoneID2Data[zoneID].listRoute)
        {
            if (route.routeIndex != routeIndex)
            {
                continue;
            }

            foreach (DunItem dunItem in route.listDun)
            {
                if (dunItem.dunID == dunID)
                {
                    return dunItem;
                }
            }
        }
        Main.LogError("can't find dun");
        return null;
    }

    /// <summary>
    /// Converts a 1-based route position into the route ID, or -1 when no route has that position.
    /// </summary>
    public int FindRouteIDByRouteIndex(int zoneID, int routeIndex)
    {
        foreach (RouteItem route in dictZoneID2Data[zoneID].listRoute)
        {
            if (route.routeIndex == routeIndex)
            {
                return route.routeID;
            }
        }
        Main.LogError("can't find route id");
        return -1;
    }

    /// <summary>
    /// Sums stars over all stages in the route, passed or not.
    /// </summary>
    public int GetRouteTotalStars(RouteItem routeItem)
    {
        int starNum = 0;
        foreach (DunItem dunItem in routeItem.listDun)
        {
            starNum += dunItem.starNum;
        }

        return starNum;
    }

    /// <summary>
    /// Only routes whose first stage has the requested type are counted, and within them only
    /// passed stages add their stars.
    /// </summary>
    public int GetTotalStarsInZone(int zoneID, DunType dunType)
    {
        int total = 0;
        ZoneItem zone = dictZoneID2Data[zoneID];
        foreach (RouteItem route in zone.listRoute)
        {
            if (route.listDun[0].dunType != dunType)
            {
                continue;
            }
            foreach (DunItem dunItem in route.listDun)
            {
                if (dunItem.isPassed)
                {
                    total += dunItem.starNum;
                }
            }
        }
        return total;
    }

    public int GetNeedLevel(DunItem dunItem)
    {
        // Returns the value of the first league-level condition, or -1 when none exists.
        List<int[]> conditions = Config.Instance.GetColumn<List<int[]>>(Config.Table.Conditions, dunItem.condtionID, PID.ConditionValue, null);

        foreach (var condition in conditions)
        {
            if (condition.Length != 2)
            {
                Main.LogError("data is wrong");
            }

            EConditionType type = (EConditionType)condition[0];
            int data = condition[1];

            if (type == EConditionType.EN_CT_LEAGUE_LEVEL)
            {
                return data;
            }
        }
        Main.LogError("Can't find condtion");
        return -1;
    }

    /// <summary>
    /// 检测地图某个区域的数据是否已经获取了
    /// </summary>
    private bool IsZoneDataGot(int zoneID)
    {
        // Linear scan over the zones received so far.
        foreach (int zoneTemp in listZoneDataGot)
        {
            if (zoneTemp == zoneID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// False when the route can't be found or any of its stages is not yet passed.
    /// </summary>
    private bool IsAllDunsPassedInRoute(int zoneID, int routeID)
    {
        RouteItem route = FindRoute(zoneID, routeID);
        if (route == null)
        {
            Main.LogError("can't find routeID");
            return false;
        }
        foreach (var dun in route.listDun)
        {
            if (!dun.isPassed)
            {
                return false;
            }
        }
        return true;
    }

    public DunType GetDunType(int dunID)
    {
        // The indexer throws KeyNotFoundException for an unknown stage.
        return dictDunID2Data[dunID].dunType;
    }

    /// <summary>
    /// 获得下一个副本ID
    /// </summary>
    public bool GetNextDunID(int dunID, out int nextDunID)
    {
        // False when the stage is unknown or has no next stage (dunIDNext 0); nextDunID is then 0.
        nextDunID = 0;
        DunItem dunItemTemp;
        if (!dictDunID2Data.TryGetValue(dunID, out dunItemTemp))
        {
            return false;
        }
        if (dunItemTemp.dunIDNext == 0)
        {
            return false;
        }
        nextDunID = dunItemTemp.dunIDNext;
        return true;
    }

    /// <summary>
    /// 副本CD
    /// </summary>
    void SetFastCD(int cdTime)
    {
        // Starts a countdown only when the timer is idle and the new time is positive; otherwise
        // it just overwrites len, and a running countdown goes on from the new length.
        if (fastDunCD.len <= 0 && cdTime > 0)
        {
            fastDunCD.len = cdTime;
            Utils.Instance.CutdownTime(gameObject, fastDunCD, delegate(int leftTime, string strLeftTime)
            {
                if (OnFastDunCD != null)
                {
                    OnFastDunCD(leftTime, strLeftTime);
                }
            }, null);
        }
        else
        {
            fastDunCD.len = cdTime;
        }
    }

    public void DoFastDun()
    {
        // A negative remaining length counts as 0 before the configured cooldown is added: 20 left
        // plus 60 gives 80, and since the timer is running only len changes; from 0 it becomes 60
        // and a new countdown starts.
        if (fastDunCD.len < 0)
        {
            fastDunCD.len = 0;
        }
        int dunCDTime = (int)fastDunCD.len + CGlobleConfig.iGameDunCDTime;

        SetFastCD(dunCDTime);
    }

    /// <summary>
    /// 更新副本是否可进入
    /// </summary>
    private void UpdateDunAvailable()
    {
        // Only stages not yet passed are recomputed; passed stages keep their flags.
        foreach (var pair1 in dictZoneID2Data)
        {
            foreach (RouteItem route in pair1.Value.listRoute)
            {
                foreach (DunItem dun in route.listDun)
                {
                    if (!dun.isPassed)
                    {
                        dun.isAvailable = IsConditionReached(dun.condtionID);
                        dun.isReachLevel = IsLevelReached(dun.condtionID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True unless a stage-type condition names a stage not yet passed. A missing condition list
    /// gives false, while any exception during the check is logged and gives true.
    /// </summary>
    private bool IsConditionReached(int condtionID)
    {
        try
        {
            List<int[]> conditions = Config.Instance.GetColumn<List<int[]>>(Config.Table.Conditions, condtionID, PID.ConditionValue, null);
            if (conditions == null)
            {
                Main.LogError("no such condition");
                return false;
            }

            foreach (var condition in conditions)
            {
                if (condition.Length != 2)
                {
                    Main.LogError("data is wrong");
                }

                EConditionType type = (EConditionType)condition[0];
                int data = condition[1];
                if (type == EConditionType.EN_CT_NORMAL_DUPLICATE || type == EConditionType.EN_CT_ELITE_DUPLICATE)
                {
                    if (!dictDunID2Data[data].isPassed)
                    {
                        return false;
                    }
                }
            }
        }
        catch (Exception)
        {
            Main.LogError("condition is wrong");
        }
        return true;
    }

    /// <summary>
    /// Returns the first stage named by a stage-type condition, or -1 when there is none.
    /// </summary>
    private int GetPreviousDunID(int dunID)
    {
        int conditionID = dictDunID2Data[dunID].condtionID;
        List<int[]> conditions = Config.Instance.GetColumn<List<int[]>>(Config.Table.Conditions, conditionID, PID.ConditionValue, null);

        foreach (var condition in conditions)
        {
            if (condition.Length != 2)
            {
                Main.LogError("data is wrong");
            }

            EConditionType type = (EConditionType)condition[0];
            int data = condition[1];

            if (type == EConditionType.EN_CT_NORMAL_DUPLICATE || type == EConditionType.EN_CT_ELITE_DUPLICATE)
            {
                return data;
            }
        }
        Main.LogError("Can't find this dunID");
        return -1;
    }

    /// <summary>
    /// Highest normal stage ID in the zone, or 0 for an unknown zone or one with no normal stages.
    /// </summary>
    public int GetLastNormalDunID(int zoneID)
    {
        ZoneItem zoneItem;
        if (!dictZoneID2Data.TryGetValue(zoneID, out zoneItem))
        {
            Main.LogError("wrong zoneID");
            return 0;
        }
        int lastNormalDunID = 0;

        foreach (RouteItem routeItemTemp in zoneItem.listRoute)
        {
            foreach (DunItem dunItemTemp in routeItemTemp.listDun)
            {
                if (dunItemTemp.dunType == DunType.EN_EACT_NORMAL_COPY && dunItemTemp.dunID > lastNormalDunID)
                {
                    lastNormalDunID = dunItemTemp.dunID;
                }
            }
        }
        return lastNormalDunID;
    }

    /// <summary>
    /// With any normal stage passed, returns the stage after the highest passed one if it lies in
    /// this zone, else 0. E.g. last passed 2005 with next 2006 in this zone gives 2006; a next
    /// stage in another zone, or none, gives 0. With nothing passed it returns the zone's first
    /// stage.
    /// </summary>
    public int GetLastReadyNormalDunID(int zoneID)
    {
        ZoneItem zoneItem;
        if (!dictZoneID2Data.TryGetValue(zoneID, out zoneItem))
        {
            Main.LogError("wrong zoneID");
            return 0;
        }
        int lastNormalDunID = 0;
        bool isOpenNext = false;

        foreach (RouteItem routeItemTemp in zoneItem.listRoute)
        {
            foreach (DunItem dunItemTemp in routeItemTemp.listDun)
            {
                if (dunItemTemp.dunType == DunType.EN_EACT_NORMAL_COPY &&
                    dunItemTemp.isPassed)
                {
                    isOpenNext = true;
                    if (dunItemTemp.dunID > lastNormalDunID)
                    {
                        lastNormalDunID = dunItemTemp.dunID;
                    }
                }
            }
        }
        if (isOpenNext)
        {
            int nextDunID;
            if (GetNextDunID(lastNormalDunID, out nextDunID) &&
                dictDunID2Data.ContainsKey(nextDunID))
            {
                if (dictDunID2Data[nextDunID].zoneID == zoneID)
                {
                    lastNormalDunID = nextDunID;
                }
                else
                {
                    lastNormalDunID = 0;
                }
            }
            else
            {
                lastNormalDunID = 0;
            }
        }
        else
        {
            lastNormalDunID = zoneItem.listRoute[0].listDun[0].dunID;
        }
        return lastNormalDunID;
    }

    /// <summary>
    /// False only when the player's league level is below a level condition, or when the condition
    /// list is missing.
    /// </summary>
    private bool IsLevelReached(int condtionID)
    {
        List<int[]> conditions = Config.Instance.GetColumn<List<int[]>>(Config.Table.Conditions, condtionID, PID.ConditionValue, null);
        if (conditions == null)
        {
            Main.LogError("no such condition");
            return false;
        }

        foreach (var condition in conditions)
        {
            if (condition.Length != 2)
            {
                Main.LogError("data is wrong");
            }

            EConditionType type = (EConditionType)condition[0];
            int data = condition[1];
            if (type == EConditionType.EN_CT_LEAGUE_LEVEL)
            {
                if (CPlayerDataManger.instance.leagueBasicInfo.league_level < data)
                    return false;
            }

        }
        return true;
    }

    public bool IsDunPassed(int dunID)
    {
        DunItem dunTemp;
        // Looks the stage up through the singleton instance; an unknown stage gives false after
        // logging.
        if ((MonoSingleton<DunData>.instance == null) ||
            !MonoSingleton<DunData>.instance.dictDunID2Data.TryGetValue(dunID, out dunTemp))
        {
            Main.LogError("Data corruption. DunData is null.");
            return false;
        }

        return dunTemp.isPassed;
    }


    /// <summary>
    /// 非战斗胜利时，战斗失败按钮
    /// </summary>
    private void BattleFail()
    {
        // Drops the current friend battle and reports RET_FAIL, which selects the fail panel.
        BattleHelperData.instance.DeleteCurFriendBattle();
        CDungeonFinishDataManager.Instance().OnGetDungeonBattleFinishCallBack(retcode.RetCodeType.RET_FAIL);
    }
    /// <summary>
    /// 保存战斗包信息
    /// </summary>
    private void SaveBattleResult(FBBattleResult ret)
    {
        // Finds the stage through the route that the result names; the zone comes from a scan over
        // all routes.
        int zoneID = GetZoneIDIncludeRouteID(ret.area_fb_id);
        DunItem dunItemTemp = FindDunItem(FindRoute(zoneID, ret.area_fb_id), ret.fb_id);

        if (dunItemTemp.dunType == DunType.EN_EACT_NORMAL_COPY || dunItemTemp.dunType == DunType.EN_EACT_ELITE_COPY)
        {
            // Example: stored 2 and got 3 makes both flags true; stored 3 and got 3 makes both
            // false; got 2 makes only the tip flag true.
            resultData.isFirstThreeStars = dunItemTemp.starNum < 3 && ret.star == 3;
            resultData.getStar = ret.star;

            int ration = 0;
            if (ret.fight_result == 100)
            { //无损胜利
                ration = 1;
            }
            else
            { //受损胜利
                ration = 1;
            }
            resultData.isShowThreeStarTip = resultData.getStar != 3 || resultData.isFirstThreeStars;
            resultData.getPrestige = dunItemTemp.passRewardPrestige * ration;
            resultData.getGold = dunItemTemp.passRewardGold * ration;
            resultData.goodsList = ret.item;

            // Stars keep the best result; a lower score never lowers them.
            if (dunItemTemp.starNum < ret.star)
            {
                dunItemTemp.starNum = ret.star;
            }
            dunItemTemp.isPassed = true;

            // Only elite stages use up an entry here, clamped at 0.
            if (dunItemTemp.dunType == DunType.EN_EACT_ELITE_COPY)
            {
                dunItemTemp.enterNum -= 1;
                if (dunItemTemp.enterNum < 0)
                {
                    dunItemTemp.enterNum = 0;
                }
            }

            // When the whole route is passed, normal routes re-run SetLastZoneData with this route
            // as the last passed, and elite routes use CheckOpenNextZone.
            if (IsAllDunsPassedInRoute(dunItemTemp.zoneID, dunItemTemp.routeID))
            {
                if (dunItemTemp.dunType == DunType.EN_EACT_NORMAL_COPY)
                {
                    SetLastZoneData(dunItemTemp.routeID, dunItemTemp.dunID);
                }
                else
                {
                    CheckOpenNextZone(dunItemTemp.zoneID);
                }
            }
        }
        else if (dunItemTemp.dunType == DunType.EN_EACT_ACTIVE_COPY)
        {
            // Active stages record stars and rewards like the others but leave isShowThreeStarTip
            // as it was, and they spend one entry from both the stage and its route, each clamped
            // at 0.
            resultData.isFirstThreeStars = dunItemTemp.starNum < 3 && ret.star == 3;
            resultData.goodsList = ret.item;
            resultData.getStar = ret.star;
            int ration = 0;
            if (ret.fight_result == 100)
            { //无损胜利
                ration = 1;
            }
            else
            { //受损胜利
                ration = 1;
            }

            resultData.getPrestige = dunItemTemp.passRewardPrestige * ration;
            resultData.getGold = dunItemTemp.passRewardGold * ration;

            if (dunItemTemp.starNum < ret.star)
            {
                dunItemTemp.starNum = ret.star;
            }
            dunItemTemp.isPassed = true;
            dunItemTemp.enterNum -= 1;

            RouteItem route = FindRoute(dunItemTemp.zoneID, dunItemTemp.routeID);

            if (dunItemTemp.enterNum < 0)
            {
                dunItemTemp.enterNum = 0;
            }

            route.enterTimeRemained -= 1;
            if (route.enterTimeRemained < 0)
            {
                route.enterTimeRemained = 0;
            }
        }
        UpdateDunAvailable();
        // Stars are recounted for the stage's zone.
        CalcStarData(dunItemTemp.zoneID);
    }

    private void SavePassBattleResult(int prestige, int gold, List<FBSweepRewardInfo> listResult, int retReason)
    {
        // Totals and rewards come straight from the reply. The elite entry count of the selected
        // stage drops by one per call, clamped at 0, whatever the sweep type.
        passResultData.getPrestige = prestige;
        passResultData.getGold = gold;
        passResultData.stopReason = retReason;
        passResultData.sweepRewards = listResult;

        DunItem dunItemTemp;
        if (!dictDunID2Data.TryGetValue(MapScene.selDunID, out dunItemTemp))
        {
            return;
        }
        if (dunItemTemp.dunType == DunType.EN_EACT_ELITE_COPY)
        {
            dunItemTemp.enterNum -= 1;
            if (dunItemTemp.enterNum < 0)
            {
                dunItemTemp.enterNum = 0;
            }
        }
    }

    void SaveActiveDunData(List<ActivityAreaFBProp> listActiveDunData)
    {
        foreach (var prop in listActiveDunData)
        {
            // Remaining route entries are the maximum minus the server's used count: max 3 with 1
            // used gives 2. Stages not found in the route are skipped.
            RouteItem route = FindRoute(DunData.activeDunZonID, prop.area_fb_id);
            route.enterTimeRemained = route.maxEnterTime - prop.area_enter_num;

            foreach (var fbProp in prop.fb_data)
            {
                DunItem dunItem = FindDunItem(route, fbProp.fb_id);
                if (dunItem == null)
                {
                    continue;
                }

                dunItem.enterNum = fbProp.remain_times;
                dunItem.starNum = fbProp.star;
            }
        }
    }

    public void UpdateDownTime(RouteItem routeItem)
    {
        // The countdown object is created on first use; after each update a pending reset restores
        // the route's stages once and then clears the flag.
        if (routeItem.downTime == null)
        {
            routeItem.downTime = new CDownTimeData(MonoSingleton<CGameTimer>.instance.GameCurTime);
        }
        routeItem.downTime.timeID = routeItem.routeID;
        MonoSingleton<CGameTimer>.Instance().UpdateDownTimeByID(ref routeItem.downTime);

        if (routeItem.downTime.isResetActive)
        {
            ResetActiveDunInfo(routeItem);
            routeItem.downTime.isResetActive = false;
        }
    }
    public void ResetActiveDunInfo(RouteItem routeItem)
    {
        // Restores each stage's entries from config and zeroes its stars; the route's remaining
        // entries are not changed here.
        foreach (var dun in routeItem.listDun)
        {
            dun.enterNum = Config.Instance.GetColumn<int>(Config.Table.Scene, dun.dunID, PID.EnterNum, 0);
            dun.starNum = 0;
        }
    }

    /// <summary>
    /// For each list, a treasure whose need is within the claimed step is marked claimed; otherwise
    /// it becomes available when the star total reaches its need, and the first such unclaimed
    /// treasure sets the next target. E.g. step 10, needs 5, 10, 20 and 15 stars give claimed,
    /// claimed, unchanged, with next target 20; when all are claimed the target is 0.
    /// </summary>
    public void CalcStarData(int zoneID)
    {
        ZoneItem zone = dictZoneID2Data[zoneID];
        if (zone == null)
        {
            return;
        }

        bool isNextStarFound = true;

        int normalStarNum = GetTotalStarsInZone(zoneID, DunType.EN_EACT_NORMAL_COPY);
        foreach (var treasure in zone.listNoramlTreasure)
        {
            if (zone.normalRewardStep >= treasure.needStar)
            {
                treasure.state = TreausreState.TS_GOT;
            }
            else
            {
                if (normalStarNum >= treasure.needStar)
                {
                    treasure.state = TreausreState.TS_AVAILABEL;
                }

                if (isNextStarFound)
                {
                    zone.nextNormalTreasureStar = treasure.needStar;
                    isNextStarFound = false;
                }

            }
        }
        if (isNextStarFound)
        {
            zone.nextNormalTreasureStar = 0;
        }

        bool isEliteNextStarFound = true;

        int eliteStarNum = GetTotalStarsInZone(zoneID, DunType.EN_EACT_ELITE_COPY);
        foreach (var treasure in zone.listEliteTreasure)
        {
            if (zone.eliteRewardStep >= treasure.needStar)
            {
                treasure.state = TreausreState.TS_GOT;
            }
            else
            {
                if (eliteStarNum >= treasure.needStar)
                {
                    treasure.state = TreausreState.TS_AVAILABEL;
                }

                if (isEliteNextStarFound)
                {
                    zone.nextEliteTreasureStar = treasure.needStar;
                    isEliteNextStarFound = false;
                }
            }
        }
        if (isEliteNextStarFound)
        {
            zone.nextEliteTreasureStar = 0;
        }
    }

    /// <summary>
    /// 获取全路线之类的副本名字
    /// </summary>
    /// <param name="dunID"></param>
    /// <returns></returns>
    public string GetDunWholeName(int dunID)
    {
        // A route's first stage shows only its own name; later stages get the first stage's name
        // joined directly before theirs. An unknown stage or route gives an empty string.
        DunItem dunItem;
        if (!dictDunID2Data.TryGetValue(dunID, out dunItem))
        {
            return string.Empty;
        }
        RouteItem route = FindRoute(dunItem.zoneID, dunItem.routeID);
        if (route == null)
        {
            return string.Empty;
        }
        if (route.listDun[0].dunID == dunID)
        {
            return dunItem.dunName;
        }
        else
        {
            return route.listDun[0].dunName + dunItem.dunName;
        }
    }

    /// <summary>
    /// 获得最新的区域
    /// </summary>
    public int GetLastestZoneID()
    {
        // Compares zoneIndex (load-order position) with the min and max bounds and returns the
        // largest zoneIndex of an available zone within them, or minZoneID when none is larger.
        int lastestZoneID = minZoneID;
        foreach (ZoneItem zoneItem in dictZoneID2Data.Values)
        {
            if (zoneItem.zoneIndex < minZoneID || zoneItem.zoneIndex > maxZoneID)
            {
                continue;
            }
            if (zoneItem.isAvailable && zoneItem.zoneIndex > lastestZoneID)
            {
                lastestZoneID = zoneItem.zoneIndex;
            }
        }

        return lastestZoneID;
    }
}
