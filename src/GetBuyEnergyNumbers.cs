/*
 * Fetches the diamond energy purchase count; syncToMemory adds nothing beyond the base sync.
 */
using UnityEngine;
using UniLinq;

//*购买体力次数
public class GetBuyEnergyNumbers : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int energyBuyTimes; //钻石购买体力次数

    public GetBuyEnergyNumbers()
    {
        route = "game.playerHandler.getBuyEnergyNumbers";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
