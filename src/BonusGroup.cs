/*
 * Builds a reward group from rows of [goods template ID, count]; rows whose goods can't be created
 * are skipped, and the rest are packed into four fixed slots.
 */
using System.Collections.Generic;

public class BonusGroup
{
    public const int kRewardsCount = 4;

    public int ID;
    public int ValidCount;     // 它的物品有几项，物品项没有填满位置，后面客户端不会读取
    public bool IsFetched;
    public BagGoods[] Items;

    public bool IsValid
    {
        get
        {
            // True only for a group with at least one item.
            return ValidCount > 0;
        }
    }

    public static BonusGroup Create(List<int[]> int2D, int id)
    {
        BonusGroup group = new BonusGroup();
        group.ID = id;
        group.IsFetched = false;
        group.ValidCount = 0;
        group.Items = new BagGoods[kRewardsCount];
        for (int i = 0; i < int2D.Count; i++)
        {
            BagGoods bg = MonoSingleton<BagDataManager>.Instance().Create<BagGoods>(int2D[i][0]);
            if (bg == null)
            {
                continue;
            }

            bg.count = int2D[i][1];

            // Slots fill from 0 without gaps, so a fifth valid row would fall outside the
            // four-slot array.
            group.Items[group.ValidCount] = bg;
            ++group.ValidCount;
        }

        return group;
    }
}
