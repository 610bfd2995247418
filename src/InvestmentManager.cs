/*
 * Keeps client-side state for four investment plans, Diamond, Goddess, Gems and Hero, held in
 * fixed slots 0 to 3 of InvestmentGroup. Init builds each slot from config through Parse. That has
 * to happen before any server reply arrives, because the reply handlers write straight into those
 * slots. Request pulls server status for all four plans at most once per calendar day, Invest buys
 * a plan and Fetch claims a plan's reward, and each reply updates the matching slot through
 * InitServerData. The count methods and GetInvestment read the slots, skipping null entries or
 * rejecting out-of-range types.
 */
using System;
using Sellelio.Unity.Net.Client;
using System.Collections.Generic;


public class InvestmentManager : MonoSingleton<InvestmentManager>
{
    /// <summary>
    /// Time of the last Request. Starting at tick zero makes the first date comparison fail, so the
    /// first request of a session always goes out.
    /// </summary>
    public DateTime RequesteDate = new DateTime(0);

    /// <summary>
    /// Minutes taken off each plan's configured duration in Parse, so a configured 60 becomes 55.
    /// </summary>
    public const int kTolerance = 5; //修正5分钟

    /// <summary>
    /// The slot index equals (int)Investment.Type. Parse, GetInvestment and the Request handlers
    /// all index by this order.
    /// </summary>
    public readonly Investment[] InvestmentGroup = new Investment[4];

    public InvestmentManager()
    {
    }

    /// <summary>
    /// Fills every slot before use, so later server replies always find an Investment to update.
    /// </summary>
    protected override void Init()
    {
        InvestmentGroup[0] = Parse(Investment.Type.Diamond);
        InvestmentGroup[1] = Parse(Investment.Type.Goddess);
        InvestmentGroup[2] = Parse(Investment.Type.Gems);
        InvestmentGroup[3] = Parse(Investment.Type.Hero);
    }


    /// <summary>
    /// Number of plans whose IsOpen reports true; a null slot counts as not open.
    /// </summary>
    public int CountOfOpened()
    {
        int count = 0;
        for (int i = 0, max = 4; i < max; ++i)
        {
            if (InvestmentGroup[i] != null && InvestmentGroup[i].IsOpen())
            {
                ++count;
            }
        }

        return count;
    }

    /// <summary>
    /// Number of plans marked bought, using the HasInvested flag that server replies set through
    /// InitServerData.
    /// </summary>
    public int CountOfInvested()
    {
        int count = 0;
        for (int i = 0, max = 4; i < max; ++i)
        {
            if (InvestmentGroup[i] != null  && InvestmentGroup[i].HasInvested)
            {
                ++count;
            }
        }

        return count;
    }

    /// <summary>
    /// Number of plans that IsFetchableGroup reports as having something to claim; null slots are
    /// skipped.
    /// </summary>
    public int CountOfFetchable()
    {
        int count = 0;
        for (int i = 0, max = 4; i < max; ++i)
        {
            if (InvestmentGroup[i] != null && InvestmentGroup[i].IsFetchableGroup())
            {
                ++count;
            }
        }

        return count;
    }

    //每天请求四种投资信息，保存请求时间戳
    public void Request(Action<Investment.Type> callback)
    {
        // Only the date part is compared, so a second call on the same day returns without sending
        // and without ever calling callback, and the first call after midnight sends again.
        if (RequesteDate.Date == DateTime.Now.Date)
            return;

        // The stamp is set before any reply arrives, so a failed or missing reply still blocks
        // further requests until the next day.
        RequesteDate = DateTime.Now;

        //钻石
        MonoSingleton<CNetworkManager>.instance.SendMessageWithCD<HeroEraProto.ReqDiamondInvestInfo>(
            new HeroEraProto.ReqDiamondInvestInfo(),
            cmd.CmdRootType.CMD_ROOT_INVEST,
            cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER,
            1.0f,
            (command) =>
            {
                HeroEraProto.RetDiamondInvestInfo info = (HeroEraProto.RetDiamondInvestInfo)command.Object;
                // On success the Diamond slot takes the server's fetch flag, bought flag and last
                // fetched id. callback fires only for a bought plan, so a plan never bought, or a
                // failed reply, produces no callback.
                if (info.ret_code == CGlobleConfig.SERVER_RESULT_SUCCESS)
                {
                    var investment = InvestmentGroup[0];
                    investment.InitServerData(info.if_fetch, info.if_buy, info.last_fetch_id);
                    if(info.if_buy)
                    {
                        callback(Investment.Type.Diamond);
                    }
                }
            },
            cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER,
            10.0f);

        //女神
        MonoSingleton<CNetworkManager>.instance.SendMessageWithCD<HeroEraProto.ReqBeautyInvestInfo>(
            new HeroEraProto.ReqBeautyInvestInfo(),
            cmd.CmdRootType.CMD_ROOT_INVEST,
            cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME,
            1.0f,
            (command) =>
            {
                HeroEraProto.RetBeautyInvestInfo info = (HeroEraProto.RetBeautyInvestInfo)command.Object;
                if (info.ret_code == CGlobleConfig.SERVER_RESULT_SUCCESS)
                {
                    // Goddess replies go to slot 1, matching the order filled in Init.
                    var investment = InvestmentGroup[1];
                    investment.InitServerData(info.if_fetch, info.if_buy, info.last_fetch_id);
                    if (info.if_buy)
                    {
                        callback(Investment.Type.Goddess);
                    }
                }
            },
            cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME,
            10.0f);
        //宝石
        MonoSingleton<CNetworkManager>.instance.SendMessageWithCD<HeroEraProto.ReqGemInvestInfo>(
            new HeroEraProto.ReqGemInvestInfo(),
            cmd.CmdRootType.CMD_ROOT_INVEST,
            cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE,
            1.0f,
            (command) =>
            {
                HeroEraProto.RetGemInvestInfo info = (HeroEraProto.RetGemInvestInfo)command.Object;
                if (info.ret_code == CGlobleConfig.SERVER_RESULT_SUCCESS)
                {
                    // Gems replies go to slot 2.
                    var investment = InvestmentGroup[2];
                    investment.InitServerData(info.if_fetch, info.if_buy, info.last_fetch_id);
                    if (info.if_buy)
                    {
                        callback(Investment.Type.Gems);
                    }
                }
            },
            cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE,
            10.0f);
        //好感(英雄)
        MonoSingleton<CNetworkManager>.instance.SendMessageWithCD<HeroEraProto.ReqHeroInvestInfo>(
            new HeroEraProto.ReqHeroInvestInfo(),
            cmd.CmdRootType.CMD_ROOT_INVEST,
            cmd.CmdMainType.ROOTFRIEND_CS_REQ_FRIEND,
            1.0f,
            (command) =>
            {
                HeroEraProto.RetHeroInvestInfo info = (HeroEraProto.RetHeroInvestInfo)command.Object;
                if (info.ret_code == CGlobleConfig.SERVER_RESULT_SUCCESS)
                {
                    // Hero replies go to slot 3.
                    var investment = InvestmentGroup[3];
                    investment.InitServerData(info.if_fetch, info.if_buy, info.last_fetch_id);
                    if (info.if_buy)
                    {
                        callback(Investment.Type.Hero);
                    }
                }
            },
            cmd.CmdMainType.ROOTFRIEND_CS_REQ_FRIEND,
            10.0f);
    }

    public static void Invest(Investment.Type invT, Action <int> callback)
    {
        var pro = new HeroEraProto.ReqBuyInvest();
        // Server plan ids are one-based: Diamond (0) is sent as 1 and Hero (3) as 4.
        pro.buy_type = (int)invT + 1;
        
        MonoSingleton<CNetworkManager>.instance.SendMessageWithCD<HeroEraProto.ReqBuyInvest>(
            pro, 
            cmd.CmdRootType.CMD_ROOT_INVEST, 
            cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY, 
            1.0f, 
            (command) => {
            HeroEraProto.RetBuyInvest info = (HeroEraProto.RetBuyInvest)command.Object;
            // On success the reply's buy_type is shifted back to a zero-based type. GetInvestment
            // returns null for an out-of-range result, which is then skipped. A found plan is
            // marked bought, not yet fetched, with last fetch id 0.
            if (info.ret_code == 0)
            {
                var investment = MonoSingleton<InvestmentManager>.instance.GetInvestment((Investment.Type)(info.buy_type - 1));
                if (investment != null)
                    investment.InitServerData(false, true, 0);
            }

            // callback receives the raw return code whether the purchase succeeded or not, so the
            // caller decides how to report a failure.
            callback(info.ret_code);

        },
            cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY,
            10.0f);
    }

    /// <summary>
    /// Each type uses its own message id and reply type, and only the command is sent, with no
    /// request body. A type outside the four cases sends nothing and never calls callback.
    /// </summary>
    public static void Fetch(Investment.Type t, Action<int> callback)
    {
        switch(t)
        {
            case Investment.Type.Diamond:
                {
                    MonoSingleton<CNetworkManager>.instance.SendMessageWithCD(
                        cmd.CmdRootType.CMD_ROOT_INVEST,
                        cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN,                        
                        3.0f,
                        (command) =>
                        {
                            HeroEraProto.RetFetchDiamondInvest info = (HeroEraProto.RetFetchDiamondInvest)command.Object;
                            // A successful claim marks the slot both fetched and bought and stores
                            // the id just fetched; the same pattern repeats for the other three
                            // types.
                            if (info.ret_code == CGlobleConfig.SERVER_RESULT_SUCCESS)
                            {
                                var investment = MonoSingleton<InvestmentManager>.Instance().GetInvestment(Investment.Type.Diamond);
                                if (investment != null)
                                    investment.InitServerData(true, true, info.fetch_id);
                            }

                            // As in Invest, callback gets the code on success and failure alike.
                            callback(info.ret_code);
                        },
                        cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN,
                        10.0f);
                    break;
                }
            case Investment.Type.Gems:
                {
                    MonoSingleton<CNetworkManager>.instance.SendMessageWithCD(
                        cmd.CmdRootType.CMD_ROOT_INVEST,
                        cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO,                        
                        3.0f,
                        (command) =>
                        {
                            HeroEraProto.RetFetchGemInvest info = (HeroEraProto.RetFetchGemInvest)command.Object;
                            if (info.ret_code == CGlobleConfig.SERVER_RESULT_SUCCESS)
                            {
                                var investment = MonoSingleton<InvestmentManager>.Instance().GetInvestment(Investment.Type.Gems);
                                if (investment != null)
                                    investment.InitServerData(true, true, info.fetch_id);
                            }

                            callback(info.ret_code);
                        },
                        cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO,
                        10.0f);
                    break;
                }
            case Investment.Type.Goddess:
                {
                    MonoSingleton<CNetworkManager>.instance.SendMessageWithCD(
                        cmd.CmdRootType.CMD_ROOT_INVEST,
                        cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM,
                        3.0f,
                        (command) =>
                        {
                            HeroEraProto.RetFetchBeautyInvest info = (HeroEraProto.RetFetchBeautyInvest)command.Object;
                            if (info.ret_code == CGlobleConfig.SERVER_RESULT_SUCCESS)
                            {
                                var investment = MonoSingleton<InvestmentManager>.Instance().GetInvestment(Investment.Type.Goddess);
                                if (investment != null)
                                    investment.InitServerData(true, true, info.fetch_id);
                            }

                            callback(info.ret_code);
                        },
                        cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM,
                        10.0f);
                    break;
                }
            case Investment.Type.Hero:
                {
                    MonoSingleton<CNetworkManager>.instance.SendMessageWithCD(
                        cmd.CmdRootType.CMD_ROOT_INVEST,
                        cmd.CmdMainType.ROOTFRIEND_CS_REPLY_REQ,
                        3.0f,
                        (command) =>
                        {
                            HeroEraProto.RetFetchHeroInvest info = (HeroEraProto.RetFetchHeroInvest)command.Object;
                            if (info.ret_code == CGlobleConfig.SERVER_RESULT_SUCCESS)
                            {
                                var investment = MonoSingleton<InvestmentManager>.Instance().GetInvestment(Investment.Type.Hero);
                                if (investment != null)
                                    investment.InitServerData(true, true, info.fetch_id);
                            }

                            callback(info.ret_code);
                        },
                        cmd.CmdMainType.ROOTFRIEND_CS_REPLY_REQ,
                        10.0f);
                    break;
                }
        }
    }
    
    //拼装数据
    Investment Parse(Investment.Type type)
    {
        // Indexed by (int)type, so this order must stay Diamond, Goddess, Gems, Hero to match the
        // enum and InvestmentGroup.
        Config.Table[] invesType = {
        Config.Table.DemondInvest,
        Config.Table.GodInvest,
        Config.Table.GemInvest,
        Config.Table.HeroInvest
                                      };

        var invest = new Investment();
        invest.HasInvested = false;
        // InvestmentID and the Invest table row id are both one-based, the type plus 1.
        invest.InvestmentID = (int)type + 1;

        //投资时间、投资花费、反馈等
        var prop = Config.instance.GetRow(Config.Table.Invest, (int)type + 1);
        invest.DiamondCost = prop.GetProperty<int>(PID.InvestCon);
        invest.DiamondFeedBack = prop.GetProperty<int>(PID.InvestReturn);
        // MinutesDuration also sets how long after EndTime the plan stays fetchable, through
        // FetchEndTime below.
        invest.MinutesDuration = prop.GetProperty<int>(PID.ConTime) - kTolerance; //修正5分钟

        var timeID = prop.GetProperty<int>(PID.TimeID);
        DataTimeInfo  timerRange;

        // On failure GetTimer hands back a default DataTimeInfo. StarTime and EndTime then fall
        // back to DateTime.MinValue after the error is logged, and Parse still returns the plan.
        if (!DataTimeInfo.GetTimer(timeID, out timerRange))
        {
            Main.LogError("Error Time Config.");
        }

        invest.StarTime = timerRange.BeginTime;
        invest.EndTime = timerRange.EndTime;
        // Example: an EndTime of 20:00 and a configured 60 minutes give a MinutesDuration of 55
        // and a FetchEndTime of 20:55.
        invest.FetchEndTime = invest.EndTime + new TimeSpan(0, invest.MinutesDuration, 0);

        //奖励
        var tableType = invesType[(int)type];; 
        var groups = Config.instance.GetTable(tableType);
        Dictionary<int, Property>.Enumerator _itemEnumer = 
            groups.GetEnumerator();

        // Every row of the type's reward table becomes one BonusGroup keyed by its ID, added in
        // the dictionary's enumeration order.
        while (_itemEnumer.MoveNext())
        {
            Property item = _itemEnumer.Current.Value;
            var id = item.GetProperty<int>(PID.ID);
            var bonuses = item.GetProperty<List<int[]>>(PID.Reward);            
            invest.RewardList.Add(BonusGroup.Create(bonuses, id));
        }

        return invest;
    }

    public Investment GetInvestment(Investment.Type type)
    {
        // Values outside 0..3, such as a bad server buy_type minus one, return null instead of
        // throwing.
        if ((int)type < 0 || (int)type >= 4)
            return null;
        return InvestmentGroup[(int)type];
    }

    /// <summary>
    /// True when the plan with this InvestmentID has been bought. A null slot would throw here.
    /// </summary>
    public bool HasInvested(int investmentID)
    {
        // Matches on the one-based InvestmentID, not on the slot index; an id that matches no slot
        // gives false.
        for (var i = 0; i < InvestmentGroup.Length; ++i)
        {
            if (InvestmentGroup[i].InvestmentID == investmentID)
                return InvestmentGroup[i].HasInvested;
        }

        return false;
    }
}
