/// <summary>
/// Exchanges diamonds for gold continuousTen times in one request; the reply carries the day's
/// count, the multiple, and one record per exchange.
/// </summary>
public class MoneyExchangeWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int moneyExchangeTimes;
    [CCAsyncResponse]
    public int multipleNum;
    [CCAsyncResponse]
    public MoneyExchangeInfo[] exchangeRecord;
    [CCAsyncRequest]
    public int continuousTen;

    public MoneyExchangeWrapper()
    {
        route = "game.playerHandler.moneyExchange";
    }
}

/// <summary>
/// One diamond-to-gold exchange: gold gained, diamonds spent and the multiple.
/// </summary>
public class MoneyExchangeInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int money;
    [CCAsyncResponse]
    public int diamond;
    [CCAsyncResponse]
    public int multipleNum;
}
