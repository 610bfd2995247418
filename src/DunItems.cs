/*
 * Plain data holders with public fields and no behaviour; DunData builds and updates them. A
 * ZoneItem owns its RouteItems, each RouteItem owns its DunItems, TreasureData describes one star
 * reward, and the two result classes hold the last battle's and the last sweep's rewards.
 */
using System.Collections.Generic;
using cmd;
using data;
using retcode;
using Sellelio.Common;
using Sellelio.Unity.Net.Client;
using HeroEraProto;
using UnityEngine;
using USpeedUI;

public class DunItem
{
    public int dunIndex;
    public int zoneID;
    public int routeID;
    public int routeIndex;
    public int dunID;
    /// <summary>
    /// 0 means no next stage; GetNextDunID reports false for it.
    /// </summary>
    public int dunIDNext;
    public string dunName;
    public string dunDesc;
    public string sceneResID;
    public DunType dunType;
    public int condtionID;
    public int energyCost;
    public int passRewardPrestige;
    public int passRewardGold;
    public int heroID;
    public int[] arrayEnemyWave;

    public bool isPassed;
    public int dunQuality;
    public int starNum;
    public int boughtNum;
    /// <summary>
    /// Remaining entries; elite and active stages spend one per win, clamped at 0.
    /// </summary>
    public int enterNum;
    public bool isAvailable;
    public bool isReachLevel;
    public DunState state;
}

public class RouteItem
{
    /// <summary>
    /// routeIndex is the 1-based position within the zone, while routeID is the config ID; the
    /// lookups use each separately.
    /// </summary>
    public int routeIndex;
    public int routeID;
    public int rewardStep;
    public List<DunItem> listDun;
    public CDownTimeData downTime;
    public int maxEnterTime;
    public int enterTimeRemained;
}

public class TreasureData
{
    public TreausreState state;
    public int needStar;
    public List<int[]> listReward;
}

public class ZoneItem
{
    public int zoneIndex;
    public int zoneID;
    public string zoneName;
    public string zoneLevel;
    public List<RouteItem> listRoute;

    public List<TreasureData> listNoramlTreasure;
    public List<TreasureData> listEliteTreasure;
    public int nextNormalTreasureStar;
    public int nextEliteTreasureStar;
    public int posIndex;
    public bool isPassed;
    public bool isAvailable;
    /// <summary>
    /// Stars already claimed on the server; treasures needing no more than this count as claimed.
    /// </summary>
    public int normalRewardStep;
    public int eliteRewardStep;
}

public class BattleResultData
{
    public bool isFirstThreeStars;
    public int getStar;
    public int getPrestige;
    public int getGold;
    public bool isShowThreeStarTip;
    public List<PokerItem> goodsList;
}

public class PassBattleResultData
{
    public int getPrestige;
    public int getGold;
    public int stopReason;
    public List<FBSweepRewardInfo> sweepRewards;
}
