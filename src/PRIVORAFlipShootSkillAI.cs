/*
 * Runs a flip-shot skill as a coroutine. While a pass is still flying, the player runs to its
 * landing point. The player then closes in on the ball, snaps it in front of the chosen foot and
 * plays a left or right flip animation. When the foot reaches the ball, or the hit time runs out,
 * the ball is fired according to the precomputed shot result. Each frame the routine checks the
 * holder, the match state and stopAI, and every exit from the routine goes through stopThisAi.
 * stopThisAi restores root motion, the camera, velocity, the steal timer, the body collider and
 * the ball's shootStarting flag.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using IFix;
public class PRIVORAFlipShootSkillAI : PRIVORAForceShootAI
{
	public PRIVORAFlipShootSkillAI()
    {
		this.level += 101;
		this.param = PRIVORAAnimatorParam.ShootFlip;
		this.forceMatch = false;
	}

	protected override bool think(PRIVORABaller currentBaller)
	{
		// Without a patch registered for this id, the result is false.
		return IFix.WrappersManagerImpl.IsPatched(13777) && IFix.WrappersManagerImpl.GetPatch(13777).__Gen_Wrap_30(this, currentBaller);
	}

	protected override void shootBallMoveing(PRIVORABaller currentBaller)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13778))    
		{    
		    IFix.WrappersManagerImpl.GetPatch(13778).__Gen_Wrap_7(this, currentBaller);    
		    return;    
		}    
		PRIVORACoreGameManager.current.loadGrassFX();
		if (currentBaller.isMoDiBuff())
		{
			// Only under the isMoDiBuff condition is the "1159" effect started, with no delay. The
			// "221_01" effect always follows, with a 0.1 delay.
			PRIVORACoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
		}
		PRIVORACoreGameManager.current.ballFlyDelayTime("221_01", 0.1f, 0.5f);
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13791))    
		{    
		    return IFix.WrappersManagerImpl.GetPatch(13791).__Gen_Wrap_95(this, currentBaller);    
		}    
		return this.executeRoutine(currentBaller);
	}

	private IEnumerator executeRoutine(PRIVORABaller currentBaller)
	{
		if (!(PRIVORACoreGameManager.current.possessingBaller == currentBaller))
		{
			this.stopThisAi(currentBaller);
			yield break;
		}
		if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
		{
			PRIVORACoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
		}
		PRIVORACoreGameManager.current.football.isTapShootButton = true;
		currentBaller.skillShootAIForbitStealTime = -1f;
		// Clears the dribbling shoot flag so the same shot decision is not acted on again.
		if (currentBaller.isDribblingThinkShootOK)
		{
			currentBaller.isDribblingThinkShootOK = false;
		}
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		if (PRIVORACoreGameManager.current.isFlying())
		{
			Vector3 flyPosition = football.passPosition;
			// Uses the flight time still remaining, so the loop below lasts about as long as the
			// ball needs to land.
			float flyElapseTimeLeft = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
			float caculateFineRunTime = 0f;
			bool isCutyOff = false;
			while (caculateFineRunTime < flyElapseTimeLeft)
			{
				if (!currentBaller.isHolder() || !this.isMatchNormal() || currentBaller.stopAI)
				{
					this.stopThisAi(currentBaller);
					yield break;
				}
				caculateFineRunTime += CMM.current.deltaTime;
				// Within 0.2 of the landing point, the player is held still with a zero temporary
				// velocity instead of moving further.
				if (!currentBaller.IsEnterArea(flyPosition, 0.2f))
				{
					currentBaller.ForwardTo(flyPosition, currentBaller.getMaxVelocity(), flyPosition);
				}
				else if (!isCutyOff)
				{
					currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
				}
				yield return new WaitForEndOfFrame();
			}
			currentBaller.resetTempVelocity(0f, 0f);
			flyPosition = default(Vector3);
		}
		Vector3 beginPos = football.transform.position;
		// The body collider stays off while the player runs onto the ball and is switched back on
		// in stopThisAi.
		currentBaller.setBodyColliderEnabled(false);
		while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) > 0.5f)
		{
			if (!currentBaller.isHolder() || PRIVORACoreGameManager.current.notNormalGame() || currentBaller.stopAI)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(), football.transform.position);
			yield return new WaitForEndOfFrame();
		}
		string sideEffertID = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + sideEffertID);
		currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
		currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
		float distanceLast = 12f;
		// Measured from the ball, before it is repositioned, to the opponents' goal center. It is
		// compared against distanceLast after the wind-up.
		float distanceNow = currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		PRIVORASaveType saveType = currentBaller.getShootResult();
		Vector3 targetPos = currentBaller.getShootingPoint(saveType);
		bool hasForbitStealThisAI = false;
		// Only these three results set the steal timer to 1 and allow the special camera below.
		if (saveType == PRIVORASaveType.HasPushed || saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.GoalIn)
		{
			currentBaller.skillShootAIForbitStealTime = 1f;
			hasForbitStealThisAI = true;
		}
		Vector3 calculateMirrorBeginPos = beginPos;
		this.genDirData(currentBaller, football);
		currentBaller.useRootMotionBySkill = true;
		// Converting the target into the player's local space makes the sign of x pick the kicking
		// side.
		Vector3 shootlocalDir = currentBaller.transform.InverseTransformPoint(targetPos);
		// The local x is relative to the player, so left and right mean the same thing for both
		// ends of the pitch.
		bool isToLeft = shootlocalDir.x < 0f;
		string aniStateName = isToLeft ? "ShootFlipL" : "ShootFlipR";
		currentBaller.animator.Play(aniStateName, 0, 0f);
		// Update(0) applies the first frame's pose at once, so the ball can be placed relative to
		// the player on this same frame.
		currentBaller.animator.Update(0f);
		PRIVORACoreGameManager.current.stopKinetic();
		football.resetRigidbodyVelocity();
		// Physics is stopped and the rigidbody disabled so the ball stays at the offset set below
		// until it is shot.
		football.setRigiboadyfalse();
		// The ball sits 1.598 in front of the player, 0.11 up and 0.35 to the kicking side.
		Vector3 ballOffset = isToLeft ? new Vector3(-0.3499995f, 0.11f, 1.598f) : new Vector3(0.3499995f, 0.11f, 1.598f);
		football.transform.position = currentBaller.transform.TransformPoint(ballOffset);
		yield return new WaitForSeconds(0.1f);
		// For example, a saved shot by team A taken 15 from the goal center passes this check,
		// because 15 > 12. The same shot taken 10 away does not.
		if (hasForbitStealThisAI && distanceNow > distanceLast && currentBaller.team == PRIVORACoreGameManager.current.teamA)
		{
			PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
			PRIVORACoreGameManager.current.AnimKeyTime = this.param.hitTime;
			PRIVORACoreGameManager.current.openShootCamera(0.15f, 3f);
		}
		this.onAnimationExecuting(currentBaller);
		this.executeDirect(currentBaller, calculateMirrorBeginPos);
		float hitFootTime = 0f;
		Transform playFootTransform = isToLeft ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
		// Leaves when the foot's ball transform is within 0.3 of the ball, or once hitTime has
		// passed, whichever comes first.
		while (currentBaller.disBetweenTwoPoints(playFootTransform.position, football.transform.position) > 0.3f)
		{
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			if (hitFootTime >= this.param.hitTime)
			{
				break;
			}
			hitFootTime += CMM.current.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		this.onBeforeRealExecute(currentBaller, null);
		PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
		// The shot is fired only if the ball object is still active.
		if (football.gameObject.activeSelf)
		{
			PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
			football.setColliderEnabled(true);
			currentBaller.isUseOtherSHootAudio = true;
			this.shootBallMoveing(currentBaller);
			currentBaller.shootBallByResult(saveType, targetPos);
		}
		float stopAIWaitingTime = 0f;
		// Keeps the player in the skill for waitingTimeWhenEnding after the shot unless stopAI is
		// raised.
		while (stopAIWaitingTime < this.param.waitingTimeWhenEnding)
		{
			if (currentBaller.stopAI)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			yield return new WaitForEndOfFrame();
			stopAIWaitingTime += CMM.current.deltaTime;
		}
		this.stopThisAi(currentBaller);
		yield break;
	}

	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13856))    
		{    
		    IFix.WrappersManagerImpl.GetPatch(13856).__Gen_Wrap_7(this, currentBaller);    
		    return;    
		}    
		// Undoes the state that executeRoutine changed, so the player and ball are usable by other
		// AIs.
		currentBaller.useRootMotionBySkill = false;
		PRIVORACoreGameManager.current.closeShootCamera();
		currentBaller.resetTempVelocity(0f, 0f);
		currentBaller.skillShootAIForbitStealTime = -1f;
		currentBaller.setBodyColliderEnabled(true);
		PRIVORACoreGameManager.current.football.shootStarting = false;
	}
	public bool nio(PRIVORABaller currentBaller)
	{
		return base.think(currentBaller);
	}
	public void nip(PRIVORABaller currentBaller)
	{
		base.shootBallMoveing(currentBaller);
	}
	public IEnumerator niq(PRIVORABaller currentBaller)
	{
		return base.execute(currentBaller);
	}
	public void nir(PRIVORABaller currentBaller)
	{
		base.stopThisAi(currentBaller);
	}
}
