/// <summary>
/// Leaves the match room roomId.
/// </summary>
public class DFCforceQuitRoomWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int roomId;

    public DFCforceQuitRoomWrapper()
    {
        route = "game.matchHandler.forceQuitRoom";
    }
}
