/// <summary>
/// Locks (1) or unlocks (0) the refresh of the match card shop for the next round.
/// </summary>
public class DFCsetRefreshCardLockStatus : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int isLockRefreshCard;

    public DFCsetRefreshCardLockStatus()
    {
        route = "game.matchHandler.setRefreshCardLockStatus";
    }
}
