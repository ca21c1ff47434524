/// <summary>
/// Removes friendId from the friend list.
/// </summary>
public class RemoveFriendWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int friendId;

    public RemoveFriendWrapper()
    {
        this.route = "game.friendHandler.removeFriend";
    }
}
