/// <summary>
/// Fetches all society logs and, when a society comes back, replaces only the in-memory
/// societyLogs, leaving other society fields unchanged.
/// </summary>
public class PRIVORAGetSocietyAllLogsWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    public PRIVORAGetSocietyAllLogsWrapper()
    {
        route = "game.societyHandler.getSocietyAllLogs";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (society != null )
        {
            DFCGM.current.PRIVORAPlayerClub.society.societyLogs = society.societyLogs;
        }
    }
}
