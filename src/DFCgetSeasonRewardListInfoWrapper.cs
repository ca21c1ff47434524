/// <summary>
/// Reads the season rewards opened so far.
/// </summary>
public class DFCgetSeasonRewardListInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncResponse]
    public PRIVORARankRewardInfo[] rewardArray;

    public DFCgetSeasonRewardListInfoWrapper()
    {
        route = "game.matchHandler.getSeasonRewardListInfo";
    }
}
