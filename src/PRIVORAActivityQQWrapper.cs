/// <summary>
/// 活动步骤响应类
/// </summary>
public class PRIVORAPaymentForFirstQQWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// This is a step-list wrapper. The caller sets activityId, and after sync the reply fills
    /// steps with PRIVORAAsyncActivities, the type DFCQQGameRewardItem.LoadData takes for each row.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId; //活动信息

    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps; //活动步骤信息

    public PRIVORAPaymentForFirstQQWrapper()
    {
        // route names the server handler this wrapper is sent to; each wrapper sets its own in the
        // constructor.
        route = "game.paymentHandler.paymentForFirstQQ";
    }

    /// <summary>
    /// Only forwards to the base class, so storing the reply is left entirely to the base
    /// implementation.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///  领取奖励响应类
/// </summary>
public class PRIVORAGetPaymentFirstAwardsQQWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Claim wrapper used by GetPaymentFirstAwardsQQ in DFCQQGameRewardItem, which sets activityId
    /// only; this class has no taskId field.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId;

    /// <summary>
    /// DFCQQGameRewardItem reads this after syncToMemory and passes it to showResult as the granted
    /// items.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr; //领取奖励

    public PRIVORAGetPaymentFirstAwardsQQWrapper()
    {
        route = "game.paymentHandler.getPaymentFirstAwardsQQ";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 活动步骤响应类
/// </summary>
public class PRIVORALevelPaymentActivityQQWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Same shape as the first-payment step list, sent to the level handler.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId; //活动信息

    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps; //活动步骤信息

    public PRIVORALevelPaymentActivityQQWrapper()
    {
        route = "game.paymentHandler.levelPaymentActivityQQ";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///  领取奖励响应类
/// </summary>
public class PRIVORAGetLevelPaymentAwardsQQWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Claim wrapper for GetLevelPaymentAwardsQQ in DFCQQGameRewardItem.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId;

    /// <summary>
    /// Filled from step_.taskId of the clicked row, so the claim names one task within the
    /// activity.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int taskId;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr; //领取奖励

    public PRIVORAGetLevelPaymentAwardsQQWrapper()
    {
        route = "game.paymentHandler.getLevelPaymentAwardsQQ";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 活动步骤响应类
/// </summary>
public class PRIVORAPaymentForEveryDayQQWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int activityId; //活动信息

    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps; //活动步骤信息

    public PRIVORAPaymentForEveryDayQQWrapper()
    {
        route = "game.paymentHandler.paymentForEveryDayQQ";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///  领取奖励响应类
/// </summary>
public class PRIVORAGetPaymentEveryDayAwardsQQWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Like the first-payment claim, the QQ everyday claim carries no taskId.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr; //领取奖励

    public PRIVORAGetPaymentEveryDayAwardsQQWrapper()
    {
        route = "game.paymentHandler.getPaymentEveryDayAwardsQQ";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 活动步骤响应类
/// </summary>
public class PRIVORAPaymentForFirstQQBlueVipWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// The BlueVip wrappers match the QQ ones field for field, except that the BlueVip
    /// first-payment and everyday claims also carry taskId.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId; //活动信息

    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps; //活动步骤信息

    public PRIVORAPaymentForFirstQQBlueVipWrapper()
    {
        route = "game.paymentHandler.paymentForFirstQQBlueVip";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///  领取奖励响应类
/// </summary>
public class PRIVORAGetPaymentFirstAwardsQQBlueVipWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int activityId;

    /// <summary>
    /// Set from step_.taskId in GetPaymentFirstAwardsQQBlueVip.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int taskId;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr; //领取奖励

    public PRIVORAGetPaymentFirstAwardsQQBlueVipWrapper()
    {
        route = "game.paymentHandler.getPaymentFirstAwardsQQBlueVip";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 活动步骤响应类
/// </summary>
public class PRIVORALevelPaymentActivityQQBlueVipWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int activityId; //活动信息

    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps; //活动步骤信息

    public PRIVORALevelPaymentActivityQQBlueVipWrapper()
    {
        route = "game.paymentHandler.levelPaymentActivityQQBlueVip";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///  领取奖励响应类
/// </summary>
public class PRIVORAGetLevelPaymentAwardsQQBlueVipWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int activityId;

    /// <summary>
    /// Set from step_.taskId in GetLevelPaymentAwardsQQBlueVip.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int taskId;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr; //领取奖励

    public PRIVORAGetLevelPaymentAwardsQQBlueVipWrapper()
    {
        route = "game.paymentHandler.getLevelPaymentAwardsQQBlueVip";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 活动步骤响应类
/// </summary>
public class PRIVORAPaymentForEveryDayQQBlueVipWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int activityId; //活动信息

    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps; //活动步骤信息

    public PRIVORAPaymentForEveryDayQQBlueVipWrapper()
    {
        route = "game.paymentHandler.paymentForEveryDayQQBlueVip";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///  领取奖励响应类
/// </summary>
public class PRIVORAGetPaymentEveryDayAwardsQQBlueVipWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int activityId;

    /// <summary>
    /// Set from step_.taskId in GetPaymentEveryDayAwardsQQBlueVip.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int taskId;

    /// <summary>
    /// Read only on the success path of GetPaymentEveryDayAwardsQQBlueVip; when hasServerError is
    /// set, the coroutine stops before touching it.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr; //领取奖励

    public PRIVORAGetPaymentEveryDayAwardsQQBlueVipWrapper()
    {
        route = "game.paymentHandler.getPaymentEveryDayAwardsQQBlueVip";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
