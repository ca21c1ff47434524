/*
 * Holds the response of the getRedPackActivityInfo route: activity records, two state values and
 * two times. syncToMemory copies only the server time onto the shared player club.
 */
using System;
using UnityEngine;
public class PRIVORAGetRedPackActivityInfoWrapper : PRIVORASyncToMemoryObject {

    [PRIVORAAsyncResponse]
    public PRIVORARedPackActivityRecord[] redPackOpenRecords;

    [PRIVORAAsyncResponse]
    public int state = -99;

    [PRIVORAAsyncResponse]
    public DateTime redPackBeginDate = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public int gotState = -99;

    public PRIVORAGetRedPackActivityInfoWrapper() {
        route = "game.redPackHandler.getRedPackActivityInfo";
    }

    public override void syncToMemory() {
        base.syncToMemory();
        // Skips a time still at PRIVORAObj.default_time, so an unfilled field leaves the club's
        // stored time as it was.
        if (PRIVORAObj.default_time != serverCurrentTime) {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
        }
    }
}
