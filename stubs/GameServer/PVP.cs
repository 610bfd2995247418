// Stands in for the game server's PVP, nobility and ranking answers (modules 28, 29 and 14): the
// arena, the demon-king hunt (series), the sky-fire war (cup), the title and its PVP shop, the three
// ranking lists. The lists and the title come from the seed player (player.txt); a fight is won by
// the player; prices are read from the client's own config tables.
using System.Collections.Generic;
using System.Linq;
using HeroEraProto;

public static partial class GameServer
{
    /// <summary>Retcode of a challenge with no attempts left: the Prompt text "No challenges left".</summary>
    const int PvpNoChallengesLeft = 37063;

    #region nobility (29)
    /// <summary>The title's daily reward: its gold and diamonds (Title Reward1, Reward2).</summary>
    [Answers(29, 2)]
    static void TitleReward(Session s)
    {
        ReturnTitleInfo info = s.Get<ReturnTitleInfo>(29, 1);
        LeagueBasicInfo league = s.League;
        if (!info.bFetch)
        {
            info.bFetch = true;
            int level = System.Math.Max(league.title_level, 1);
            league.gold += Config.instance.GetColumn<int[]>(Config.Table.Title, level, PID.Reward1)[1];
            league.diamond += Config.instance.GetColumn<int[]>(Config.Table.Title, level, PID.Reward2)[1];
            s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold, LeagueInfoType.league_basic_info_type_Diamond);
        }
        s.Reply(new ReturnFetchReward());
    }

    [Answers(29, 3)]
    static void UpgradeTitle(Session s)
    {
        LeagueBasicInfo league = s.League;
        league.title_level = System.Math.Max(league.title_level, 1) + 1;
        league.gold -= Config.instance.GetColumn<int>(Config.Table.Title, league.title_level, PID.NeedGold);
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold, LeagueInfoType.league_basic_info_type_TitleLevel);
        s.Reply(new ReturnUpgradeTitle());
    }

    /// <summary>A new round of the PVP shop: every good can be exchanged again.</summary>
    [Answers(29, 4)]
    static void RefreshPvpShop(Session s)
    {
        ReturnTitleInfo info = s.Get<ReturnTitleInfo>(29, 1);
        info.fresh_num++;
        ReturnFreshPvpShop reply = new ReturnFreshPvpShop { fresh_num = info.fresh_num };
        foreach (PvpShopItem item in info.shop_item)
        {
            item.state = PvpShopItemState.pvp_shop_state_exchange;
            reply.item_id.Add(item.item_id);
        }
        s.Reply(reply);
    }

    /// <summary>Exchanges conquest coins (PVPShop Consumption) for a good; the new balance is pushed on 29/6.</summary>
    [Answers(29, 5)]
    static void PvpExchange(Session s, ReqPvpExchange req)
    {
        ReturnTitleInfo info = s.Get<ReturnTitleInfo>(29, 1);
        PvpShopItem item = info.shop_item.Find(i => i.item_id == req.item_id);
        int price = Config.instance.GetColumn<int>(Config.Table.PVPShop, req.item_id, PID.Consumption);
        if (item == null || item.state == PvpShopItemState.pvp_shop_state_sell_out || price > info.pvp_conquest)
        {
            retcode.RetCodeType refused = item == null ? retcode.RetCodeType.RET_TITLE_NO_PVP_SHOP_ITEM
                : item.state == PvpShopItemState.pvp_shop_state_sell_out ? retcode.RetCodeType.RET_TITLE_PVP_SHOP_SELL_OUT : retcode.RetCodeType.RET_TITLE_PVP_SHOP_CONQUEST_LACK;
            s.Reply(new ReturnPvpExchange { retcode = (int)refused, item_id = req.item_id });
            return;
        }
        item.state = PvpShopItemState.pvp_shop_state_sell_out;
        s.Reply(new ReturnPvpExchange { item_id = req.item_id });
        AddPvpConquest(s, -price);
    }
    #endregion

    #region arena (28/1-6, 28/16)
    /// <summary>The arena list with the player's own entry in it (league_id 0 in player.txt stands for the player).</summary>
    static ArenaChallengeListReturn PvpArena(Session s)
    {
        ArenaChallengeListReturn arena = s.Get<ArenaChallengeListReturn>(28, 2);
        LeagueBasicInfo league = s.League;
        foreach (AraneRankProp p in arena.data.Where(p => p.league_id == 0))
        {
            p.league_id = league.league_id;
            p.league_name = league.league_name;
        }
        return arena;
    }

    /// <summary>The hub's top three of the arena.</summary>
    [Answers(28, 1)]
    static void PvpMainInfo(Session s)
    {
        MainInfoReturn reply = new MainInfoReturn();
        foreach (AraneRankProp p in PvpArena(s).data.OrderBy(p => p.ranking).Take(3))
        {
            reply.data.Add(new PVPHallLeagueProp
            {
                ranking = p.ranking, league_id = p.league_id, league_name = p.league_name, league_lvl = p.league_lvl,
                template_id = p.template_id, quality = p.quality, league_icon = p.league_icon,
            });
        }
        s.Reply(reply);
    }

    [Answers(28, 2)]
    static void ArenaList(Session s)
    {
        s.Reply(PvpArena(s));
    }

    /// <summary>
    /// Both camps of a fight: the player's formation and the rival's leading hero. The player wins:
    /// the fight itself is the battle's.
    /// </summary>
    static List<PVPCampProp> PvpCamps(Session s, AraneRankProp rival)
    {
        PVPCampProp mine = new PVPCampProp { camp_id = CampType.camp_type_My_Army };
        SendAllHero heroes = s.Get<SendAllHero>(16, 1);
        foreach (HeroEraProto.FormationUnit unit in s.Get<SendAllFormation>(17, 1).formation[0].unit)
        {
            HeroEraProto.Hero hero = heroes.hero.Find(h => h.recruit_id == unit.hero_recruit_id);
            mine.unit.Add(new PVPUnitProp { template_id = hero.template_id, quality = hero.quality, gird_id = unit.team_index, hp = 1000 });
        }
        PVPCampProp enemy = new PVPCampProp { camp_id = CampType.camp_type_Enemy };
        enemy.unit.Add(new PVPUnitProp { template_id = rival.template_id, quality = rival.quality, gird_id = 0, hp = 1000 });
        return new List<PVPCampProp> { mine, enemy };
    }

    /// <summary>
    /// A challenge: one attempt goes, the player wins, takes the rival's place if it was higher,
    /// gains 10 exploits (title) and the report is kept for 28/16.
    /// </summary>
    [Answers(28, 3)]
    static void ArenaChallenge(Session s, ArenaChallengeRequest req)
    {
        ArenaChallengeListReturn arena = PvpArena(s);
        LeagueBasicInfo league = s.League;
        AraneRankProp rival = arena.data.Find(p => p.league_id == req.league_id);
        AraneRankProp me = arena.data.Find(p => p.league_id == league.league_id);
        if (arena.remain_count <= 0 || rival == null)
        {
            s.Reply(new ArenaChallengeReturn { retcode = PvpNoChallengesLeft });
            return;
        }
        arena.remain_count--;
        arena.win_num++;
        int before = me.ranking;
        if (rival.ranking < me.ranking)
        {
            me.ranking = rival.ranking;
            rival.ranking = before;
        }
        s.Get<GetRankWarReportReturn>(28, 16).data.Add(new WarReport
        {
            league_name = rival.league_name, time = Now(), challenge = true, rank_before = before, rank_now = me.ranking, win_flag = true,
        });
        league.title += 10;
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Title);
        ArenaChallengeReturn reply = new ArenaChallengeReturn { win_league_id = league.league_id };
        reply.camp.AddRange(PvpCamps(s, rival));
        s.Reply(reply);
    }

    /// <summary>One more attempt for 20 diamonds (the client's price).</summary>
    [Answers(28, 4)]
    static void BuyArenaCount(Session s)
    {
        ArenaChallengeListReturn arena = PvpArena(s);
        LeagueBasicInfo league = s.League;
        arena.remain_count++;
        arena.had_buy_count++;
        league.diamond -= 20;
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Diamond);
        s.Reply(new BuyArenaCountReturn { remain_count = arena.remain_count, had_buy_count = arena.had_buy_count });
    }

    /// <summary>
    /// Yesterday's rank reward of the type asked (award_status_1..3): the gold, diamonds and
    /// conquest coins of the Arenadaily row of the highest rank not above the player's.
    /// </summary>
    [Answers(28, 5)]
    static void ArenaAward(Session s, GetArenaAwardRequest req)
    {
        ArenaChallengeListReturn arena = PvpArena(s);
        int rank;
        switch (req.type)
        {
            case YesterdayType.yesterday_type_1:
                arena.award_status_1 = GetStatus.get_status_Had_Get;
                rank = arena.award_rank_1;
                break;
            case YesterdayType.yesterday_type_2:
                arena.award_status_2 = GetStatus.get_status_Had_Get;
                rank = arena.award_rank_2;
                break;
            default:
                arena.award_status_3 = GetStatus.get_status_Had_Get;
                rank = arena.award_rank_3;
                break;
        }
        Property row = Config.instance.GetTable(Config.Table.Arenadaily).Where(r => r.Key <= rank).OrderBy(r => r.Key).Last().Value;
        LeagueBasicInfo league = s.League;
        league.gold += row.GetProperty<int>(PID.Gold);
        league.diamond += row.GetProperty<int>(PID.Diamond);
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold, LeagueInfoType.league_basic_info_type_Diamond);
        AddPvpConquest(s, row.GetProperty<int>(PID.Conquer));
        s.Reply(new GetArenaAwardReturn());
    }

    /// <summary>Conquest coins change: kept in the title info and pushed on 29/6.</summary>
    static void AddPvpConquest(Session s, int coins)
    {
        ReturnTitleInfo info = s.Get<ReturnTitleInfo>(29, 1);
        info.pvp_conquest += coins;
        s.Player[29 << 16 | 6] = new ReturnUpdateConquest { conquest = info.pvp_conquest };
        s.Send(29, 6, s.Player[29 << 16 | 6]);
    }

    /// <summary>A win-streak chest (3, 5 or 10 wins): the gold of its Arena row (the items are the bag's).</summary>
    [Answers(28, 6)]
    static void ArenaChest(Session s, GetArenaChestRequest req)
    {
        ArenaChallengeListReturn arena = PvpArena(s);
        LeagueBasicInfo league = s.League;
        league.gold += Config.instance.GetColumn<int>(Config.Table.Arena, (int)req.type, PID.Gold);
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold);
        switch (req.type)
        {
            case AraneChestType.arane_chest_type_Win_3:
                arena.win_3_flag = GetStatus.get_status_Had_Get;
                break;
            case AraneChestType.arane_chest_type_Win_5:
                arena.win_5_flag = GetStatus.get_status_Had_Get;
                break;
            default:
                arena.win_10_flag = GetStatus.get_status_Had_Get;
                break;
        }
        s.Reply(new GetArenaChestReturn());
    }

    #endregion

    #region series, the demon-king hunt (28/7-11)
    [Answers(28, 8)]
    static void SeriesChallenge(Session s, DailyKillChallengeRequest req)
    {
        DailyKillListReturn series = s.Get<DailyKillListReturn>(28, 7);
        AraneRankProp rival = series.data.Find(p => p.league_id == req.league_id);
        DailyKillChallengeReturn reply = new DailyKillChallengeReturn();
        reply.camp.AddRange(PvpCamps(s, rival));
        series.today_cur_kill_num++;
        s.Reply(reply);
    }

    /// <summary>
    /// A move in a live series or cup fight: the player wins at once (the battle's own moves are the
    /// battle's stand-in).
    /// </summary>
    [Answers(28, 9)]
    static void PvpWarOperate(Session s, WarOperateRequest req)
    {
        s.Reply(new PVPWarOperateReturn { result = PVPWarResult.pvp_war_result_Win });
    }

    /// <summary>A fresh hunt list: one refresh goes, the list is sent again on 28/7.</summary>
    [Answers(28, 10)]
    static void SeriesRefresh(Session s)
    {
        DailyKillListReturn series = s.Get<DailyKillListReturn>(28, 7);
        series.reflesh_num++;
        s.Reply(new UpdateDailyKillListReturn());
    }

    /// <summary>Yesterday's hunt reward: the gold and exploits of the Beheaded row of yesterday's kills.</summary>
    [Answers(28, 11)]
    static void SeriesReward(Session s)
    {
        DailyKillListReturn series = s.Get<DailyKillListReturn>(28, 7);
        LeagueBasicInfo league = s.League;
        series.award_flag = GetStatus.get_status_Had_Get;
        league.gold += Config.instance.GetColumn<int>(Config.Table.Beheaded, series.yesterday_kill_num, PID.Gold);
        league.title += Config.instance.GetColumn<int>(Config.Table.Beheaded, series.yesterday_kill_num, PID.Title);
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold, LeagueInfoType.league_basic_info_type_Title);
        s.Reply(new GetDailyKillAwardReturn());
    }
    #endregion

    #region cup, the sky-fire war (28/12-15)
    [Answers(28, 13)]
    static void CupChallenge(Session s, StrengthChestChallengeRequest req)
    {
        StrengthChestListProp chest = s.Get<StrengthChestListReturn>(28, 12).list.Find(c => c.type == req.type);
        StrengthChestChallengeReturn reply = new StrengthChestChallengeReturn();
        reply.camp.AddRange(PvpCamps(s, chest.data.Find(p => p.league_id == req.league_id)));
        s.Reply(reply);
    }

    /// <summary>An inspiration for the diamonds of its Price row (133, the count).</summary>
    [Answers(28, 14)]
    static void CupInspire(Session s)
    {
        StrengthChestListReturn cup = s.Get<StrengthChestListReturn>(28, 12);
        LeagueBasicInfo league = s.League;
        cup.inspire_num++;
        league.diamond -= Config.instance.GetColumn<int>(Config.Table.Price, 133, cup.inspire_num, PID.Price, 0);
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Diamond);
        s.Reply(new StrengthChestInspireReturn { inspire_num = cup.inspire_num });
    }

    /// <summary>A tier's chest: the gold and conquest coins of its Strength row.</summary>
    [Answers(28, 15)]
    static void CupReward(Session s, StrengthChestAwardRequest req)
    {
        LeagueBasicInfo league = s.League;
        s.Get<StrengthChestListReturn>(28, 12).list.Find(c => c.type == req.type).status = GetStatus.get_status_Had_Get;
        league.gold += Config.instance.GetColumn<int>(Config.Table.Strength, (int)req.type, PID.Gold);
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold);
        AddPvpConquest(s, Config.instance.GetColumn<int>(Config.Table.Strength, (int)req.type, PID.Conquer));
        s.Reply(new StrengthChestAwardReturn());
    }
    #endregion

}
