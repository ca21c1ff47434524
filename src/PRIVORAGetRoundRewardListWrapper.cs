/// <summary>
/// Reads the rewards to choose from after a round.
/// </summary>
public class PRIVORAGetRoundRewardListWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORARewardInfo[] roundRewardList;

    public PRIVORAGetRoundRewardListWrapper()
    {
        route = "game.matchHandler.getRoundRewardList";
    }
}
