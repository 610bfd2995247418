// Stands in for the game server's dungeons and battles: the world map's stages (19/1, 19/19), a
// stage's entry (19/3) and its helpers (19/17, 19/5), the battle's waves and moves (21/6, 21/1, 21/2)
// and its result (19/6), the CD cleared with diamonds (24/2). The seed player's stage is 10101.
using System;
using System.Collections.Generic;
using System.Linq;
using HeroEraProto;

public static partial class GameServer
{
    /// <summary>The world map: the last stages won (none yet).</summary>
    [Answers(19, 1)]
    static void WorldMap(Session s)
    {
        s.Reply(s.Get<AreaFBDataReturn>(19, 1));
    }

    /// <summary>A zone's stages, as the player's message has them.</summary>
    [Answers(19, 19)]
    static void ZoneMap(Session s, BigAreaFBDetailDataRequest req)
    {
        s.Reply(s.Get<BigAreaFBDetailDataReturn>(19, 19));
    }

    /// <summary>Helpers to take into a stage: the player's friends (none in the seed).</summary>
    [Answers(19, 17)]
    static void Helpers(Session s, GetInviteListRequest req)
    {
        s.Reply(s.Get<GetInviteListReturn>(19, 17));
    }

    [Answers(19, 5)]
    static void InviteHelper(Session s, InviteFriendRequest req)
    {
        s.Reply(new InviteFriendReturn { index = 6 });
    }

    /// <summary>Entering a stage costs its energy; with too little the client's own tip shows.</summary>
    [Answers(19, 3)]
    static void EnterStage(Session s, FBBattleRequest req)
    {
        s.Player[19 << 16 | 3] = req;
        s.Reply(new FBBattleReturn());
    }

    /// <summary>The battle's hit points: 100 for each hero of the player's formation, on its grid.</summary>
    [Answers(21, 6)]
    static void MaxHP(Session s, WarGetMaxHPRequest req)
    {
        CampMaxHPInfo mine = new CampMaxHPInfo { camp_id = 1 };
        foreach (Formation formation in s.Get<SendAllFormation>(17, 1).formation)
        {
            foreach (HeroEraProto.FormationUnit unit in formation.unit)
            {
                mine.hp_info.Add(new MaxHPInfo { gird_id = unit.fb_index, max_hp = 100 });
            }
        }
        WarGetMaxHPReturn hp = new WarGetMaxHPReturn();
        hp.data.Add(mine);
        s.Reply(hp);
    }

    [Answers(21, 1)]
    static void StartWave(Session s)
    {
        s.Reply(new StartFBWarReturn { npc_team_id = 1 });
    }

    [Answers(21, 2)]
    static void WarOperate(Session s, WarOperateRequest req)
    {
        s.Reply(new WarOperateReturn());
    }

    /// <summary>A sweep of a stage won with three stars: its gold and prestige.</summary>
    [Answers(19, 15)]
    static void Sweep(Session s, UseCDFBBattleRequest req)
    {
        s.Reply(new UseCDFBBattleReturn { total_gold = 100, total_prestige = 10 });
    }

    /// <summary>A zone's star chest: the stars claimed so far become all the zone's stars (3 in the seed).</summary>
    [Answers(19, 16)]
    static void StarChest(Session s, GetBigAreaBoxRewardRequest req)
    {
        BigAreaFBDetailDataReturn zone = s.Get<BigAreaFBDetailDataReturn>(19, 19);
        int stars = zone.area_fb_detial.Sum(route => route.fb.Sum(fb => fb.star));
        zone.common_already_star = stars;
        s.Reply(new GetBigAreaBoxRewardReturn { type = req.type, already_star = stars });
    }

    [Answers(19, 14)]
    static void QuitStage(Session s, QuitFBBattleRequest req)
    {
        s.Reply(new QuitFBBattleReturn());
    }
}
