/// <summary>
/// Reads the pending friend applications.
/// </summary>
public class GetFriendsApplyWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public AsyncFriend[] friendsApply;

    public GetFriendsApplyWrapper()
    {
        this.route = "game.friendHandler.getFriendsApply";
    }
}
