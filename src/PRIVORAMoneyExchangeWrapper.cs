/*
 * Declares the network objects for exchanging diamonds for gold, reading the remaining exchange
 * count and buying elite career challenge attempts. Each constructor sets the route string for its
 * call. Fields are tagged as request or response with attributes, and every syncToMemory override
 * first runs the base handling.
 */
using IFix.Core;

/// <summary>
/// 钻石换金币协议
/// </summary>
public class PRIVORAMoneyExchangeWrapper : PRIVORASyncToMemoryObject {
    /// <summary>
    /// 剩余兑换次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int moneyExchangeTimes;

    /// <summary>
    /// 倍数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int multipleNum;

    /// <summary>
    /// 兑换记录
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAMoneyExchangeInfo[] exchangeRecord;

    //--------------------------------------------
    //客户端请求
    /// <summary>
    /// 1：连续兑化10次
    /// </summary>
    [PRIVORAAsyncRequest]
    public int continuousTen;

    //--------------------------------------------

    public PRIVORAMoneyExchangeWrapper()
    {
        route = "game.playerHandler.moneyExchange";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}




/// <summary>
/// 钻石兑换记录
/// </summary>
public class PRIVORAMoneyExchangeInfo : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 兑换得到的金币
    /// </summary>
    [PRIVORAAsyncResponse]
    public int money;

    /// <summary>
    /// 兑换消耗的钻石
    /// </summary>
    [PRIVORAAsyncResponse]
    public int diamond;

    /// <summary>
    /// 倍数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int multipleNum;
}

public class PRIVORAGetMoneyExchangeNumbers : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// 剩余多少次钻石兑换金币
    /// </summary>
    [PRIVORAAsyncResponse]
    public int moneyExchangeTimes;

    public PRIVORAGetMoneyExchangeNumbers()
    {
        route = "game.playerHandler.getMoneyExchangeNumbers";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    } 
}


/// <summary>
/// 购买巅峰生涯挑战次数
/// </summary>
public class PRIVORABuyEliteCareerTimesWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Identifies which elite career the purchase applies to.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int eliteCareerId;//生涯id


    /// <summary>
    /// Starts at -99, a sentinel that syncToMemory uses to tell whether a value was filled in.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int eliteChallengeTimes = -99;

    [PRIVORAAsyncResponse]
    public int eliteBuyTimes = -99;


    public PRIVORABuyEliteCareerTimesWrapper()
    {
        route = "game.matchHandler.buyEliteCareerTimes";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // Diamonds are copied into the player club only when neither count is still at -99.
        // Listeners are notified either way.
        if (eliteChallengeTimes != -99 && eliteBuyTimes != -99)
        {
            // Copies this object's inherited diamond value into the player club.
            DFCGM.current.PRIVORAPlayerClub.diamond = diamond;
        }

        // Called after any diamond copy, so listeners read the updated value.
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();

    }

}
