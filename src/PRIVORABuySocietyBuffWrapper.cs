/*
 * Sends a buffIndex on the buySocietyBuff route and copies the returned society's buffs and money
 * onto the player club's society.
 */
using UnityEngine;

public class PRIVORABuySocietyBuffWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int buffIndex;
    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    public PRIVORABuySocietyBuffWrapper()
    {
        route = "game.societyHandler.buySocietyBuff";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // A null society leaves the local buffs and money unchanged. Otherwise the buff array is
        // assigned by reference, not copied.
        if (society != null)
        {
            DFCGM.current.PRIVORAPlayerClub.society.societyBuffs = society.societyBuffs;
            DFCGM.current.PRIVORAPlayerClub.society.societyMoney = society.societyMoney;
        }
    }
}
