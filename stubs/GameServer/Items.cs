// The server stand-in's answers for the bag, items, equipment and gems (module 18): using an item,
// selling, combining pieces, wearing and strengthening equipment, gems. Items live in the player's
// pushed messages (18/1 props, 18/2 equipment, 18/16 pieces, 18/27 gems); what an item gives, sells
// for or costs is read from the client's own config tables (src/Resources/Config).
using System;
using System.Collections.Generic;
using System.IO;
using HeroEraProto;

public static partial class GameServer
{
    /// <summary>The uid of the next item the bag makes (the bag's range is 100-999).</summary>
    static int bagNextUid = 900;

    /// <summary>A cell of a config table's row for id, or "".</summary>
    static string BagCell(string table, int id, string column)
    {
        Dictionary<string, string> row = TableRow(table, id);
        string cell;
        return row != null && row.TryGetValue(column, out cell) ? cell.Trim() : string.Empty;
    }

    static int BagNumber(string table, int id, string column)
    {
        int n;
        return int.TryParse(BagCell(table, id, column), out n) ? n : 0;
    }

    /// <summary>Changes the player's gold by delta and pushes the new amount (3/3).</summary>
    static void BagGold(Session s, int delta)
    {
        s.League.gold += delta;
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Gold);
    }

    /// <summary>Puts num of the item itemId into the bag (equipment, gems, any other goods as a stack) and pushes it; gold and the other league figures go through ShopGrant.</summary>
    static void BagGive(Session s, int itemId, int num)
    {
        switch (itemId / 100000)
        {
            case 2:
                for (int i = 0; i < num; i++)
                {
                    EquipPropS1 equip = new EquipPropS1 { item_uid = bagNextUid++, item_id = itemId, num = 1, lev = 1 };
                    s.Get<Send_Equips_ToC>(18, 2).equips_arr.Add(equip);
                    s.Send(18, 14, equip);
                }
                break;
            case 8:
                for (int i = 0; i < num; i++)
                {
                    StoneItemInfo gem = new StoneItemInfo { item_uid = bagNextUid++, item_id = itemId };
                    s.Get<SendAllStoneItemInfo>(18, 27).stone_item.Add(gem);
                    s.Send(18, 34, gem);
                }
                break;
            default:
                foreach (CommonItemProp prop in s.Get<Send_CommonItem_ToC>(18, 1).common_item_arr)
                {
                    if (prop.item_id == itemId)
                    {
                        prop.num += num;
                        s.Send(18, 4, new Send_ItemChangeNum_ToC { item_uid = prop.item_uid, item_id = itemId, num = prop.num });
                        return;
                    }
                }
                CommonItemProp added = new CommonItemProp { item_uid = bagNextUid++, item_id = itemId, num = num };
                s.Get<Send_CommonItem_ToC>(18, 1).common_item_arr.Add(added);
                s.Send(18, 13, added);
                break;
        }
    }

    /// <summary>Takes num of a stack of props out of the bag: its new count (18/4), or its removal (18/7).</summary>
    static void BagTake(Session s, CommonItemProp prop, int num)
    {
        prop.num -= num;
        if (prop.num > 0)
        {
            s.Send(18, 4, new Send_ItemChangeNum_ToC { item_uid = prop.item_uid, item_id = prop.item_id, num = prop.num });
            return;
        }
        s.Get<Send_CommonItem_ToC>(18, 1).common_item_arr.Remove(prop);
        s.Send(18, 7, new Send_DeleteItem_ToC { item_uid = prop.item_uid, item_id = prop.item_id });
    }

    /// <summary>
    /// 18/9: one of the item is used up; a bag gives what its GoodsList row lists (GiftList "id,num;...")
    /// and the client is told what came out (18/12, with the bag's type: a gift or level bag shows a
    /// tip, a diamond bag or random goods the preview). What an item does beyond that belongs to its
    /// own area (a goddess toy...): UsedItem.
    /// </summary>
    [Answers(18, 9)]
    static void UseItem(Session s, Send_UseItem_ToS req)
    {
        CommonItemProp prop = s.Get<Send_CommonItem_ToC>(18, 1).common_item_arr.Find(p => p.item_uid == req.item_uid);
        if (prop == null)
        {
            return;
        }
        BagTake(s, prop, 1);
        Send_GainItemTips_ToC tips = new Send_GainItemTips_ToC { type = BagNumber("GoodsList", prop.item_id, "Type"), num = 3 };
        foreach (string gift in BagCell("GoodsList", prop.item_id, "GiftList").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] item = gift.Split(',');
            ShopGrant(s, int.Parse(item[0]), int.Parse(item[1]));
            tips.item_arr.Add(new GainItemTips { item_id = int.Parse(item[0]), num = int.Parse(item[1]) });
        }
        if (tips.item_arr.Count > 0)
        {
            s.Send(18, 12, tips);
        }
        UsedItem(s, prop.item_id);
    }

    /// <summary>The player's piece of equipment with this uid, or null.</summary>
    static EquipPropS1 BagEquip(Session s, long uid)
    {
        return s.Get<Send_Equips_ToC>(18, 2).equips_arr.Find(e => e.item_uid == uid);
    }

    /// <summary>
    /// Strengthens the equipment up to times levels (0: as many as can be), not past three times the
    /// league's level, while the gold and diamonds last; each level costs what StrengthenGoldBase
    /// gives for its level and the equipment's quality, as the client reckons it (Equip.GetStrengConsume).
    /// The new level and the cost go to the client's answer.
    /// </summary>
    static Send_One_Streng_Equip_ToC BagStrengthen(Session s, EquipPropS1 equip, int times)
    {
        LeagueBasicInfo league = s.League;
        int quality = BagNumber("EquipTemplate", equip.item_id / 10 % 10000, "Quality");
        Send_One_Streng_Equip_ToC done = new Send_One_Streng_Equip_ToC { item_uid = equip.item_uid };
        while ((times == 0 || done.up_lev < times) && equip.lev < league.league_level * 3)
        {
            int gold = BagNumber("StrengthenGoldBase", equip.lev, "StrengthenGold_" + quality);
            int diamond = BagNumber("StrengthenGoldBase", equip.lev, "StrengthenDiamond_" + quality);
            if (league.gold - done.nmoney < gold || league.diamond - done.ndiamond < diamond)
            {
                break;
            }
            done.nmoney += gold;
            done.ndiamond += diamond;
            equip.lev++;
            done.up_lev++;
            done.num++;
        }
        done.lev = equip.lev;
        BagGold(s, -done.nmoney);
        if (done.ndiamond > 0)
        {
            league.diamond -= done.ndiamond;
            s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Diamond);
        }
        return done;
    }

    /// <summary>18/22: strengthen once; answered on 18/23.</summary>
    [Answers(18, 22)]
    static void StrengthenEquip(Session s, Send_Streng_Equip_ToS req)
    {
        EquipPropS1 equip = BagEquip(s, req.item_uid);
        if (equip != null)
        {
            Send_One_Streng_Equip_ToC done = BagStrengthen(s, equip, 1);
            s.Send(18, 23, new Send_Streng_Equip_ToC { item_uid = equip.item_uid, lev = done.lev, up_lev = done.up_lev });
        }
    }

    /// <summary>18/26: strengthen ten times (num 10) or as far as can be (num 0); answered on 18/26.</summary>
    [Answers(18, 26)]
    static void StrengthenEquipMore(Session s, Send_Streng_Equip_ToS req)
    {
        EquipPropS1 equip = BagEquip(s, req.item_uid);
        if (equip != null)
        {
            s.Reply(BagStrengthen(s, equip, req.num));
        }
    }

    /// <summary>
    /// 18/21: the equipment goes to the team position pos (0 takes it off); the piece of the same kind
    /// that was there comes off (18/20 with every change).
    /// </summary>
    [Answers(18, 21)]
    static void WearEquip(Session s, Send_Use_Equip_ToS req)
    {
        EquipPropS1 equip = BagEquip(s, req.item_uid);
        if (equip == null)
        {
            return;
        }
        Send_Equip_Pos_ToC changes = new Send_Equip_Pos_ToC();
        string type = BagCell("EquipTemplate", equip.item_id / 10 % 10000, "Type");
        foreach (EquipPropS1 worn in s.Get<Send_Equips_ToC>(18, 2).equips_arr)
        {
            if (req.pos != 0 && worn != equip && worn.pos == req.pos && BagCell("EquipTemplate", worn.item_id / 10 % 10000, "Type") == type)
            {
                worn.pos = 0;
                changes.pos_change.Add(new Equip_Pos { item_uid = worn.item_uid, pos = 0 });
            }
        }
        equip.pos = req.pos;
        changes.pos_change.Add(new Equip_Pos { item_uid = equip.item_uid, pos = req.pos });
        s.Send(18, 20, changes);
    }

    /// <summary>
    /// 18/11: the bag's items sell for what the client's sale window counts (SaleDataManager: an
    /// equipment's GoldSellPrice and its StrengthenAllGold for its level and quality, a stack of pieces
    /// SaleGold each, a gem its Price, souls SoulSaleGold and other props their SellPrice each; a hero
    /// 5% of its quality's and level's SaleGoldFactor); they go (18/25, heroes 16/4) and the gold comes.
    /// </summary>
    [Answers(18, 11)]
    static void SellItem(Session s, Send_SellItem_ToS req)
    {
        Send_Delete_ArrItem_ToC sold = new Send_Delete_ArrItem_ToC();
        int gold = 0;
        if (req.item_type == (int)SellItemType.ITEM_SELL_TYPE_HERO)
        {
            SubHero gone = new SubHero();
            foreach (long uid in req.item_uid)
            {
                HeroEraProto.Hero hero = s.Get<SendAllHero>(16, 1).hero.Find(h => h.recruit_id == uid);
                if (hero != null)
                {
                    gold += (int)((BagNumber("HeroQuality", hero.quality, "SaleGoldFactor") + BagNumber("HeroLevel", hero.level, "SaleGoldFactor")) * 0.05f);
                    s.Get<SendAllHero>(16, 1).hero.Remove(hero);
                    gone.recruit_id.Add(hero.recruit_id);
                }
            }
            s.Send(16, 4, gone);
            BagGold(s, gold);
            return;
        }
        foreach (long uid in req.item_uid)
        {
            EquipPropS1 equip = BagEquip(s, uid);
            ChipProp chip = s.Get<Send_Chips_ToC>(18, 16).chip_arr.Find(c => c.item_uid == uid);
            StoneItemInfo gem = s.Get<SendAllStoneItemInfo>(18, 27).stone_item.Find(g => g.item_uid == uid);
            CommonItemProp prop = s.Get<Send_CommonItem_ToC>(18, 1).common_item_arr.Find(p => p.item_uid == uid)
                ?? s.Get<Send_CommonItem_ToC>(18, 37).common_item_arr.Find(p => p.item_uid == uid);
            if (equip != null)
            {
                int template = equip.item_id / 10 % 10000;
                gold += BagNumber("EquipTemplate", template, "GoldSellPrice")
                    + BagNumber("StrengthenGoldBase", equip.lev, "StrengthenAllGold_" + BagNumber("EquipTemplate", template, "Quality"));
                s.Get<Send_Equips_ToC>(18, 2).equips_arr.Remove(equip);
                sold.item.Add(new Send_DeleteItem_ToC { item_uid = uid, item_id = equip.item_id });
            }
            else if (chip != null)
            {
                gold += BagNumber("EquipPiece", chip.item_id, "SaleGold") * chip.num;
                s.Get<Send_Chips_ToC>(18, 16).chip_arr.Remove(chip);
                sold.item.Add(new Send_DeleteItem_ToC { item_uid = uid, item_id = chip.item_id });
            }
            else if (gem != null)
            {
                gold += BagNumber("Gem", gem.item_id, "Price");
                s.Get<SendAllStoneItemInfo>(18, 27).stone_item.Remove(gem);
                sold.item.Add(new Send_DeleteItem_ToC { item_uid = uid, item_id = gem.item_id });
            }
            else if (prop != null)
            {
                gold += (prop.item_id / 100000 == 5 ? BagNumber("HeroSoul", prop.item_id, "SoulSaleGold") : BagNumber("GoodsList", prop.item_id, "SellPrice")) * prop.num;
                s.Get<Send_CommonItem_ToC>(18, 1).common_item_arr.Remove(prop);
                s.Get<Send_CommonItem_ToC>(18, 37).common_item_arr.Remove(prop);
                sold.item.Add(new Send_DeleteItem_ToC { item_uid = uid, item_id = prop.item_id });
            }
        }
        s.Send(18, 25, sold);
        BagGold(s, gold);
    }

    /// <summary>
    /// 18/24: a stack of pieces with at least its PieceQuantity makes the equipment its EquipPiece row
    /// names (Piece: the template); the client takes the pieces off itself on the answer (18/24), and
    /// the new equipment comes with 18/14.
    /// </summary>
    [Answers(18, 24)]
    static void CombinePieces(Session s, Send_Compose_Chip_ToC req)
    {
        ChipProp chip = s.Get<Send_Chips_ToC>(18, 16).chip_arr.Find(c => c.item_uid == req.item_uid);
        int quantity = chip == null ? 0 : BagNumber("EquipPiece", chip.item_id, "PieceQuantity");
        if (chip == null || chip.num < quantity)
        {
            return;
        }
        chip.num -= quantity;
        if (chip.num <= 0)
        {
            s.Get<Send_Chips_ToC>(18, 16).chip_arr.Remove(chip);
        }
        s.Reply(req);
        BagGive(s, 200001 + BagNumber("EquipPiece", chip.item_id, "Piece") * 10, 1);
    }

    /// <summary>
    /// 18/35: the equipment's next hole opens for diamonds (50 the first, 150 a further one, as the
    /// insert window asks); an open hole is a stone of item 0 in its stone_arr.
    /// </summary>
    [Answers(18, 35)]
    static void OpenGemHole(Session s, AddEquipStoneHole req)
    {
        EquipPropS1 equip = BagEquip(s, req.equip_uid);
        LeagueBasicInfo league = s.League;
        int price = equip == null || equip.stone_arr.Count == 0 ? 50 : 150 * equip.stone_arr.Count;
        if (equip == null || league.diamond < price)
        {
            s.Reply(new AddEquipStoneHoleRet { equip_uid = req.equip_uid });
            return;
        }
        league.diamond -= price;
        equip.stone_arr.Add(new StoneItemInfo());
        s.SendLeagueChange(LeagueInfoType.league_basic_info_type_Diamond);
        s.Reply(new AddEquipStoneHoleRet { equip_uid = req.equip_uid, is_success = 1 });
    }

    /// <summary>Sets the gem in the equipment's hole and tells the client (18/32).</summary>
    static void BagSetGem(Session s, EquipPropS1 equip, int index, int gemId)
    {
        equip.stone_arr[index].item_id = gemId;
        s.Send(18, 32, new UpdateGemStoneInfoInEquip { item_uid = equip.item_uid, index = index, stone_id = gemId });
    }

    /// <summary>Takes the gems out of the bag (18/25).</summary>
    static void BagTakeGems(Session s, IEnumerable<long> uids)
    {
        Send_Delete_ArrItem_ToC taken = new Send_Delete_ArrItem_ToC();
        foreach (long uid in uids)
        {
            StoneItemInfo gem = s.Get<SendAllStoneItemInfo>(18, 27).stone_item.Find(g => g.item_uid == uid);
            if (gem != null)
            {
                s.Get<SendAllStoneItemInfo>(18, 27).stone_item.Remove(gem);
                taken.item.Add(new Send_DeleteItem_ToC { item_uid = uid, item_id = gem.item_id });
            }
        }
        s.Send(18, 25, taken);
    }

    /// <summary>18/30: a gem of the bag goes into an open hole of the equipment.</summary>
    [Answers(18, 30)]
    static void InsertGem(Session s, RequsetFillGemStoneInEquip req)
    {
        EquipPropS1 equip = BagEquip(s, req.item_uid);
        StoneItemInfo gem = s.Get<SendAllStoneItemInfo>(18, 27).stone_item.Find(g => g.item_uid == req.stone_uid);
        if (equip == null || gem == null || req.index >= equip.stone_arr.Count || equip.stone_arr[req.index].item_id != 0)
        {
            s.Reply(new RequsetFillGemStoneInEquip_Ret());
            return;
        }
        BagTakeGems(s, new[] { gem.item_uid });
        BagSetGem(s, equip, req.index, gem.item_id);
        s.Reply(new RequsetFillGemStoneInEquip_Ret { is_seccuss = 1 });
    }

    /// <summary>18/31: the equipment's gem goes back to the bag (18/34).</summary>
    [Answers(18, 31)]
    static void RemoveGem(Session s, RequsetUnFillGemStoneInEquip req)
    {
        EquipPropS1 equip = BagEquip(s, req.item_uid);
        if (equip == null || req.index >= equip.stone_arr.Count || equip.stone_arr[req.index].item_id == 0)
        {
            s.Reply(new RequsetUnFillGemStoneInEquip_Ret());
            return;
        }
        BagGive(s, equip.stone_arr[req.index].item_id, 1);
        BagSetGem(s, equip, req.index, 0);
        s.Reply(new RequsetUnFillGemStoneInEquip_Ret { is_seccuss = 1 });
    }

    /// <summary>18/29: the gems given go into the equipment's gem, which becomes its SynthesisID.</summary>
    [Answers(18, 29)]
    static void UpgradeGemInEquip(Session s, RequsetUpLevGemStoneInEquip req)
    {
        EquipPropS1 equip = BagEquip(s, req.item_uid);
        int next = equip == null || req.index >= equip.stone_arr.Count ? 0 : BagNumber("Gem", equip.stone_arr[req.index].item_id, "SynthesisID");
        if (next == 0)
        {
            s.Reply(new RequsetUpLevGemStoneInEquip_Ret());
            return;
        }
        BagTakeGems(s, req.item_arr.ConvertAll(g => g.item_uid));
        BagSetGem(s, equip, req.index, next);
        s.Reply(new RequsetUpLevGemStoneInEquip_Ret { is_seccuss = 1 });
    }

    /// <summary>18/28: the gems given go into the bag's gem, which becomes its SynthesisID (the client changes it itself).</summary>
    [Answers(18, 28)]
    static void UpgradeGem(Session s, RequsetUpLevGemStone req)
    {
        StoneItemInfo gem = s.Get<SendAllStoneItemInfo>(18, 27).stone_item.Find(g => g.item_uid == req.item_uid);
        int next = gem == null ? 0 : BagNumber("Gem", gem.item_id, "SynthesisID");
        if (next == 0)
        {
            s.Reply(new RequsetUpLevGemStoneRet { item_uid = req.item_uid });
            return;
        }
        BagTakeGems(s, req.item_arr.ConvertAll(g => g.item_uid));
        gem.item_id = next;
        s.Reply(new RequsetUpLevGemStoneRet { item_uid = req.item_uid, is_seccuss = 1 });
    }

    /// <summary>What using the item itemId does in another area of the stand-in (written there, if at all).</summary>
    static partial void UsedItem(Session s, int itemId);
}
