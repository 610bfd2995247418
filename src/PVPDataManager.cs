using System;
using System.Collections.Generic;
using HeroEraProto;
using Sellelio.Unity.Net.Client;

/// <summary>
/// PVP data of module 28: the arena (challenge list, fights, bought attempts, daily and win-streak
/// rewards, records), the demon-king hunt (series) and the sky-fire war (cup). The three lists are
/// kept as the server last sent them; the other requests hand their reply to the caller.
/// </summary>
public class PVPDataManager : MonoSingleton<PVPDataManager>
{
    /// <summary>
    /// Last arena challenge list (28/2); the arena window also writes its counters and reward flags
    /// back into it.
    /// </summary>
    public ArenaChallengeListReturn arenaReturn;

    /// <summary>
    /// Last demon-king hunt list (28/7).
    /// </summary>
    public DailyKillListReturn dayKillReturn;

    /// <summary>
    /// Last sky-fire war list (28/12).
    /// </summary>
    public StrengthChestListReturn chestReturn;

    /// <summary>
    /// The Arenadaily and Arena tables, placed here by the arena window.
    /// </summary>
    public Dictionary<int, Property> PvpRankDayReward;
    public Dictionary<int, Property> tableArena;

    /// <summary>
    /// The player's title before an arena fight; the result window shows the difference.
    /// </summary>
    public int lastExploit;

    /// <summary>
    /// Set when the player skips a PVP battle's playback.
    /// </summary>
    public bool isSkip;

    private Action arenaListCallback;
    private Action seriesListCallback;
    private Action cupListCallback;

    /// <summary>
    /// The list replies and the records are handled here for as long as the game runs, whoever
    /// asked for them (the arena window also asks for its list directly).
    /// </summary>
    protected override void Init()
    {
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(28, 2, OnArenaChallengeList);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(28, 7, OnDailyKillList);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(28, 12, OnStrengthChestList);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(28, 16, OnRankWarReport);
    }

    #region arena
    /// <summary>
    /// Asks for the arena list; cb runs once the reply is stored in arenaReturn.
    /// </summary>
    public void SendArenaChallengeListRequest(int timePoint, Action cb)
    {
        arenaListCallback = cb;
        ArenaChallengeListRequest req = new ArenaChallengeListRequest();
        req.time_point = timePoint;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<ArenaChallengeListRequest>(req, 28, 2);
    }

    void OnArenaChallengeList(ProtobufCommand comm)
    {
        ArenaChallengeListReturn ret = comm.Object as ArenaChallengeListReturn;
        if (ret == null)
        {
            return;
        }
        arenaReturn = ret;
        Action cb = arenaListCallback;
        arenaListCallback = null;
        if (cb != null)
        {
            cb();
        }
    }

    public void SendPvpRankFightReq(int leagueId, Action<ArenaChallengeReturn> cb)
    {
        ArenaChallengeRequest req = new ArenaChallengeRequest();
        req.league_id = leagueId;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<ArenaChallengeRequest>(req, 28, 3,
            Reply(cb), cmd.CmdMainType.ROOTPVP_SC_ARENACHALLENGE_RETURN, 10f, Utils.DefaultTimeout);
    }

    public void SendPvpBuyChallengeTime(Action<BuyArenaCountReturn> cb)
    {
        MonoSingleton<CNetworkManager>.Instance().SendMessage<BuyArenaCountRequest>(new BuyArenaCountRequest(), 28, 4,
            Reply(cb), cmd.CmdMainType.ROOTPVP_SC_BUYARENACOUNT_RETURN, 10f, Utils.DefaultTimeout);
    }

    public void SendPvpRankYesterDayReward(YesterdayType type, Action<GetArenaAwardReturn> cb)
    {
        GetArenaAwardRequest req = new GetArenaAwardRequest();
        req.type = type;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<GetArenaAwardRequest>(req, 28, 5,
            Reply(cb), cmd.CmdMainType.ROOTPVP_SC_GETARENAAWARD_RETURN, 10f, Utils.DefaultTimeout);
    }

    public void SendWinningStreakReward(AraneChestType type, Action<GetArenaChestReturn> cb)
    {
        GetArenaChestRequest req = new GetArenaChestRequest();
        req.type = type;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<GetArenaChestRequest>(req, 28, 6,
            Reply(cb), cmd.CmdMainType.ROOTPVP_SC_GETARENACHEST_RETURN, 10f, Utils.DefaultTimeout);
    }

    /// <summary>
    /// Asks for the arena records; they arrive as the UpdateFightRecord event.
    /// </summary>
    public void ReqFightRecord()
    {
        MonoSingleton<CNetworkManager>.Instance().SendMessage(28, 16);
    }

    void OnRankWarReport(ProtobufCommand comm)
    {
        GetRankWarReportReturn ret = comm.Object as GetRankWarReportReturn;
        if (ret == null)
        {
            return;
        }
        CSystemEventManager.Invoke(ESystemEventType.UpdateFightRecord, ret.data);
    }
    #endregion

    #region series (demon-king hunt)
    /// <summary>
    /// Asks for the hunt list; cb runs once the reply is stored in dayKillReturn.
    /// </summary>
    public void GetSeriesData(int timePoint, Action cb)
    {
        seriesListCallback = cb;
        DailyKillListRequest req = new DailyKillListRequest();
        req.time_point = timePoint;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<DailyKillListRequest>(req, 28, 7);
    }

    void OnDailyKillList(ProtobufCommand comm)
    {
        DailyKillListReturn ret = comm.Object as DailyKillListReturn;
        if (ret == null)
        {
            return;
        }
        dayKillReturn = ret;
        Action cb = seriesListCallback;
        seriesListCallback = null;
        if (cb != null)
        {
            cb();
        }
    }

    public void SendSeriesFightReq(int leagueId, Action<DailyKillChallengeReturn> cb)
    {
        DailyKillChallengeRequest req = new DailyKillChallengeRequest();
        req.league_id = leagueId;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<DailyKillChallengeRequest>(req, 28, 8,
            Reply(cb), cmd.CmdMainType.ROOTPVP_SC_DAILYKILLCHALLENGE_RETURN, 10f, Utils.DefaultTimeout);
    }

    /// <summary>
    /// Buys a fresh hunt list.
    /// </summary>
    public void SendSeriesBuyRefreshTime(Action<UpdateDailyKillListReturn> cb)
    {
        MonoSingleton<CNetworkManager>.Instance().SendMessage(28, 10,
            Reply(cb), cmd.CmdMainType.ROOTPVP_SC_UPDATEDAILYKILLLIST_RETURN, 10f, Utils.DefaultTimeout);
    }

    public void SendSeriesYesterdayReward(Action<GetDailyKillAwardReturn> cb)
    {
        MonoSingleton<CNetworkManager>.Instance().SendMessage(28, 11,
            Reply(cb), cmd.CmdMainType.ROOTPVP_SC_GETDAILYKILLAWARD_RETURN, 10f, Utils.DefaultTimeout);
    }
    #endregion

    #region cup (sky-fire war)
    /// <summary>
    /// Asks for the sky-fire war list; cb runs once the reply is stored in chestReturn.
    /// </summary>
    public void GetCupData(Action cb)
    {
        cupListCallback = cb;
        MonoSingleton<CNetworkManager>.Instance().SendMessage(28, 12);
    }

    void OnStrengthChestList(ProtobufCommand comm)
    {
        StrengthChestListReturn ret = comm.Object as StrengthChestListReturn;
        if (ret == null)
        {
            return;
        }
        chestReturn = ret;
        Action cb = cupListCallback;
        cupListCallback = null;
        if (cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// Challenges leagueId in the chest tier cup (0 for the first), which is chest type cup + 1.
    /// </summary>
    public void SendCupFightReq(int leagueId, int cup, Action<StrengthChestChallengeReturn> cb)
    {
        StrengthChestChallengeRequest req = new StrengthChestChallengeRequest();
        req.league_id = leagueId;
        req.type = (StrengthChestType)(cup + 1);
        MonoSingleton<CNetworkManager>.Instance().SendMessage<StrengthChestChallengeRequest>(req, 28, 13,
            Reply(cb), cmd.CmdMainType.ROOTPVP_SC_STRENGTHCHESTCHALLENGE_RETURN, 10f, Utils.DefaultTimeout);
    }

    public void SendInspireReq(Action<StrengthChestInspireReturn> cb)
    {
        MonoSingleton<CNetworkManager>.Instance().SendMessage(28, 14,
            Reply(cb), cmd.CmdMainType.ROOTPVP_SC_STRENGTHCHESTINSPIRET_RETURN, 10f, Utils.DefaultTimeout);
    }

    public void SendCupReward(StrengthChestType type, Action<StrengthChestAwardReturn> cb)
    {
        StrengthChestAwardRequest req = new StrengthChestAwardRequest();
        req.type = type;
        MonoSingleton<CNetworkManager>.Instance().SendMessage<StrengthChestAwardRequest>(req, 28, 15,
            Reply(cb), cmd.CmdMainType.ROOTPVP_SC_GETSTRENGTHCHESTAWARD_RETURN, 10f, Utils.DefaultTimeout);
    }
    #endregion

    /// <summary>
    /// A one-shot reply handler that hands the reply body to cb; an empty reply is dropped.
    /// </summary>
    static MsgHandle Reply<T>(Action<T> cb) where T : class
    {
        return new MsgHandle(comm =>
        {
            if (comm == null)
            {
                return;
            }
            T ret = comm.Object as T;
            if (ret != null && cb != null)
            {
                cb(ret);
            }
        });
    }
}
