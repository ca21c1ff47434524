/// <summary>
/// Sends one club id, applyClubId, on the agreeFriendApply friend route.
/// </summary>
public class AgreeFriendApplyWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int applyClubId;

    public AgreeFriendApplyWrapper()
    {
        this.route = "game.friendHandler.agreeFriendApply";
    }
}
