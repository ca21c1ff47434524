/*
 * Table row for an elite-career chapter: name, resource, rewards, three star thresholds each
 * paired with a reward, a club level and a Vector3 position.
 */
using UnityEngine;

public class EliteCareerBig : CCTableEnity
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
