/*
 * Serializable match statistics. Success counters sit beside their attempt counters for passes,
 * duels and breaks, alongside touches, fouls, assists, shots, goals and interceptions, plus the
 * total moving distance as a float.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class MatchStatisticsData : CCEnity{
    public MatchStatisticsData():base(){}

    public int passCount;
    public int passSucceedCount;

    public int rivalryCount;
    public int rivalrySucceedCount;

    public int touchCount;
    public int foulCount;

    public int assistCount;//助攻
    public int shootCount;
    public int shootOnTargetCount;
    public int goalCount;

    public int breakCount;
    public int breakSucceedCount;

    public int interceptCount;

    public float totalMovingDistance;
}
