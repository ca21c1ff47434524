/// <summary>
/// Quits the running match at round round.
/// </summary>
public class DFCforceQuitMatchWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int round;

    public DFCforceQuitMatchWrapper()
    {
        route = "game.matchHandler.forceQuitMatch";
    }
}
