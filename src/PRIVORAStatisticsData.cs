/*
 * Per-club match tallies of rank, wins, draws, losses, score and ball, nested in
 * PRIVORAClubStatisticsData. All start at zero.
 */
using UnityEngine;

public class PRIVORAStatisticsData : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int rank;
    [PRIVORAAsyncResponse]
    public int win;
    [PRIVORAAsyncResponse]
    public int draw;
    [PRIVORAAsyncResponse]
    public int lose;
    [PRIVORAAsyncResponse]
    public int score;
    [PRIVORAAsyncResponse]
    public int ball;
}
