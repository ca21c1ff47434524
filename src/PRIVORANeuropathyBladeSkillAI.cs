/*
 * Runs a shoot-while-holding skill as a coroutine. If the ball is in flight, the shooter first
 * moves to its pass position and waits out the remaining flight time. The shooter then faces goal,
 * freezes its rigidbody and plays a left or right shooting animation chosen from the aim point
 * given by getShootResult and getShootingPoint. The ball is placed at a fixed local offset, and
 * the shot fires once the foot anchor reaches it or the hit time passes. stopThisAi resets
 * velocity, colliders, rigidbody constraints and the shoot camera on every exit.
 */
using System.Collections;
using UnityEngine;
using IFix;

public class PRIVORANeuropathyBladeSkillAI : PRIVORAShootWhileHoldingAI
{
    public PRIVORANeuropathyBladeSkillAI()
    {
        // Assigned outright rather than derived from the inherited value.
        level = 200;
        ratio = 0.1118f;
        param = PRIVORAAnimatorParam.OuterFlying;
        type = DFCAIType.Initiative;
        // The animation names are OuterFlying's state name with an L or R suffix.
        leftShootAnimName = param.stateName + "L";
        rightShootAnimName = param.stateName + "R";
    }

    /// <summary>
    /// Left empty because execute plays the shooting animation itself once the aim side is known.
    /// </summary>
    protected override void beginAnimation(PRIVORABaller currentBaller)
    {
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        // Calls addBuffToBFromA with the opposing goalkeeper and the shooter when isShiZiHou holds
        // for that keeper.
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
        {
            PRIVORACoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
        }
        PRIVORACoreGameManager.current.football.isTapShootButton = true;
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        if (PRIVORACoreGameManager.current.isFlying())
        {
            Vector3 startPos = football.passPosition;
            // The remaining flight is the ball's total flyTime minus the kinetic time already
            // elapsed. For example, 1.2 s total with 0.5 s gone leaves 0.7 s to wait.
            var leftFlyTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
            var maxWaitTime = 0.0f;
            var enteredArea = false;
            while (maxWaitTime < leftFlyTime)
            {
                if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                maxWaitTime += CMM.current.deltaTime;
                // Runs toward the pass position at maximum velocity until within 0.2, then holds
                // there with a zero temporary velocity.
                if (!currentBaller.IsEnterArea(startPos, 0.2f))
                {
                    currentBaller.ForwardTo(startPos, currentBaller.getMaxVelocity(), startPos);
                }
                else
                {
                    if (!enteredArea)
                        currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);
                }
                yield return mms;
            }
            // Once the flight time is up, the wider 1.0 tolerance is checked a single time; a
            // shooter any farther away abandons the shot.
            if (!currentBaller.IsEnterArea(startPos, 1.0f))
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.resetTempVelocity();
            startPos = default;
        }
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        var soundEffId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffId);
        // FreezeAll keeps physics from moving the shooter during the animation; stopThisAi sets it
        // back to FreezeRotation.
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        PRIVORASaveType saveType = currentBaller.getShootResult();
        Vector3 aimPositon = currentBaller.getShootingPoint(saveType);
        // The aim's local x is relative to the baller, so the side choice is the same for both
        // attacking directions.
        bool left = currentBaller.transform.InverseTransformPoint(aimPositon).x < 0;
        float maxDis = 12f;
        var dis = currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        var isBigShot = false;
        // These three results mark a big shot: the forbid-steal time becomes 1 second and the shot
        // camera may open.
        if (saveType == PRIVORASaveType.HasPushed || saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1f;
            isBigShot = true;
        }
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        var actionName = left ? leftShootAnimName : rightShootAnimName;
        currentBaller.animator.Play(actionName, 0, 0.0f);
        currentBaller.animator.Update(0f);
        PRIVORACoreGameManager.current.stopKinetic();
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();
        // The left and right offsets mirror each other in x but differ in z (0.643 against 1.598),
        // so the ball starts further ahead for the right-side animation.
        var ballStartLocalPos = left ? new Vector3(-0.4250002f, 0.11f, 0.6430014f) : new Vector3(0.4250002f, 0.11f, 1.598f);
        football.transform.position = currentBaller.transform.TransformPoint(ballStartLocalPos);
        // Example: a GoalIn result with the ball 15 units from the goal centre exceeds maxDis 12
        // and opens the shot camera for teamA. Shots by the other team never open it.
        if (isBigShot && dis > maxDis && currentBaller.team == PRIVORACoreGameManager.current.teamA)
        {
            PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime;
            PRIVORACoreGameManager.current.openShootCamera(0.15f, 3);
        }
        onAnimationExecuting(currentBaller);
        var waitingTime = 0f;
        var ball = left ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
        // Waits until the chosen foot anchor is within 0.3 of the ball, but never longer than
        // hitTime, and shoots in either case.
        while (currentBaller.disBetweenTwoPoints(ball.position, football.transform.position) > 0.3f)
        {
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)//犯规有可能传球
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (waitingTime >= param.hitTime)
                break;
            waitingTime += CMM.current.deltaTime;
            yield return mms;
        }
        onBeforeRealExecute(currentBaller, null);
        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
        // The shot is launched only if the ball object is still active; otherwise the coroutine
        // just waits out the ending time.
        if (football.gameObject.activeSelf)
        {
            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            shootBallMoveing(currentBaller);
            currentBaller.shootBallByResult(saveType, aimPositon);
        }
        // Holds the animation for waitingTimeWhenEnding after the kick, leaving early only on
        // stopAI.
        var endWaitingTime = param.waitingTimeWhenEnding;
        while (endWaitingTime > 0f)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            endWaitingTime -= CMM.current.deltaTime;
            yield return mms;
        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Loads the grass effect and schedules the flight sound. When isSkillShenJingDao holds, a
    /// different sound set plays with a 0.0 delay instead of 0.2.
    /// </summary>
    protected override void shootBallMoveing(PRIVORABaller currentBaller)
    {
        PRIVORACoreGameManager.current.loadGrassFX();
        if (currentBaller.isSkillShenJingDao())
        {
            const string soundEffectName = "s34";
            CMM.current.playSoundEffectBackup2("Audio/skillAudio/" + soundEffectName);
            string mp3 = "1159";
            PRIVORACoreGameManager.current.ballFlyDelayTime(mp3, 0.0f, 0.5f);
        }
        else
        {
            string mp3 = "221_01";
            PRIVORACoreGameManager.current.ballFlyDelayTime(mp3, 0.2f, 0.5f);
        }
    }

    protected override Vector3 getFootballPos(PRIVORABaller currentBaller)
    {
        // A positive genDirData dir puts the ball 0.4 to the baller's left, and any other value
        // puts it to the right. For example, a positive dir gives the local point (-0.4, 0.11,
        // 0.3).
        var v = genDirData(currentBaller, PRIVORACoreGameManager.current.football).dir > 0 ? Vector3.left : Vector3.right;
        return currentBaller.transform.TransformPoint(Vector3.forward * 0.3f + Vector3.up * 0.11f + v * 0.4f);
    }

    /// <summary>
    /// Runs on every exit. Restoring FreezeRotation undoes the FreezeAll set in execute, and
    /// shootStarting is reset to false.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        endAnimation(currentBaller);
        currentBaller.resetTempVelocity();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (PRIVORACoreGameManager.current.needShowShootCamera)
        {
            PRIVORACoreGameManager.current.closeShootCamera();
        }
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        PRIVORACoreGameManager.current.football.shootStarting = false;
    }
}
