/*
 * Fetches the player's pata state from getPataMatchInfo. After the base sync, it mirrors layer,
 * maxLayer, serverCurrentTime, pataTimes and refreshCurrency into GM.current.playerClub. The other
 * response fields stay on this object.
 */
using System;
using UnityEngine;

/// <summary>
/// 获取帕塔赛事信息
/// </summary>
public class GetPataMatchInfo : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int layer;
    [CCAsyncResponse]
    public int maxLayer;
    [CCAsyncResponse]
    public int totalLayer;
    [CCAsyncResponse]
    public int strength;
    [CCAsyncResponse]
    public int matchCount;
    [CCAsyncResponse]
    public int freeNumber;
    [CCAsyncResponse]
    public int pataTimes;
    [CCAsyncResponse]
    public int pataBuyTimes;
    [CCAsyncResponse]
    public int refreshCurrency;
    [CCAsyncResponse]
    public int state;
    [CCAsyncResponse]
    public int[] layerGotRewards;
    [CCAsyncResponse]
    public ItemGroup[] layerRewardsInfo;
    [CCAsyncResponse]
    public ItemGroup[] layerRankRewardsInfo;
    /// <summary>
    /// Both DateTime fields start at CCObj.default_time, which is the value the sync compares
    /// against.
    /// </summary>
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;
    [CCAsyncResponse]
    public DateTime endTime = CCObj.default_time;

    public GetPataMatchInfo()
    {
        route = "game.pataMatchHandler.getPataMatchInfo";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21824))
        {
            IFix.WrappersManagerImpl.GetPatch(21824).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
        //以下部分数据在多个模块中有重复使用，一同从此处同步
        //当前关卡
        if (layer != -99)
        {
            // Each copy is guarded on its own: a -99 in one field skips only that assignment and
            // leaves the older playerClub value in place, while the other values still update.
            GM.current.playerClub.pataRank = layer;
        }
        //帕塔塔最高纪录层数
        if (maxLayer != -99)
        {
            GM.current.playerClub.pataRankMax = maxLayer;
        }
        //现在服务器时间
        if(serverCurrentTime != CCObj.default_time)
        {
            // Dates use CCObj.default_time as their marker instead of -99, so the server time is
            // overwritten only when it differs from that default.
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
        //免费次数
        if(pataTimes != -99)
        {
            GM.current.playerClub.pataTimes = pataTimes;
        }
        //刷新Token
        if(refreshCurrency != -99)
        {
            GM.current.playerClub.pataRefreshCurrency = refreshCurrency;
        }
    }
}
