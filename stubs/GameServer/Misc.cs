// The server stand-in's answers for entry, settings and GM commands: the activation code (3/5), the
// sound settings (23/2), GM commands (23/20, with the league's new figures on 3/3), and the pushes
// for accounts that player.txt marks: a ban (1/3), an activation code to give (3/4), the
// anti-addiction timer (3/6), a tip (2/1) and a marquee line (4/1, the chat module's broadcast). A
// mark is a player.txt line of three words, "ban ACCOUNT END-TIME", "activation ACCOUNT CODE",
// "unadult ACCOUNT ONLINE-SECONDS", "tip ACCOUNT PROMPT-ID" or "marquee ACCOUNT TEXT" (the seed
// lines have two); its pushes go to each login of the account, two seconds after it has logged in
// (its home screen is up then: it closes the windows open before it). The shop's gift codes are
// marks too: "gift CODE GOODS" (Shop.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using HeroEraProto;

public static partial class GameServer
{
    static readonly List<string[]> marks = Read("player.txt", 3);

    static string Mark(string kind, string user)
    {
        string[] mark = marks.FirstOrDefault(m => m[0] == kind && m[1] == user);
        return mark == null ? null : mark[2];
    }

    /// <summary>The pushes for a marked account, to its session if it is still logged in (SendLeague calls it once, two seconds after the login).</summary>
    static void SendMarks(Session s)
    {
        lock (leagues)
        {
            if (sessions.Contains(s))
            {
                string end = Mark("ban", s.User), code = Mark("activation", s.User), online = Mark("unadult", s.User);
                string tip = Mark("tip", s.User), marquee = Mark("marquee", s.User);
                try
                {
                    if (end != null)
                    {
                        s.Send(1, 3, new ForbidEndTime { forbid_endtime = end });
                    }
                    if (code != null)
                    {
                        s.Send(3, 4, new InputActivationCode());
                    }
                    if (online != null)
                    {
                        s.Send(3, 6, new UnAdultInfo { type = 1, online_seconds = int.Parse(online) });
                    }
                    if (tip != null)
                    {
                        s.Send(2, 1, new retcode.TipsData { tips_id = int.Parse(tip) });
                    }
                    if (marquee != null)
                    {
                        s.Send(4, 1, new BroadMsgStoC { nChannel = 1, szContent = marquee });
                    }
                }
                catch (IOException)
                {
                }
            }
        }
    }

    /// <summary>The account's code activates it (no more 3/4); an empty or other code is RET_CDK_CUWU.</summary>
    [Answers(3, 5)]
    static void Activate(Session s, ActivationCodeRequest req)
    {
        bool right = req.activation_code == Mark("activation", s.User);
        if (right)
        {
            marks.RemoveAll(m => m[0] == "activation" && m[1] == s.User);
        }
        s.Reply(new ActivationCodeReturn { retcode = right ? 0 : (int)retcode.RetCodeType.RET_CDK_CUWU });
    }

    /// <summary>The sound switches, kept as the 23/2 push of the next login.</summary>
    [Answers(23, 2)]
    static void SaveSound(Session s, UpdateInstallCtoS req)
    {
        s.Player[23 << 16 | 2] = new UpdateInstallStoC { beijing_music = req.beijing_music, game_music = req.game_music };
    }

    /// <summary>GM commands that add to a league figure; the new figure is pushed on 3/3.</summary>
    [Answers(23, 20)]
    static void GmCommand(Session s, GmCmdRequest req)
    {
        LeagueBasicInfo league = s.League;
        LeagueInfoType type;
        switch (req.cmd)
        {
            case GmCmd.gm_cmd_Add_LeagueLevel:
                type = LeagueInfoType.league_basic_info_type_LeagueLevel;
                league.league_level += req.value;
                break;
            case GmCmd.gm_cmd_Add_Good:
                type = LeagueInfoType.league_basic_info_type_Gold;
                league.gold += req.value;
                break;
            case GmCmd.gm_cmd_Add_Diamond:
                type = LeagueInfoType.league_basic_info_type_Diamond;
                league.diamond += req.value;
                break;
            case GmCmd.gm_cmd_Add_PVEEnergy:
                type = LeagueInfoType.league_basic_info_type_PVEEnergy;
                league.pve_energy += req.value;
                break;
            default:
                s.Reply(new GmCmdReturn { retcode = 1 });
                return;
        }
        s.SendLeagueChange(type);
        s.Reply(new GmCmdReturn());
    }
}
