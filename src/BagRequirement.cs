/*
 * Checks whether a level gift in the player's Prop goods can be opened. The gift ID comes from the
 * property's first parameter, the league level must reach the gift's useConsume, and the gift's
 * equipment, gems and heroes, added to what the player already owns, must stay within their caps.
 * The static constructor fills the PID table once, and all instances share it through the
 * Verifiers override.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家背包条件验证
/// </summary>
public class BagRequirement : Requirement
{
    static private readonly Dictionary<PID, Verifier> RegVerifiers;

    public BagRequirement() : base(RType.Bag) { }

    static BagRequirement()
    {
        RegVerifiers = new Dictionary<PID, Verifier>();
        RegVerifiers[PID.LevelGift] = VerifyLevelGift;
    }

    /// <summary>
    /// Passes when the level gift named by the first parameter can be opened at the league level and
    /// its equipment, gems and heroes fit within their limits.
    /// </summary>
    static private bool VerifyLevelGift(Property property)
    {
        int giftBagId = 0;
        if (GetParameter(property, 0, ref giftBagId))
        {
            List<BagGoods> goods = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Prop);
            // The loop casts each Prop-type good to Prop.
            foreach(Prop good in goods)
            {
                if (good.type == PropType.LevelBag && good.ID == giftBagId)
                {
                    // useConsume acts as the minimum league level. If a matching gift is above the
                    // current level, the loop goes on to later entries with the same ID.
                    if (good.useConsume <= MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level)
                    {
                        int equipNum = 0;
                        int gemNum = 0;
                        int heroNum = 0;
                        // Element 0 of each entry is a goods ID, which GetTypeByID classifies;
                        // types other than hero, equip and gem are not counted.
                        foreach (var pair in good.list)
                        {
                            BagGoodsType type = BagGoods.GetTypeByID(pair[0]);
                            switch (type)
                            {
                                case BagGoodsType.Hero:
                                    heroNum ++;
                                    break;
                                case BagGoodsType.Equip:
                                    equipNum ++;
                                    break;
                                case BagGoodsType.Gem:
                                    gemNum ++;
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Example: a gift with 3 equips while 98 are owned gives 101 > 100 and
                        // fails. Equipment uses the literal cap of 100, while gems use Gem.MaxNum.
                        if (equipNum + Equip.Num() > 100 || gemNum + Gem.Num() > Gem.MaxNum)
                        {
                            return false;
                        }
                        if (heroNum + MonoSingleton<HeroDataManager>.instance.HerosNum > MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.max_hero_number)
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
        }
        // Reached when the parameter is missing, no gift matches, or the league level is too low.
        return false;
    }

    override protected Dictionary<PID, Requirement.Verifier> Verifiers
    {
        get { return RegVerifiers; }
    }
}
