/*
 * Runs a ground-pass receive as a coroutine. It measures the angle between the receiver's run
 * toward the pass point and the ball's line through that point, and picks one of four receive
 * animations from it. The player then runs to the pass point and idles until the ball's remaining
 * flight time is spent. After that the ball's kinetic motion is stopped and a mirrored receive
 * state plays; after the hit time and end wait, the touch completes. Every wait loop exits through
 * stopThisAi, which undoes the head IK, collider, root motion and animator flags that execute
 * sets.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class FootingReceiveAI : TakePassAI
{
    /// <summary>
    /// Angle buckets from getReceiveAnimation: FRONT up to 45 degrees, SIDE45 up to 90, SIDE90 up
    /// to 135, SIDE135 up to 180.
    /// </summary>
    private enum AngleReceiveAnimation
    {
        FRONT,
        SIDE45,
        SIDE90,
        SIDE135
    }

    public FootingReceiveAI()
    {
        param = AnimatorParam.FootingReceive;
        // Adds to whatever ratio the base constructor left rather than replacing it.
        ratio += 0.004f;
        ballLeftTime = 0.18f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football ball = CoreGameManager.current.football;
        currentBaller.isHeadIKEnabled = true;
        currentBaller.lookTarget = ball.transform;
        // The body collider stays off for the whole receive; stopThisAi turns it back on at every
        // exit, including the normal end.
        currentBaller.setBodyColliderEnabled(false);
        // 初始化
        Vector3 ballTargetPosition = ball.tickPosition;
        Vector3 finalTargetPosition = ball.passPosition;
        // Heights are zeroed so every distance and angle below is measured on the ground plane.
        ballTargetPosition.y = 0;
        finalTargetPosition.y = 0;
        ball.needChangeVelicity = false;
        Vector3 ballTargetDirection = (finalTargetPosition - currentBaller.transform.position).normalized;
        // Example: receiver at the origin, pass point (0,0,10), tick point (10,0,10) gives runner
        // direction (0,0,1) and ball direction (1,0,0), so angleReceive is 90 and SIDE45 is
        // chosen.
        Vector3 ballDirection = (ballTargetPosition - finalTargetPosition).normalized;
        ballTargetDirection.y = 0; ballDirection.y = 0; // 有些状况下小数点带来的误差需要被处理
        float angleReceive = Vector3.Angle(ballTargetDirection, ballDirection);
        // When the tick and pass points are within 5 units, the direction between them is not used
        // and the receive falls back to FRONT.
        if (Vector3.Distance(ballTargetPosition, finalTargetPosition) <= 5) // 当tick点和pass 点想通时不计算角度
            angleReceive = 0;
        AngleReceiveAnimation anim = getReceiveAnimation(angleReceive);
        param = getParam(anim);
        // The turn angle is the part beyond the bucket's base angle: 100 degrees picks SIDE90 and
        // leaves 10, and 30 degrees picks FRONT and leaves 30.
        float turnAngle = getTurnAngle(angleReceive, anim);

        // 下预备足球转身角度
        currentBaller.TurnToAtOnce(finalTargetPosition);
        // The player is turned to the pass point first, so the local x of the tick point tells
        // which side of the run line it lies on.
        Vector3 localObjPos = currentBaller.transform.InverseTransformPoint(ballTargetPosition); // 将世界坐标系转化为自己的坐标系做判断
        bool isRight = localObjPos.x < 0;
        // A negative local x sets isRight and keeps the turn angle's sign; a positive x negates
        // it, mirroring the turn and the animation suffix.
        int lr = isRight ? 1 : -1;
        turnAngle *= lr;
        // forwardPoint是预备状态时跑动的最终位置
        Vector3 forwardPoint = CoreGameManager.current.getPointOnCircleByCenter(finalTargetPosition, ballTargetDirection, 3f,turnAngle);
        Vector3 realFinalTargetPosition = finalTargetPosition;
        realFinalTargetPosition.y = 0;
        getBallTargetPoint(anim, forwardPoint, finalTargetPosition);
        // 处理后备时间和跑时间。球不算力到了原地。提前转身。
        float footBallTimeCost = ball.flyTime - CoreGameManager.current.getKineticElapsedtime();
        float waitinTimeCost = param.hitTime;
        float forwardTimeCost = footBallTimeCost - waitinTimeCost;
        // When isFlying reports true, the whole remaining flight time is given to running and
        // idling, with no hit time reserved.
        if (CoreGameManager.current.isFlying())
            forwardTimeCost = footBallTimeCost;
        // 预备状态与球之间的距离
        currentMagnitude = 999999f;
        float forwardCostTime = 0;
        float magnitude = 0;
        // The player runs until within 1 unit of the pass point; running longer than
        // forwardTimeCost aborts.
        while (!currentBaller.IsEnterArea(realFinalTargetPosition, 1f))
        {
            magnitude = currentBaller.disBetweenTwoPoints(ball.transform.position, finalTargetPosition);
            if ( (currentBaller.stopAI) ||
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
            currentBaller.ForwardTo(realFinalTargetPosition, currentBaller.getMaxVelocity(), realFinalTargetPosition);
            yield return new WaitForEndOfFrame();
            // 跟踪最近磁点，完成判断
            forwardCostTime += GM.current.deltaTime;
            currentMagnitude = magnitude;
        }
        // 预备状态已到 等待足球到达脚下 player已经到达
        currentBaller.TurnToAtOnce(forwardPoint);
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        // 转换回跑动触球状态 此时速度已经为0 需要重新开始跑
        currentBaller.animator.SetInteger("LowReceiveAmount", 1);
        currentMagnitude = 999999f;
        // 计算等待时间 (预备时间 - 已经等待的时间 )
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
        onBeforeRealExecute(currentBaller, null);
        // The ball's kinetic motion must be stopped before the animation takes over; an error is
        // logged on every frame it keeps updating.
        CoreGameManager.current.stopKinetic();
        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForEndOfFrame();
        }
        string stateName = param.stateName;
        // The suffix is inverted for SIDE45: a right-side receive plays the L state there and the
        // R state for every other bucket.
        if (anim == AngleReceiveAnimation.SIDE45)
            stateName += isRight ? "L" : "R";
        else
            stateName += isRight ? "R" : "L";
        string stateRealName = stateName;
        CoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, stateRealName);
        currentBaller.isHeadIKEnabled = false;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, 0);
        // Playing at normalized time 0 and then calling Update(0) applies the first pose in this
        // same frame.
        currentBaller.animator.Play(stateRealName, 0, 0);
        currentBaller.animator.Update(0);
        float waitingCost = 0;
        float endTime = param.hitTime;
        // Waits hit time with only the stop, holder and game-state checks, since the ball has
        // already been stopped.
        while (waitingCost <= endTime)
        {
            if ( (currentBaller.stopAI) ||
                currentBaller != CoreGameManager.current.lastHoldingBaller ||
                CoreGameManager.current.notNormalGame()
                )
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            waitingCost += GM.current.deltaTime;
        }

        CMM.current.playCommentary("CardName/" + currentBaller.baseData.sound, 1);
        // A value of 1 picks the first kick sound; any other value picks the second.
        int rn = CCMath.RandaomA_B(1, 3);
        CMM.current.soundEffect.volume = 1;
        if (rn == 1)
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        else
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        // The success roll happens once hit time has passed; then the end wait runs before
        // executeEnd and the final stopThisAi.
        caculateReceiveBallSuccessRate(currentBaller);
        waitingCost = 0;
        endTime = param.waitingTimeWhenEnding;
        while (waitingCost <= endTime)
        {
            if ((currentBaller.stopAI) ||
                currentBaller != CoreGameManager.current.lastHoldingBaller ||
                CoreGameManager.current.notNormalGame()
                )
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            waitingCost += GM.current.deltaTime;
        }
        executeEnd(currentBaller, ball);
        stopThisAi(currentBaller);
        // The ball collider is switched off only if this player is still the last holder.
        if (currentBaller == CoreGameManager.current.lastHoldingBaller)
            ball.setColliderEnabled(false);
    }

    /// <summary>
    /// Maps each receive bucket to its animator parameters; any other value falls back to the front
    /// receive.
    /// </summary>
    private AnimatorParam getParam(AngleReceiveAnimation anim)
    {
        AnimatorParam p;
        if (anim == AngleReceiveAnimation.FRONT)
            p = AnimatorParam.FootReceiveFront;
        else if (anim == AngleReceiveAnimation.SIDE45)
            p = AnimatorParam.FootReceiveSide45;
        else if (anim == AngleReceiveAnimation.SIDE90)
            p = AnimatorParam.FootReceiveSide90;
        else if (anim == AngleReceiveAnimation.SIDE135)
            p = AnimatorParam.FootReceiveSide135;
        else
            p = AnimatorParam.FootReceiveFront;
        return p;
    }

    /// <summary>
    /// Pulls the point back along directionForward by 1.25 units for SIDE90 and 1.5 for SIDE135;
    /// the other buckets keep the pass position.
    /// </summary>
    private Vector3 getForwardPoint(AngleReceiveAnimation anim, Vector3 directionForward, Vector3 passPosition)
    {
        Vector3 forwardVector;
        if (anim == AngleReceiveAnimation.FRONT)
            forwardVector = passPosition;
        else if (anim == AngleReceiveAnimation.SIDE45)
            forwardVector = passPosition;
        else if (anim == AngleReceiveAnimation.SIDE90)
            forwardVector = passPosition + directionForward * -1.25f;
        else if (anim == AngleReceiveAnimation.SIDE135)
            forwardVector = passPosition + directionForward * -1.5f;
        else
            forwardVector = passPosition;
        return forwardVector;
    }

    /// <summary>
    /// Moves from the pass point toward nextForwardPosition by 1.25 units for SIDE90 and 1.5 for
    /// SIDE135; FRONT and SIDE45 keep the pass point.
    /// </summary>
    private Vector3 getBallTargetPoint(AngleReceiveAnimation anim, Vector3 nextForwardPosition, Vector3 passPosition)
    {
        Vector3 ballTargetPosition;
        Vector3 ballTargetDirection = (nextForwardPosition - passPosition).normalized;
        if (anim == AngleReceiveAnimation.FRONT)
            ballTargetPosition = passPosition;
        else if (anim == AngleReceiveAnimation.SIDE45)
            ballTargetPosition = passPosition;
        else if (anim == AngleReceiveAnimation.SIDE90)
            ballTargetPosition = passPosition + ballTargetDirection * 1.25f;
        else if (anim == AngleReceiveAnimation.SIDE135)
            ballTargetPosition = passPosition + ballTargetDirection * 1.5f;
        else
            ballTargetPosition = passPosition;
        return ballTargetPosition;
    }

    private AngleReceiveAnimation getReceiveAnimation(float angle)
    {
        AngleReceiveAnimation anim;
        // Vector3.Angle returns 0 to 180, so the final else is only a fallback to FRONT.
        if (angle <= 45)
            anim = AngleReceiveAnimation.FRONT;
        else if (angle <= 90)
            anim = AngleReceiveAnimation.SIDE45;
        else if (angle <= 135)
            anim = AngleReceiveAnimation.SIDE90;
        else if (angle <= 180)
            anim = AngleReceiveAnimation.SIDE135;
        else
            anim = AngleReceiveAnimation.FRONT;
        return anim;
    }

    private float getTurnAngle(float angle, AngleReceiveAnimation anim)
    {
        float turnAngle;
        if (anim == AngleReceiveAnimation.FRONT)
            turnAngle = 0;
        else if (anim == AngleReceiveAnimation.SIDE45)
            turnAngle = 45;
        else if(anim == AngleReceiveAnimation.SIDE90)
            turnAngle = 90;
        else if (anim == AngleReceiveAnimation.SIDE135)
            turnAngle = 135;
        else
            turnAngle = 0;
        return angle - turnAngle;
    }

    /// <summary>
    /// Resets every flag execute touches plus shared game state: shootStarting, receivingBaller,
    /// the ball animator, rotation freezing and temporary velocity.
    /// </summary>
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
