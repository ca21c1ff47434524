/*
 * Keeps a goalkeeper turning to face the ball for as long as a pass is expected to fly, then stops
 * itself. It first runs the inherited reset, exePassive and initData steps, and it stops early if
 * play leaves the normal state or the baller's stopAI flag is set.
 */
using UnityEngine;

using System.Collections;

public class PRIVORAGoalKeeperWaitBallUnionReceiveAI : PRIVORAGoalKeeperShootBallUnionReceiveAI
{
    public PRIVORAGoalKeeperWaitBallUnionReceiveAI()
    {
        level++;
        ratio=0.7122333f;
        param = PRIVORAAnimatorParam.SidewaysCatchGround;
        priority = DFCAIPriority.Medium;
        paramFixTime = 0.25f;
    }

    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
        var keeper = currentBaller as PRIVORAGoalKeeper;
        reset();
        exePassive(keeper);
        initData(keeper);
        Vector3 ball_endPos = PRIVORACoreGameManager.current.football.passPosition;
        ball_endPos.y = 0;
        // The wait is the pass's flight time minus the kinetic time already elapsed, plus 0.5 s.
        // For example, a flight of 1.2 with 0.4 elapsed gives 1.3 s.
        ballFlyTime_ = PRIVORACoreGameManager.current.football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime() + 0.5f;
        while (ballFlyTime_ > 0)
        {
            if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI)
            {
                stopThisAi(keeper);
                yield break;
            }
            ballFlyTime_ -= CMM.current.deltaTime;
            keeper.RotateTo(ball.transform.position);
            yield return waitForEndOfFrame;
        }
        stopThisAi(keeper);
    }

}
