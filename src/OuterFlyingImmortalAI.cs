/*
 * Runs a different skill shot with its own animator parameter and left/right states, built from
 * param.stateName. If the ball is in flight, the run-in is the same as for other holding shots.
 * The player is then frozen facing goal and the outcome chosen, the kinetic motion is stopped and
 * the ball placed at an asymmetric side-dependent offset. The kick fires once the ball reaches the
 * chosen foot transform or hitTime has elapsed. Every exit of execute goes through stopThisAi,
 * which also closes the shot camera when needShowShootCamera is set.
 */
using System.Collections;
using UnityEngine;

public class OuterFlyingImmortalAI : ShootWhileHoldingAI
{
    public OuterFlyingImmortalAI()
    {
        // Plain assignments, so the inherited level and ratio are replaced rather than adjusted.
        level = 200;
        ratio = 0.1118f;
        param = AnimatorParam.OuterFlying;
        type = AIType.Initiative;
        // rqy is played when the shot point lies to the player's left, rqz otherwise.
        rqy = param.stateName + "L";
        rqz = param.stateName + "R";
    }

    /// <summary>
    /// Empty override, so any base-class call to beginAnimation does nothing for this skill.
    /// </summary>
    protected override void beginAnimation(Baller currentBaller)
    {
        
    }
    protected override IEnumerator execute(Baller currentBaller)
    {
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
        {
            CoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
        }


        CoreGameManager.current.football.isTapShootButton = true;
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }

        // Clears stopTickMoveTo before the run-in so the move-to ticking is not left suspended.
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
        var football = CoreGameManager.current.football;
        if (CoreGameManager.current.isFlying())
        {
            var shootBasePoint = football.passPosition;
            // Remaining flight time is total flyTime minus the kinetic time already elapsed; if it
            // is not positive, the loop is skipped.
            var maySetFlyTime = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
            //快接近传球球员时
            const float runCloseDis = 0.2f;
            float runTime = 0f;
            var haveMoveClose = false;
            //距离超过0.2米，跑向baller。在0.2米内，停止跑动
            while (runTime < maySetFlyTime)
            {
                if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                runTime += GM.current.deltaTime;
                if (!currentBaller.IsEnterArea(shootBasePoint, runCloseDis))
                {
                    currentBaller.ForwardTo(shootBasePoint,currentBaller.getMaxVelocity(),shootBasePoint);
                }
                else if (!haveMoveClose)
                {
                    currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);
                }
                yield return new WaitForEndOfFrame();
            }
            currentBaller.resetTempVelocity();
            shootBasePoint = default;
        }

        // Unlike the run-in, this zero velocity has no hold time and applies right as the shot
        // setup begins.
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

        var saveType = currentBaller.getShootResult();
        var shootPoint = currentBaller.getShootingPoint(saveType);
        var leftPos = currentBaller.transform.InverseTransformPoint(shootPoint);
        // Local x exactly zero counts as right.
        var isBallLeft= leftPos.x < 0;
        const float otherCloseDisLimit = 12f;
        var shootBallDis = currentBaller.
            disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        
        var isOtherClose = false;
        if (saveType == SaveType.HasPushed || saveType == SaveType.HasSaved || saveType == SaveType.GoalIn)
        {
            // Steal is forbidden for a second only on saved, pushed or goal results, which also
            // arm the camera check below.
            currentBaller.skillShootAIForbitStealTime = 1f;
            isOtherClose = true;
        }
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        var fullPathTemp = isBallLeft ? rqy : rqz;
        currentBaller.animator.Play(fullPathTemp,0,0);
        currentBaller.animator.Update(0);
        // Kinetic ball motion is stopped before the ball's rigidbody is cleared and the ball is
        // repositioned.
        CoreGameManager.current.stopKinetic();
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();
        // The two offsets are not mirror images: the right one sits further forward in z (1.598
        // against 0.643).
        var ballExPos = isBallLeft ? new Vector3(-0.4250002f, 0.11f, 0.6430014f) : new Vector3(0.4250002f, 0.11f, 1.598f);
        football.transform.position 
            = currentBaller.transform.TransformPoint(ballExPos);
        // Same gate as the other holding shots: qualifying result, more than 12 m from goal, team
        // A only.
        if (isOtherClose && shootBallDis > otherCloseDisLimit && currentBaller.team == CoreGameManager.current.teamA)
        {
            CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            CoreGameManager.current.AnimKeyTime = param.hitTime;
            CoreGameManager.current.openShootCamera(0.15f, 3f);
        }
        
        onAnimationExecuting(currentBaller);
        var elapseTime = 0f;
        // The foot-side transform the ball is measured against matches the side of the shot.
        var ballLoc = isBallLeft ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
        // Leaves as soon as the ball is within 0.3 of that transform or hitTime has elapsed,
        // whichever comes first. Fouls, Fouling, TrainGameBeforeStart or stopAI abort instead.
        while (currentBaller.disBetweenTwoPoints(ballLoc.position,football.transform.position) > 0.3f)
        {
            if (currentBaller.stopAI || CoreGameManager.current.matchState == MatchState.Fouls || CoreGameManager.current.matchState == MatchState.Fouling || CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            if (elapseTime < param.hitTime)
            {
                elapseTime += GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
                continue;
            }
            break;
        }
        
        onBeforeRealExecute(currentBaller,null);

        CoreGameManager.current.lastShootBaller = currentBaller;

        // 控制球有时候会被某球员截断，那么球就不会继续下来
        // 所以确保不是这种情况才执行
        if (football.gameObject.activeSelf)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            shootBallMoveing(currentBaller);
            currentBaller.shootBallByResult(saveType,shootPoint);
        }

        // Post-kick hold length comes from the animator param; only stopAI ends it early.
        float waitingTime = param.waitingTimeWhenEnding;
        while (waitingTime > 0f)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            waitingTime -= GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        stopThisAi(currentBaller);
    }

    protected override void shootBallMoveing(Baller currentBaller)
    {
        CoreGameManager.current.loadGrassFX();
        if (currentBaller.isMoDiBuff())
        {
            CoreGameManager.current.ballFlyDelayTime("1159",0,0.5f);
        }

        CoreGameManager.current.ballFlyDelayTime("221_01",0.2f, 0.5f);
    }
    /// <summary>
    /// Places the ball 0.3 forward and 0.11 up in local space, 0.4 to the left when dir &gt; 0 and
    /// 0.4 to the right otherwise. For example, dir 1 gives local (-0.4, 0.11, 0.3).
    /// </summary>
    protected override Vector3 getFootballPos(Baller currentBaller)
    {
        var dirData = genDirData(currentBaller, CoreGameManager.current.football);
        var localOffset = dirData.dir > 0 ? Vector3.left * 0.4f : Vector3.right * 0.4f;
        return currentBaller.transform.TransformPoint(Vector3.forward * 0.3f + Vector3.up * 0.11f + localOffset);
    }
    protected override void stopThisAi(Baller currentBaller)
    {
        endAnimation(currentBaller);
        currentBaller.resetTempVelocity();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.skillShootAIForbitStealTime = -1f;
        // Closes the shot camera only when needShowShootCamera reports it is showing.
        if (CoreGameManager.current.needShowShootCamera)
        {
            CoreGameManager.current.closeShootCamera();
        }

        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        CoreGameManager.current.football.shootStarting = false;
    }
}
