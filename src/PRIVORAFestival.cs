/*
 * Covers a lots activity. The info call returns state, a time window and drawLotsItemId, and the
 * draw call returns an item group. The use call sends an itemId and, like the buff query, returns
 * a PRIVORALotBuffInfo plus a server time. In syncToMemory, the use and buff wrappers both copy
 * serverCurrentTime into the current player club only when it differs from
 * PRIVORAObj.default_time.
 */
using System;

/// <summary>
/// 获取抽签活动信息 Request
/// Route:game.festivalHandler.drawLotsInfo
/// AuthedController:YES
/// </summary>
public class PRIVORADrawLotsInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int activityId;
    [PRIVORAAsyncResponse]
    public int state;
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncResponse]
    public int drawLotsItemId;

    public PRIVORADrawLotsInfoWrapper()
    {
        route = "game.festivalHandler.drawLotsInfo";
    }
}

/// <summary>
/// 抽签 Request
/// Route:game.festivalHandler.drawLots
/// AuthedController:YES
/// </summary>
public class PRIVORADrawLotsWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public PRIVORADrawLotsWrapper()
    {
        route = "game.festivalHandler.drawLots";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// 使用签 Request
/// Route:game.festivalHandler.useLots
/// AuthedController:YES
/// </summary>
public class PRIVORAUseLotsWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int itemId;
    [PRIVORAAsyncResponse]
    public PRIVORALotBuffInfo lotsBuff;
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    public PRIVORAUseLotsWrapper()
    {
        route = "game.festivalHandler.useLots";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // The field starts at PRIVORAObj.default_time. So a response that never set it leaves the
        // club's stored time untouched instead of overwriting it with that marker.
        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
        }
    }
}

/// <summary>
/// 获取签的加成 Request
/// Route:game.festivalHandler.getLotsBuff
/// AuthedController:YES
/// </summary>
public class PRIVORAGetLotsBuffWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORALotBuffInfo lotsBuff;
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    public PRIVORAGetLotsBuffWrapper()
    {
        route = "game.festivalHandler.getLotsBuff";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
        }
    }
}

public class PRIVORALotBuffInfo : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// Every field starts at a marker, either -99 or PRIVORAObj.default_time. So a lotsBuff field
    /// still holding its marker was never filled.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int itemId = -99;
    [PRIVORAAsyncResponse]
    public int propertyId = -99;
    [PRIVORAAsyncResponse]
    public DateTime startTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public DateTime endTime = PRIVORAObj.default_time;
}
