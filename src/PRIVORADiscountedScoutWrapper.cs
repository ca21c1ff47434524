/// <summary>
/// Requests the drawCardDiscountActivityInfo route with activityId and, after base sync, copies the
/// discount-all state into PRIVORAPlayerClub: the flag is true only when discountAll is exactly 1,
/// so 0 or the -99 initial value both give false, and discountAllCount is copied as is.
/// </summary>
public class PRIVORADiscountedScoutWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps;
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncRequest]
    public int activityId;

    [PRIVORAAsyncResponse]
    public int endTimeType;

    [PRIVORAAsyncResponse]
    public int discountAll = -99; // 0否(或没字段返回) 1是
    [PRIVORAAsyncResponse]
    public int discountAllCount = -99; // 就是70 或80


    public PRIVORADiscountedScoutWrapper()
    {
        route = "game.drawCardHandler.drawCardDiscountActivityInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        DFCGM.current.PRIVORAPlayerClub.isDiscountAll = discountAll == 1 ? true : false;
        DFCGM.current.PRIVORAPlayerClub.discountAllCount = discountAllCount;
    }
}
