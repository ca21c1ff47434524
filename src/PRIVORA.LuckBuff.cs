/*
 * Fetches the double-day activity for one activityId. The response gives start and end time
 * strings, the doubleDay int array, doubleDayTime strings and a server time. After the base sync,
 * syncToMemory copies that server time into the current player club with no check, so a default
 * DateTime would be copied as well.
 */
using System;

/// <summary>
/// 领取二倍日加速活动 Request
/// Route:game.playerHandler.getDoubleDayActivityInfo
/// AuthedController:YES
/// </summary>
public class PRIVORAGetDoubleDayActivityInfo : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncResponse]
    public int[] doubleDay;
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime;
    [PRIVORAAsyncResponse]
    public string[] doubleDayTime;

    public PRIVORAGetDoubleDayActivityInfo()
    {
        route = "game.playerHandler.getDoubleDayActivityInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
    }
}
