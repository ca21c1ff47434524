/*
 * Table row for a large cup-match stage with CareerBig's columns except ambientLight: name,
 * resource, rewards, three fullStar/fullStarRewards pairs, club level, globe position and memo.
 */
using UnityEngine;

public class CupMatchBig : CCTableEnity
{
    [CCTableCol]
    public string name;
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public int rewards;
    [CCTableCol]
    public int fullStar1;
    [CCTableCol]
    public int fullStarRewards1;
    [CCTableCol]
    public int fullStar2;
    [CCTableCol]
    public int fullStarRewards2;
    [CCTableCol]
    public int fullStar3;
    [CCTableCol]
    public int fullStarRewards3;
    [CCTableCol]
    public int clubLevel;
    [CCTableCol]
    public Vector3 posOnEarth;
    [CCTableCol]
    public string memo;

}
