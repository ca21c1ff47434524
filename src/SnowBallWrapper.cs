/*
 * Declares the request objects for the snowball event, and each constructor sets the route of a
 * festival handler call. Fields marked CCAsyncResponse hold reply values, and fields marked
 * CCAsyncRequest belong to the request. SnowBallWrapper carries the event info and
 * SnowBallShootWrapper a shot with its id and crit value. The three smaller classes cover the
 * start, update and display calls, and only the display call declares a reply field, displayId.
 */
using System;

public class SnowBallWrapper : SyncToMemoryObject
{
    /// <summary>
    /// Several counters start at -99 and the two times at CCObj.default_time, and they keep these
    /// values until something assigns them.
    /// </summary>
    [CCAsyncResponse] public int state = -99;
    [CCAsyncResponse] public int snowBallState = -99;
    [CCAsyncResponse] public DateTime endTime = CCObj.default_time;
    [CCAsyncResponse] public DateTime serverCurrentTime = CCObj.default_time;
    [CCAsyncResponse] public int totalEnergy = -99;
    [CCAsyncResponse] public int currentEnergy = -99;
    [CCAsyncResponse] public ItemGroup itemGroup ;
    [CCAsyncResponse] public ItemGroup consumeItemGroup ;
    [CCAsyncResponse] public int totalNumber = -99;
    [CCAsyncResponse] public int freeRefreshNumber = -99;
    [CCAsyncResponse] public int freeDisplayNumber = -99;
    [CCAsyncResponse] public ItemGroup haveItemGroup;
    [CCAsyncResponse] public int refreshCurrency;
    [CCAsyncResponse] public int[] positions;

    [CCAsyncResponse] public int[] bestTableGotInfo;
    [CCAsyncResponse] public int freeNumber;
    [CCAsyncResponse] public int refreshTotalNumber;  
    [CCAsyncResponse] public int refreshSurplusNumber;
    [CCAsyncResponse] public int displayTotalNumber;
    [CCAsyncResponse] public int displaySurplusNumber;
    [CCAsyncResponse] public int displayDiamond;
    [CCAsyncResponse] public int critDiamond;
    [CCAsyncResponse] public int[] displayInfo;
    [CCAsyncResponse] public int minCrit;
    [CCAsyncResponse] public int maxCrit;
    [CCAsyncResponse] public int consumeOneDiamond;
    [CCAsyncResponse] public ItemGroup showItemGroup;

    public SnowBallWrapper()
    {
        route = "game.festivalHandler.getSnowBallInfo";
    }

    /// <summary>
    /// The override only calls base.syncToMemory and adds nothing to it.
    /// </summary>
    public override void syncToMemory()
    {
        
        base.syncToMemory();
    }
}

public class SnowBallShootWrapper : SyncToMemoryObject
{
    [CCAsyncResponse] public int isSuccess;
    [CCAsyncResponse] public ItemGroup itemGroup;
    [CCAsyncResponse] public int currentEnergy = -99;
    [CCAsyncResponse] public int paoma;
    /// <summary>
    /// shootId and crit are this class's only request fields, so the caller sets them before the
    /// call is sent.
    /// </summary>
    [CCAsyncRequest] public int shootId;
    [CCAsyncRequest] public int crit;

    public SnowBallShootWrapper()
    {
        route = "game.festivalHandler.getSnowBallShoot";
    }
    
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class startSnowBall : SyncToMemoryObject
{
    public startSnowBall()
    {
        route = "game.festivalHandler.startSnowBall";
    }
}

public class getSnowBallUpDate : SyncToMemoryObject
{
    public getSnowBallUpDate()
    {
        route = "game.festivalHandler.updateSnowBall";
    }
}

public class getDisplaySnowBall : SyncToMemoryObject
{
    [CCAsyncResponse] public int displayId;
    public getDisplaySnowBall()
    {
        route = "game.festivalHandler.displaySnowBall";
    }
}
