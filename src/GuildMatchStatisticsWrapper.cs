/*
 * Requests guild match statistics for a societyId and a teamId and receives one ClubStatisticsData
 * per club, each with separate home and guest StatisticsData totals. The sync does only the base
 * work.
 */
using UnityEngine;

/// <summary>
/// 联赛统计
/// </summary>
public class GuildMatchStatisticsWrapper : SyncToMemoryObject {
    /// <summary>
    /// Both request fields start at -99 until the caller sets them.
    /// </summary>
    [CCAsyncRequest]
    public int societyId = -99;//俱乐部Id

    [CCAsyncRequest]
    public int teamId = -99;//仅联赛可用   0 初级联赛区 ， 1 中级联赛区 ，2 高级联赛区

    [CCAsyncResponse]
    public ClubStatisticsData[] clubStatisticsData;

    public GuildMatchStatisticsWrapper()
    {
        route = "game.societyHandler.getSocietyMatchStatistics";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21818))
        {
            IFix.WrappersManagerImpl.GetPatch(21818).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }

}

public class ClubStatisticsData : CCAsyncNetEntity {
    /// <summary>
    /// home and guest have no initializer, so they stay null until they are filled.
    /// </summary>
    [CCAsyncResponse]
    public StatisticsData home;

    [CCAsyncResponse]
    public StatisticsData guest;

    [CCAsyncResponse]
    public int clubId = -99;//战队ID

    [CCAsyncResponse]
    public string clubName = string.Empty;//战队名
}

public class StatisticsData : CCAsyncNetEntity {
    [CCAsyncResponse]
    public int totalRace; // 所有比赛次数

    [CCAsyncResponse]
    public int race; // 比赛次数

    [CCAsyncResponse]
    public int win;  // 胜利次数

    [CCAsyncResponse]
    public int draw;  // 平局次数

    [CCAsyncResponse]
    public int lose;  // 失败次数

    [CCAsyncResponse]
    public int score;   // 冲刺联赛积分
}
