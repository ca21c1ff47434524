/*
 * Performs one card draw for drawCardId and merges the reply into GM.current.playerClub.
 * syncToMemory runs the base sync first and then applies each response field in turn. The three
 * reset times are kept only when set and not earlier than the stored value; otherwise the stored
 * value is reset to CCObj.default_time. The server time and the two draw lists are copied only
 * when present, while the guide counts are copied every time.
 */
using UnityEngine;
using System;
using UniLinq;

//*抽卡接口
public class DrawCardsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int drawCardId;
    //id表示抽卡类型（2=10钻石抽卡，4=500游戏币抽卡, 5=1000友情点10连抽，6=1000友情点抽卡）
    //返回结果为5、6时，id=28^42^323^33^22^4^5^76^34^2^3^54^6^67^8表示获得的物品及数量
    //不为30,31表示新得到的卡但已存在

    [CCAsyncResponse]
    public ItemGroup itemGroup; //恭喜获得花团

    [CCAsyncResponse]
    public int[] firstDrawList; //表示store表中id为1、3、4、6的抽卡首次抽卡，
    // 0表示已经抽卡但不是首次抽卡、1表示已经抽卡且为首次抽卡、2表示未抽卡，

    [CCAsyncResponse]
    public DrawTenTimesList[] drawTenTimesList; //表示是否点击过首次十连抽，0表示没有、1表示有

    [CCAsyncResponse]
    public DateTime nextFreeDiamondDrawTime = CCObj.default_time; //* 钻石免费抽卡刷新时间

    [CCAsyncResponse]
    public DateTime reAwardPayToFreeTime = CCObj.default_time; //1元抽卡奖励重置时间

    [CCAsyncResponse]
    public DateTime endPayToFreeTime = CCObj.default_time; //一元抽卡三次结束时间

    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time; //服务器当前时间

    [CCAsyncResponse]
    public int guideDrawCardCount = -99; //剩余次数

    [CCAsyncResponse]
    public int guideDrawCardTotalCount = -99; //总次数

    public DrawCardsWrapper ()
    {
        route = "game.drawCardHandler.drawCards";
    }

    public override void syncToMemory ()
    {
        base.syncToMemory ();
        // Example: stored 10:00 and reply 12:00 keeps 12:00. A reply of 09:00, or no time at all,
        // resets the club value to default_time instead of keeping the old time.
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
        // Written even when the reply omitted them, so the club then holds the -99 sentinel.
        GM.current.playerClub.guideDrawCardCount = guideDrawCardCount; //剩余次数
        GM.current.playerClub.guideDrawCardTotalCount = guideDrawCardTotalCount; //总次数
        // cards and items are inherited members, not declared here; a null value leaves the club's
        // previous addCards or addItems in place.
        if (cards != null) {
            GM.current.playerClub.addCards = cards; //获得球员
        }
        if (items != null) {
            GM.current.playerClub.addItems = items; //获得道具
        }
    }
}
