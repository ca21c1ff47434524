/// <summary>
/// Declares the table records and request wrappers for switch states, item output groups, opinions
/// and the payment flow. OpenState and OutputGroup only hold columns. Each SyncToMemoryObject
/// subclass sets its route string in its constructor and splits its fields between the
/// CCAsyncRequest and CCAsyncResponse attributes. In syncToMemory a wrapper may copy reply values
/// into GM.current.playerClub; only PaymentWrapper and BuyVIPRewardWrapper do so here, and the rest
/// either call only the base method or don't override it. Most GetTransId wrappers take rechargeId,
/// giveClubId and giveClubAreaId and differ mainly in the reply fields they declare; the Steam one
/// takes steamId in place of the club ids.
/// </summary>
public class OpenState : CCAsyncNetEntity
{
    [CCTableCol]
    public int FestivalOpenState;
    [CCTableCol]
    public int LogCollectionState;
    [CCTableCol]
    public int LogCollectionShowGUIState;
    /// <summary>
    /// Legal and UnLegal take the C# defaults 0 and 1; nothing here ties them to the int fields
    /// above, so they must be cast to compare with those fields.
    /// </summary>
    public enum State { Legal, UnLegal }
}

/// <summary>
/// Ten item slots are laid out as separate fields with suffixes 1 to 10, each a type, number and
/// weight triple. There is no array, so code that walks the slots must name each suffix, and an
/// eleventh slot means three new columns.
/// </summary>
public class OutputGroup : CCTableEnity
{
    [CCTableCol]
    public int itemType1;
    [CCTableCol]
    public int itemNumber1;
    [CCTableCol]
    public int itemWeight1;

    [CCTableCol]
    public int itemType2;
    [CCTableCol]
    public int itemNumber2;
    [CCTableCol]
    public int itemWeight2;

    [CCTableCol]
    public int itemType3;
    [CCTableCol]
    public int itemNumber3;
    [CCTableCol]
    public int itemWeight3;

    [CCTableCol]
    public int itemType4;
    [CCTableCol]
    public int itemNumber4;
    [CCTableCol]
    public int itemWeight4;

    [CCTableCol]
    public int itemType5;
    [CCTableCol]
    public int itemNumber5;
    [CCTableCol]
    public int itemWeight5;

    [CCTableCol]
    public int itemType6;
    [CCTableCol]
    public int itemNumber6;
    [CCTableCol]
    public int itemWeight6;

    [CCTableCol]
    public int itemType7;
    [CCTableCol]
    public int itemNumber7;
    [CCTableCol]
    public int itemWeight7;

    [CCTableCol]
    public int itemType8;
    [CCTableCol]
    public int itemNumber8;
    [CCTableCol]
    public int itemWeight8;

    [CCTableCol]
    public int itemType9;
    [CCTableCol]
    public int itemNumber9;
    [CCTableCol]
    public int itemWeight9;

    [CCTableCol]
    public int itemType10;
    [CCTableCol]
    public int itemNumber10;
    [CCTableCol]
    public int itemWeight10;
}

public class OpinionWrapper : SyncToMemoryObject
{
    /// <summary>
    /// opinionContent is the only field and is request-only, so there is nothing to copy back, and
    /// syncToMemory does no more than the base version.
    /// </summary>
    [CCAsyncRequest]
    public string opinionContent;
    
    public OpinionWrapper()
    {
        route = "game.playerHandler.opinion";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class PaymentWrapper : SyncToMemoryObject
{

    /// <summary>
    /// paymentFirstLargess and rechargeDiamond together guard syncToMemory: values are copied into
    /// the player club only when the string is non-null and the int has moved off -99.
    /// </summary>
    [CCAsyncResponse]
    public string paymentFirstLargess;
    /// <summary>
    /// -99 marks a value not yet received; any other number, 0 included, passes the guard in
    /// syncToMemory.
    /// </summary>
    [CCAsyncResponse]
    public int rechargeDiamond = -99;
    /// <summary>
    /// The three DateTime fields start at CCObj.default_time, the value the checks in syncToMemory
    /// compare against.
    /// </summary>
    [CCAsyncResponse]
    public System.DateTime serverCurrentTime = CCObj.default_time;
    [CCAsyncResponse]
    public System.DateTime monthOfCardEndTime = CCObj.default_time;  //月卡到期时间
    [CCAsyncResponse]
    public System.DateTime endPayToFreeTime = CCObj.default_time;

    public PaymentWrapper()
    {
        route = "game.paymentHandler.getPaymentInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // Example: if the reply sets rechargeDiamond to 120 but leaves paymentFirstLargess null,
        // the whole block is skipped and the club keeps its old values.
        if (paymentFirstLargess != null && rechargeDiamond != -99 )
        {
            GM.current.playerClub.rechargeDiamond = rechargeDiamond;
            GM.current.playerClub.paymentFirstLargess = paymentFirstLargess;
            GM.current.playerClub.endPayToFreeTime = endPayToFreeTime;
            // Times still equal to CCObj.default_time are not written, so a reply without them
            // keeps the club's earlier server time and month-card end time.
            if(serverCurrentTime != CCObj.default_time)
            {
                GM.current.playerClub.serverCurrentTime = serverCurrentTime;
            }
            if (monthOfCardEndTime != CCObj.default_time)
            {
                GM.current.playerClub.monthOfCardEndTime = monthOfCardEndTime;
            }
            if(endPayToFreeTime != CCObj.default_time)
            {
                GM.current.playerClub.endPayToFreeTime = endPayToFreeTime;
            }
        }
        // This runs outside the guard, so club listeners are notified on every sync, even when
        // nothing was copied.
        GM.current.playerClub.invokeEventListeners();
    }
}

public class BuyVIPRewardWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int vipRewardId;
    /// <summary>
    /// Only vipReward is copied in syncToMemory; nItemGroupId can be read only from the wrapper
    /// itself.
    /// </summary>
    [CCAsyncResponse]
    public int[] vipReward;
    [CCAsyncResponse]
    public int nItemGroupId;

    public BuyVIPRewardWrapper()
    {
        route = "game.paymentHandler.buyVIPReward";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if(vipReward != null)
        {
            // This assigns the array reference, so the club and this wrapper share one array and a
            // later change to its elements shows through both. A null reply leaves the club's
            // previous rewards in place.
            GM.current.playerClub.vipReward = vipReward;
        }
    }
}

public class PaymentForTest : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;

    public PaymentForTest()
    {
        route = "game.paymentHandler.paymentForTest";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
/// <summary>
/// GetPaymentTransId and most platform variants after it share the same three request fields;
/// amount arrives as a float, and oursTransId is also the request field of GetPaymentTransState,
/// QueryWeChatPaymentState and the submit wrappers below.
/// </summary>
public class GetPaymentTransId : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public int giveClubId;
    [CCAsyncRequest]
    public int giveClubAreaId;
    [CCAsyncResponse]
    public float amount;
    [CCAsyncResponse]
    public string oursTransId;
    [CCAsyncResponse]
    public string noticeUrl;
    [CCAsyncResponse]
    public string appId;

    public GetPaymentTransId()
    {
        route = "game.paymentHandler.getTransId";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Neither this class nor the other platform transaction wrappers up to GetTransIdForAndroidAliPay
/// override syncToMemory, so only the base version runs.
/// </summary>
public class GetTransIdForIOSSelleTor : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public int giveClubId;
    [CCAsyncRequest]
    public int giveClubAreaId;
    [CCAsyncResponse]
    public float amount;
    [CCAsyncResponse]
    public string oursTransId;
    [CCAsyncResponse]
    public string noticeUrl;
    [CCAsyncResponse]
    public string appId;

    public GetTransIdForIOSSelleTor()
    {
        route = "game.paymentHandler.getTransIdForIOSSelleTor";
    }
}

public class GetTransIdForSteam : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public string steamId;
    /// <summary>
    /// Unlike its neighbours, this field carries PRIVORAAsyncRequest, not CCAsyncRequest. It is sent
    /// only if that attribute is read as a request field.
    /// </summary>
    [PRIVORAAsyncRequest]
    public string gameLanguage;

    [CCAsyncResponse]
    public string oursTransId;
    /// <summary>
    /// Besides oursTransId, the Steam reply carries a numeric orderId, a field no other wrapper
    /// here declares.
    /// </summary>
    [CCAsyncResponse]
    public int orderId;

    public GetTransIdForSteam()
    {
        route = "game.paymentHandler.getTransIdForSteam";
    }
}

public class GetTransIdForIOS360 : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public int giveClubId;
    [CCAsyncRequest]
    public int giveClubAreaId;
    [CCAsyncResponse]
    public float amount;
    [CCAsyncResponse]
    public string oursTransId;
    [CCAsyncResponse]
    public string noticeUrl;
    [CCAsyncResponse]
    public string appId;

    public GetTransIdForIOS360()
    {
        route = "game.paymentHandler.getTransIdForIOS360";
    }
}

public class GetTransIdForAndroid360 : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public int giveClubId;
    [CCAsyncRequest]
    public int giveClubAreaId;
    [CCAsyncResponse]
    public float amount;
    [CCAsyncResponse]
    public string oursTransId;
    [CCAsyncResponse]
    public string noticeUrl;
    [CCAsyncResponse]
    public string appId;

    public GetTransIdForAndroid360()
    {
        route = "game.paymentHandler.getTransIdForAndroid360";
    }
}

public class GetTransIdForAndroid360ZQCQ : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public int giveClubId;
    [CCAsyncRequest]
    public int giveClubAreaId;
    [CCAsyncResponse]
    public float amount;
    [CCAsyncResponse]
    public string oursTransId;
    [CCAsyncResponse]
    public string noticeUrl;
    [CCAsyncResponse]
    public string appId;

    public GetTransIdForAndroid360ZQCQ()
    {
        route = "game.paymentHandler.getTransIdForAndroid360ZQCQ";
    }
}

public class GetTransIdForAndroidKongZhongUC: SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public int giveClubId;
    [CCAsyncRequest]
    public int giveClubAreaId;
    [CCAsyncResponse]
    public float amount;
    [CCAsyncResponse]
    public string oursTransId;
    [CCAsyncResponse]
    public string noticeUrl;
    [CCAsyncResponse]
    public string appId;
    /// <summary>
    /// exchangeType appears only here and in the DQD and TouTiao wrappers; those two have no
    /// noticeUrl.
    /// </summary>
    [CCAsyncResponse]
    public int exchangeType;

    public GetTransIdForAndroidKongZhongUC()
    {
        route = "game.paymentHandler.getTransIdForAndroidKongZhongUC";
    }
}

public class GetTransIdForAndroidDQD : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public int giveClubId;
    [CCAsyncRequest]
    public int giveClubAreaId;
    [CCAsyncResponse]
    public float amount;
    [CCAsyncResponse]
    public string oursTransId;
    [CCAsyncResponse]
    public string appId;
    [CCAsyncResponse]
    public int exchangeType;

    public GetTransIdForAndroidDQD()
    {
        route = "game.paymentHandler.getTransIdForAndroidDQD";
    }
}

public class GetTransIdForAndroidTouTiao : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public int giveClubId;
    [CCAsyncRequest]
    public int giveClubAreaId;
    [CCAsyncResponse]
    public float amount;
    [CCAsyncResponse]
    public string oursTransId;
    [CCAsyncResponse]
    public string appId;
    [CCAsyncResponse]
    public int exchangeType;

    public GetTransIdForAndroidTouTiao()
    {
        route = "game.paymentHandler.getTransIdForAndroidTouTiao";
    }
}


public class GetTransIdForAndroidWeChat : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public int giveClubId;
    [CCAsyncRequest]
    public int giveClubAreaId;
    [CCAsyncResponse]
    public string oursTransId;
    /// <summary>
    /// WeChat replies carry no amount or appId but four strings, prepayid, timeStamp, nonceStr and
    /// sign; timeStamp is a string, not a number.
    /// </summary>
    [CCAsyncResponse]
    public string prepayid;
    [CCAsyncResponse]
    public string timeStamp;
    [CCAsyncResponse]
    public string nonceStr;
    [CCAsyncResponse]
    public string sign;

    public GetTransIdForAndroidWeChat()
    {
        route = "game.paymentHandler.getTransIdForAndroidWeChat";
    }
}
public class GetTransIdForAndroidAliPay : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string rechargeId;
    [CCAsyncRequest]
    public int giveClubId;
    [CCAsyncRequest]
    public int giveClubAreaId;
    /// <summary>
    /// AliPay returns its order as the single orderInfo string next to oursTransId.
    /// </summary>
    [CCAsyncResponse]
    public string oursTransId;
    [CCAsyncResponse]
    public string orderInfo;

    public GetTransIdForAndroidAliPay()
    {
        route = "game.paymentHandler.getTransIdForAndroidAliPay";
    }
}


public class QueryWeChatPaymentState : SyncToMemoryObject
{
 
    [CCAsyncRequest]
    public string oursTransId;

    public QueryWeChatPaymentState()
    {
        route = "game.paymentHandler.queryWeChatPaymentState";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


public class GetPaymentTransState : SyncToMemoryObject
{

    /// <summary>
    /// transState is an int whose values are not interpreted in this class; syncToMemory leaves it
    /// on the wrapper.
    /// </summary>
    [CCAsyncRequest]
    public string oursTransId;
    [CCAsyncResponse]
    public int transState;

    public GetPaymentTransState()
    {
        route = "game.paymentHandler.getTransState";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class SubmitElnoLinTransId : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string elnolinTransId;
    [CCAsyncRequest]
    public string oursTransId;

    public SubmitElnoLinTransId()
    {
        route = "game.paymentHandler.submitElnoLinTransId";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class SubmitAppleTransInfo : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string appleTransInfo;
    [CCAsyncRequest]
    public string oursTransId;

    public SubmitAppleTransInfo()
    {
        route = "game.paymentHandler.submitAppleTransInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


public class SubmitSteamTransInfo : SyncToMemoryObject
{

    /// <summary>
    /// Only oursTransId is sent; unlike SubmitAppleTransInfo, no platform receipt string goes with
    /// it.
    /// </summary>
    [CCAsyncRequest]
    public string oursTransId;

    public SubmitSteamTransInfo()
    {
        route = "game.paymentHandler.submitSteamTransInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
public class PaymentForFirstWrapper : SyncToMemoryObject
{
    /// <summary>
    /// state, step and accumulatedMoney come back as ints and stay on the wrapper; activityId is
    /// the only request field.
    /// </summary>
    [CCAsyncResponse]
    public int state;
    [CCAsyncResponse]
    public int step;
    [CCAsyncResponse]
    public int accumulatedMoney;
    [CCAsyncRequest]
    public int activityId;

    public PaymentForFirstWrapper()
    {
        route = "game.paymentHandler.paymentForFirst";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class PaymentForFirs648tWrapper : SyncToMemoryObject
{
    /// <summary>
    /// activityId is typed ActiveType here, where PaymentForFirstWrapper and
    /// getPaymentFirstAwardsWrapper send an int.
    /// </summary>
    [CCAsyncRequest]
    public ActiveType activityId;
    [CCAsyncResponse]
    public int state;

    public PaymentForFirs648tWrapper()
    {
        route = "game.paymentHandler.paymentForFirst648";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class getPaymentFirstAwardsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int step;
    [CCAsyncRequest]
    public int activityId;

    public getPaymentFirstAwardsWrapper()
    {
        route = "game.paymentHandler.getPaymentFirstAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class getPaymentFirstAwards648Wrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public ActiveType activityId;
    /// <summary>
    /// The reply is read into an ItemGroup object, even though the field name ends in Str.
    /// </summary>
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;

    public getPaymentFirstAwards648Wrapper()
    {
        route = "game.paymentHandler.getPaymentFirstAwards648";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class PaymentForSevenDayWrapper : SyncToMemoryObject
{
    /// <summary>
    /// steps holds AsyncActivities entries, and the start and end times arrive as strings rather
    /// than DateTime like the PaymentWrapper times, so this class does no parsing.
    /// </summary>
    [CCAsyncResponse]
    public AsyncActivities[] steps;
    [CCAsyncResponse]
    public int accumulatedDays;
    [CCAsyncResponse]
    public string startTime;
    [CCAsyncResponse]
    public string endTime;
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public int endTimeType;

    public PaymentForSevenDayWrapper()
    {
        route = "game.paymentHandler.paymentForSevenDay";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Same shape as PaymentForSevenDayWrapper minus accumulatedDays, on its own route.
/// </summary>
public class PaymentForEveryDayWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public AsyncActivities[] steps;
    [CCAsyncResponse]
    public string startTime;
    [CCAsyncResponse]
    public string endTime;
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public int endTimeType;

    public PaymentForEveryDayWrapper()
    {
        route = "game.paymentHandler.paymentForEveryDay";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
