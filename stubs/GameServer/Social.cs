// The server stand-in's answers for friends (module 9), mail (22), chat (4) and invite codes (23/17,
// 23/18, 23/21, 23/22), from the player's messages of player.txt. Other players are the ones these
// messages name (friends, enemies, blacklist, requests) and the leagues of the accounts.
using System.Collections.Generic;
using HeroEraProto;

public static partial class GameServer
{
    /// <summary>9/1: the friends. In this stand-in every friend has given stamina today, until it is collected.</summary>
    [Answers(9, 1)]
    static void FriendList(Session s)
    {
        FriendListReturn list = s.Get<FriendListReturn>(9, 1);
        list.can_fetch_list.Clear();
        foreach (FriendInfoProp friend in list.friend_info)
        {
            if (!list.had_fetch_list.Contains(friend.league_id))
            {
                list.can_fetch_list.Add(friend.league_id);
            }
        }
        s.Reply(list);
    }

    /// <summary>9/11: the player goes from the list the request names.</summary>
    [Answers(9, 11)]
    static void DeleteFriend(Session s, ReqDelete req)
    {
        if (req.del_type == FriendType.FRIEND_TYPE_FRIEND)
        {
            s.Get<FriendListReturn>(9, 1).friend_info.RemoveAll(f => f.league_id == req.league_id);
        }
        else if (req.del_type == FriendType.FRIEND_TYPE_ENEMY)
        {
            s.Get<EnemyListReturn>(9, 2).enemy_info.RemoveAll(f => f.league_id == req.league_id);
        }
        else
        {
            s.Get<BlackListReturn>(9, 3).black_info.RemoveAll(f => f.league_id == req.league_id);
        }
        s.Reply(new DeleteReturn { del_type = req.del_type, league_id = req.league_id });
    }

    /// <summary>Energy (元气, the PVP energy) that a friend's collected stamina gives.</summary>
    const int StaminaEnergy = 1;

    /// <summary>
    /// Whether the friend's stamina was given (or collected) as often today as the FriendValue table
    /// allows to one friend (row 10), counted as the client counts it (FriendDataManager.GetPresentNum).
    /// </summary>
    static bool StaminaDone(List<int> done, int leagueId)
    {
        return (done.Contains(leagueId) ? 1 : 0) >= TableInt(TableRow("FriendValue", 10), "Value");
    }

    /// <summary>
    /// 9/12: stamina given to a friend, once a day: the friend likes the player one step more (9/20)
    /// and the player gets friendship points (23/7).
    /// </summary>
    [Answers(9, 12)]
    static void GiveStamina(Session s, ReqPresent req)
    {
        FriendListReturn list = s.Get<FriendListReturn>(9, 1);
        if (StaminaDone(list.present_list, req.league_id))
        {
            s.Send(2, 1, new retcode.TipsData { tips_id = (int)retcode.RetCodeType.RET_FRIEND_LACK_PRESENT_ONE_NUM });
            return;
        }
        list.present_list.Add(req.league_id);
        s.Reply(new ReqPresentReturn { gift_type = GiftType.GIFT_TYPE_PRESENT, update_type = UpdateType.UPDATE_REQ_TYPE_ADD, league_id = req.league_id, add_like_lvl = 1 });
        FriendInfoProp friend = list.friend_info.Find(f => f.league_id == req.league_id);
        if (friend != null)
        {
            friend.like_lvl++;
            s.Send(9, 20, new UpdateLikeLev { league_id = friend.league_id, value = friend.like_lvl });
        }
        // the friendship points for sending energy (the client's table FriendValue, row 2)
        UpdateFriendPointToC points = s.Get<UpdateFriendPointToC>(23, 7);
        points.point += 10;
        s.Send(23, 7, points);
    }

    /// <summary>9/13: the stamina a friend gave is collected, once a day: the PVP energy it gives (3/3).</summary>
    [Answers(9, 13)]
    static void CollectStamina(Session s, ReqFetch req)
    {
        FriendListReturn list = s.Get<FriendListReturn>(9, 1);
        if (StaminaDone(list.had_fetch_list, req.league_id))
        {
            s.Send(2, 1, new retcode.TipsData { tips_id = (int)retcode.RetCodeType.RET_FRIEND_NO_ENERGY_FETCH });
            return;
        }
        list.can_fetch_list.Remove(req.league_id);
        list.had_fetch_list.Add(req.league_id);
        s.Reply(new ReqFetchReturn { league_id = req.league_id });
        s.League.pvp_energy += StaminaEnergy;
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_PVPEnergy);
    }

    /// <summary>9/17: a player's team: the hero their list entry names, at the front.</summary>
    [Answers(9, 17)]
    static void LookDetail(Session s, ReqLookDetailInfo req)
    {
        ReqInfoProp p = FindPlayer(s, req.league_id, req.league_name);
        LeagueInfoProp info = new LeagueInfoProp { league_id = p.league_id, league_name = p.league_name, league_lvl = p.league_lvl, league_icon = p.league_icon };
        info.unit.Add(new FormationUnitProp { team_index = 0, template_id = p.template_id, quality = p.quality, level = p.league_lvl });
        s.Reply(new LookDetailInfoReturn { info = info });
    }

    /// <summary>
    /// A player by id or else by name, from the lists of the player's messages (friends, enemies,
    /// blacklist, requests) and the leagues of the accounts; a blank entry if there is none.
    /// </summary>
    static ReqInfoProp FindPlayer(Session s, int id, string name)
    {
        List<ReqInfoProp> players = new List<ReqInfoProp>();
        foreach (FriendInfoProp p in s.Get<FriendListReturn>(9, 1).friend_info)
        {
            players.Add(new ReqInfoProp { league_id = p.league_id, league_name = p.league_name, league_lvl = p.league_lvl, template_id = p.template_id, quality = p.quality, league_icon = p.league_icon });
        }
        foreach (EnemyInfoProp p in s.Get<EnemyListReturn>(9, 2).enemy_info)
        {
            players.Add(new ReqInfoProp { league_id = p.league_id, league_name = p.league_name, league_lvl = p.league_lvl, template_id = p.template_id, quality = p.quality, league_icon = p.league_icon });
        }
        foreach (BlackInfoProp p in s.Get<BlackListReturn>(9, 3).black_info)
        {
            players.Add(new ReqInfoProp { league_id = p.league_id, league_name = p.league_name, league_lvl = p.league_lvl, template_id = p.template_id, quality = p.quality, league_icon = p.league_icon });
        }
        ReqListReturn requests = s.Get<ReqListReturn>(9, 4);
        players.AddRange(requests.req_info);
        players.AddRange(requests.req_to_info);
        foreach (string user in leagues.Keys)
        {
            LeagueBasicInfo league = ((LeagueLoginReturn)Message(user, 3 << 16 | 1)).league_basic_info;
            players.Add(new ReqInfoProp { league_id = league.league_id, league_name = league.league_name, league_lvl = league.league_level, league_icon = league.league_icon });
        }
        ReqInfoProp found = players.Find(p => p.league_id == id && id != 0) ?? players.Find(p => p.league_name == name && !string.IsNullOrEmpty(name));
        return found ?? new ReqInfoProp();
    }

    /// <summary>The session of the logged-in player with this league id, or null.</summary>
    static Session SessionOf(int leagueId)
    {
        return sessions.Find(o => ((LeagueLoginReturn)Message(o.User, 3 << 16 | 1)).league_basic_info.league_id == leagueId);
    }

    static ReqInfoProp Self(Session s)
    {
        LeagueBasicInfo league = s.League;
        return new ReqInfoProp { league_id = league.league_id, league_name = league.league_name, league_lvl = league.league_level, league_icon = league.league_icon, req_time = Now() };
    }

    /// <summary>
    /// 9/7: a friend request. The sender's list of requests sent gets the player (9/18, to); a
    /// player logged in gets the request (9/18, from, and the count 9/5).
    /// </summary>
    [Answers(9, 7)]
    static void AskFriend(Session s, ReqBecomeFriend req)
    {
        ReqInfoProp target = FindPlayer(s, req.league_id, null);
        s.Get<ReqListReturn>(9, 4).req_to_info.Add(target);
        UpdateReqInfo sent = new UpdateReqInfo { type = UpdateType.UPDATE_REQ_TYPE_ADD, req_type = ReqType.REQ_TYPE_TO };
        sent.info.Add(target);
        s.Send(9, 18, sent);
        Session other = SessionOf(req.league_id);
        if (other != null && other != s)
        {
            ReqListReturn requests = other.Get<ReqListReturn>(9, 4);
            requests.req_info.Add(Self(s));
            UpdateReqInfo got = new UpdateReqInfo { type = UpdateType.UPDATE_REQ_TYPE_ADD, req_type = ReqType.REQ_TYPE_FROM };
            got.info.Add(Self(s));
            other.Send(9, 18, got);
            other.Send(9, 5, new ReqNumReturn { req_num = requests.req_info.Count });
        }
    }

    /// <summary>9/10: the player goes on the blacklist.</summary>
    [Answers(9, 10)]
    static void Blacklist(Session s, ReqAddBlack req)
    {
        ReqInfoProp p = FindPlayer(s, req.league_id, null);
        BlackInfoProp black = new BlackInfoProp { league_id = p.league_id, league_name = p.league_name, league_lvl = p.league_lvl, template_id = p.template_id, quality = p.quality, league_icon = p.league_icon, logout_time = -1 };
        s.Get<BlackListReturn>(9, 3).black_info.Add(black);
        s.Reply(new AddBlackReturn { black_info = black });
    }

    /// <summary>The sessions whose player has said something on the world chat since logging in.</summary>
    static readonly HashSet<Session> chatted = new HashSet<Session>();

    /// <summary>
    /// 4/4: a world chat line goes to every player logged in, the sender too. A player's first line
    /// after logging in is also announced to all on the marquee (4/1, channel 3: general).
    /// </summary>
    [Answers(4, 4)]
    static void Chat(Session s, ChatMsgCtoS req)
    {
        LeagueBasicInfo league = s.League;
        ChatMsgStoC line = new ChatMsgStoC { nChannel = 1, uidSender = league.league_id, szSender = league.league_name, szContent = req.szContent };
        bool first = chatted.Add(s);
        foreach (Session other in sessions)
        {
            other.Send(4, 4, line);
            if (first)
            {
                other.Send(4, 1, new BroadMsgStoC { nChannel = 3, szContent = league.league_name + " joins the world chat" });
            }
        }
    }

    /// <summary>A player's invite code: the code of player.txt (23/17) followed by the player's league id.</summary>
    static string InviteCode(Session s, int leagueId)
    {
        return s.Get<RetPromotion_Code>(23, 17).code + leagueId;
    }

    [Answers(23, 17)]
    static void OwnInviteCode(Session s)
    {
        s.Reply(new RetPromotion_Code { code = InviteCode(s, s.League.league_id) });
    }

    /// <summary>The users who have entered another player's invite code.</summary>
    static readonly HashSet<string> invited = new HashSet<string>();

    /// <summary>
    /// 23/18: another known player's code is taken once (code 1), and counts for its owner; the own
    /// code, an unknown one or a second one is not (0).
    /// </summary>
    [Answers(23, 18)]
    static void EnterInviteCode(Session s, GetPromotion_CodeRward req)
    {
        string prefix = s.Get<RetPromotion_Code>(23, 17).code;
        int id = 0;
        bool known = req.code != null && req.code.StartsWith(prefix) && int.TryParse(req.code.Substring(prefix.Length), out id)
            && id != s.League.league_id && FindPlayer(s, id, null).league_id == id;
        bool taken = known && invited.Add(s.User);
        foreach (string user in leagues.Keys)
        {
            // the owner of the code, an account's league, has invited one more player
            if (taken && ((LeagueLoginReturn)Message(user, 3 << 16 | 1)).league_basic_info.league_id == id)
            {
                ((Request_SpreadInfo_Ret)Message(user, 23 << 16 | 21)).spread_num++;
            }
        }
        s.Reply(new GetPromotion_CodeRward_ret { code = taken ? 1 : 0 });
    }

    /// <summary>
    /// 23/21: the spread info of player.txt (how many players entered the code) with the player's
    /// code, and for each condition type the rewards taken (flags for branches 1-4).
    /// </summary>
    [Answers(23, 21)]
    static void SpreadInfo(Session s)
    {
        Request_SpreadInfo_Ret info = s.Get<Request_SpreadInfo_Ret>(23, 21);
        info.spread_code = InviteCode(s, s.League.league_id);
        List<int>[] flags = { info.spread_num_flag, info.leaguelev_num_flag, info.leagueviplev_num_flag, info.leaguepayrmb_num_flag };
        for (int type = 0; type < flags.Length; type++)
        {
            while (flags[type].Count < 4)
            {
                flags[type].Add(0);
            }
        }
        while (info.leaguelev_num.Count < 4)
        {
            info.leaguelev_num.Add(0);
            info.leagueviplev_num.Add(0);
        }
        s.Reply(info);
    }

    /// <summary>23/22: a spread reward is taken: its flag is set.</summary>
    [Answers(23, 22)]
    static void SpreadAward(Session s, Request_SpreadAward req)
    {
        Request_SpreadInfo_Ret info = s.Get<Request_SpreadInfo_Ret>(23, 21);
        List<int>[] flags = { info.spread_num_flag, info.leaguelev_num_flag, info.leagueviplev_num_flag, info.leaguepayrmb_num_flag };
        flags[(int)req.condition_type - 1][(int)req.condition - 1] = 1;
        s.Reply(new Request_SpreadAward_Ret { recode = 1, condition_type = req.condition_type, condition = req.condition });
    }

    /// <summary>22/9: the mail list on 22/1. A mail of player.txt without a create time comes at the first request.</summary>
    [Answers(22, 9)]
    static void MailList(Session s)
    {
        MailListStoC list = s.Get<MailListStoC>(22, 1);
        foreach (MailSystem mail in list.mail_system)
        {
            if (mail.create_time == 0)
            {
                mail.create_time = Now();
            }
        }
        s.Send(22, 1, list);
    }

    /// <summary>22/6: the mails are read; the unread count (pushed on 22/3 at login) follows.</summary>
    [Answers(22, 6)]
    static void MailRead(Session s, MailReadCtoS req)
    {
        List<MailSystem> mails = s.Get<MailListStoC>(22, 1).mail_system;
        mails.ForEach(m => m.is_read = req.mail_id.Contains(m.mail_id) ? 1 : m.is_read);
        s.Get<MailNoReadStoC>(22, 3).num = mails.FindAll(m => m.is_read == 0).Count;
    }

    /// <summary>22/7: the mail's attachment is collected (it leaves the mail).</summary>
    [Answers(22, 7)]
    static void MailAttachment(Session s, MailGetAttachCtoS req)
    {
        MailSystem mail = s.Get<MailListStoC>(22, 1).mail_system.Find(m => m.mail_id == req.mail_id);
        if (mail != null)
        {
            mail.mail_attach.Clear();
            s.Reply(req);
        }
    }

    [Answers(22, 5)]
    static void MailDelete(Session s, MailDeleteCtoS req)
    {
        s.Get<MailListStoC>(22, 1).mail_system.RemoveAll(m => req.mail_id.Contains(m.mail_id));
        MailDeleteStoC reply = new MailDeleteStoC();
        reply.mail_id.AddRange(req.mail_id);
        s.Reply(reply);
    }
}
