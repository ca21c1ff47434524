/*
 * Same shape as the buy-buff wrapper but on the refreshSocietyBuff route. It sends buffIndex and,
 * on sync, overwrites the local society's buffs and money from the response.
 */
using UnityEngine;

public class PRIVORARefreshSocietyBuffWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int buffIndex;
    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    public PRIVORARefreshSocietyBuffWrapper()
    {
        route = "game.societyHandler.refreshSocietyBuff";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // Skipped when society is null. The local society itself must exist, since its fields are
        // assigned directly.
        if (society != null)
        {
            DFCGM.current.PRIVORAPlayerClub.society.societyBuffs = society.societyBuffs;
            DFCGM.current.PRIVORAPlayerClub.society.societyMoney = society.societyMoney;
        }
    }
}
