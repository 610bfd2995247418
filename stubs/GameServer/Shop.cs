// The server stand-in's answers for the shop, charge, VIP, activities, investments and daily tasks
// (modules 20, 26, 27, 30, 31 and 23/1, 23/11, 23/12). Prices and rewards come from the client's own
// config tables (src/Resources/Config); the goods bought or fetched arrive as the league's 3/3
// update or the bag's pushes. A charge grants nothing: payment stays unpaid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HeroEraProto;

public static partial class GameServer
{
    /// <summary>Goods lists of the tables: "id,num;id,num" or the parallel columns "id;id" and "num;num".</summary>
    static List<int[]> ShopGoods(string list)
    {
        return list.Split(';').Where(p => p.Contains(',')).Select(p => p.Split(',').Select(int.Parse).ToArray()).ToList();
    }

    static List<int[]> ShopGoods(string ids, string nums)
    {
        string[] n = nums.Split(';');
        return ids.Split(';').Select((id, i) => new[] { int.Parse(id), int.Parse(n[i]) }).ToList();
    }

    /// <summary>Takes gold (600001) or diamond (600002); false, and nothing taken, when there is too little.</summary>
    static bool ShopPay(Session s, int costType, int price)
    {
        LeagueBasicInfo league = s.League;
        if (costType == 600001 && league.gold >= price)
        {
            league.gold -= price;
            s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold);
            return true;
        }
        if (costType == 600002 && league.diamond >= price)
        {
            league.diamond -= price;
            s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Diamond);
            return true;
        }
        return costType != 600001 && costType != 600002;
    }

    /// <summary>Gives goods: gold, diamond, energy and prestige to the league, anything else to the bag.</summary>
    static void ShopGrant(Session s, int id, int num)
    {
        LeagueBasicInfo league = s.League;
        switch (id)
        {
            case 600001:
                BagGold(s, num);
                return;
            case 600002:
                league.diamond += num;
                s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Diamond);
                return;
            case 600003:
                league.pve_energy += num;
                s.SendLeagueChange(LeagueInfoType.league_basic_info_type_PVEEnergy);
                return;
            case 600004:
                league.pvp_energy += num;
                s.SendLeagueChange(LeagueInfoType.league_basic_info_type_PVPEnergy);
                return;
            case 600006:
                league.prestige += num;
                s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Prestige);
                return;
        }
        BagGive(s, id, num);
    }

    static void ShopGrant(Session s, IEnumerable<int[]> goods)
    {
        foreach (int[] g in goods)
        {
            ShopGrant(s, g[0], g[1]);
        }
    }

    /// <summary>
    /// 26/5: buys num goods of a Store row at the price the client shows (ShopDataManager.GetPrices:
    /// the Price table by purchase for the gold and energy rows, else the row's price or its
    /// discount, whose time windows are open in these tables); 26/6 type 1 when bought.
    /// </summary>
    [Answers(26, 5)]
    static void ShopBuy(Session s, reqBuyGoods req)
    {
        Dictionary<string, string> row = TableRow("Store", req.shopid);
        sendShopInfo shop = s.Get<sendShopInfo>(26, 2);
        bool special = req.shopid == 5001 || req.shopid == 5002 || req.shopid == 5003 || req.shopid == 6001;
        reqBuyGoods bought = shop.myselfLimit.FirstOrDefault(l => l.shopid == req.shopid);
        int count = req.shopid == 5001 ? shop.BuyPVEnum : req.shopid == 5002 ? shop.BuyPVPnum : req.shopid == 5003 ? shop.buyGoldNum
            : bought == null ? 0 : bought.num;
        int price = TableInt(row, "Price");
        if (special)
        {
            Dictionary<string, string> step = TableRows("Price").FirstOrDefault(r => r["ID"] == row["Price"] && r["Times"] == (count + 1).ToString());
            price = TableInt(step, "Price");
        }
        else if (TableInt(row, "TimeID2") != 0 || TableInt(row, "Discount") == 1)
        {
            price = TableInt(row, "DiscountPrice");
        }
        if (row == null || !ShopPay(s, TableInt(row, "CostType"), price * req.num))
        {
            s.Send(26, 6, new retBuyGoods { type = 0 });
            return;
        }
        // gold of the gold and energy rows comes in the amount the buy window names (BuyGold by league level)
        int goods = TableInt(row, "GoodsID");
        ShopGrant(s, goods, special && goods == 600001 ? TableInt(TableRow("BuyGold", s.League.league_level), "BagGoldNum") * req.num : req.num);
        count += req.num;
        if (req.shopid == 5001 || req.shopid == 5002 || req.shopid == 5003)
        {
            if (req.shopid == 5001)
            {
                shop.BuyPVEnum = count;
            }
            else if (req.shopid == 5002)
            {
                shop.BuyPVPnum = count;
            }
            else
            {
                shop.buyGoldNum = count;
            }
            s.Send(26, 3, new updateBuyNumInfo { type = req.shopid == 5003 ? 1 : req.shopid == 5001 ? 2 : 3, num = count });
        }
        else
        {
            if (bought == null)
            {
                shop.myselfLimit.Add(bought = new reqBuyGoods { shopid = req.shopid });
            }
            bought.num = count;
            s.Send(26, 4, new updateLimitNumInfo { type = 2, shopid = req.shopid, num = count });
        }
        s.Send(26, 6, new retBuyGoods { type = 1 });
    }

    /// <summary>20/2: a finished task's reward; the task is done (state 3, pushed on 20/3).</summary>
    [Answers(20, 2)]
    static void ShopFetchTask(Session s, FetchTaskRewardRequest req)
    {
        TaskPropInfo task = s.Get<SendAllTaskInfo>(20, 1).task_info.FirstOrDefault(t => t.task_id == req.task_id);
        if (task == null || task.task_state != (int)TaskState.TASK_FINISHED)
        {
            return;
        }
        task.task_state = 3;
        Dictionary<string, string> row = TableRow("Task", req.task_id);
        ShopGrant(s, ShopGoods(row["Reward"]));
        UpdateTaskInfo update = new UpdateTaskInfo();
        update.task_info.Add(task);
        s.Send(20, 3, update);
    }

    /// <summary>27/4: a done activeness row's reward and points; the row is fetched (state 3, pushed on 27/2).</summary>
    [Answers(27, 4)]
    static void ShopFetchActiveTask(Session s, FetchActiveTaskRequest req)
    {
        ActiveInfoReturn active = s.Get<ActiveInfoReturn>(27, 1);
        ActiveInfo info = active.active_info.FirstOrDefault(a => a.active_task_id == req.task_id);
        Dictionary<string, string> row = TableRow("Activity", req.task_id);
        if (info == null || info.state == 3 || info.cur_num < TableInt(row, "Times"))
        {
            return;
        }
        info.state = 3;
        active.active += TableInt(row, "Activity");
        ShopGrant(s, ShopGoods(row["GoodsReward"]));
        ShopGrant(s, 600006, TableInt(row, "ExpReward"));
        UpdateActiveInfo update = new UpdateActiveInfo { active = active.active };
        update.active_info.Add(info);
        s.Send(27, 2, update);
    }

    /// <summary>27/3: an activeness chest (ActivityReward row) once the points reach it.</summary>
    [Answers(27, 3)]
    static void ShopFetchActiveChest(Session s, FetchActiveRequest req)
    {
        ActiveInfoReturn active = s.Get<ActiveInfoReturn>(27, 1);
        Dictionary<string, string> row = TableRow("ActivityReward", req.reward_id);
        while (active.reward.Count < 3)
        {
            active.reward.Add(false);
        }
        if (row == null || active.active < TableInt(row, "Activity") || active.reward[req.reward_id - 1])
        {
            retcode.RetCodeType refused = row == null || active.active < TableInt(row, "Activity") ? retcode.RetCodeType.RET_ACTIVE_REWARD_CAN_NOT_FETHC : retcode.RetCodeType.RET_ACTIVE_REWARD_ALREADY_FETCH;
            s.Reply(new FetchActiveReturn { ret_code = (int)refused, reward_id = req.reward_id });
            return;
        }
        active.reward[req.reward_id - 1] = true;
        ShopGrant(s, ShopGoods(row["Reward"], row["Number"]));
        s.Reply(new FetchActiveReturn { reward_id = req.reward_id });
    }

    /// <summary>30/2: today's sign-in, the Sign row of the next day.</summary>
    [Answers(30, 2)]
    static void ShopSignToday(Session s)
    {
        EveryDaySignInfoReturn sign = s.Get<EveryDaySignInfoReturn>(30, 1);
        Dictionary<string, string> row = TableRow("Sign", sign.total_sign_day + 1);
        if (sign.if_sign || row == null)
        {
            s.Reply(new EveryDayTodaySignReturn { retcode = 1 });
            return;
        }
        sign.if_sign = true;
        sign.total_sign_day++;
        ShopGrant(s, TableInt(row, "GoodsID"), TableInt(row, "Number"));
        s.Reply(new EveryDayTodaySignReturn());
    }

    /// <summary>30/6: the 7-day gift of the next day (Sevenday row).</summary>
    [Answers(30, 6)]
    static void ShopSevenDayFetch(Session s)
    {
        SevenDayPresntInfoReturn seven = s.Get<SevenDayPresntInfoReturn>(30, 5);
        Dictionary<string, string> row = TableRow("Sevenday", seven.total_fetch_day + 1);
        if (seven.if_fetch || row == null)
        {
            s.Reply(new SevenDayFetchReturn { retcode = row == null ? 1700 : 1, total_fetch_day = seven.total_fetch_day });
            return;
        }
        seven.if_fetch = true;
        seven.total_fetch_day++;
        ShopGrant(s, ShopGoods(row["Reward"], row["Number"]));
        s.Reply(new SevenDayFetchReturn { total_fetch_day = seven.total_fetch_day });
    }

    /// <summary>30/10: the online reward whose time is up; the next one (OnlineReward row) starts counting.</summary>
    [Answers(30, 10)]
    static void ShopOnlineFetch(Session s)
    {
        OnlineRewardInfoReturn online = s.Get<OnlineRewardInfoReturn>(30, 9);
        Dictionary<string, string> row = TableRow("OnlineReward", online.fetch_id);
        if (online.retcode != 0 || online.left_time > 0 || row == null)
        {
            s.Reply(new OnlineRewardFetchReturn { retcode = 1, fetch_id = online.fetch_id });
            return;
        }
        ShopGrant(s, ShopGoods(row["Reward"], row["Number"]));
        s.Reply(new OnlineRewardFetchReturn { fetch_id = online.fetch_id });
        Dictionary<string, string> next = TableRow("OnlineReward", ++online.fetch_id);
        online.left_time = TableInt(next, "Time") * 60;
        online.retcode = next == null ? 1 : 0;
    }

    /// <summary>30/12: a level reward (Class row) the league's level has reached.</summary>
    [Answers(30, 12)]
    static void ShopLevelFetch(Session s, FetchLvlRewardRequest req)
    {
        LvlRewardInfoReturn levels = s.Get<LvlRewardInfoReturn>(30, 11);
        Dictionary<string, string> row = TableRow("Class", req.fetch_id);
        if (row == null || levels.id.Contains(req.fetch_id) || s.League.league_level < TableInt(row, "Conditions"))
        {
            retcode.RetCodeType refused = levels.id.Contains(req.fetch_id) ? retcode.RetCodeType.RET_LVL_REWARD_FETCH_OVER : retcode.RetCodeType.RET_LVL_REWARD_FETCH_LACK_LVL;
            s.Reply(new FetchLvlRewardReturn { ret_code = (int)refused, fetch_id = req.fetch_id });
            return;
        }
        levels.id.Add(req.fetch_id);
        ShopGrant(s, ShopGoods(row["GoodsID"], row["Number"]));
        s.Reply(new FetchLvlRewardReturn { fetch_id = req.fetch_id });
    }

    /// <summary>30/14: today's login reward (Daily row 1).</summary>
    [Answers(30, 14)]
    static void ShopLoginFetch(Session s)
    {
        LoginRewardInfoReturn login = s.Get<LoginRewardInfoReturn>(30, 13);
        if (login.is_fetch)
        {
            s.Reply(new FetchLoginRewardReturn { ret_code = 1 });
            return;
        }
        login.is_fetch = true;
        Dictionary<string, string> row = TableRow("Daily", 1);
        ShopGrant(s, ShopGoods(row["GoodsID"], row["Number"]));
        s.Reply(new FetchLoginRewardReturn());
    }

    /// <summary>30/16: the rank reward of the league's rank (Grade row), once the ranking has ended.</summary>
    [Answers(30, 16)]
    static void ShopRankFetch(Session s)
    {
        RankRewardInfoRet rank = s.Get<RankRewardInfoRet>(30, 15);
        Dictionary<string, string> row = TableRow("Grade", rank.rank);
        if (rank.is_fetch || row == null)
        {
            s.Reply(new FetchRankRewardRet { ret_code = 1 });
            return;
        }
        rank.is_fetch = true;
        ShopGrant(s, ShopGoods(row["GoodsID"], row["Number"]));
        s.Reply(new FetchRankRewardRet());
    }

    /// <summary>30/18: the first-charge gift (Recharge row 1), only for a league that has paid; no charge is paid here.</summary>
    [Answers(30, 18)]
    static void ShopFirstChargeFetch(Session s)
    {
        FirstRechargeInfoRet first = s.Get<FirstRechargeInfoRet>(30, 17);
        if (first.is_fetch || s.League.pay_diamond <= 0)
        {
            s.Reply(new FetchFirstRewardRet { ret_code = 1 });
            return;
        }
        first.is_fetch = true;
        Dictionary<string, string> row = TableRow("Recharge", 1);
        ShopGrant(s, ShopGoods(row["GoodsID"], row["Number"]));
        s.Reply(new FetchFirstRewardRet());
    }

    static readonly string[] shopInvestTables = { "DemondInvest", "GodInvest", "GemInvest", "HeroInvest" };

    /// <summary>31/9: invests in plan buy_type (1 diamond, 2 goddess, 3 gem, 4 hero) at its Invest row's cost in diamonds.</summary>
    [Answers(31, 9)]
    static void ShopInvest(Session s, ReqBuyInvest req)
    {
        dynamic info = Message(s.User, 31 << 16 | (2 * req.buy_type - 1));
        Dictionary<string, string> row = TableRow("Invest", req.buy_type);
        if (row == null || info.if_buy || !ShopPay(s, 600002, TableInt(row, "InvestCon")))
        {
            s.Reply(new RetBuyInvest { ret_code = 1, buy_type = req.buy_type });
            return;
        }
        info.if_buy = true;
        s.Reply(new RetBuyInvest { buy_type = req.buy_type });
    }

    /// <summary>31/2, 31/4, 31/6, 31/8: today's return of an invested plan, the reward row after the last fetched.</summary>
    [Answers(31, 2), Answers(31, 4), Answers(31, 6), Answers(31, 8)]
    static void ShopInvestFetch(Session s)
    {
        int type = s.Command / 2;
        dynamic info = Message(s.User, 31 << 16 | (s.Command - 1));
        dynamic ret = Reply(31 << 16 | s.Command);
        Dictionary<string, string> row = TableRow(shopInvestTables[type - 1], info.last_fetch_id + 1);
        if (!info.if_buy || info.if_fetch || row == null)
        {
            ret.ret_code = 1;
            s.Reply(ret);
            return;
        }
        info.if_fetch = true;
        info.last_fetch_id = TableInt(row, "ID");
        ShopGrant(s, ShopGoods(row["Reward"]));
        ret.fetch_id = info.last_fetch_id;
        s.Reply(ret);
    }

    /// <summary>
    /// 23/1: a gift code. The valid codes are the marks "gift&lt;TAB&gt;CODE&lt;TAB&gt;GOODS" of player.txt
    /// (GOODS as "id,num;id,num"); each is taken once. Its goods arrive as the league's and the bag's
    /// pushes, with the tip "claimed"; any other code gets the tip "not valid" (2/1).
    /// </summary>
    [Answers(23, 1)]
    static void ShopGiftCode(Session s, ChangeCDKCtoS req)
    {
        string goods = Mark("gift", req.cdk);
        HashSet<string> used;
        if (!shopUsedCodes.TryGetValue(s.Player, out used))
        {
            shopUsedCodes[s.Player] = used = new HashSet<string>();
        }
        if (goods == null || !used.Add(req.cdk))
        {
            s.Send(2, 1, new retcode.TipsData { tips_id = 27005 });
            return;
        }
        ShopGrant(s, ShopGoods(goods));
        s.Send(2, 1, new retcode.TipsData { tips_id = 22002 });
    }

    /// <summary>The gift codes each league (its messages) has taken.</summary>
    static readonly Dictionary<Dictionary<int, object>, HashSet<string>> shopUsedCodes = new Dictionary<Dictionary<int, object>, HashSet<string>>();

    /// <summary>
    /// 23/12: a VIP reward of the VIPPackage row lvl: type 1 the level's gift bag (Goods1ID), type 2
    /// today's monthly-card reward (Goods2ID), which needs a monthly card.
    /// </summary>
    [Answers(23, 12)]
    static void ShopVipReward(Session s, FetchVipRewardRequest req)
    {
        VipRewardInfoReturn info = s.Get<VipRewardInfoReturn>(23, 11);
        LeagueBasicInfo league = s.League;
        Dictionary<string, string> row = TableRow("VIPPackage", req.lvl);
        bool daily = req.type == 2;
        if (row == null || league.vip_level < req.lvl || (daily ? info.is_fetch || league.mouthvip_endtime <= 0 : info.lvl.Contains(req.lvl)))
        {
            s.Reply(new FetchVipRewardReturn { ret_code = 1702, type = req.type, lvl = req.lvl });
            return;
        }
        if (daily)
        {
            info.is_fetch = true;
        }
        else
        {
            info.lvl.Add(req.lvl);
        }
        ShopGrant(s, daily ? ShopGoods(row["Goods2ID"], row["Number2"]) : ShopGoods(row["Goods1ID"], row["Number1"]));
        s.Reply(new FetchVipRewardReturn { type = req.type, lvl = req.lvl });
    }

    /// <summary>30/17: the first-charge state, then the wealth bet's state (pushed on 30/36).</summary>
    [Answers(30, 17)]
    static void ShopFirstChargeInfo(Session s)
    {
        s.Reply(Message(s.User, 30 << 16 | 17));
        s.Send(30, 36, Message(s.User, 30 << 16 | 36));
    }

    /// <summary>
    /// 30/37: one wealth bet at the Godwealth row's price in diamonds; it wins back twice the stake.
    /// The client applies the diamonds (3/3) when its reels stop.
    /// </summary>
    [Answers(30, 37)]
    static void ShopWealthBet(Session s)
    {
        RetWealthInfo wealth = s.Get<RetWealthInfo>(30, 36);
        Dictionary<string, string> row = TableRow("Godwealth", wealth.alreay_num + 1);
        LeagueBasicInfo league = s.League;
        int price = TableInt(row, "Number");
        if (row == null || wealth.left_second <= 0 || league.diamond < price)
        {
            s.Reply(new RetWealthBet { ret_code = row == null ? 1621 : 20003, alreay_num = wealth.alreay_num });
            return;
        }
        wealth.alreay_num++;
        league.diamond += price;
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Diamond);
        s.Reply(new RetWealthBet { alreay_num = wealth.alreay_num, diamond = 2 * price });
    }

    /// <summary>26/7: a charge order. Payment stays disabled: the order is refused (no order id) and no diamond comes.</summary>
    [Answers(26, 7)]
    static void ShopCharge(Session s, ReqBuyDiamond req)
    {
        s.Send(26, 8, new ReqBuyDiamondRet());
    }
}
