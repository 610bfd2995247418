// Stands in for the game server's dungeons and battles (the world map's stages 19/1, 19/19 and a
// stage's helpers 19/17 are the player's messages, answered by Stored): a stage's entry (19/3), a
// helper invited (19/5), sweeps (19/15) and their cooldown (24/2),
// star chests (19/16), elite attempts (19/12) and reward cards (19/8), the battle's hit points,
// waves and moves (21/6, 21/1, 21/2) and its surrender (19/14). The seed player's stage is 10101.
using System;
using System.Collections.Generic;
using System.Linq;
using HeroEraProto;

public static partial class GameServer
{
    /// <summary>A helper invited: it stands on the player's grid 6.</summary>
    [Answers(19, 5)]
    static void InviteHelper(Session s, InviteFriendRequest req)
    {
        s.Reply(new InviteFriendReturn { index = 6 });
    }

    /// <summary>A stage entered (the client checks the energy before it asks).</summary>
    [Answers(19, 3)]
    static void EnterStage(Session s, FBBattleRequest req)
    {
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

    /// <summary>The waves won in the stage being fought, by user.</summary>
    static readonly Dictionary<string, int> waves = new Dictionary<string, int>();

    /// <summary>A stage's first wave: NPC team 1 (stage 10101's waves are the teams 1 and 2).</summary>
    [Answers(21, 1)]
    static void StartWave(Session s)
    {
        waves[s.User] = 0;
        s.Reply(new StartFBWarReturn { npc_team_id = 1 });
    }

    /// <summary>
    /// A move on the board is taken as it is; an attack (0, -1 AI, -2 the goddess) is the first
    /// hero's strike that fells the wave's two NPCs (grids 1 and 2), then the next wave (21/4) or,
    /// after the second, the stage won with three stars (19/6).
    /// </summary>
    [Answers(21, 2)]
    static void WarOperate(Session s, WarOperateRequest req)
    {
        WarOperateReturn reply = new WarOperateReturn();
        if (req.old_grid_id > 0 || req.new_grid_id > 0)
        {
            s.Reply(reply);
            return;
        }
        WarData strike = new WarData { camp_id = 1, skill_id = 101 };
        foreach (int grid in new[] { 1, 2 })
        {
            SkillEffectData hit = new SkillEffectData { camp_id = 2, gird_id = grid };
            hit.effect.Add(new EffectData { id = 1, skill_effect_type = 1, value = 300 });
            strike.data.Add(hit);
        }
        reply.data.Add(strike);
        s.Reply(reply);
        int won;
        waves.TryGetValue(s.User, out won);
        waves[s.User] = ++won;
        if (won < 2)
        {
            s.Send(21, 4, new WarStepWin { npc_team_id = 2 });
        }
        else
        {
            s.Send(19, 6, new FBBattleResult { fb_type = (int)FBType.fb_type_Common, area_fb_id = 1, fb_id = 10101, star = 3 });
        }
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

    /// <summary>An elite stage's attempt bought (the client adds it itself).</summary>
    [Answers(19, 12)]
    static void BuyEliteAttempt(Session s, BuyEliteFBCountRequest req)
    {
        s.Reply(new BuyEliteFBCountReturn());
    }

    /// <summary>An elite stage's reward card turned: the seed's small potion.</summary>
    [Answers(19, 8)]
    static void TurnRewardCard(Session s, OpenAPokerRequest req)
    {
        s.Reply(new OpenAPokerReturn { item = new PokerItem { item_id = 100011, num = 1 } });
    }

    /// <summary>The sweep's cooldown cleared with diamonds.</summary>
    [Answers(24, 2)]
    static void ClearCD(Session s, DeleteCDTimeRequest req)
    {
        s.Reply(new DeleteCDTimeReturn { type = req.type });
    }

    /// <summary>A stage given up: the client counts it lost.</summary>
    [Answers(19, 14)]
    static void QuitStage(Session s, QuitFBBattleRequest req)
    {
        s.Reply(new QuitFBBattleReturn());
    }
}
