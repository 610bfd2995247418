/*
 * Plain data holder: seven public integer fields describing one harem level, with no behavior.
 */
using UnityEngine;

public class CBeautyHaremAttribute
{
    public int level_;

    public int patronizeHaveFlower_;

    public int patronizeHaveGold_;

    public int maxCompareFavor_;

    public int PVPAttack_;

    public int PVEAttack_;

    public int firstAttackSpeed_;
}
