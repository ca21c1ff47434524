/*
 * Request and response object for the route game.matchHandler.getFrienflyMatchInfo; its fields are
 * marked with PRIVORAAsyncResponse. syncToMemory first runs the base sync. It then copies the
 * lineup index and the server time into the player's club, skipping any that still hold their
 * default values. Storing a new server time also triggers SetTimeDifference.
 */
using System;
using IFix;

public class getFrienflyMatchInfoWrapper : PRIVORASyncToMemoryObject {
    [PRIVORAAsyncResponse]
    public PRIVORAFrienflyMatchStage stage;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup signUpItem;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup rewardItem;

    [PRIVORAAsyncResponse]
    public DateTime signUpTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public DateTime matchTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    /// <summary>
    /// -99 is the unset value for these ints; syncToMemory checks it only for qualifyLineupId.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int isSignUp = -99;

    [PRIVORAAsyncResponse]
    public int dieOut = -99;

    [PRIVORAAsyncResponse]
    public int isOverMatch = -99;

    [PRIVORAAsyncResponse]
    public int qualifyLineupId = -99;

    public getFrienflyMatchInfoWrapper() {
        route = "game.matchHandler.getFrienflyMatchInfo";
    }

    public override void syncToMemory()
    {
        if (WrappersManagerImpl.IsPatched(7166))
        {
            WrappersManagerImpl.GetPatch(7166).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
        if (qualifyLineupId != -99)
            DFCGM.current.PRIVORAPlayerClub.friendlySelectIndex = qualifyLineupId;
        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
            // This runs after serverCurrentTime is stored, so any use it makes of the club's
            // server time sees the new value.
            DFCGM.current.PRIVORAPlayerClub.SetTimeDifference();
        }
    }

    public void inw()
    {
        // Runs only the base sync, without copying the lineup index or the server time into the
        // club.
        base.syncToMemory();
    }
}
