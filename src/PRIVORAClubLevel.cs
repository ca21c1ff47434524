/*
 * Club level row extending PRIVORAUpgradeLevel with energy limit, giveBack, card level cap,
 * resource id, a function string, and item and skill unlock counts.
 */
using UnityEngine;

public class PRIVORAClubLevel : PRIVORAUpgradeLevel {
    [PRIVORATableCol]
    public int energyLimit;
    [PRIVORATableCol]
    public int giveBack;

    [PRIVORATableCol]
    public int cardLevelLimit;
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public string function;
    /// <summary>
    /// 解锁道具
    /// </summary>
    [PRIVORATableCol] public int itemNumber;
    /// <summary>
    /// 解锁技能
    /// </summary>
    [PRIVORATableCol] public int skillNumber;
}
