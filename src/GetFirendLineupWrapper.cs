/// <summary>
/// Reads the lineup of the friend to be challenged.
/// </summary>
public class GetFirendLineupWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int friendClubId;
    [CCAsyncResponse]
    public Lineup lineupInfo;

    public GetFirendLineupWrapper()
    {
        this.route = "game.friendHandler.getFirendLineup";
    }
}
