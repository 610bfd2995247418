// The server stand-in's goddess answers: sending a goddess to battle, flirting and buying flirts,
// offering flowers (the harem level rises as BeautyHarem's LimitFavor says), talents and today's
// prayer. The toy gift is a bag item's use (18/9), answered with the bag, then here (UsedItem).
using System.Collections.Generic;
using HeroEraProto;

public static partial class GameServer
{
    /// <summary>Flirts a purchase adds.</summary>
    const int FlirtsBought = 10;

    [Answers(15, 3)]
    static void GoddessToBattle(Session s, BeautyChanmianToS req)
    {
        s.Get<SendBeautyInfoToC>(15, 1).beauty_id = req.beauty_id;
        s.Send(15, 2, new BeautyChanmianToC { beauty_id = req.beauty_id });
    }

    [Answers(15, 4)]
    static void Flirt(Session s)
    {
        UpdateNCountToC count = s.Get<UpdateNCountToC>(15, 11);
        if (count.ncount > 0)
        {
            SendBeautyInfoToC info = s.Get<SendBeautyInfoToC>(15, 1);
            count.ncount--;
            info.first_love = System.Math.Min(info.first_love + 10, 100);
            info.limit_time = Now();
            s.Send(15, 6, new BeautyTiaodouToC { first_love = info.first_love, limit_time = info.limit_time });
            s.Send(15, 11, count);
        }
    }

    [Answers(15, 12)]
    static void BuyFlirts(Session s)
    {
        UpdateNCountToC count = s.Get<UpdateNCountToC>(15, 11);
        count.ncount += FlirtsBought;
        s.Send(15, 11, count);
    }

    /// <summary>
    /// One favor a flower (ncount 0: all the flowers held); each level needs 100 × level favor, as
    /// BeautyHarem's LimitFavor column has it. A new level is also the goddess's advancement (15/10).
    /// The roses leave the bag and each costs the NeedMoney of the level it is offered at (none at
    /// the last level), as the offer menu prices them (BeautyDataManager.GetGoldRequired).
    /// </summary>
    [Answers(15, 5)]
    static void OfferFlowers(Session s, BeautyChongxingToS req)
    {
        SendBeautyInfoToC info = s.Get<SendBeautyInfoToC>(15, 1);
        CommonItemProp roses = s.Get<Send_CommonItem_ToC>(18, 1).common_item_arr.Find(p => p.item_id == 103001);
        int flowers = req.ncount == 0 && roses != null ? roses.num : req.ncount;
        int level = info.hougong_lev, gold = 0;
        for (int i = 0; i < flowers; i++)
        {
            gold += info.hougong_lev < TableRows("BeautyHarem").Count ? TableInt(TableRow("BeautyHarem", info.hougong_lev), "NeedMoney") : 0;
            if (++info.current_friend >= 100 * info.hougong_lev)
            {
                info.current_friend -= 100 * info.hougong_lev++;
            }
        }
        if (roses != null)
        {
            BagTake(s, roses, flowers);
        }
        BagGold(s, -gold);
        s.Send(15, 7, new BeautyChongxingToC { is_success = 1, current_friend = info.current_friend, hougong_lev = info.hougong_lev });
        if (info.hougong_lev > level)
        {
            info.jiewei_lev = info.hougong_lev;
            s.Send(15, 10, new BeautyJinjieToC { jiewei_lev = info.jiewei_lev });
        }
    }

    /// <summary>
    /// A used item whose GoodsList row gives an EffectValue, other than a goddess's experience
    /// (type 8, whose EffectID names the goddess), is a toy: it raises the goddess's feeling by that
    /// value (to 100 at most), pushed as a flirt's is (15/6).
    /// </summary>
    static partial void UsedItem(Session s, int itemId)
    {
        int feeling = BagNumber("GoodsList", itemId, "EffectValue");
        if (feeling > 0 && BagNumber("GoodsList", itemId, "Type") != (int)PropType.GoddessExperience)
        {
            SendBeautyInfoToC info = s.Get<SendBeautyInfoToC>(15, 1);
            info.first_love = System.Math.Min(info.first_love + feeling, 100);
            info.limit_time = Now();
            s.Send(15, 6, new BeautyTiaodouToC { first_love = info.first_love, limit_time = info.limit_time });
        }
    }

    [Answers(15, 8)]
    static void LearnTalent(Session s, LearnTianfuToS req)
    {
        SendBeautyInfoToC info = s.Get<SendBeautyInfoToC>(15, 1);
        BeautySkillInfo skill = info.skillinfo.Find(k => k.skill_id == req.skill_id);
        if (skill == null)
        {
            info.skillinfo.Add(skill = new BeautySkillInfo { skill_id = req.skill_id });
        }
        skill.skill_lev++;
        s.Reply(new LearnTianfuToC { skill_id = skill.skill_id, skill_lev = skill.skill_lev, skillmoney = info.skillmoney });
    }

    [Answers(15, 9)]
    static void ResetTalent(Session s, ResLearnTianfuToS req)
    {
        SendBeautyInfoToC info = s.Get<SendBeautyInfoToC>(15, 1);
        info.skillinfo.RemoveAll(k => k.skill_id == req.skill_id);
        s.Reply(new ResLearnTianfuToC { skill_id = req.skill_id, skill_money = info.skillmoney });
    }

    /// <summary>Today's prayer: one more day prayed, both of today's prayers done, a flower given.</summary>
    [Answers(30, 8)]
    static void PrayToday(Session s)
    {
        ContinueSignReturn pray = s.Get<ContinueSignReturn>(30, 7);
        pray.current_count++;
        pray.bFirst = pray.bSecond = true;
        s.Reply(new ContinueTodaySignReturn { retcode = 0, current_count = pray.current_count, item_id = 103001 });
    }
}
