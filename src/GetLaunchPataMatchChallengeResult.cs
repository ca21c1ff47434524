/*
 * Sends a pata challenge's goals, insertId and homeDetailedResult to the
 * LaunchPataMatchChallengeResult route and receives ourRanking and up; its sync does only the base
 * work.
 */
using UnityEngine;
/// <summary>
/// 帕塔赛事挑战结果
/// </summary>
public class GetLaunchPataMatchChallengeResult : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int ourGoal;//开发确认可设0
    [CCAsyncRequest]
    public int enemyGoal;//开发确认可设0

    [CCAsyncResponse]
    public int ourRanking;//我方帕塔赛事等级
    [CCAsyncResponse]
    public int up;//提高层数

    [CCAsyncRequest]
    public int insertId;//挑战返回的比赛回合数据

    public MatchData our;//我方比赛回合数据，参考原来接口

    public MatchData their;//对方比赛回合数据，参考原来接口

    [CCAsyncRequest]
    public string homeDetailedResult;

    public GetLaunchPataMatchChallengeResult()
    {
        route = "game.pataMatchHandler.LaunchPataMatchChallengeResult";
        // our and their carry no request or response tag and are created here, so they are never
        // null on a new instance.
        our = new MatchData();
        their = new MatchData();
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21834))
        {
            IFix.WrappersManagerImpl.GetPatch(21834).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}
