/*
 * Fetches guild match score rankings from guildMatchScoreRank: the player's own round and season
 * entries plus the full round and season lists. The sync does only the base work.
 */
using UnityEngine;

public class GuildMatchScoreRankWrapper : SyncToMemoryObject {
    [CCAsyncResponse]
    public RoundGuildMatchRank myRoundScoreRank;

    [CCAsyncResponse]
    public SeasonGuildMatchRank mySeasonScoreRank;

    [CCAsyncResponse]
    public RoundGuildMatchRank[] roundRankList;

    [CCAsyncResponse]
    public SeasonGuildMatchRank[] seasonRankList;

    public GuildMatchScoreRankWrapper()
    {
        route = "game.societyHandler.guildMatchScoreRank";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21819))
        {
            IFix.WrappersManagerImpl.GetPatch(21819).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}


/// <summary>
/// Holds the shared rank fields. RoundGuildMatchRank adds win, lose, draw and ball counts, and
/// SeasonGuildMatchRank adds four per-match scores, so each list entry carries these base fields
/// plus its own set.
/// </summary>
public class GuildMatchRank : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int rank;//排名

    [CCAsyncResponse]
    public int supportClubId;//战队id

    [CCAsyncResponse]
    public int areaId;//国家ID

    [CCAsyncResponse]
    public int grade;//段位

    [CCAsyncResponse]
    public int score;//分数

    [CCAsyncResponse]
    public string guildName = string.Empty;//公会名称

    /// <summary>
    /// teamId and both strings have set defaults (-99 and string.Empty), while the other ints start
    /// at 0.
    /// </summary>
    [CCAsyncResponse]
    public int teamId = -99;//联赛级别 0:初级 1：中级 2：高级

    [CCAsyncResponse]
    public string server = string.Empty;//服务器名
}

public class RoundGuildMatchRank : GuildMatchRank
{
    [CCAsyncResponse]
    public int win;//胜场

    [CCAsyncResponse]
    public int lose;//负场数量

    [CCAsyncResponse]
    public int draw;//平场

    [CCAsyncResponse]
    public int ball;//进球数
}
public class SeasonGuildMatchRank : GuildMatchRank
{
    [CCAsyncResponse]
    public int oneScore;//比赛1得分

    [CCAsyncResponse]
    public int twoScore;//比赛2得分

    [CCAsyncResponse]
    public int threeScore;//比赛3得分

    [CCAsyncResponse]
    public int fourScore;//比赛4得分
}
