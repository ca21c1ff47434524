/*
 * Uses the lots item itemId, then stores the resulting buff and the server time on
 * GM.current.playerClub.
 */
using System;

public class UseLotsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int itemId;
    [CCAsyncResponse]
    public LotBuffInfo lotsBuff;
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    public UseLotsWrapper()
    {
        this.route = "game.festivalHandler.useLots";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21396))
{
IFix.WrappersManagerImpl.GetPatch(21396).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
        // Both fields get the same LotBuffInfo reference unconditionally, so a null buff clears
        // both.
        GM.current.playerClub.lotsBuff = lotsBuff;
        GM.current.playerClub.gameLotBuffInfo = lotsBuff;
        // Listeners are notified only after the time and the buff are stored, so they read the new
        // values.
        GM.current.playerClub.invokeEventListeners();
    }

    public void toq()
    {
        base.syncToMemory();
    }
}
