//梦境消息//查询俱乐部列表（响应）

public class getSocietyPreCupMatchChallengers : SyncToMemoryObject
{
    /// <summary>
    /// Guild qualifier opponent list. Only retChallenge, preCupMatchResult and societyId reach the
    /// save; the list itself is not copied.
    /// </summary>
    [CCAsyncResponse]
    public CupMatchGuildClub[] preCupMatchChallengersList; //匹配的俱乐部列表
    [CCAsyncResponse]
    public int matchingFlag = -99; //匹配状态标识： 1:匹配，2:已匹配可随机挑战
    [CCAsyncResponse]
    public CupMatchConditions retChallenge; //当前 挑战条件
    [CCAsyncResponse]
    public int rankPos = -99; //排名
    [CCAsyncResponse]
    public int[] preCupMatchResult; //预选赛成绩
    [CCAsyncRequest]
    public int matchId; //杯赛ID
    [CCAsyncResponse]
    public int societyId = -99; //公会Id

    /// <summary>
    /// The route name orders its words differently from the class name, so keep the route string as
    /// it is.
    /// </summary>
    public getSocietyPreCupMatchChallengers()
    {
        route = "game.societyCupMatchHandler.getPreSocietyCupMatchChallengers";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
        //当前 挑战条件
        if (retChallenge != null)
        {
            GM.current.playerClub.retChallenge = retChallenge;
        }
        //预选赛成绩
        if (preCupMatchResult != null)
        {
            GM.current.playerClub.preCupMatchResult = preCupMatchResult;
        }
        // Copied only when present; a response lacking societyId keeps the saved id.
        if (societyId != -99)
        {
            GM.current.playerClub.societyId = societyId;
        }
    }

}

/// <summary>
/// One matchable club entry in the guild qualifier list. locking 1 means unlocked and 2 means
/// locked.
/// </summary>
public class CupMatchGuildClub : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int id = -99; //俱乐部ID
    [CCAsyncResponse]
    public int locking = -99; //上锁状态 1:未上锁，2：已上锁
    [CCAsyncResponse]
    public int societyAreaId = -99; //公司区
    [CCAsyncResponse]
    public int societyId = -99; //公司ID
    [CCAsyncResponse]
    public string societyName; //公司名
    [CCAsyncResponse]
    public HighestClubInfo highestClubInfo; //最强俱乐部
    [CCAsyncResponse]
    public ItemGroup moneyRequires; //需求的点券数
}

/// <summary>
/// Summary of a society's strongest club. coachId defaults to 1 rather than -99, so a missing coach
/// reads as coach 1.
/// </summary>
public class HighestClubInfo : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int borderId = -99; //边框Id
    [CCAsyncResponse]
    public int badgeId = -99; //徽命Id
    [CCAsyncResponse]
    public int clubAreaId = -99; //俱乐部区
    [CCAsyncResponse]
    public string clubAreaName; //俱乐部区名称
    [CCAsyncResponse]
    public int clubId = -99; //俱乐部Id
    [CCAsyncResponse]
    public string name; //俱乐部名称
    [CCAsyncResponse]
    public int strength = -99; //力量
    [CCAsyncResponse]
    public int npc = -99; //球队Id
    [CCAsyncResponse]
    public int clothId = -99; //球衣Id
    [CCAsyncResponse]
    public int coachId = 1; //主教练Id
}
