/// <summary>
/// Requests the ranking list for a match type through game.matchHandler.getRankListInfo and passes
/// any non-null list to the club. The second wrapper claims the season reward through
/// game.matchHandler.receiveSeasonReward, and its syncToMemory only calls the base sync.
/// </summary>
public class PRIVORAGetRankListInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncResponse]
    public PRIVORARankClubInfo[] rankListInfo;

    public PRIVORAGetRankListInfoWrapper()
    {
        route = "game.matchHandler.getRankListInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // A null list leaves the club's stored ranking unchanged.
        if (rankListInfo != null)
        {
            DFCGM.current.PRIVORAPlayerClub.syncPRIVORARankClubInfos(rankListInfo);
        }
    }
}

public class PRIVORAGetRankRewardWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORAGetRankRewardWrapper()
    {
        route = "game.matchHandler.receiveSeasonReward";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
