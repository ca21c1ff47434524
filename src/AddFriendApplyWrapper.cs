/// <summary>
/// Sends applyClubId as the only request field on the addFriendApply friend route.
/// </summary>
public class AddFriendApplyWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int applyClubId;

    public AddFriendApplyWrapper()
    {
        this.route = "game.friendHandler.addFriendApply";
    }
}
