/*
 * Keeps a goalkeeper turned toward the incoming ball for the rest of its flight, using the
 * shoot-receive base setup with a sideways ground catch animation, and stops early if play leaves
 * normal or stopAI is set.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// for Goalkeeper
/// </summary>
public class GoalKeeperWaitBallUnionReceiveAI : GoalKeeperShootBallUnionReceiveAI
{
    public GoalKeeperWaitBallUnionReceiveAI()
    {
        level += 1;
        ratio = 0.7122333f;
        param = AnimatorParam.SidewaysCatchGround;
        priority=AIPriority.Medium;
        paramFixTime=0.25f;
    }
    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        GoalKeeper keeper = currentBaller as GoalKeeper;

        reset();
        exePassive(keeper);
        initData(keeper);

        // Remaining wait is the ball's flight time minus elapsed kinetic time plus half a second;
        // a 2.0 s flight with 1.2 s elapsed gives 1.3 s.
        ballFlyTime_ = CoreGameManager.current.football.flyTime - CoreGameManager.current.getKineticElapsedtime() +0.5f;
        while (ballFlyTime_ > 0)
        {
            if (CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI)
            {
                stopThisAi(keeper);
                yield break;
            }
            ballFlyTime_-= GM.current.deltaTime;
            keeper.RotateTo(football.transform.position);
            yield return new WaitForEndOfFrame();
        }

        stopThisAi(keeper);
    }
}
