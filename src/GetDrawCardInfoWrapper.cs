/*
 * Fetches the player's draw-card state and merges it into GM.current.playerClub after the base
 * sync. The three reset times and discountEndTime share one rule: a value is kept when it is set
 * and not earlier than the stored one; otherwise the stored value is reset to CCObj.default_time.
 * The server time is copied when set, and the first-draw, ten-draw and step arrays are copied when
 * present. teamCardShowLevel is copied when it is not -99, and the all-discount flag and count are
 * always written.
 */
using UnityEngine;
using System;
using UniLinq;

//*获得抽卡信息接口
public class GetDrawCardInfoWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int[] firstDrawList; //表示store表中id为1、3、4、6的抽卡首次抽卡，
    // 0表示已经抽卡但不是首次抽卡、1表示已经抽卡且为首次抽卡、2表示未抽卡，
    // id=1表示100钻石、id=3表示10钻石、id=4表示500游戏币、id=6表示1000友情点

    [CCAsyncResponse]
    public ListAndExpireTime[] drawCardList; //抽卡池列表 id表示store里的抽卡类型id，value表示抽中的卡id

    [CCAsyncResponse]
    public DrawTenTimesList[] drawTenTimesList; //表示是否点击过首次十连抽，0表示没有、1表示有

    [CCAsyncResponse]
    public AsyncActivities[] steps; //是阶梯活动，必有两条数据，分别表示钻石，游戏币抽卡的活动信息
    //id表示抽卡的类型（1=100钻石10连抽，2=10钻石抽卡，3=500游戏币10连抽，4=500游戏币抽卡，5=1000友情点10连抽，6=1000友情点抽卡）
    //times表示已经抽取的次数
    //currentStep表示当前的阶梯
    //nextStep表示下次折扣的开始次数
    //rate表示当前的折扣比率，按折扣计费，需进行相应处理，例如：0.5表示使用此价格5折消费。

    [CCAsyncResponse]
    public DateTime nextFreeDiamondDrawTime = CCObj.default_time; //* 钻石免费抽卡刷新时间

    [CCAsyncResponse]
    public DateTime reAwardPayToFreeTime = CCObj.default_time; //1元抽卡奖励重置时间

    [CCAsyncResponse]
    public DateTime endPayToFreeTime = CCObj.default_time; //一元抽卡三次结束时间

    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time; //服务器当前时间

    [CCAsyncResponse]
    public int discountAll = -99;  //-1:不变 0:是全部折扣 1:特定折扣

    [CCAsyncResponse]
    public int discountAllCount = -99; //全部折扣的次数

    [CCAsyncResponse]
    public DateTime discountEndTime = CCObj.default_time;

    [CCAsyncResponse]
    public int teamCardShowLevel = -99; //*队卡池显示条件

    public GetDrawCardInfoWrapper ()
    {
        route = "game.drawCardHandler.getDrawCardInfo";
    }

    public override void syncToMemory ()
    {
        base.syncToMemory ();
        // Example: stored 10:00 and reply 12:00 keeps 12:00. A reply of 09:00, or a missing time,
        // resets the club value to default_time, so an omitted field clears the old time rather
        // than keeping it.
        if (nextFreeDiamondDrawTime > CCObj.default_time && nextFreeDiamondDrawTime >= GM.current.playerClub.nextFreeDiamondDrawTime) {
            GM.current.playerClub.nextFreeDiamondDrawTime = nextFreeDiamondDrawTime;
        } else {
            GM.current.playerClub.nextFreeDiamondDrawTime = CCObj.default_time;
        }
        if (reAwardPayToFreeTime > CCObj.default_time && reAwardPayToFreeTime >= GM.current.playerClub.reAwardPayToFreeTime) {
            GM.current.playerClub.reAwardPayToFreeTime = reAwardPayToFreeTime;
        } else {
            GM.current.playerClub.reAwardPayToFreeTime = CCObj.default_time;
        }
        if (endPayToFreeTime > CCObj.default_time && endPayToFreeTime >= GM.current.playerClub.endPayToFreeTime) {
            GM.current.playerClub.endPayToFreeTime = endPayToFreeTime;
        } else {
            GM.current.playerClub.endPayToFreeTime = CCObj.default_time;
        }
        if (serverCurrentTime != CCObj.default_time) {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
        if (firstDrawList != null) {
            GM.current.playerClub.firstDrawList = firstDrawList;
        }
        if (drawTenTimesList != null) {
            GM.current.playerClub.drawTenTimesList = drawTenTimesList;
        }
        if (steps != null) {
            GM.current.playerClub.steps = steps;
        }
        if (discountEndTime > CCObj.default_time && discountEndTime >= GM.current.playerClub.discountEndTime) {
            GM.current.playerClub.discountEndTime = discountEndTime;
        } else {
            GM.current.playerClub.discountEndTime = CCObj.default_time;
        }
        // -99 is the unset default, so an omitted value keeps the club's previous level.
        if (teamCardShowLevel != -99) {
            GM.current.playerClub.teamCardShowLevel = teamCardShowLevel;
        }
        // Only 1 counts as all-discount; 0, -1 and the -99 default all set false. The count is
        // written even when it is still -99.
        GM.current.playerClub.isDiscountAll = (discountAll == 1); //是否全部折扣
        GM.current.playerClub.discountAllCount = discountAllCount; //全部折扣次数
    }
}
