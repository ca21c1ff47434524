/*
 * Carries a player through a header shot at the opponent goal, made from an incoming pass. execute
 * runs the player to the ground point under football.passPosition, turns to the goal and waits
 * until the pass's remaining flight time matches the hit time of the heading animation. It then
 * asks the player for the shot result and, for team A, may open the head-shot camera. After that
 * it plays the animation and, at the hit frame, moves the ball to the head and calls
 * headShootBall. onBeforeRealExecute fires passive-skill triggers just before contact, and
 * stopThisAi ends every path. think returns false, so the AI never starts through that check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORAHeadingShootSkillAI : PRIVORAShootWhileHoldingAI
{
    protected float playSoundTime;
    
    /// <summary>
    /// Plays the sound whose id is stored on the player's first skill, taken from the skill audio
    /// folder.
    /// </summary>
    protected virtual void playSoundAndFXEffect(PRIVORABaller currentBaller)
    {
        string effect = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + effect.ToString());
    }
    

    protected UnityEngine.Vector3 lastFootBallPos = Vector3.zero;
    
    protected float landPointY = 2.4f;
	
	protected float currentMagnitude = 999999.0f;

	/// <summary>
	/// Also clears the steal flag and the shot-starting flag, so the next attempt starts fresh, and
	/// closes the head-shot camera if it is showing.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		PRIVORACoreGameManager.current.football.shootStarting = false;
		currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity();
		PRIVORACoreGameManager.current.receivingBaller = null;
		currentBaller.isLastHoldingBallerStealed = false;
		if (PRIVORACoreGameManager.current.needShowShootCamera)
		{
		    PRIVORACoreGameManager.current.closeHeadShootCamera();
		}
	}
	
	public PRIVORAHeadingShootSkillAI()
    {
        ratio = 1;
        level = 100;
        type = DFCAIType.Initiative;
        param = PRIVORAAnimatorParam.HeadingFace;
        // The priority is Immediately and the type is Initiative, set alongside the HeadingFace
        // default that execute replaces.
        priority = DFCAIPriority.Immediately;
		landPointY = 2.4f;
    }

    protected override bool think(PRIVORABaller currentBaller)
    {
        return false;
    }
    
    protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		var football = PRIVORACoreGameManager.current.football;
		// Targets the pass's planned landing point rather than a height query on the flight.
		var passPosition = football.passPosition;
		var flytargetPoint2 = passPosition;
		flytargetPoint2.y = 0;

		football.needChangeVelicity = false;
		// Remaining time of the planned pass flight, for example 1.2s planned with 0.5s elapsed
		// leaves 0.7s.
		var flyTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
		param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
		var waitForJump = flyTime - param.hitTime;
		currentBaller.resetTempVelocity();
		currentMagnitude = 999999.0f;
		var currentElapsedtime = 0.0f;
		while (!currentBaller.IsEnterArea(flytargetPoint2, 0.2f))
		{
            var magnitude = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            // Aborts if the ball moves away from the pass point, if this player already possesses
            // it, if another player became last holder, or if the run overran the jump deadline.
            if (magnitude > currentMagnitude || currentBaller == PRIVORACoreGameManager.current.possessingBaller || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || currentElapsedtime > waitForJump)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
			{
				stopThisAi(currentBaller);
				yield break;
			}

			currentBaller.ForwardTo(flytargetPoint2, currentBaller.getMaxVelocity(), flytargetPoint2);

			yield return mms;

			currentMagnitude = magnitude;
            currentElapsedtime += CMM.current.deltaTime;
		}


		var jumpTargetPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
		// Faces the goal at once, before the wait, so the jump starts already turned toward it.
		currentBaller.TurnToAtOnce(jumpTargetPos);
		currentBaller.setTempVelocity(Vector3.zero, 0.0f, 0.0f);

		currentMagnitude = 999999.0f;
        currentBaller.setBodyColliderEnabled(false);

        // Wait, so the hit frame meets the ball; unlike the run phase, the player isn't steered
        // here.
        var waitForExe = flyTime - param.hitTime - currentElapsedtime;
		var currentTimeForExe = 0.0f;
        while (currentTimeForExe <= waitForExe)
		{
		    var magnitude = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            if (magnitude > currentMagnitude || currentBaller == PRIVORACoreGameManager.current.possessingBaller || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || currentElapsedtime > waitForJump)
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

            currentMagnitude = magnitude;

            currentTimeForExe += CMM.current.deltaTime;
		}

		// The skill sound plays as the wait ends, before the animation starts.
		playSoundAndFXEffect(currentBaller);
		
		
		if ((!currentBaller.isLastHoldingBallerStealed))
		{
			isKickWhenExecute = true;
		}
		else
		{
			isKickWhenExecute = false;
		}
		
		// The result is fixed before the animation, so the camera choice below can depend on it.
		PRIVORASaveType result = currentBaller.getHeadShootResult();
		
		if(isKickWhenExecute)
	    {
	        // For team A shots that reach the keeper or go in, the key time is the hit time plus
	        // 0.5s; hitTime 0.3 gives 0.8.
	        if (result == PRIVORASaveType.HasPushed || result == PRIVORASaveType.HasSaved || result == PRIVORASaveType.GoalIn)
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
		// A negative local x puts the goal on the left and selects the "L" or "R" clip variant.
		bool isLeft = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0;
		string stateName = param.stateName + (isLeft ? "L" : "R");
		currentBaller.animator.Play(stateName, 0, 0f);
		currentBaller.animator.Update(0);
		currentTimeForExe = 0;
		
        // Only loss of last holder, stopAI or an abnormal game state stop the wait for the hit
        // frame.
        while (currentTimeForExe < param.hitTime)
		{
		    currentTimeForExe += CMM.current.deltaTime;
			if (currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
			{
				stopThisAi(currentBaller);
				yield break;
			}

			yield return mms;
		}

		onBeforeRealExecute(currentBaller, null);

		if (isKickWhenExecute)
		{
			// Stops the kinetic flight, moves the ball to the head contact point, counts a
			// successful pass for the team and records this player as shooter before headShootBall
			// applies the result.
			PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
			football.setColliderEnabled(true);
			currentBaller.isUseOtherSHootAudio = true;
			
			PRIVORACoreGameManager.current.stopKinetic();
			football.transform.position = currentBaller.ballHeadTranform.position;
			
			PRIVORACoreGameManager.current.showOrHideBallFx(true, "114");
			currentBaller.team.teamStatisticData.passSuccessNumber++;
            PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
            PRIVORACoreGameManager.current.football.setColliderEnabled(true);
            currentBaller.headShootBall(result);
            PRIVORACoreGameManager.current.football.isFx = true;
		}
		currentTimeForExe = 0;
		
		// Holds the player for the clip's tail before stopThisAi releases it.
		while (currentTimeForExe < param.waitingTimeWhenEnding)
		{
		    currentTimeForExe += CMM.current.deltaTime;
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
			{
				stopThisAi(currentBaller);
				yield break;
			}

			yield return mms;
		}

		stopThisAi(currentBaller);
	}

	protected override void onBeforeRealExecute(PRIVORABaller currentBaller, PRIVORABaller nextBaller)
	{
		// The base shooting trigger always fires; exactly one of the inside or outside goal-area
		// triggers follows.
		currentBaller.tryInvokingPassiveSkill("PRIVORAShootingAICondition");

		//if in goal area
		if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position)) {
			currentBaller.tryInvokingPassiveSkill("ShootingInGoalAreaAICondition");
		}
		//if out goal area
		if (!currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position)) {
			currentBaller.tryInvokingPassiveSkill("ShootingOutGoalAreaAICondition");
		}
		//If shoot flow
		if (PRIVORACoreGameManager.current.lastKickedBallerSecond != null) {
			if (PRIVORACoreGameManager.current.lastKickedBallerSecond.team == currentBaller.team) {
				if (Time.time - PRIVORACoreGameManager.current.lastKickedBallerSecondShootTime < 2) {
					currentBaller.tryInvokingPassiveSkill("ShootingFlowAICondition");
				}
			}
		}

		// Counts the other team's own players inside their goal area; 5 or more fire the
		// crowded-area trigger.
		var inGoalAreaAttackerCount = 0;
		for (int i = 0, len = currentBaller.theOtherTeam.ballers.Length; i < len; i++) {
			if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.theOtherTeam.ballers[i].transform.position)) {
				inGoalAreaAttackerCount ++;
			}
		}
		if(inGoalAreaAttackerCount >= 5){
			currentBaller.tryInvokingPassiveSkill("ShootingOtherGreat5AICondition");
		}
	}

	/// <summary>
	/// Same angle bands as the pass header: up to 60° face, up to 120° side, beyond that back; each
	/// band also stores its playSoundTime of 0.04, 0.32 or 0.26.
	/// </summary>
	protected virtual PRIVORAAnimatorParam getParam(Vector3 targetDirection)
    {
        PRIVORAAnimatorParam param = this.param;
        
        var targetDirectionLocalPos = transform.InverseTransformPoint(targetDirection);
        var angle = Mathf.Atan2(targetDirectionLocalPos.x, targetDirectionLocalPos.z);
        var xValue = Mathf.Abs(targetDirectionLocalPos.x);
        var zValue = Mathf.Abs(targetDirectionLocalPos.z);
        if ((xValue >= 0 && xValue < 0.01f) && (zValue >= 0 && zValue < 0.01f))
        {
            angle = 0;
        }
        float angle1 = angle * 180.0f / Mathf.PI;
        angle1 = Mathf.Abs(angle1);
        if (angle1 <= 60.0f)
        {
            param = PRIVORAAnimatorParam.HeadingFace;
            playSoundTime = 0.04f;
        }
        else if (angle1 <= 120.0f)
        {
            param = PRIVORAAnimatorParam.HeadingSide;
            playSoundTime = 0.32f;
        }
        else
        {
            param = PRIVORAAnimatorParam.HeadingBack;
            playSoundTime = 0.26f;
        }
        
        return param;
    }

	/// <summary>
	/// Flattens the shoot point onto the ground.
	/// </summary>
	protected virtual UnityEngine.Vector3 getForwardPoint(PRIVORABaller currentBaller, UnityEngine.Vector3 shootPoint)
    {
		return new UnityEngine.Vector3(shootPoint.x, 0, shootPoint.z);
	}

	protected override bool isAgainstHolding(PRIVORABaller currentBaller)
	{
		return true;
	}
}
