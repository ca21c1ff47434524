/*
 * Fetches shop-discount activity info for activityId: start and end times as strings,
 * awardStartIndex, and the ShopBoardType shopType.
 */
using System;

public class ShopDiscountActivityInfo : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public String startTime;
    [CCAsyncResponse]
    public String endTime;
    [CCAsyncResponse]
    public int awardStartIndex;
    [CCAsyncResponse]
    public ShopBoardType shopType;

    public ShopDiscountActivityInfo()
    {
        this.route = "game.shopHandler.shopDiscountActivityInfo";
    }
}
