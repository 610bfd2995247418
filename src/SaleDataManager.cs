/*
 * Tracks a pending sale as a list of selected item IDs and a running gold total. Sort methods
 * rebuild per-category candidate lists from BagDataManager or HeroDataManager, filtering or
 * ordering them, and the Num properties expose their counts. The selection and the total are
 * updated separately, so adding or removing an ID must be paired with the matching
 * Update*TotalMoney call. The Juge methods scan the selection for purple-or-better items;
 * JugeEquipSale chains confirmation tips before running the sale action, and SendSaleReq sends
 * every selected ID in one message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HeroEraProto;

public class SaleDataManager : MonoSingleton<SaleDataManager> 
{
    /// <summary>
    /// Sum of sale prices added minus those removed; nothing clamps it, so it can go negative.
    /// </summary>
    private int totalMoney;
    /// <summary>
    /// Selected unique IDs; AddSaleItem does not check for duplicates, so an ID can appear twice.
    /// </summary>
    private List<long> onlyIDList = new List<long>();

    public List<Equip> equipList = new List<Equip>();
    public List<Piece> pieceList = new List<Piece>();
    public List<Gem> gemList = new List<Gem>();
    public List<Hero> heroList = new List<Hero>();
    public List<Soul> soulList = new List<Soul>();
    public List<SkillPiece> skillPieceList = new List<SkillPiece>();

    #region public
    #region Send Data
    /// <summary>
    /// Returns the live list, so changes made by the caller alter what SendSaleReq sends.
    /// </summary>
    public List<long> OnlyIDList
    {
        get
        {
            return onlyIDList;
        }
    }

    public int TotalMoney
    {
        get
        {
            return totalMoney;
        }
    }

    /// <summary>
    /// Sends nothing when the selection is empty; otherwise copies every ID in list order into one
    /// request tagged with sellType as an int. The selection is left as is, so clearing it is a
    /// separate ClearSaleData call.
    /// </summary>
    public void SendSaleReq(SellItemType sellType)
    {
        if (onlyIDList.Count == 0)
        {
            return;
        }
        Send_SellItem_ToS sellItemInfo = new Send_SellItem_ToS();
        sellItemInfo.item_type = (int)sellType;
        for (int i = 0; i < onlyIDList.Count; i++)
        {
            sellItemInfo.item_uid.Add(onlyIDList[i]);
        }
        MonoSingleton<CNetworkManager>.Instance().SendMessage<Send_SellItem_ToS>(sellItemInfo, 18, 11, null, cmd.CmdMainType.CMT_ACE, 0.0f, null);
    }
    /// <summary>
    /// Resets the selection and the total only; the category lists keep their contents.
    /// </summary>
    public void ClearSaleData()
    {
        onlyIDList.Clear();
        totalMoney = 0;
    }

    public void RemoveSaleItem(long onlyID)
    {
        if (onlyIDList != null)
        {
            // List.Remove drops only the first matching ID and ignores an ID that is not present.
            onlyIDList.Remove(onlyID);
        }
    }

    public void AddSaleItem(long onlyID)
    {
        onlyIDList.Add(onlyID);
    }
    #endregion

    #region about Data
    public int EquipNum
    {
        get
        {
            return equipList.Count;
        }
    }

    /// <summary>
    /// Rebuilds equipList from bag equipment whose teamPos is Null, then reverses it so the last
    /// bag entry comes first. The foreach casts every bag entry to Equip, and the same list
    /// instance is returned each time.
    /// </summary>
    public List<Equip> SortSaleEquip()
    {
        equipList.Clear();

        List<BagGoods> tempBagGoodsList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);

        foreach (Equip equip in tempBagGoodsList)
        {
            if (equip.teamPos != TeamPos.Null)
            {
                continue;
            }
            equipList.Add(equip);
        }
        equipList.Reverse();
        return equipList;
    }

    public int PieceNum
    {
        get
        {
            return pieceList.Count;
        }
    }

    /// <summary>
    /// Builds pieceList by inserting each bag piece at its ranked position, so the result follows
    /// ComparePiece order without a separate sort pass.
    /// </summary>
    public List<Piece> SortSalePiece()
    {
        pieceList.Clear();

        List<BagGoods> tempBagGoodsList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Piece);

        foreach (Piece piece in tempBagGoodsList)
        {
            InsertTempPieceItem(piece);
        }
        return pieceList;
    }

    /// <summary>
    /// Scans from the front while the existing entry ranks ahead of piece, then inserts at the
    /// first entry that does not. Example: qualities [5,3] plus a new 4 compare true at index 0 and
    /// false at index 1, giving [5,4,3]. An exact tie compares false, so the newer piece goes ahead
    /// of its equal.
    /// </summary>
    private void InsertTempPieceItem(Piece piece)
    {
        int index = 0;
        for (int i = 0; i < pieceList.Count; i++)
        {
            if (ComparePiece(pieceList[i], piece))
            {
                index = i + 1;
            }
            else
            {
                break;
            }
        }
        if (index == pieceList.Count)
        {
            pieceList.Add(piece);
        }
        else
        {
            pieceList.Insert(index, piece);
        }
    }

    /// <summary>
    /// Returns true when piece should stay ahead of prePiece: higher quality first, then higher
    /// haveRobCount, then lower type, then higher onlyID. A null on either side returns false, so
    /// the null is placed at the current stop point.
    /// </summary>
    private bool ComparePiece(Piece piece, Piece prePiece)
    {
        if (piece == null || prePiece == null)
        {
            return false;
        }
        if ((int)piece.qualityType > (int)prePiece.qualityType)
        {
            return true;
        }
        else if (piece.qualityType == prePiece.qualityType)
        {
            if (piece.haveRobCount > prePiece.haveRobCount)
            {
                return true;
            }
            else if (piece.haveRobCount == prePiece.haveRobCount)
            {
                if ((int)piece.type < (int)prePiece.type)
                {
                    return true;
                }
                else if (piece.type == prePiece.type)
                {
                    if (piece.onlyID > prePiece.onlyID)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public int GemNum
    {
        get
        {
            return gemList.Count;
        }
    }

    /// <summary>
    /// Takes every bag gem without filtering and reverses the bag order.
    /// </summary>
    public List<Gem> SortSaleGem()
    {
        gemList.Clear();

        List<BagGoods> tempBagGoodsList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Gem);
        foreach (Gem gem in tempBagGoodsList)
        {
            gemList.Add(gem);
        }
        gemList.Reverse();
        return gemList;
    }

    public int HeroNum
    {
        get
        {
            return heroList.Count;
        }
    }

    /// <summary>
    /// Drops upgradeHero (compared by reference), heroes on a formation and locked heroes, then
    /// reverses the order of HeroDataManager's list; each entry is cast to Hero.
    /// </summary>
    public List<Hero> SortSaleHero(Hero upgradeHero)
    {
        heroList.Clear();
        List<BagGoods> tempHeroList = MonoSingleton<HeroDataManager>.instance.HeroList;
        foreach (Hero hero in tempHeroList)
        {
            if (upgradeHero == hero || MonoSingleton<FormationDataManager>.instance.OnFormation(hero.onlyID) || hero.locked)
            {
                continue;
            }
            heroList.Add(hero);
        }
        heroList.Reverse();
        return heroList;
    }

    public int SoulNum
    {
        get
        {
            return soulList.Count;
        }
    }

    /// <summary>
    /// Builds soulList in CompareSoul order by insertion, the same way SortSalePiece builds
    /// pieceList.
    /// </summary>
    public List<Soul> SortSaleSoul()
    {
        soulList.Clear();

        List<BagGoods> tempBagGoodsList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Soul);
        foreach (Soul soul in tempBagGoodsList)
        {
            InsertTempSoulItem(soul);
        }
        return soulList;
    }

    private void InsertTempSoulItem(Soul soul)
    {
        int index = 0;
        for (int i = 0; i < soulList.Count; i++)
        {
            if (CompareSoul(soulList[i], soul))
            {
                index = i + 1;
            }
            else
            {
                break;
            }
        }
        if (index == soulList.Count)
        {
            soulList.Add(soul);
        }
        else
        {
            soulList.Insert(index, soul);
        }
    }

    /// <summary>
    /// True when soul ranks ahead of preSoul: higher quality first, then higher count, then higher
    /// ID. A null on either side, or a full tie, returns false.
    /// </summary>
    private bool CompareSoul(Soul soul, Soul preSoul)
    {
        if (soul == null || preSoul == null)
        {
            return false;
        }
        if ((int)soul.qualityType > (int)preSoul.qualityType)
        {
            return true;
        }
        else if (soul.qualityType == preSoul.qualityType)
        {
            if (soul.count > preSoul.count)
            {
                return true;
            }
            else if (soul.count == preSoul.count)
            {
                if (soul.ID > preSoul.ID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public int SkillPieceNum
    {
        get
        {
            return skillPieceList.Count;
        }
    }

    /// <summary>
    /// Takes every bag skill piece and reverses the bag order.
    /// </summary>
    public List<SkillPiece> SortSaleSkillPiece()
    {
        skillPieceList.Clear();

        List<BagGoods> tempBagGoodsList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.SkillPiece);
        foreach (SkillPiece skillPiece in tempBagGoodsList)
        {
            skillPieceList.Add(skillPiece);
        }
        skillPieceList.Reverse();
        return skillPieceList;
    }
    #endregion

    #region Juge Goods is High Quality 
    /// <summary>
    /// Does nothing when sureDo is null. It flags a purple-or-better equipment and, separately, a
    /// purple-or-better socketed gem among the selection, then shows the equipment tip, the gem tip
    /// or both in turn. sureDo runs only after every shown tip is confirmed, and runs at once when
    /// neither flag is set.
    /// </summary>
    public void JugeEquipSale(Action sureDo)
    {
        if (sureDo == null)
        {
            return;
        }
        bool highQuality = false;
        bool highQualityGem = false;
        foreach (long onlyID in onlyIDList)
        {
            Equip equip = Equip.GetEquip(onlyID);
            if (equip == null)
            {
                // Missing IDs are logged and skipped, so they never raise a warning.
                Main.LogError("can't get the sale equip data from onlyIDList!");
                continue;
            }
            if ((int)equip.qualityType >= (int)QualityType.Purple)
            {
                highQuality = true;
            }
            foreach (int gemID in equip.Gems)
            {
                // Gem IDs of zero or below are skipped without a quality lookup.
                if (gemID <= 0)
                {
                    continue;
                }
                QualityType tempType = BagGoods.GetQualityTypeByID(gemID);
                if ((int)tempType >= (int)QualityType.Purple)
                {
                    highQualityGem = true;
                    // This leaves only the gem loop; the outer loop stops once both flags are set.
                    break;
                }
            }
            if (highQuality && highQualityGem)
            {
                break;
            }
        }
        if (highQuality)
        {
            UITipManager.Instance().ShowTip(18001, delegate(bool isSure)
                {
                    if (isSure)
                    {
                        if (highQualityGem)
                        {
                            UITipManager.Instance().ShowTip(37052, delegate(bool ok)
                            {
                                if (ok)
                                {
                                    sureDo();
                                }
                            });
                        }
                        else
                        {
                            sureDo();
                        }
                    }
                });
        }
        else if (highQualityGem)
        {
            UITipManager.Instance().ShowTip(37052, delegate(bool ok)
            {
                if (ok)
                {
                    sureDo();
                }
            });
        }
        else
        {
            sureDo();
        }
    }

    /// <summary>
    /// Returns true at the first selected piece that is purple or better; missing IDs are logged
    /// and skipped, and an empty selection returns false. The gem, hero and soul checks below work
    /// the same way.
    /// </summary>
    public bool JugePieceHighQuality()
    {
        foreach (long onlyID in onlyIDList)
        {
            Piece piece = Piece.GetPiece(onlyID);
            if (piece == null)
            {
                Main.LogError("can't get the sale piece data from onlyIDList!");
                continue;
            }
            if ((int)piece.qualityType >= (int)QualityType.Purple)
            {
                return true;
            }
        }
        return false;
    }

    public bool JugeGemHighQuality()
    {
        foreach (long onlyID in onlyIDList)
        {
            Gem gem = Gem.GetGem(onlyID);
            if (gem == null)
            {
                Main.LogError("can't get the sale gem data from onlyIDList!");
                continue;
            }
            if ((int)gem.qualityType >= (int)QualityType.Purple)
            {
                return true;
            }
        }
        return false;
    }

    public bool JugeHeroHighQuality()
    {
        foreach (long onlyID in onlyIDList)
        {
            // Heroes are resolved through HeroDataManager instead of a static lookup on the item
            // type.
            Hero hero = MonoSingleton<HeroDataManager>.instance.GetHero(onlyID);
            if (hero == null)
            {
                Main.LogError("can't get the sale hero data from onlyIDList!");
                continue;
            }
            if ((int)hero.qualityType >= (int)QualityType.Purple)
            {
                return true;
            }
        }
        return false;
    }

    public bool JugeSoulHighQuality()
    {
        foreach (long onlyID in onlyIDList)
        {
            Soul soul = Soul.GetSoul(onlyID);
            if (soul == null)
            {
                Main.LogError("can't get the sale soul data from onlyIDList!");
                continue;
            }
            if ((int)soul.qualityType >= (int)QualityType.Purple)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region Add and Minus money

    /// <summary>
    /// Recomputes the price from the item's current fields and ProduceRate, so a removal subtracts
    /// the amount that was added only if neither has changed since the add.
    /// </summary>
    public void UpdateSaleEquipTotalMoney(Equip equip, bool add)
    {
        int tempValue = CountEquipSaleMoney(equip);
        if (add)
        {
            totalMoney += tempValue;
        }
        else
        {
            totalMoney -= tempValue;
        }
    }

    /// <summary>
    /// Bonus gold comes from StrengthenGoldBase at row equip.lev, in the column that matches the
    /// quality; any other quality adds nothing. (gold + bonus) * ProduceRate is truncated toward
    /// zero, so gold 100, bonus 50 and rate 1.5 give 225.
    /// </summary>
    public int CountEquipSaleMoney(Equip equip)
    {
        //get strengthen gold 
        if (equip == null)
        {
            return 0;
        }
        int tempValue = 0;
        switch (equip.qualityType)
        {
            case QualityType.White:
                tempValue = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, equip.lev, PID.StrengthenAllGold_1, 0);
                break;
            case QualityType.Green:
                tempValue = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, equip.lev, PID.StrengthenAllGold_2, 0);
                break;
            case QualityType.Blue:
                tempValue = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, equip.lev, PID.StrengthenAllGold_3, 0);
                break;
            case QualityType.Purple:
                tempValue = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, equip.lev, PID.StrengthenAllGold_4, 0);
                break;
            case QualityType.Orange:
                tempValue = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, equip.lev, PID.StrengthenAllGold_5, 0);
                break;
            case QualityType.Red:
                tempValue = Config.instance.GetColumn<int>(Config.Table.StrengthenGoldBase, equip.lev, PID.StrengthenAllGold_6, 0);
                break;
        }
        return (int)((equip.gold + tempValue) * MonoSingleton<CPlayerDataManger>.Instance().ProduceRate);
    }

    public void UpdateSalePieceTotalMoney(Piece piece, bool add)
    {
        int tempValue = CountPieceSaleMoney(piece);
        if (add)
        {
            totalMoney += tempValue;
        }
        else
        {
            totalMoney -= tempValue;
        }
    }

    public int CountPieceSaleMoney(Piece piece)
    {
        if (piece == null)
        {
            return 0;
        }
        // Price for the whole stack: gold 10, count 3 and rate 1.5 give 45.
        return (int)(piece.gold * piece.count * MonoSingleton<CPlayerDataManger>.Instance().ProduceRate);
    }


    public void UpdateSaleGemTotalMoney(Gem gem, bool add)
    {
        int tempValue = CountGemSaleMoney(gem);
        if (add)
        {
            totalMoney += tempValue;
        }
        else
        {
            totalMoney -= tempValue;
        }
    }

    public int CountGemSaleMoney(Gem gem)
    {
        if (gem == null)
        {
            return 0;
        }
        // Price for a single gem, not multiplied by a count.
        return (int)(gem.gold * MonoSingleton<CPlayerDataManger>.Instance().ProduceRate);
    }


    public void UpdateSaleHeroTotalMoney(Hero hero, bool add)
    {
        int tempValue = CountHeroSaleMoney(hero);
        if (add)
        {
            totalMoney += tempValue;
        }
        else
        {
            totalMoney -= tempValue;
        }
    }

    /// <summary>
    /// ProduceRate scales only the level factor before the 5% step: goldFactor 200, level factor
    /// 100 and rate 2 give (200 + 200) * 0.05 = 20.
    /// </summary>
    public int CountHeroSaleMoney(Hero hero)
    {
		int tempValue = Config.Instance.GetColumn<int>(Config.Table.HeroLevel, hero.lev, PID.SaleGoldFactor, 0);
        return (int)((hero.baseHero.goldFactor + tempValue * MonoSingleton<CPlayerDataManger>.Instance().ProduceRate) * 0.05f);
    }

    public void UpdateSaleSoulTotalMoney(Soul soul, bool add)
    {
        int tempValue = CountSoulSaleMoney(soul);
        if (add)
        {
            totalMoney += tempValue;
        }
        else
        {
            totalMoney -= tempValue;
        }
    }

    public int CountSoulSaleMoney(Soul soul)
    {
        if (soul == null)
        {
            return 0;
        }
        // Price for the whole stack, count * gold * ProduceRate, truncated.
        return (int)(soul.count * soul.gold * MonoSingleton<CPlayerDataManger>.Instance().ProduceRate);
    }

    public void UpdateSaleSkillPieceTotalMoney(SkillPiece skillPiece, bool add)
    {
        int tempValue = CountSkillPieceSaleMoney(skillPiece);
        if (add)
        {
            totalMoney += tempValue;
        }
        else
        {
            totalMoney -= tempValue;
        }
    }

    public int CountSkillPieceSaleMoney(SkillPiece skillPiece)
    {
        if (skillPiece == null)
        {
            return 0;
        }
        return (int)(skillPiece.count * skillPiece.gold * MonoSingleton<CPlayerDataManger>.Instance().ProduceRate);
    }
    #endregion

    #endregion
}
