/// <summary>
/// Sends randomNames on the checkoutClubName route; arrClubName and randomNames are both filled
/// from the response. syncToMemory then notifies the player club's event listeners, which
/// baseSyncToMemory skips.
/// </summary>
public class CheckoutClubNameWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public string[] arrClubName;
    [CCAsyncRequest]
    [CCAsyncResponse]
    public string[] randomNames;

    public CheckoutClubNameWrapper()
        : base()
    {
        this.route = "game.playerHandler.checkoutClubName";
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
