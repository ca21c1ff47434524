/// <summary>
/// Picks the round reward at index; the reply carries what was gained.
/// </summary>
public class PRIVORASelectRoundRewardWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int index;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public PRIVORASelectRoundRewardWrapper()
    {
        route = "game.matchHandler.selectRoundReward";
    }
}
