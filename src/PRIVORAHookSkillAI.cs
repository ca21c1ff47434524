/*
 * Runs a heading skill for a player receiving a pass. The player runs to the pass landing point on
 * the ground plane, then waits until only the animation's hit time is left in the ball's flight.
 * It then plays a mirrored heading animation and, at the hit frame, puts the ball on the head and
 * shoots it with a save result chosen in advance. Every phase checks each frame for lost control,
 * a stopped AI or an abnormal game, and ends through stopThisAi. That method returns the player to
 * a run pose, runs the base cleanup and closes the head-shot camera.
 */
using UnityEngine;
using System.Collections;

public class PRIVORAHookSkillAI : PRIVORAHeadingShootSkillAI
{
    public PRIVORAHookSkillAI():base()
    {
		// Adds a fixed amount to whatever ratio the base constructor set, rather than replacing
		// it.
		ratio = base.ratio + 0.302f;
        param = PRIVORAAnimatorParam.SkillHook;
        landPointY = 1.5f;
    }
    protected override PRIVORAAnimatorParam getParam(Vector3 targetDirection)
    {
        return param;
    }
    /// <summary>
    /// Returns a point 1 unit beyond the shot point, on the side away from the goal centre, then
    /// moves it 0.6 units along the ball-to-player direction. Example: goal centre (0,0,50) and
    /// shot point (0,2,45) give outDirection (0,0,-1) and a base point of (0,0,44) before the 0.6
    /// back offset.
    /// </summary>
    protected override Vector3 getForwardPoint(PRIVORABaller currentBaller, Vector3 shootPoint)
    {
        Vector3 goalmouthCenterPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
        Vector3 v1 = new Vector3(goalmouthCenterPoint.x, 0, goalmouthCenterPoint.z);
        Vector3 v2 = new Vector3(shootPoint.x, 0, shootPoint.z);
        Vector3 outDirection = (v2 - v1).normalized;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        // This direction is not flattened, so a ball above or below the player tilts the back
        // offset.
        Vector3 selfDirection = (currentBaller.transform.position - football.tickPosition).normalized;
        float outDistance = 1;
        float backDistance = 0.6f;
        return (v2 + outDirection * outDistance + selfDirection * backDistance);
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        Vector3 passPosition = football.passPosition;

        Vector3 passPositionTemp = passPosition;
        passPositionTemp.y = 0;
        football.needChangeVelicity = false;
        // Flight time still remaining. Subtracting the animation's hit time gives the running
        // budget, so the header starts hitTime before the ball lands. Example: 1.5 s left with
        // hitTime 0.5 gives forwardTime 1.0.
        float flyTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
        param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
        float forwardTime = flyTime - param.hitTime;
        
        currentBaller.resetTempVelocity();
        // The huge start value keeps the "ball moving away" test from firing on the first frame.
        currentMagnitude = 999999f;
        float runedTime = 0;
        while (!currentBaller.IsEnterArea(passPositionTemp, 0.2f))
        {
            float m = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            // Aborts if the ball's distance to the landing point grew since the last frame, if
            // this player already possesses the ball, if another player became last holder, or if
            // the run took longer than its budget.
            if (m > currentMagnitude ||
                PRIVORACoreGameManager.current.possessingBaller == currentBaller ||
                currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller ||
                runedTime > forwardTime)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }

            currentBaller.ForwardTo(passPositionTemp, currentBaller.getMaxVelocity(), passPositionTemp);
            yield return mms;
            // Stores the distance measured before the yield, so the next frame compares against
            // it.
            currentMagnitude = m;
            runedTime += CMM.current.deltaTime;
        }
        Vector3 turnPoint = currentBaller.team.goalmouthCenterPoint;
        currentBaller.TurnToAtOnce(turnPoint);
        currentBaller.setTempVelocity(Vector3.zero);
        currentMagnitude = 999999f;
        currentBaller.setBodyColliderEnabled(false);
        // The rest of the running budget. Example: forwardTime 1.0 with a 0.7 s run leaves 0.3 s
        // of standing wait.
        float waitTime = flyTime - param.hitTime - runedTime;
        float haveWaitTime = 0;
        while (haveWaitTime <= waitTime)
        {
            float m = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            if (m > currentMagnitude ||
                PRIVORACoreGameManager.current.possessingBaller == currentBaller ||
                currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller ||
                runedTime > forwardTime)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }

			yield return mms;
            currentMagnitude = m;
            haveWaitTime += CMM.current.deltaTime;
        }
        playSoundAndFXEffect(currentBaller);
        // A steal from the last holding player cancels the actual ball contact, but the animation
        // still plays.
        if (currentBaller.isLastHoldingBallerStealed)
        {
            isKickWhenExecute = false;
        }
        else
        {
            isKickWhenExecute = true;
        }
        PRIVORASaveType saveType = currentBaller.getHeadShootResult();
        if (isKickWhenExecute)
        {
            // The close-up camera opens only for team A, and only when the shot reaches the keeper
            // or the goal. Its key time runs 0.5 s past the hit.
            if (saveType == PRIVORASaveType.HasPushed || saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.GoalIn)
            {
                if (currentBaller.team == PRIVORACoreGameManager.current.teamA)
                {
                    PRIVORACoreGameManager.current.playAnimKeyTime = true;
                    PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime + 0.5f;
                    PRIVORACoreGameManager.current.openHeadShootCamera(false);
                }
            }
        }
        currentBaller.useRootMotionBySkill = true;
        // The "R" variant is chosen when the ball is on the player's local left (negative x), and
        // "L" otherwise.
        bool isNegatve = currentBaller.transform.InverseTransformPoint(football.transform.position).x < 0;
        string stateName = param.stateName + (isNegatve ? "R" : "L");
        currentBaller.animator.Play(stateName, 0, 0.0f);
        // Updating with zero time applies the new state in this frame, before the first yield.
        currentBaller.animator.Update(0);
         
        float playedTime = 0;
        while (playedTime < param.hitTime)
        {
            playedTime += CMM.current.deltaTime;
            if (currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller ||
                currentBaller.stopAI ||
                PRIVORACoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return mms;
        }
        onBeforeRealExecute(currentBaller); 
        // At the hit frame the ball's kinetic flight stops and the ball is placed on the head. The
        // contact is counted as a successful pass, and headShootBall launches the ball using the
        // result chosen earlier.
        if (isKickWhenExecute)
        {
            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            currentBaller.isUseOtherSHootAudio = true;
            PRIVORACoreGameManager.current.stopKinetic();
            football.transform.position = currentBaller.ballHeadTranform.position;
            PRIVORACoreGameManager.current.showOrHideBallFx(true,"114");
            currentBaller.team.teamStatisticData.passSuccessNumber += 1;
            PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
            PRIVORACoreGameManager.current.football.setColliderEnabled(true);
            currentBaller.headShootBall(saveType);
            PRIVORACoreGameManager.current.football.isFx = true;
        }

        playedTime = 0;
        // Holds the ending pose for the configured time. This phase no longer checks ball
        // ownership.
        while (playedTime < param.waitingTimeWhenEnding)
        {
            playedTime += CMM.current.deltaTime;
            if (currentBaller.stopAI ||
                PRIVORACoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return mms;
        }
        stopThisAi(currentBaller);
    }

	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		// Forces the run-waiting state first, so the player leaves the heading pose before the
		// base cleanup runs.
		currentBaller.animator.Play ("Run6ForWaiting");
		currentBaller.animator.Update (0);
        base.stopThisAi(currentBaller);
        if (PRIVORACoreGameManager.current.needShowShootCamera)
        {
            PRIVORACoreGameManager.current.closeHeadShootCamera();
        }      
    }
}
