/// <summary>
/// Locks (1) or unlocks (0) the soul stones of cardId.
/// </summary>
public class ChangeSoulStoneLockStateWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int isLock;

    public ChangeSoulStoneLockStateWrapper()
    {
        this.route = "game.itemHandler.changeSoulStoneLockState";
    }
}
