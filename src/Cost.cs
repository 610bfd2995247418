/*
 * Checks whether the player can afford a count of diamonds, flowers or gold. When the balance is
 * short and showTip is set without doBuy, a confirmation tip is shown whose accept opens the
 * charge window or the buy window for the matching shop item, and the check returns false. When
 * showTip and doBuy are both true, a shortfall still returns true. IsEnought dispatches only
 * diamond and gold.
 */
using System;

public class Cost
{
    public enum Type
    {
        /// <summary>
        /// The gold value is also the item id that Gold passes to the shop lookup.
        /// </summary>
        Gold = 600001,
        Diamond = 600002,
    }

    public static bool Diamond(int count, bool showTip = true, bool doBuy = false)
    {
        // An exact balance leaves 0 and passes. For example, 50 diamonds against a cost of 60
        // leaves -10 and fails.
        int last = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.diamond - count;

        if (last < 0)
        {
            if (!showTip)
                return false;

            // With doBuy true and showTip true, no tip is shown and execution falls through to
            // return true.
            if (!doBuy)
            {
                UITipManager.Instance().ShowTip(13004, (bool isSure) =>
                {
                    if (isSure)
                        UIManager.Instance().OpenWindow(WinID.UICharge);
                });

                return false;
            }
        }

        return true;
    }

    public static bool Flower(int count, bool showTip = true, bool doBuy = false)
    {
        int last = Prop.flowerCount - count;

        if (last < 0)
        {
            if (!showTip)
                return false;

            if (!doBuy)
            {
                UITipManager.Instance().ShowTip(1404, (bool isSure) =>
                {
                    if (isSure)
                    {
                        int id = MonoSingleton<ShopDataManager>.instance.GetShopIDByID(103001);
                        UIManager.Instance().OpenWindow(WinID.UIBuy, null, id);
                    }
                });

                return false;
            }
        }

        return true;
    }

    public static bool Gold(int count, bool showTip = true, bool doBuy = false)
    {
        int last = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.gold - count;

        if (last < 0)
        {
            if (!showTip)
                return false;

            if (!doBuy)
            {
                UITipManager.Instance().ShowTip(13002, (bool isSure) =>
                {
                    if (isSure)
                    {
                        int id = MonoSingleton<ShopDataManager>.instance.GetShopIDByID(600001);
                        UIManager.Instance().OpenWindow(WinID.UIBuy, null, id);
                    }
                });

                return false;
            }
        }

        return true;
    }

    public static bool IsEnought(Type t, int count, bool showTip = true, bool doBuy = false)
    {
        switch (t)
        {
            case Type.Diamond: return Diamond(count, showTip, doBuy);
            case Type.Gold: return Gold(count, showTip, doBuy);
        }

        return false;
    }

    /// <summary>
    /// The integer is cast to Type, and any value other than the two listed returns false.
    /// </summary>
    public static bool IsEnought(int type, int count, bool showTip = true, bool doBuy = false)
    {
        switch ((Type)type)
        {
            case Type.Diamond: return Diamond(count, showTip, doBuy);
            case Type.Gold: return Gold(count, showTip, doBuy);
        }

        return false;
    }
}
