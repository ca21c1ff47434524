/// <summary>
/// Creates a society from societyName and supportClubId. The returned societyId and
/// societyPrivilegeId each replace the player club's values only when they differ from their -99
/// starting value. Listeners are then notified.
/// </summary>
public class PRIVORACreateSocietyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public string societyName;
    [PRIVORAAsyncRequest]
    public int supportClubId;

    [PRIVORAAsyncResponse]
    public int societyId = -99;

    [PRIVORAAsyncResponse]
    public int societyPrivilegeId = -99;

    public PRIVORACreateSocietyWrapper()
	{
		route = "game.societyHandler.createSociety";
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
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
