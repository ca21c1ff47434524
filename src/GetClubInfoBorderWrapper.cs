/// <summary>
/// Sends borderId on the reviseClubBorderId route and reads it back; unless it is still -99 after
/// the base sync, it is written to the player club, whose listeners are then told either way.
/// </summary>
public class GetClubInfoBorderWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    [CCAsyncResponse]
    public int borderId = -99;

    public GetClubInfoBorderWrapper()
        : base()
    {

        this.route = "game.playerHandler.reviseClubBorderId";
        
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (borderId != -99) {
            GM.current.playerClub.borderId = borderId;
        
        }
        GM.current.playerClub.invokeEventListeners();
    }
    public void baseSyncToMemory()
    {
        base.syncToMemory();
    }
}
