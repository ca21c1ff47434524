/*
 * Describes one career row: name, resource id, rewards, and three fullStarN values each paired
 * with fullStarRewardsN. It also holds a club level, a Vector3 position on the earth view, a memo
 * and an ambient light string.
 */
using UnityEngine;

public class PRIVORACareerBig : PRIVORATableEnity {
    [PRIVORATableCol]
    public string name;
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public int rewards;
    [PRIVORATableCol]
    public int fullStar1;
    [PRIVORATableCol]
    public int fullStarRewards1;
    [PRIVORATableCol]
    public int fullStar2;
    [PRIVORATableCol]
    public int fullStarRewards2;
    [PRIVORATableCol]
    public int fullStar3;
    [PRIVORATableCol]
    public int fullStarRewards3;
    [PRIVORATableCol]
    public int clubLevel;
    [PRIVORATableCol]
    public Vector3 posOnEarth;
    [PRIVORATableCol]
    public string memo;
    [PRIVORATableCol]
    public string ambientLight;
}
