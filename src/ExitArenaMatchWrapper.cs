//*竞技场退出匹配接口
public class ExitArenaMatchWrapper:SyncToMemoryObject
{
    [CCAsyncRequest]
    public int arenaClubId;

    /// <summary>
    /// Sends arenaClubId to the forced arena match quit route; syncing adds nothing beyond the
    /// base.
    /// </summary>
    public ExitArenaMatchWrapper()
    {
        route = "game.arenaHandler.forceQuitArenaMatch";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
