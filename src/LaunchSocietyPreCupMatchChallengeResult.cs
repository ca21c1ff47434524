//梦境消息//提交公会预选赛挑战结果（请求）

public class LaunchSocietyPreCupMatchChallengeResult : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int ourGoal; //己方进球数
    [CCAsyncRequest]
    public int enemyGoal; //对方进球数	
    [CCAsyncRequest]
    public int insertId; //插入Id
    /// <summary>
    /// our and their carry no request or response attribute, unlike ourGoal, enemyGoal and
    /// resultDetail.
    /// </summary>
    public MatchData our; //主队比赛数据	
    public MatchData their; //客队比赛数据	
    [CCAsyncRequest]
    public string resultDetail; //战斗信息	
    [CCAsyncRequest]
    public int matchId; //杯赛Id	

    public LaunchSocietyPreCupMatchChallengeResult()
    {
        route = "game.societyCupMatchHandler.LaunchPreSocietyCupMatchChallengeResult";
        // Both sides start as empty MatchData so they are non-null before being filled.
        our = new MatchData();
        their = new MatchData();
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
/// <summary>
/// The base constructor runs first, so route is replaced by the supplement handler and fresh
/// MatchData objects replace the base's.
/// </summary>
public class SupplementLaunchSocietyPreCupMatchChallengeResult : LaunchSocietyPreCupMatchChallengeResult
{
    public SupplementLaunchSocietyPreCupMatchChallengeResult()
    {
        route = "game.societyCupMatchHandler.supplementLaunchPreSocietyCupMatchChallengeResult";
        our = new MatchData();
        their = new MatchData();
    }
}
