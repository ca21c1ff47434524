/// <summary>
/// Sends the clubIds array on the agreeAllFriendApply friend route.
/// </summary>
public class AgreeAllFriendApplyWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int[] clubIds;

    public AgreeAllFriendApplyWrapper()
    {
        this.route = "game.friendHandler.agreeAllFriendApply";
    }
}
