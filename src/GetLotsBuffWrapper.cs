/*
 * Fetches the current lots buff and the server time, then stores both on GM.current.playerClub
 * after the base sync.
 */
using System;

public class GetLotsBuffWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public LotBuffInfo lotsBuff;
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    public GetLotsBuffWrapper()
    {
        this.route = "game.festivalHandler.getLotsBuff";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21397))
{
IFix.WrappersManagerImpl.GetPatch(21397).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
        // Both fields are assigned unconditionally, so they reference the same LotBuffInfo, and a
        // null buff clears both of them.
        GM.current.playerClub.lotsBuff = lotsBuff;
        GM.current.playerClub.gameLotBuffInfo = lotsBuff;
    }

    public void tor()
    {
        base.syncToMemory();
    }
}
