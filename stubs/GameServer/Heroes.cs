// The server stand-in's answers for the heroes and the team: feed, evolve, dismiss, combine souls,
// captain and fury skills, summons, exchanges and the formation. The numbers follow the client's
// config tables as shipped (HeroLevel: a fed hero gives 50 exp and costs 20 gold a level, a level
// takes 100 exp a level; HeroQuality: quality q caps the level at 10 + 10q, an evolve costs 1000q
// gold, a dismissed hero gives 5q souls).
using System.Collections.Generic;
using HeroEraProto;

public static partial class GameServer
{
    static HeroEraProto.Hero HeroOf(Session s, int recruitId)
    {
        return s.Get<SendAllHero>(16, 1).hero.Find(h => h.recruit_id == recruitId);
    }

    /// <summary>Removes heroes from the player and pushes 16/4.</summary>
    static void HeroRemove(Session s, List<int> recruitIds)
    {
        s.Get<SendAllHero>(16, 1).hero.RemoveAll(h => recruitIds.Contains(h.recruit_id));
        SubHero sub = new SubHero();
        sub.recruit_id.AddRange(recruitIds);
        s.Send(16, 4, sub);
    }

    /// <summary>16/10: the fed heroes go (16/4), the hero gains their exp and levels (16/2), the gold is paid (3/3).</summary>
    [Answers(16, 10)]
    static void HeroFeed(Session s, HeroSwallow req)
    {
        HeroEraProto.Hero hero = HeroOf(s, req.recruit_id);
        if (hero == null)
        {
            return;
        }
        foreach (int id in req.req_recruit_id)
        {
            HeroEraProto.Hero fed = HeroOf(s, id);
            if (fed != null)
            {
                hero.exp += 50 * fed.level;
                s.League.gold -= 20 * fed.level;
            }
        }
        while (hero.exp >= 100 * hero.level && hero.level < 10 + 10 * hero.quality)
        {
            hero.exp -= 100 * hero.level;
            hero.level++;
        }
        HeroRemove(s, req.req_recruit_id);
        UpdateHero update = new UpdateHero();
        update.hero.Add(hero);
        s.Send(16, 2, update);
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold, LeagueInfoType.league_basic_info_type_Diamond);
    }

    /// <summary>16/9: the hero goes up one quality (16/2) and the gold is paid (3/3).</summary>
    [Answers(16, 9)]
    static void HeroEvolve(Session s, HeroEvolveNew req)
    {
        HeroEraProto.Hero hero = HeroOf(s, req.recruit_id);
        if (hero == null)
        {
            return;
        }
        s.League.gold -= 1000 * hero.quality;
        hero.quality++;
        UpdateHero update = new UpdateHero();
        update.hero.Add(hero);
        s.Send(16, 2, update);
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold, LeagueInfoType.league_basic_info_type_Diamond);
    }

    /// <summary>16/7: the hero goes (16/4) and its souls are added to the generic souls (18/19).</summary>
    [Answers(16, 7)]
    static void HeroDismiss(Session s, HeroResolve req)
    {
        HeroEraProto.Hero hero = HeroOf(s, req.recruit_id);
        if (hero == null)
        {
            return;
        }
        HeroRemove(s, new List<int> { hero.recruit_id });
        Send_Common_Soul_ToC souls = s.Get<Send_Common_Soul_ToC>(18, 19);
        souls.num += 5 * hero.quality;
        s.Send(18, 19, souls);
    }

    /// <summary>The team (formation 1) as the player has it.</summary>
    static Formation HeroTeam(Session s)
    {
        return s.Get<SendAllFormation>(17, 1).formation.Find(f => f.formation_id == 1);
    }

    /// <summary>17/2: the hero takes the slot (leaving the one it had); answered with its unit.</summary>
    [Answers(17, 2)]
    static void HeroPlace(Session s, ChangeFormationRequest req)
    {
        List<HeroEraProto.FormationUnit> units = HeroTeam(s).unit;
        units.RemoveAll(u => u.team_index == req.new_index_id || u.hero_recruit_id == req.hero_recruit_id);
        HeroEraProto.FormationUnit unit = new HeroEraProto.FormationUnit { hero_recruit_id = req.hero_recruit_id, team_index = req.new_index_id, fb_index = req.new_index_id };
        units.Add(unit);
        s.Reply(new ChangeFormationReturn { unit = unit });
    }

    /// <summary>17/5: the slot is emptied.</summary>
    [Answers(17, 5)]
    static void HeroTakeOut(Session s, OutTeamFormationRequest req)
    {
        HeroTeam(s).unit.RemoveAll(u => u.team_index == req.index_id);
        s.Reply(new OutTeamFormationReturn { index = req.index_id });
    }

    /// <summary>17/6: the hero goes to slot 0 and the old leader to the hero's slot.</summary>
    [Answers(17, 6)]
    static void HeroSetLeader(Session s, SetLeaderRequest req)
    {
        List<HeroEraProto.FormationUnit> units = HeroTeam(s).unit;
        HeroEraProto.FormationUnit leader = units.Find(u => u.hero_recruit_id == req.hero_recruit_id);
        HeroEraProto.FormationUnit other = units.Find(u => u.team_index == 0);
        if (leader == null)
        {
            return;
        }
        if (other != null)
        {
            other.team_index = leader.team_index;
        }
        leader.team_index = 0;
        s.Reply(new SetLeaderReturn { leader_unit = leader, other_unit = other });
    }

    /// <summary>17/4: the battle's swapped places are kept.</summary>
    [Answers(17, 4)]
    static void HeroSaveTeam(Session s, SaveFormationRequest req)
    {
        SendAllFormation all = s.Get<SendAllFormation>(17, 1);
        all.formation.RemoveAll(f => f.formation_id == req.data.formation_id);
        all.formation.Add(req.data);
        s.Reply(new SaveFormationReturn());
    }

    /// <summary>Adds a new hero of the template (quality 1, level 1) with the next recruit id from 100 on; pushed on 16/3.</summary>
    static HeroEraProto.Hero HeroAdd(Session s, int templateId)
    {
        List<HeroEraProto.Hero> heroes = s.Get<SendAllHero>(16, 1).hero;
        int id = 100;
        foreach (HeroEraProto.Hero h in heroes)
        {
            id = System.Math.Max(id, h.recruit_id + 1);
        }
        HeroEraProto.Hero hero = new HeroEraProto.Hero { recruit_id = id, template_id = templateId, level = 1, quality = 1 };
        heroes.Add(hero);
        // a template the compendium lacks is opened there (23/3)
        List<int> opened = s.Get<SendAllHeroTempStoC>(23, 4).hero_temp;
        if (!opened.Contains(templateId))
        {
            opened.Add(templateId);
            s.Send(23, 3, new SendOneHeroTempStoC { hero_temp = templateId, hero_pinzi = 1 });
        }
        AddHero add = new AddHero();
        add.hero.Add(hero);
        s.Send(16, 3, add);
        return hero;
    }

    /// <summary>
    /// 23/6: gold once (1000 gold), diamond once (free when the timer allows, else 100 diamonds) or
    /// ten times (900 diamonds), friendship once or ten times (10 or 90 points). The heroes come one by one (16/3), knights and sorceresses in turn
    /// (hero items 400011, 400021), then the reply; each hero adds 10 to the exchange count (23/15).
    /// Prices as in Price.txt; the free timer (23/8) as UIHeroSummon reads it: free 144000 s
    /// after ntime + 28800.
    /// </summary>
    [Answers(23, 6)]
    static void HeroLottery(Session s, ClientLotteryToS req)
    {
        LeagueBasicInfo league = s.League;
        UpdateFreeTimerToC timer = s.Get<UpdateFreeTimerToC>(23, 8);
        int count = req.types == LotteryType.Lottery_Diamond_10 || req.types == LotteryType.Lottery_Friend_10 ? 10 : 1;
        if (req.types == LotteryType.Lottery_GOLD_1)
        {
            league.gold -= 1000;
        }
        else if (req.types == LotteryType.Lottery_Diamond_1 && Now() - (timer.ntime + 28800) >= 144000)
        {
            timer.ntime = Now() - 28800;
            s.Send(23, 8, timer);
        }
        else if (req.types == LotteryType.Lottery_Diamond_1 || req.types == LotteryType.Lottery_Diamond_10)
        {
            league.diamond -= count == 10 ? 900 : 100;
        }
        else
        {
            // friendship points, as the friends' answers keep them (23/7)
            UpdateFriendPointToC friendship = s.Get<UpdateFriendPointToC>(23, 7);
            friendship.point -= count == 10 ? 90 : 10;
            s.Send(23, 7, friendship);
        }
        ClientLotteryToC ret = new ClientLotteryToC { types = req.types };
        for (int i = 0; i < count; i++)
        {
            HeroEraProto.Hero hero = HeroAdd(s, 1 + i % 2);
            ret.items.Add(new LotteryItem { item_id = 400001 + 10 * hero.template_id, num = 1 });
        }
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold, LeagueInfoType.league_basic_info_type_Diamond);
        UpdateChangerNum points = s.Get<UpdateChangerNum>(23, 15);
        points.item_num += 10 * count;
        s.Send(23, 15, points);
        s.Reply(ret);
    }

    /// <summary>The captain skill each player last drew (recruit id, skill id), kept until saved.</summary>
    static readonly Dictionary<string, int[]> heroDrawnSkills = new Dictionary<string, int[]>();

    /// <summary>16/15: a new captain skill is drawn (201 or 202, whichever the hero lacks) and a free draw used.</summary>
    [Answers(16, 15)]
    static void HeroDrawSkill(Session s, RefreshCaptainSkillRequest req)
    {
        HeroEraProto.Hero hero = HeroOf(s, req.recruit_id);
        if (hero == null)
        {
            return;
        }
        SendAllHero all = s.Get<SendAllHero>(16, 1);
        if (all.remain_refresh_num > 0)
        {
            all.remain_refresh_num--;
        }
        int skill = hero.header_skill == 201 ? 202 : 201;
        heroDrawnSkills[s.User] = new[] { hero.recruit_id, skill };
        s.Reply(new RefreshCaptainSkillReturn { skill_id = skill });
    }

    /// <summary>16/16: the drawn skill becomes the hero's captain skill.</summary>
    [Answers(16, 16)]
    static void HeroSaveSkill(Session s, SaveCaptainSkillRequest req)
    {
        int[] drawn;
        if (!heroDrawnSkills.TryGetValue(s.User, out drawn) || HeroOf(s, drawn[0]) == null)
        {
            return;
        }
        heroDrawnSkills.Remove(s.User);
        HeroOf(s, drawn[0]).header_skill = drawn[1];
        s.Reply(new SaveCaptainSkillReturn { recruit_id = drawn[0], skill_id = drawn[1] });
    }

    /// <summary>16/17: the hero's fury skill is learnt.</summary>
    [Answers(16, 17)]
    static void HeroLearnFury(Session s, Learn_Final_skill req)
    {
        HeroEraProto.Hero hero = HeroOf(s, req.recruit_id);
        if (hero == null)
        {
            return;
        }
        hero.final_skill_flag = true;
        s.Reply(new Learn_Final_skill_Return { is_success = 1, recruit_id = hero.recruit_id });
    }

    /// <summary>
    /// 23/14: a hero (4xxxxx: one of the template, on 16/3) or a soul (5xxxxx: one more, on 18/13)
    /// for the exchange count (23/15) the HeroExchange table asks; is_succuss 1.
    /// </summary>
    [Answers(23, 14)]
    static void HeroExchange(Session s, RequstChangeHero req)
    {
        int cost = req.item_id == 400021 || req.item_id == 500011 ? 10 : 0;
        UpdateChangerNum points = s.Get<UpdateChangerNum>(23, 15);
        if (cost == 0 || points.item_num < cost)
        {
            s.Reply(new RequstChangeHeroRet());
            return;
        }
        points.item_num -= cost;
        if (req.item_id / 100000 == 4)
        {
            HeroAdd(s, req.item_id / 10 % 1000);
        }
        else
        {
            List<CommonItemProp> items = s.Get<Send_CommonItem_ToC>(18, 1).common_item_arr;
            CommonItemProp soul = items.Find(i => i.item_id == req.item_id);
            if (soul == null)
            {
                items.Add(soul = new CommonItemProp { item_uid = 7000 + req.item_id % 1000, item_id = req.item_id });
            }
            soul.num++;
            s.Send(18, 13, soul);
        }
        s.Send(23, 15, points);
        s.Reply(new RequstChangeHeroRet { is_succuss = 1 });
    }

    /// <summary>
    /// 16/8: the soul item combines into its hero (soul 5000t1: template t), taking the souls the
    /// hero's quality asks (HeroQuality: 10 for quality 1), the generic souls making up the rest
    /// when is_select is set (18/13, 18/19); the hero comes on 16/3 and its item id on 16/8.
    /// </summary>
    [Answers(16, 8)]
    static void HeroCombine(Session s, HeroCompose req)
    {
        CommonItemProp soul = s.Get<Send_CommonItem_ToC>(18, 1).common_item_arr.Find(i => i.item_uid == req.item_uid);
        Send_Common_Soul_ToC generic = s.Get<Send_Common_Soul_ToC>(18, 19);
        int need = 10;
        if (soul == null || soul.num + (req.is_select == 1 ? generic.num : 0) < need)
        {
            return;
        }
        int own = System.Math.Min(soul.num, need);
        soul.num -= own;
        s.Send(18, 13, soul);
        if (own < need)
        {
            generic.num -= need - own;
            s.Send(18, 19, generic);
        }
        HeroEraProto.Hero hero = HeroAdd(s, soul.item_id / 10 % 1000);
        s.Reply(new HeroComposeRet { item_id = 400001 + 10 * hero.template_id });
    }
}
