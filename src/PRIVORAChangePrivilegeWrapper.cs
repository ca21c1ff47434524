/// <summary>
/// Requests a privilege change for playerId. Returned clubs replace the in-memory member list, and
/// a returned societyPrivilegeId is stored unless it is -99. The club's listeners are then
/// notified.
/// </summary>
public class PRIVORAChangePrivilegeWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int playerId;
    
    [PRIVORAAsyncRequest]
    public PRIVORASocietyPrivilege changePrivilegeId;

    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    [PRIVORAAsyncResponse]
    public int societyPrivilegeId = -99;

    public PRIVORAChangePrivilegeWrapper()
	{
		route = "game.societyHandler.changePrivilege";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        // An empty clubs array leaves the existing member list in place instead of clearing it.
        if (society.clubs.Length!=0)
        {
            DFCGM.current.PRIVORAPlayerClub.society.clubs = society.clubs;
        }
        if (societyPrivilegeId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId = societyPrivilegeId;
        }

        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
