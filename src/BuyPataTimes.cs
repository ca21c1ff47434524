/*
 * Sends a request on the buyPataTimes handler route. After the base sync, it copies pataTimes and
 * refreshCurrency into the shared GM.current.playerClub. pataBuyTimes is received but stored
 * nowhere here.
 */
using UnityEngine;

/// <summary>
/// 购买帕塔赛事次数
/// </summary>
public class BuyPataTimes : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int pataTimes;
    [CCAsyncResponse]
    public int pataBuyTimes;
    [CCAsyncResponse]
    public int refreshCurrency;

    public BuyPataTimes()
    {
        route = "game.pataMatchHandler.buyPataTimes";
    }

    public override void syncToMemory()
    {
        // When IFix reports a patch for this id, the patched body replaces everything below.
        if (IFix.WrappersManagerImpl.IsPatched(21825))
        {
            IFix.WrappersManagerImpl.GetPatch(21825).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
        if (pataTimes != -99)
        {
            GM.current.playerClub.pataTimes = pataTimes;
        }

        if (refreshCurrency != -99)
        {
            GM.current.playerClub.pataRefreshCurrency = refreshCurrency;
        }
    }
}
