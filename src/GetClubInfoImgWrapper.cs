/// <summary>
/// Sends badgeId on the reviseClubBadgeId route; syncToMemory runs the base sync and then notifies
/// the player club's listeners, while baseSyncToMemory skips that notice.
/// </summary>
public class GetClubInfoImgWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int badgeId;

    public GetClubInfoImgWrapper()
        : base()
    {

        this.route = "game.playerHandler.reviseClubBadgeId";
        
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        GM.current.playerClub.invokeEventListeners();
    }
    public void baseSyncToMemory()
    {
        base.syncToMemory();
    }
}
