/// <summary>
/// Pairs an info call and an award call for a level recharge activity. PRIVORALevelRechargeWrapper
/// sends activityId on levelPaymentActivity and receives the steps array, start and end time
/// strings and endTimeType. DFCgetLevelRechargeAwardsWrapper sends activityId with taskId on
/// getLevelPaymentAwards and declares no response fields.
/// </summary>
public class PRIVORALevelRechargeWrapper : PRIVORASyncToMemoryObject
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

    public PRIVORALevelRechargeWrapper()
    {
        route = "game.paymentHandler.levelPaymentActivity";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class DFCgetLevelRechargeAwardsWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncRequest]
    public int taskId;

    public DFCgetLevelRechargeAwardsWrapper()
    {
        route = "game.paymentHandler.getLevelPaymentAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
