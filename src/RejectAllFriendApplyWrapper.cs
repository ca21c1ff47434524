/// <summary>
/// Sends clubIds on the route that rejects all friend applications.
/// </summary>
public class RejectAllFriendApplyWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int[] clubIds;

    public RejectAllFriendApplyWrapper()
    {
        this.route = "game.friendHandler.rejectAllFriendApply";
    }
}
