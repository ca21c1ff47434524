/*
 * Reports a world boss match to launchWorldBossChallengeResult with two goal values and discard,
 * receives score and addExp, and does only the base sync.
 */
using UnityEngine;

/// <summary>
/// 发起世界Boss战结果
/// </summary>
public class LaunchWorldBossChallengeResult : SyncToMemoryObject {
    [CCAsyncRequest]
    public int goal0;//test:需要此参数

    [CCAsyncRequest]
    public int goal1;//test：需要此参数

    public MatchData our;
    public MatchData their;

    [CCAsyncResponse]
    public int score;//积分

    [CCAsyncResponse]
    public int addExp;//经验

    [CCAsyncRequest]
    public int discard = 0;//默认传0

    public LaunchWorldBossChallengeResult()
    {
        route = "game.societyBossHandler.launchWorldBossChallengeResult";
        // our and their carry no request or response tag and are created here, so they are never
        // null on a new instance.
        our = new MatchData();
        their = new MatchData();
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21823))
        {
            IFix.WrappersManagerImpl.GetPatch(21823).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}
