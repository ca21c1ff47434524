using System;

/// <summary>
/// Result of a ranked match, pushed when the match ends or fetched: the club's rank, score, record
/// and goal difference in it, what was gained, the standings of every club, and where the match
/// sits
/// (match, round, group, log).
/// </summary>
public class PRIVORAQualifyResulthWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncResponse]
    public int matchId;
    [PRIVORAAsyncResponse]
    public int round;
    [PRIVORAAsyncResponse]
    public int group;
    [PRIVORAAsyncResponse]
    public int logId;
    [PRIVORAAsyncResponse]
    public int rank;
    [PRIVORAAsyncResponse]
    public int qualifyRank;
    [PRIVORAAsyncResponse]
    public int getRankScore;
    [PRIVORAAsyncResponse]
    public int getExp;
    [PRIVORAAsyncResponse]
    public int getMoney;
    [PRIVORAAsyncResponse]
    public int getScore;
    [PRIVORAAsyncResponse]
    public int[] getRecord;
    [PRIVORAAsyncResponse]
    public int getWinBall;
    [PRIVORAAsyncResponse]
    public int doubleBorderId;
    [PRIVORAAsyncResponse]
    public int cityMatchTypeId;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;
    [PRIVORAAsyncResponse]
    public PRIVORAResultLogClubInfo[] resultLogClubInfos;
    [PRIVORAAsyncResponse]
    public DateTime waitUsePropEndTime = default_time;
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = default_time;

    public PRIVORAQualifyResulthWrapper()
    {
        route = "game.matchHandler.getQualifyResult";
    }

    /// <summary>
    /// Takes the server time of the result, when it carried one, as the club's server time.
    /// </summary>
    public void UpdateServerCurrentTime()
    {
        if (serverCurrentTime != default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
            DFCGM.current.PRIVORAPlayerClub.SetTimeDifference();
        }
    }
}
