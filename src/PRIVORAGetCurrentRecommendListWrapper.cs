/*
 * Requests the current recommended-club list for societyId. It copies the refresh bookkeeping onto
 * the shared player club: next refresh time, server time, and the maximum and used refresh counts.
 * Each value is written only when it differs from its starting sentinel, -99 for counts and
 * PRIVORAObj.default_time for times.
 */
using System;

public class PRIVORAGetCurrentRecommendListWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// recommendClubs stays on this object; syncToMemory does not copy it.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORARecommendClub[] recommendClubs;

    [PRIVORAAsyncRequest]
    public int societyId = -99;

    [PRIVORAAsyncResponse]
    public int maxRefreshCount = -99;

    [PRIVORAAsyncResponse]
    public int refreshCount = -99;

    [PRIVORAAsyncResponse]
    public DateTime nextRefreshTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    public PRIVORAGetCurrentRecommendListWrapper()
	{
		route = "game.societyInviteHandler.getCurrentRecommendList";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        if (nextRefreshTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.nextRefreshTime = nextRefreshTime;
        }
        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
        }
        if (maxRefreshCount != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.maxRefreshCount = maxRefreshCount;
        }
        if (refreshCount != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.refreshCount = refreshCount;
        }
    }

}
