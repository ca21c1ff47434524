/*
 * Request wrapper for the signClock handler. After the response fills signCount, signTime and
 * itemGroup, syncToMemory runs the base sync and then copies the count and time onto
 * DFCGM.current.PRIVORAPlayerClub. The returned itemGroup stays only on this wrapper.
 */
using System;

public class PRIVORASignClockWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public int signCount;
    [PRIVORAAsyncResponse]
    public DateTime signTime;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORASignClockWrapper()
    {
        route = "game.taskDailyHandler.signClock";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // The club's values are overwritten unconditionally, so a response without these fields
        // would store 0 and DateTime's default.
        DFCGM.current.PRIVORAPlayerClub.signCount = signCount;
        DFCGM.current.PRIVORAPlayerClub.signTime = signTime;
    }
}
