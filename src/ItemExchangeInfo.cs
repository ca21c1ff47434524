/*
 * Lists item-exchange entries together with the activity's start and end times; each ExchangeInfo
 * pairs an exchangeGroup with an itemGroup and carries exchanged and total counts.
 */
using System;

public class ItemExchangeInfo : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ExchangeInfo[] itemExchangeInfo;
    [CCAsyncResponse]
    public String startTime;
    [CCAsyncResponse]
    public String endTime;

    public ItemExchangeInfo()
    {
        this.route = "game.itemHandler.itemExchangeInfo";
    }
}

public class ExchangeInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int id;
    [CCAsyncResponse]
    public ItemGroup exchangeGroup;
    [CCAsyncResponse]
    public ItemGroup itemGroup;
    /// <summary>
    /// -99 marks a count the reply did not fill, which keeps it distinct from a real zero.
    /// </summary>
    [CCAsyncResponse]
    public int exchangedCount = -99;
    [CCAsyncResponse]
    public int totalCount = -99;
}
