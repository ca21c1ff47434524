/*
 * Performs a shooting skill. If the ball is still in flight, the holder first runs to its landing
 * point and gives up if not within 1 of it when the flight time runs out. The rest is the shot.
 * The holder's body is frozen and turned to the goal, and a shot result and point are drawn. The
 * animation and a matching ball placement are picked by which side of the holder that point lies
 * on. After that it waits until the ball reaches the matching foot or the hit time passes,
 * launches the shot, and waits out the ending time. stopThisAi, reached on every exit, restores
 * the holder's physics and camera state.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PRIVORAWorldBallSkillAI : PRIVORAShootWhileHoldingAI
{
	/// <summary>
	/// The two shot states are the dribbling parameter's state name with "L" or "R" appended.
	/// </summary>
	public PRIVORAWorldBallSkillAI()
	{
		base.level = 200;
		base.ratio = 0.1118f;
		base.param = PRIVORAAnimatorParam.OuterFlying;
		base.type = DFCAIType.Initiative;
		this.leftShootAnimName = base.param.stateName + "L";
		this.rightShootAnimName = base.param.stateName + "R";
	}

	/// <summary>
	/// Left empty because execute picks and plays the L or R state itself, once the shot side is
	/// known.
	/// </summary>
	protected override void beginAnimation(PRIVORABaller currentBaller)
	{
	}

	protected override System.Collections.IEnumerator execute(PRIVORABaller currentBaller)
	{
		if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
		{
			this.stopThisAi(currentBaller);
			yield break;
		}
		if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
		{
			PRIVORACoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
		}
		PRIVORACoreGameManager.current.football.isTapShootButton = true;
		// Stealing stays allowed unless the shot turns out to be on target below.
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
			UnityEngine.Vector3 landingPoint = football.passPosition;
			// Remaining flight time: for example, a 1.2 flight with 0.4 already elapsed leaves 0.8
			// for the holder to reach the landing point.
			float time = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
			float number = 0f;
			bool isMoved = false;
			while (number < time)
			{
				if (!currentBaller.isHolder() || !this.isMatchNormal() || currentBaller.stopAI)
				{
					this.stopThisAi(currentBaller);
					yield break;
				}
				number += CMM.current.deltaTime;
				// The holder keeps moving until within 0.2 of the landing point, then its
				// temporary velocity is zeroed.
				if (!currentBaller.IsEnterArea(landingPoint, 0.2f))
				{
					currentBaller.ForwardTo(landingPoint, currentBaller.getMaxVelocity(), landingPoint);
				}
				else if (!isMoved)
				{
					currentBaller.setTempVelocity(new Vector3(0f, 0f, 0f), 2.5f, 0f);
				}
				yield return this.mms;
			}
			// The arrival check after the flight uses a looser 1 radius than the 0.2 used while
			// running.
			if (!currentBaller.IsEnterArea(landingPoint, 1f))
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			currentBaller.resetTempVelocity(0f, 0f);
			landingPoint = (default(Vector3));
		}
		currentBaller.setTempVelocity(new Vector3(0f, 0f, 0f), 0f, 0f);
		currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
		// FreezeAll holds the holder still during the shot; stopThisAi sets it back to
		// FreezeRotation.
		currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		PRIVORASaveType shootResult = currentBaller.getShootResult();
		Vector3 shootingPoint = currentBaller.getShootingPoint(shootResult);
		// isTargetOnLeft tells which side of the baller the shooting point lies on, in the baller's own
		// frame. It selects the animation, the ball offset and the foot transform together.
		bool isTargetOnLeft = currentBaller.transform.InverseTransformPoint(shootingPoint).x < 0f;
		float cameraMinDistance = 12f;
		float distanceToGoal = currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		bool isOnTarget = false;
		// Only these three results count as on target. Only then is stealing blocked for 1 and the
		// shoot camera allowed.
		if (shootResult == PRIVORASaveType.HasPushed || shootResult == PRIVORASaveType.HasSaved || shootResult == PRIVORASaveType.GoalIn)
		{
			currentBaller.skillShootAIForbitStealTime = 1f;
			isOnTarget = true;
		}
		currentBaller.useRootMotionBySkill = true;
		currentBaller.animator.SetFloat(this.param.paramName, this.param.startParamValue);
		string shootAnimName = (!isTargetOnLeft) ? this.rightShootAnimName : this.leftShootAnimName;
		currentBaller.animator.Play(shootAnimName, 0, 0f);
		// Evaluates the new state this frame, so the pose matches its start before the ball is
		// placed relative to the holder.
		currentBaller.animator.Update(0f);
		PRIVORACoreGameManager.current.stopKinetic();
		football.resetRigidbodyVelocity();
		football.setRigiboadyfalse();
		// The ball offset is in the holder's local frame. The left offset mirrors x but sits
		// closer in front, 0.643 against 1.598.
		Vector3 localPosition = (!isTargetOnLeft) ? new Vector3(0.4250002f, 0.11f, 1.598f) : new Vector3(-0.4250002f, 0.11f, 0.6430014f);
		football.transform.position = currentBaller.transform.TransformPoint(localPosition);
		// The shoot camera opens only for team A shots that are on target and taken more than 12
		// from the goal centre.
		if (isOnTarget && distanceToGoal > cameraMinDistance && currentBaller.team == PRIVORACoreGameManager.current.teamA)
		{
			PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
			PRIVORACoreGameManager.current.AnimKeyTime = this.param.hitTime;
			PRIVORACoreGameManager.current.openShootCamera(0.15f, 3f);
		}
		PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
		this.onAnimationExecuting(currentBaller);
		float hitWaitTime = 0f;
		Transform shootTargetTransform = (isTargetOnLeft) ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
		// Waits until the ball is within 0.3 of the chosen foot transform. Reaching hitTime ends
		// the wait anyway, and the shot still goes ahead. Foul states or stopAI abort it.
		while (currentBaller.disBetweenTwoPoints(shootTargetTransform.position, football.transform.position) > 0.3f)
		{
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			if (hitWaitTime >= this.param.hitTime)
			{
				break;
			}
			hitWaitTime += CMM.current.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		this.onBeforeRealExecute(currentBaller, null);
		PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
		// The shot is launched only while the ball object is active; the ending wait runs in
		// either case.
		if (football.gameObject.activeSelf)
		{
			PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
			football.setColliderEnabled(true);
			this.shootBallMoveing(currentBaller);
			currentBaller.shootBallByResult(shootResult, shootingPoint);
		}
		float endWaitTime = this.param.waitingTimeWhenEnding;
		while (endWaitTime > 0f)
		{
			if (currentBaller.stopAI)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			endWaitTime -= CMM.current.deltaTime;
			yield return this.mms;
		}
		this.stopThisAi(currentBaller);
	}

	/// <summary>
	/// Loads the grass effect and schedules ball-flight effects with delays 0.2 and 0.5. An extra
	/// one at delay 0 is added when the holder has the isMoDiBuff state.
	/// </summary>
	protected override void shootBallMoveing(PRIVORABaller currentBaller)
	{
		PRIVORACoreGameManager.current.loadGrassFX();
		if (currentBaller.isMoDiBuff())
		{
			PRIVORACoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
		}
		PRIVORACoreGameManager.current.ballFlyDelayTime("2242", 0.2f, 0.5f);
	}

	/// <summary>
	/// Returns a ball spot 0.3 ahead, 0.11 up and 0.4 to one side in the holder's frame. A positive
	/// dir picks the left: dir 0.5 gives local (-0.4, 0.11, 0.3).
	/// </summary>
	protected override UnityEngine.Vector3 getFootballPos(PRIVORABaller currentBaller)
	{
		PRIVORADirData directionData = base.genDirData(currentBaller, PRIVORACoreGameManager.current.football);
		Vector3 sideDirection = (directionData.dir > 0f) ? Vector3.left : Vector3.right;
		return currentBaller.transform.TransformPoint(Vector3.forward * 0.3f + Vector3.up * 0.11f + sideDirection * 0.4f);
	}

	/// <summary>
	/// Clears every change execute made: animation, temporary velocity, root motion, body collider,
	/// steal block, shoot camera, rigidbody constraints and the ball's shootStarting flag.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		base.endAnimation(currentBaller);
		currentBaller.resetTempVelocity(0f, 0f);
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
