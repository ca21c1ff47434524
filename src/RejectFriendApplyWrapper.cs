/// <summary>
/// Sends applyClubId on the route that rejects one friend application.
/// </summary>
public class RejectFriendApplyWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int applyClubId;

    public RejectFriendApplyWrapper()
    {
        this.route = "game.friendHandler.rejectFriendApply";
    }
}
