/// <summary>
/// 安卓获取微信交易ID Request
/// Route:game.paymentHandler.getTransIdForAndroidWeChat
/// AuthedController:YES
/// </summary>
public class PRIVORAGetTransIdForAndroidWeChat : PRIVORASyncToMemoryObject
{
    //Request
    [PRIVORAAsyncRequest]
    public string rechargeId;
    /// <summary>
    /// giveClubId and giveClubAreaId are sent in the same request as rechargeId. Nothing in this
    /// class reads or checks them, so the caller must fill them in before the call. Otherwise they
    /// go out as 0.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int giveClubId;
    [PRIVORAAsyncRequest]
    public int giveClubAreaId;


    //Response
    [PRIVORAAsyncResponse]
    public string oursTransId;
    /// <summary>
    /// prepayid, timeStamp, nonceStr and sign are all declared as string, timeStamp included. This
    /// class therefore does no number or date conversion on any of them, and the caller gets them
    /// exactly as they were assigned.
    /// </summary>
    [PRIVORAAsyncResponse]
    public string prepayid;
    [PRIVORAAsyncResponse]
    public string timeStamp;
    [PRIVORAAsyncResponse]
    public string nonceStr;
    [PRIVORAAsyncResponse]
    public string sign;


    /// <summary>
    /// Like every constructor in this file, this one only sets the inherited route. Request fields
    /// keep their C# defaults, null for strings and 0 for ints, until the caller assigns them.
    /// </summary>
    public PRIVORAGetTransIdForAndroidWeChat()
    {
        route = "game.paymentHandler.getTransIdForAndroidWeChat";
    }
}

/// <summary>
///安卓获取支付宝交易ID Request
///Route:game.paymentHandler.getTransIdForAndroidAliPay
///AuthedController:YES
/// </summary>
public class PRIVORAGetTransIdForAndroidAliPay : PRIVORASyncToMemoryObject
{
    //Request
    [PRIVORAAsyncRequest]
    public string rechargeId;
    /// <summary>
    /// The request fields match the WeChat class above. Only the response differs: a single
    /// orderInfo string takes the place of the four WeChat fields.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int giveClubId;
    [PRIVORAAsyncRequest]
    public int giveClubAreaId;
    //Response
    [PRIVORAAsyncResponse]
    public string oursTransId;
    [PRIVORAAsyncResponse]
    public string orderInfo;

    /// <summary>
    /// The oursTransId returned here has the same name and type as the request field in the query,
    /// state, ElnoLin, Apple and Steam classes below.
    /// </summary>
    public PRIVORAGetTransIdForAndroidAliPay()
    {
        route = "game.paymentHandler.getTransIdForAndroidAliPay";
    }
}

/// <summary>
///调用微信查询支付结果 Request
///Route:game.paymentHandler.queryWeChatPaymentState
///AuthedController:YES
/// </summary>
public class PRIVORAQueryWeChatPaymentState : PRIVORASyncToMemoryObject
{
    //Request
    [PRIVORAAsyncRequest]
    public string oursTransId;



    /// <summary>
    /// Only oursTransId is sent, and this class declares no response fields of its own.
    /// </summary>
    public PRIVORAQueryWeChatPaymentState()
    {
        route = "game.paymentHandler.queryWeChatPaymentState";
    }

    /// <summary>
    /// This override calls base.syncToMemory and nothing else, so it adds no behaviour. The same
    /// holds for every override in this file. Copying into shared state only happens in the
    /// overrides that do more than call base, which are outside this file.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
///调用是否能充值 Request
///Route:game.paymentHandler.getCanPayFlag
///AuthedController:YES
/// </summary>
public class PRIVORAIsCanPay : PRIVORASyncToMemoryObject
{
    //Response
    [PRIVORAAsyncResponse]
    public int isCanPay;
    /// <summary>
    /// Both results are plain ints, not bools. This class gives no meaning to any value, so
    /// deciding whether a value allows payment is left to the caller.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int paycode;


    /// <summary>
    /// The request has no fields of its own; only the route set here goes with it.
    /// </summary>
    public PRIVORAIsCanPay()
    {
        route = "game.paymentHandler.getCanPayFlag";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
///获取交易状态 Request
///Route:game.paymentHandler.getTransState
///AuthedController:YES
/// </summary>
public class PRIVORAGetPaymentTransState : PRIVORASyncToMemoryObject
{
    //Request
    [PRIVORAAsyncRequest]
    public string oursTransId;
    //Response
    [PRIVORAAsyncResponse]
    public int transState;

    /// <summary>
    /// transState is an int code. This class maps no values to named states, so a value of 0 can be
    /// either a real code or a field that was never set.
    /// </summary>
    public PRIVORAGetPaymentTransState()
    {
        route = "game.paymentHandler.getTransState";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///提交台启支付平台的交易ID，用于查询支付结果，无Response Request
///Route:game.paymentHandler.submitElnoLinTransId
///AuthedController:YES
/// </summary>
public class PRIVORASubmitElnoLinTransId : PRIVORASyncToMemoryObject
{
    //Request
    [PRIVORAAsyncRequest]
    public string elnolinTransId;
    /// <summary>
    /// elnolinTransId and oursTransId are sent together, and this class declares no response field
    /// to read afterwards.
    /// </summary>
    [PRIVORAAsyncRequest]
    public string oursTransId;

    public PRIVORASubmitElnoLinTransId()
    {
        route = "game.paymentHandler.submitElnoLinTransId";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///提交ApplePay交易详情 Request
///Route:game.paymentHandler.submitAppleTransInfo
///AuthedController:YES
/// </summary>
public class PRIVORASubmitAppleTransInfo : PRIVORASyncToMemoryObject
{
    //Request
    [PRIVORAAsyncRequest]
    public string appleTransInfo;
    /// <summary>
    /// appleTransInfo is one opaque string. This class neither builds it nor parses it; the caller
    /// supplies the whole value.
    /// </summary>
    [PRIVORAAsyncRequest]
    public string oursTransId;


    public PRIVORASubmitAppleTransInfo()
    {
        route = "game.paymentHandler.submitAppleTransInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///提交Steam交易详情 Request
///Route:game.paymentHandler.submitSteamTransInfo
///AuthedController:YES
/// </summary>
public class PRIVORASubmitSteamTransInfo : PRIVORASyncToMemoryObject
{
    //Request
    [PRIVORAAsyncRequest]
    public string oursTransId;


    /// <summary>
    /// Unlike the Apple submit above, only oursTransId is sent. There is no field for transaction
    /// detail.
    /// </summary>
    public PRIVORASubmitSteamTransInfo()
    {
        route = "game.paymentHandler.submitSteamTransInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
/// 获取用户充值首冲活动状态
/// Route:game.paymentHandler.paymentForFirst
/// AuthedController: YES
/// </summary>
public class PRIVORAPaymentForFirstWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Request and response fields are mixed in this class, with the one request field, activityId,
    /// coming last. Read each field's attribute rather than relying on its position.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int state;
    [PRIVORAAsyncResponse]
    public int step;
    /// <summary>
    /// accumulatedMoney is a plain int with no unit stated here. Unlike the level diamond class
    /// below, it has no -99 start value, so 0 cannot be told apart from a value that was never set.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int accumulatedMoney;
    [PRIVORAAsyncRequest]
    public int activityId;

    public PRIVORAPaymentForFirstWrapper()
    {
        route = "game.paymentHandler.paymentForFirst";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 获取用户充值首冲活动状态648专用
/// Route:game.paymentHandler.paymentForFirst648
/// AuthedController: YES
/// </summary>
public class PRIVORAPaymentForFirs648tWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Here the activity id is the PRIVORAActiveType enum rather than an int, so it travels as that
    /// enum's underlying value.
    /// </summary>
    [PRIVORAAsyncRequest]
    public PRIVORAActiveType activityId;
    /// <summary>
    /// Only state comes back. The step and accumulatedMoney fields of the general first-charge
    /// class above are absent here.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int state;

    public PRIVORAPaymentForFirs648tWrapper()
    {
        route = "game.paymentHandler.paymentForFirst648";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 获取用户充值首冲奖励信息
/// Route:game.paymentHandler.getPaymentFirstAwards
/// AuthedController:YES
/// </summary>
public class DFCgetPaymentFirstAwardsWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Here step is sent by the caller, while in the first-charge status class it is a response
    /// field. It travels together with activityId.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int step;
    [PRIVORAAsyncRequest]
    public int activityId;  //活动ID

    /// <summary>
    /// itemGroupStr is declared as PRIVORAItemGroup, not string. This is true in every class in
    /// this document that has a field by that name.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public DFCgetPaymentFirstAwardsWrapper()
    {
        route = "game.paymentHandler.getPaymentFirstAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 获取用户充值首冲648奖励信息
/// Route:game.paymentHandler.getPaymentFirstAwards648
/// AuthedController:YES
/// </summary>
public class DFCgetPaymentFirstAwards648Wrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Unlike the general award class above, no step is sent. activityId is the PRIVORAActiveType
    /// enum, the same as in the 648 status class.
    /// </summary>
    [PRIVORAAsyncRequest]
    public PRIVORAActiveType activityId;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public DFCgetPaymentFirstAwards648Wrapper()
    {
        route = "game.paymentHandler.getPaymentFirstAwards648";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
///获取七天累充奖励
///Route:game.paymentHandler.paymentForSevenDay
///AuthedController: YES
/// </summary>
public class PRIVORAPaymentForSevenDayWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// steps is an array of PRIVORAAsyncActivities and stays null until assigned. No length or
    /// index is checked here, so handling an empty or null array is left to the reader of the
    /// field.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps;
    [PRIVORAAsyncResponse]
    public int accumulatedDays;
    /// <summary>
    /// startTime and endTime are strings, not DateTime, so this class parses no times. endTimeType
    /// is a separate int next to them, and this class gives it no meaning.
    /// </summary>
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncResponse]
    public int endTimeType;

    /// <summary>
    /// The seven-day and every-day classes share activityId, steps, startTime, endTime and
    /// endTimeType. Only this class also has accumulatedDays.
    /// </summary>
    public PRIVORAPaymentForSevenDayWrapper()
    {
        route = "game.paymentHandler.paymentForSevenDay";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///获取连充多日活动信息
///Route:game.paymentHandler.paymentForEveryDay
///AuthedController:YES
/// </summary>
public class PRIVORAPaymentForEveryDayWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// This has the same layout as the seven-day class above, except there is no accumulatedDays.
    /// </summary>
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

    public PRIVORAPaymentForEveryDayWrapper()
    {
        route = "game.paymentHandler.paymentForEveryDay";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///获取超值礼包
///Route:game.paymentHandler.getBuySoulStoneBoxInfo
///AuthedController:YES
/// </summary>
public class DFCgetBuySoulStoneBoxInfoWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// The box info and the box purchase use two separate routes. The purchase class below sends
    /// the same activityId plus a taskId.
    /// </summary>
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

    public DFCgetBuySoulStoneBoxInfoWrapper()
    {
        route = "game.paymentHandler.getBuySoulStoneBoxInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///购买超值礼包
///Route:game.paymentHandler.buySoulStoneBox
///AuthedController:YES
/// </summary>
public class DFCbuySoulStoneBoxWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// activityId and taskId form the same pair that most award classes below send. This one also
    /// returns an item group.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncRequest]
    public int taskId;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public DFCbuySoulStoneBoxWrapper()
    {
        route = "game.paymentHandler.buySoulStoneBox";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///获取连接多日奖励
///Route:game.paymentHandler.getPaymentEveryDayAwards
///AuthedController:YES
/// </summary>
public class DFCgetPaymentEveryDayAwardsWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// The response field is declared before the two request fields, with no effect on which side
    /// each belongs to as marked by its attribute.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncRequest]
    public int taskId;

    public DFCgetPaymentEveryDayAwardsWrapper()
    {
        route = "game.paymentHandler.getPaymentEveryDayAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
} 


/// <summary>
///获取七天限时兑换奖励
///Route:game.paymentHandler.getPaymentSevenDayAwards
///AuthedController:YES
/// </summary>
public class DFCgetPaymentSevenDayAwardsWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Unlike the every-day award class above, this class declares no response fields, so no item
    /// group comes back through it.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncRequest]
    public int taskId;

    public DFCgetPaymentSevenDayAwardsWrapper()
    {
        route = "game.paymentHandler.getPaymentSevenDayAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


//累计充值
/// <summary>
///获取累计充值活动信息
///Route:game.paymentHandler.paymentForAccumulated
///AuthedController:YES
/// </summary>
public class PRIVORAAccumlatedChargeMoneyWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// The charge class and the consume class below declare identical fields; only their routes
    /// tell them apart.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int accumulatedMoney;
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

    public PRIVORAAccumlatedChargeMoneyWrapper()
    {
        route = "game.paymentHandler.paymentForAccumulated";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
///获取累计消费活动信息
///Route:game.paymentHandler.consumeForAccumulated
///AuthedController:YES
/// </summary>
public class PRIVORAAccumlatedConsumeMoneyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public int accumulatedMoney;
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

    /// <summary>
    /// Apart from the route, nothing here differs from the accumulated charge class above.
    /// </summary>
    public PRIVORAAccumlatedConsumeMoneyWrapper()
    {
        route = "game.paymentHandler.consumeForAccumulated";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
///获取累计充值奖励信息
///Route:game.paymentHandler.getPaymentAccumulatedAwards
///AuthedController:YES
/// </summary>
public class PRIVORAGetPaymentAccumulatedAwards : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Each of the accumulated award classes sends taskId and activityId and gets one item group
    /// back.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int taskId;
    [PRIVORAAsyncRequest]
    public int activityId;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public PRIVORAGetPaymentAccumulatedAwards()
    {
        route = "game.paymentHandler.getPaymentAccumulatedAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
///获取累计消费奖励信息
///Route:game.paymentHandler.getConsumeAccumulatedAwards
///AuthedController:YES
/// </summary>
public class PRIVORAGetConsumeAccumulatedAwards : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int taskId;
    [PRIVORAAsyncRequest]
    public int activityId;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public PRIVORAGetConsumeAccumulatedAwards()
    {
        route = "game.paymentHandler.getConsumeAccumulatedAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
/// 获取累计零钻信息
/// Route:game.paymentHandler.levelDiamondForAccumulated
/// AuthedController:YES
/// </summary>
public class PRIVORALevelDiamondForAccumulatedWrapper : PRIVORASyncToMemoryObject
{
    //Response
    [PRIVORAAsyncResponse]
    public int accumulatedMoney = -99;
    /// <summary>
    /// accumulatedMoney above starts at -99 instead of 0. So -99 means nothing has assigned it yet,
    /// while 0 is still a real amount.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps;
    [PRIVORAAsyncResponse]
    public int accumulatedDays;
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncRequest]
    public int activityId;  //底层活动ID
    [PRIVORAAsyncResponse]
    public int endTimeType;

    public PRIVORALevelDiamondForAccumulatedWrapper()
    {
        route = "game.paymentHandler.levelDiamondForAccumulated";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 获取累计零钻奖励
/// Route:game.paymentHandler.getLevelDiamondAccumulatedAwards
/// AuthedController:YES
/// </summary>
public class DFCgetLevelDiamondAccumulatedAwardsWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// This is the award counterpart of the level diamond info class: it sends activityId and
    /// taskId and returns an item group.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncRequest]
    public int taskId;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public DFCgetLevelDiamondAccumulatedAwardsWrapper()
    {
        route = "game.paymentHandler.getLevelDiamondAccumulatedAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
/// 玩家Buy6元首充礼包Route:game.paymentHandler.buyLevelDiamondAccumulated
/// AuthedController:YES
/// </summary>
public class PRIVORABuyLevelDiamondAccumulatedWrapper : PRIVORASyncToMemoryObject
{
    //Request
    [PRIVORAAsyncRequest]
    public int activityId;

    /// <summary>
    /// Only activityId is sent. Unlike the award classes, there is no taskId, and no response
    /// fields are declared.
    /// </summary>
    public PRIVORABuyLevelDiamondAccumulatedWrapper()
    {
        route = "game.paymentHandler.buyLevelDiamondAccumulated";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

//累计升级
/// <summary>
/// 获取累计升级信息
/// Route:game.paymentHandler.levelUpForAccumulated
/// AuthedController:YES
/// </summary>
public class PRIVORALevelUpForAccumulatedWrapper : PRIVORASyncToMemoryObject
{
    //Response
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps;
    /// <summary>
    /// Unlike the level diamond class, this one has no accumulatedMoney, so steps and
    /// accumulatedDays carry the progress.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int accumulatedDays;
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncResponse]
    public int endTimeType;

    public PRIVORALevelUpForAccumulatedWrapper()
    {
        route = "game.paymentHandler.levelUpForAccumulated";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 获取累计升级奖励
/// Route:game.paymentHandler.getLevelUpAccumulatedAwards
/// AuthedController:YES
/// </summary>
public class DFCgetLevelUpAccumulatedAwardsWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// No response field is declared, so this class gets no item group back.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncRequest]
    public int taskId;

    public DFCgetLevelUpAccumulatedAwardsWrapper()
    {
        route = "game.paymentHandler.getLevelUpAccumulatedAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


//累计购体
/// <summary>
/// 获取累计购体信息
/// Route:game.paymentHandler.strengthForAccumulated
/// AuthedController:YES
/// </summary>
public class PRIVORAStrengthForAccumulatedWrapper : PRIVORASyncToMemoryObject
{
    //Response
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps;
    /// <summary>
    /// This has the same fields as the accumulated level-up class above; only the route differs.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int accumulatedDays;
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncResponse]
    public int endTimeType;

    public PRIVORAStrengthForAccumulatedWrapper()
    {
        route = "game.paymentHandler.strengthForAccumulated";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 获取累计购体奖励
/// Route:game.paymentHandler.getStrengthAccumulatedAwards
/// AuthedController:YES
/// </summary>
public class DFCgetStrengthAccumulatedAwardsWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Like the level-up award class, this class sends activityId and taskId and declares no
    /// response fields.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncRequest]
    public int taskId;

    public DFCgetStrengthAccumulatedAwardsWrapper()
    {
        route = "game.paymentHandler.getStrengthAccumulatedAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
/// 获取总冠军赛奖励信息
/// Route:game.paymentHandler.leagueHomeForAccumulated
/// AuthedController:YES
/// </summary> 
public class PRIVORALeagueMatchRewardWrapper : PRIVORASyncToMemoryObject
{
    //Response
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps;
    /// <summary>
    /// Its route sits under game.paymentHandler, like every other route in this file, even though
    /// its steps describe match rewards.
    /// </summary>
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncResponse]
    public int endTimeType;

    public PRIVORALeagueMatchRewardWrapper()
    {
        route = "game.paymentHandler.leagueHomeForAccumulated";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 领取总冠军赛奖励
/// Route:game.paymentHandler.getLeagueHomeAccumulatedAwards
/// AuthedController:YES
/// </summary> 
public class PRIVORAGetLeagueMatchRewardWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int taskId;
    [PRIVORAAsyncRequest]
    public int activityId;
    /// <summary>
    /// This is the claim counterpart of the class above. It sends taskId and activityId and returns
    /// one item group.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public PRIVORAGetLeagueMatchRewardWrapper()
    {
        route = "game.paymentHandler.getLeagueHomeAccumulatedAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


/// <summary>
/// 获取黄金卡支出活动
/// Route:game.paymentHandler.getGoldCardOutInfo
/// AuthedController:YES
/// </summary>
public class PRIVORAGetGoldCardOutInfoWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Unlike the other activity info classes, this one has no steps array: only the time strings
    /// and endTimeType come back.
    /// </summary>
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncResponse]
    public int endTimeType;

    public PRIVORAGetGoldCardOutInfoWrapper()
    {
        route = "game.paymentHandler.getGoldCardOutInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
