/// <summary>
/// Reads the friend list and keeps it on the player club.
/// </summary>
public class GetFriendsWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public AsyncFriend[] friends;

    public GetFriendsWrapper()
    {
        this.route = "game.friendHandler.getFriends";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (friends != null)
        {
            GM.current.playerClub.friends = friends;
        }
    }
}
