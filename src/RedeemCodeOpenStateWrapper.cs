/// <summary>
/// Requests redeemState on the redeemCodeOpenState route, filled from the response; both sync
/// methods only run the base sync.
/// </summary>
public class RedeemCodeOpenStateWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int redeemState;

    public RedeemCodeOpenStateWrapper()
        : base()
    {

        this.route = "game.playerHandler.redeemCodeOpenState";
        
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
    public void baseSyncToMemory()
    {
        base.syncToMemory();
    }
}
