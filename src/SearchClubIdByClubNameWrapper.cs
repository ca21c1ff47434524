/// <summary>
/// Looks up the id of the club named clubName.
/// </summary>
public class SearchClubIdByClubNameWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string clubName;
    [CCAsyncResponse]
    public int clubId;

    public SearchClubIdByClubNameWrapper()
    {
        this.route = "game.mailHandler.searchClubIdByClubName";
    }
}
