/*
 * Requests the draw-card discount activity for activityId over the route set in the constructor.
 * After the base sync it copies the all-discount flag and count into the player club; only
 * discountAll == 1 sets isDiscountAll, while -99, 0 and -1 all clear it.
 */
using UnityEngine;
using UniLinq;

public class DiscountedScoutWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public AsyncActivities[] steps; //阶梯活动

    [CCAsyncResponse]
    public string startTime; //阶梯活动

    [CCAsyncResponse]
    public string endTime; //阶梯活动

    [CCAsyncRequest]
    public int activityId; //阶梯活动抽卡

    [CCAsyncResponse]
    public int endTimeType; //[0]后面的endTime是startTile，[1]服务器当前时间

    [CCAsyncResponse]
    public int discountAll = -99;  //-1:不变 0:是全部折扣 1:特定折扣

    [CCAsyncResponse]
    public int discountAllCount = -99; //全部折扣的次数

    public DiscountedScoutWrapper()
    {
        route = "game.drawCardHandler.drawCardDiscountActivityInfo";
    }

    public override void syncToMemory ()
    {
        base.syncToMemory ();
        GM.current.playerClub.isDiscountAll = (discountAll == 1); //是否全部折扣
        GM.current.playerClub.discountAllCount = discountAllCount; //全部折扣次数
    }
}
