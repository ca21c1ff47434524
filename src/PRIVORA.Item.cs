/// <summary>
///兑换信息 Request
///Route:game.itemHandler.itemExchangeInfo
///AuthedController:YES
/// </summary>
public class PRIVORAItemExchangeInfo : PRIVORASyncToMemoryObject
{
    //Response
    [PRIVORAAsyncResponse]
    public PRIVORAExchangeInfo[] itemExchangeInfo;
    /// <summary>
    /// itemExchangeInfo holds one PRIVORAExchangeInfo per exchange, and all of them share the
    /// single start and end time below.
    /// </summary>
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;

    public PRIVORAItemExchangeInfo()
    {
        route = "game.itemHandler.itemExchangeInfo";
    }
}

/// <summary>
/// This is the element type of the array above, and it derives from PRIVORAAsyncNetEntity rather
/// than the sync object base.
/// </summary>
public class PRIVORAExchangeInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int id;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup exchangeGroup;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;
    /// <summary>
    /// Both counts start at -99, so -99 marks a count that nothing assigned, which is different
    /// from a real 0.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int exchangedCount = -99;
    [PRIVORAAsyncResponse]
    public int totalCount = -99;
}
/// <summary>
///兑换 Request
///Route:game.itemHandler.itemExchange
///AuthedController:YES
/// </summary>
public class PRIVORAItemExchange : PRIVORASyncToMemoryObject
{
    //Request
    [PRIVORAAsyncRequest]
    public int itemExchangeId;

    /// <summary>
    /// itemExchangeId is the only field; no response fields are declared.
    /// </summary>
    public PRIVORAItemExchange()
    {
        route = "game.itemHandler.itemExchange";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
