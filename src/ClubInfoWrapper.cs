/// <summary>
/// Sends changeName on the reviseClubName route; after the base sync a nonempty name is copied to
/// the player club and its listeners are told. An empty name leaves the club name as it was, and
/// baseSyncToMemory does only the base sync.
/// </summary>
public class ClubInfoWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string changeName = "";

    public ClubInfoWrapper()
        : base()
    {

        this.route = "game.playerHandler.reviseClubName";
        
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (changeName != "") {
            GM.current.playerClub.name = changeName;
        }
        GM.current.playerClub.invokeEventListeners();
    }
    public void baseSyncToMemory()
    {
        base.syncToMemory();
    }
}
