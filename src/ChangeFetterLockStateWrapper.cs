/// <summary>
/// Locks (1) or unlocks (0) the fetter cards of cardId.
/// </summary>
public class ChangeFetterLockStateWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int isLock;

    public ChangeFetterLockStateWrapper()
    {
        this.route = "game.itemHandler.changeFetterLockState";
    }
}
