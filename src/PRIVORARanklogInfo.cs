using System;

/// <summary>
/// One entry of the club's ranking log: when, the rank and score reached, what it earned, and the
/// log id the detailed result is asked by.
/// </summary>
public class PRIVORARanklogInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int logId;
    [PRIVORAAsyncResponse]
    public DateTime time = default_time;
    [PRIVORAAsyncResponse]
    public int rank;
    [PRIVORAAsyncResponse]
    public int score;
    [PRIVORAAsyncResponse]
    public int getExp;
    [PRIVORAAsyncResponse]
    public int getMomey;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;
}
