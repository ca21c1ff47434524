/*
 * Runs a scripted receive with no abort checks. The player runs to the pass point in fixed-update
 * steps and turns to the tick point. It keeps steering on the pass point while facing the ball
 * until the run budget is spent. It then plays the fixed FootReceiveR state, stops the ball's
 * kinetic motion, waits hit time plus end time and completes the touch. Time is stepped per fixed
 * update.
 */
using System;
using System.Collections;
using UnityEngine;

public class FootingReceiveAIGuide : TakePassAI
{
    public FootingReceiveAIGuide()
    {
        param = AnimatorParam.FootingReceive;
        ratio += 0.004f;
        ballLeftTime = 0.18f;
    }

    protected override float landPointY(Baller currentBaller)
    {
        // Gives the landing height as a fixed 0.1 regardless of the player.
        return 0.1f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football ball = CoreGameManager.current.football;
        Vector3 ballPassPosition = ball.passPosition;
        Vector3 finalTargetPosition = ballPassPosition;
        finalTargetPosition.y = 0;
        ball.needChangeVelicity = false;
        // 处理后备时间和跑时间。球不算力到了原地。提前转身。
        float footBallTimeCost = ball.flyTime - CoreGameManager.current.getKineticElapsedtime();
        float waitinTimeCost = param.hitTime;
        // Unlike the other receives, isFlying is not checked, so hit time is always reserved.
        float forwardTimeCost = footBallTimeCost - waitinTimeCost;
        // 预备状态与球之间的距离
        currentMagnitude = 999999f;
        float forwardCostTime = 0;

        // Loops until within 0.2 units of the pass point, with no stop, possession or game-state
        // checks.
        while (!currentBaller.IsEnterArea(finalTargetPosition, 0.2f))
        {
            currentBaller.ForwardTo(finalTargetPosition, currentBaller.getMaxVelocity(), finalTargetPosition);
            yield return new WaitForFixedUpdate();
            // 跟踪最近磁点，完成判断
            forwardCostTime += GM.current.fixedDeltaTime;
        }

        currentBaller.TurnToAtOnce(ball.tickPosition);
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentMagnitude = 999999f;
        // The body collider is disabled only once the player has arrived.
        currentBaller.setBodyColliderEnabled(false);
        float waitingTime = forwardTimeCost - forwardCostTime;
        float costTime = 0;
        while (costTime <= waitingTime)
        {
            // The player holds the pass point while its facing target is the ball's live position.
            currentBaller.ForwardTo(finalTargetPosition, currentBaller.getMaxVelocity(), CoreGameManager.current.football.transform.position);
            yield return new WaitForFixedUpdate();
            costTime += GM.current.fixedDeltaTime;
        }

        // Random.Range with integer bounds excludes the upper bound, so rn is 1 or 2.
        int rn = UnityEngine.Random.Range(1, 3);
        CMM.current.soundEffect.volume = 1;
        if (rn == 1)
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        else
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        caculateReceiveBallSuccessRate(currentBaller);
        string stateName = "FootReceiveR";
        currentBaller.isHeadIKEnabled = false;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, 0);
        currentBaller.animator.Play(stateName, 0, 0);
        currentBaller.animator.Update(0);
        CoreGameManager.current.stopKinetic();
        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }
        CoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, stateName);
        float waitingCost = 0;
        // Hit time and end time are waited as one block before the touch completes.
        float endTime = param.hitTime + param.waitingTimeWhenEnding;
        while (waitingCost <= endTime)
        {
            waitingCost += GM.current.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        // Marks the receive as kicked before onBeforeRealExecute and executeEnd run.
        isKickWhenExecute = true;
        onBeforeRealExecute(currentBaller, null);
        executeEnd(currentBaller, ball);
        stopThisAi(currentBaller);
        if (currentBaller == CoreGameManager.current.lastHoldingBaller)
            ball.setColliderEnabled(false);
    }

    /// <summary>
    /// Unlike the other receives, this reset leaves shootStarting, head IK and LowReceiveAmount
    /// untouched.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        CoreGameManager.current.receivingBaller = null;
        CoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
    }
}
