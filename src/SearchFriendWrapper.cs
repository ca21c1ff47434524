/// <summary>
/// Searches clubs by name.
/// </summary>
public class SearchFriendWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public AsyncFriend[] searchFriends;
    [CCAsyncRequest]
    public string friendName;

    public SearchFriendWrapper()
    {
        this.route = "game.friendHandler.searchFriend";
    }
}
