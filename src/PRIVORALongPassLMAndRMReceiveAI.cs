/*
 * A long-pass receive variant in which the receiver runs at full speed to a point 10 units ahead
 * toward the other team's goal line, ending when he is within 1 unit of it. It aborts early if the
 * AI is stopped, he already possesses the ball, he stops being the last holder, or play is not
 * normal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 球在空中飞时接球的AI【球员启动接球的AI(主动的)】【长传双边】
/// </summary>
public class PRIVORALongPassLMAndRMReceiveAI : PRIVORATakePassAI
{
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    public PRIVORALongPassLMAndRMReceiveAI()
    {
        this.param = PRIVORAAnimatorParam.FootingReceive;
        this.ratio += 0.0041f;
        this.ballLeftTime = 0.18f;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        currentBaller.resetTempVelocity(0.0f, 0.0f);
        // The target keeps the receiver's own x, so for a baller at ground level the run is
        // straight along z. For a baller at z = 5 and a goal centre at z = 50, toward is (0,0,45)
        // and endPoint lies at z = 15.
        Vector3 toward = new Vector3(currentBaller.transform.position.x, 0.0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - currentBaller.transform.position; //预判终点
        Vector3 endPoint = currentBaller.transform.position + toward.normalized * 10;
        while (!currentBaller.IsEnterArea(endPoint, 1f))
        {
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller == currentBaller || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || PRIVORACoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(endPoint, currentBaller.getMaxVelocity(), endPoint);
            yield return this.waitForEndOfFrame;
        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// 停止这个AI的方法
    /// </summary>
    /// <param name="currentBaller"></param>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        // This replaces the parent's stop without calling it, so only the shoot flag and the
        // receiving baller are cleared here.
        PRIVORACoreGameManager.current.football.shootStarting = false;
        PRIVORACoreGameManager.current.receivingBaller = null;
    }
}
