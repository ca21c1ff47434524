/// <summary>
/// Leaves the society and writes the returned societyId and societyPrivilegeId to the shared player
/// club, each only when it is not -99.
/// </summary>
public class PRIVORAQuitSocietyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public int societyId = -99;

    [PRIVORAAsyncResponse]
    public int societyPrivilegeId = -99;

    /// <summary>
    /// societySum is received but not synced.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int societySum = -99;
    public PRIVORAQuitSocietyWrapper()
	{
		route = "game.societyHandler.quitSociety";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        if (societyId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyId = societyId;
        }
        if (societyPrivilegeId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId = societyPrivilegeId;
        }
    }
}
