/*
 * Loads coach-lease information. Ask and help counts, their maximums and the server time go onto
 * the shared player club, each only when it differs from its -99 or PRIVORAObj.default_time
 * starting value. lendedCoachIds is assigned directly. The societyLeaseInfos array is not synced
 * and remains on this object.
 */
using System;

public class PRIVORAGetSocietyRentWrapper : PRIVORASyncToMemoryObject
{
  
    [PRIVORAAsyncResponse]
    public PRIVORASocietyLeaseInfo[] societyLeaseInfos;

    [PRIVORAAsyncResponse]
    public int[] lendedCoachIds;

    [PRIVORAAsyncResponse]
    public int askCount= -99;
    [PRIVORAAsyncResponse]
    public System.Int32 helpCount= -99;
    [PRIVORAAsyncResponse]
    public System.Int32 askMaxCount= -99;
    [PRIVORAAsyncResponse]
    public System.Int32 helpMaxCount= -99;
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    public PRIVORAGetSocietyRentWrapper()
    {
        route = "game.societyLeaseHandler.getSocietyLeaseInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (askCount != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyAskCount = askCount;
        }
        if (helpCount != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyHelpCount = helpCount;
        }
        if (askMaxCount != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyAskMaxCount = askMaxCount;
        }
        if (helpMaxCount != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyHelpMaxCount = helpMaxCount;
        }
        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
        }
        // Assigned without a check, so a null from the response replaces the stored ids.
        DFCGM.current.PRIVORAPlayerClub.lendedCoachIds = lendedCoachIds;
    }
}
