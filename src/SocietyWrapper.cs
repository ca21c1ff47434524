/// <summary>
/// Creates a society from a name and supportClubId. It then stores the returned society id and
/// privilege id in the club, skipping any left at -99, and notifies club listeners.
/// </summary>
public class SocietyWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string name;

    [CCAsyncRequest]
    public int supportClubId;

    [CCAsyncResponse]
    public int societyId = -99;

    [CCAsyncResponse]
    public int societyPrivilegeId = -99;

    public SocietyWrapper()
    {
        route = "game.societyHandler.createSociety";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        if (societyId != -99)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != -99)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }

        // Listeners fire even when neither id was returned.
        GM.current.playerClub.invokeEventListeners();
    }
}
