/*
 * Pairs a club's id and name with its PRIVORAStatisticsData; clubId and clubName default to -99
 * and empty.
 */
using UnityEngine;

public class PRIVORAClubStatisticsData : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int clubId = -99;
    [PRIVORAAsyncResponse]
    public string clubName = string.Empty;
    [PRIVORAAsyncResponse]
    public PRIVORAStatisticsData data;
}
