/// <summary>
/// Accepts a guild invite and stores the guild id on the player club.
/// </summary>
public class AgreeInviteWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int clubId;
    [CCAsyncRequest]
    public int societyId;

    public AgreeInviteWrapper()
    {
        route = "game.societyInviteHandler.agreeInvite";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        GM.current.playerClub.societyId = societyId;
    }
}
