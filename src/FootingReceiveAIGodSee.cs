/*
 * Runs the receiver straight to the ball's ground-level pass point, with no angle choice and no
 * touch animation. Once within 0.2 units it stops, sets LowReceiveAmount to 1 and idles until the
 * flight time minus hit time is spent. It then clears the flag and calls stopThisAi. Both loops
 * use the same abort checks as the angled receive, and every exit restores colliders, head IK,
 * root motion and animator values.
 */
using System.Collections;
using UnityEngine;

public class FootingReceiveAIGodSee : TakePassAI
{
    public FootingReceiveAIGodSee()
    {
        param = AnimatorParam.FootingReceive;
        // Adds to the base ratio instead of replacing it.
        ratio += 0.00411f;
        ballLeftTime = 0.18f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football ball = CoreGameManager.current.football;
        currentBaller.isHeadIKEnabled = true;
        currentBaller.lookTarget = ball.transform;
        currentBaller.setBodyColliderEnabled(false);
        // 初始化
        Vector3 finalTargetPosition = ball.passPosition;
        finalTargetPosition.y = 0;
        ball.needChangeVelicity = false;
        Vector3 destPosition = finalTargetPosition;
        destPosition.y = 0;
        // 处理后备时间和跑时间。球不算力到了原地。提前转身。
        float footBallTimeCost = ball.flyTime - CoreGameManager.current.getKineticElapsedtime();
        float waitinTimeCost = param.hitTime;
        float forwardTimeCost = footBallTimeCost - waitinTimeCost;
        if (CoreGameManager.current.isFlying())
            forwardTimeCost = footBallTimeCost;
        // 预备状态与球之间的距离
        currentMagnitude = 999999f;
        float forwardCostTime = 0;
        float magnitude = 0;
        // The arrival radius is 0.2 units, much tighter than the 1-unit radius of the angled
        // receive, because the player stands exactly on the pass point.
        while (!currentBaller.IsEnterArea(destPosition, 0.2f))
        {
            magnitude = currentBaller.disBetweenTwoPoints(ball.transform.position, finalTargetPosition);
            if ((currentBaller.stopAI) || 
                magnitude > currentMagnitude ||
                CoreGameManager.current.possessingBaller == currentBaller ||
                currentBaller != CoreGameManager.current.lastHoldingBaller ||
                forwardCostTime > forwardTimeCost ||
                CoreGameManager.current.notNormalGame()
                )
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(destPosition, currentBaller.getMaxVelocity(), destPosition);
            yield return new WaitForEndOfFrame();
            // 跟踪最近磁点，完成判断
            forwardCostTime += GM.current.deltaTime;
            currentMagnitude = magnitude;
        }
        // 预备状态已到 等待足球到达脚下 player已经到达
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        // 转换回跑动触球状态 此时速度已经为0 需要重新开始跑
        currentBaller.animator.SetInteger("LowReceiveAmount", 1);
        currentMagnitude = 999999f;
        // 计算等待时间 (跑动时间 - 已经等待的时间 )
        float waitingTime = forwardTimeCost - forwardCostTime;
        float costTime = 0;
        while (costTime <= waitingTime)
        {
            magnitude = currentBaller.disBetweenTwoPoints(ball.transform.position, finalTargetPosition);
            if ((currentBaller.stopAI) ||
                magnitude > currentMagnitude ||
                CoreGameManager.current.possessingBaller == currentBaller ||
                currentBaller != CoreGameManager.current.lastHoldingBaller ||
                forwardCostTime > forwardTimeCost ||
                CoreGameManager.current.notNormalGame()
                )
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            currentMagnitude = magnitude;
            costTime += GM.current.deltaTime;
        }
        currentBaller.animator.SetInteger("LowReceiveAmount", 0);
        // Ends by resetting state without playing a receive or calling executeEnd.
        stopThisAi(currentBaller);
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        CoreGameManager.current.football.shootStarting = false;
        currentBaller.animator.SetInteger("LowReceiveAmount", 0);
        CoreGameManager.current.receivingBaller = null;
        CoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isHeadIKEnabled = false;
    }
}
