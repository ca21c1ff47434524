/*
 * Asks getRefreshRecommendList for a new set of recommended clubs. It then updates the shared
 * player club's next refresh time, server time and refresh counts, skipping each value while it
 * still holds its -99 or PRIVORAObj.default_time starting value.
 */
using System;

public class PRIVORAGetRefreshRecommendListWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// The returned recommendClubs remain on this object only; nothing copies them to shared state.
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

    public PRIVORAGetRefreshRecommendListWrapper()
	{
		route = "game.societyInviteHandler.getRefreshRecommendList";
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
