/*
 * Carries a player through a header that redirects a falling ball to a teammate. execute asks the
 * ball's kinetic model where the ball will come down to a set height, then runs the player to the
 * ground point below it. It then waits until the ball's remaining flight time matches the hit time
 * of the heading animation that getParam picks. At the hit frame it snaps the ball to the head and
 * passes it through executePass to a receiver chosen by findPassedBaller. Each phase ends early
 * through stopThisAi, which restores root motion, the body collider and the temporary velocity,
 * and clears the receiving player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UniLinq;

public class PRIVORAHeadingPassSkillAI : PRIVORAUnionReceiveAI
{
	protected bool isGoalKickResetPos_;
	
	/// <summary>
	/// Receiver chosen for the most recent header pass.
	/// </summary>
	protected PRIVORABaller nextBaller_;
	
	/// <summary>
	/// Height at which the ball is met; subclasses can override it to intercept at a different
	/// point on the descent.
	/// </summary>
	protected virtual float landPointY(PRIVORABaller currentBaller)
	{
		return 2.4f;
	}
	
	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		var football = PRIVORACoreGameManager.current.football;
		// The kinetic model gives the point, and its time along the flight, at which the ball
		// comes back down to this height after its highest point.
		var playingPoint = PRIVORACoreGameManager.current.kFootball.getAfterHighTimePointByAxisY(landPointY(currentBaller));
		var flytargetPoint = playingPoint.point;
		
		// The ground projection is what the player runs to, while flytargetPoint keeps its height
		// for the ball-distance checks.
		var flytargetPoint2 = flytargetPoint;
		flytargetPoint2.y = 0;
		
		football.needChangeVelicity = false;
		// Remaining flight time; for example, a duration of 1.5s with 0.4s already elapsed leaves
		// 1.1s.
		var flyTime = playingPoint.duration - PRIVORACoreGameManager.current.getKineticElapsedtime();
		param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Longest the run may last before the jump must start; flyTime 1.1 and hitTime 0.3 give
		// 0.8s.
		var waitForJump = flyTime - param.hitTime;
		// A large starting value means the first distance sample can never count as the ball
		// moving away.
		currentMagnitude = 999999.0f;
		var currentElapsedtime = 0.0f;
		while (!currentBaller.IsEnterArea(flytargetPoint2, 0.2f))
		{
			var magnitude = currentBaller.disBetweenTwoPoints(football.transform.position, flytargetPoint);
			// Abort if the ball got farther from its landing point since the last frame, if this
			// player already possesses it, if another player became lastHoldingBaller, or if the
			// run overran waitForJump.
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

			// Updated after the yield, so the next frame compares against this frame's distance.
			currentMagnitude = magnitude;
            currentElapsedtime += CMM.current.deltaTime;
		}


		
		var jumpTargetPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
		currentBaller.setTempVelocity(Vector3.zero, 2.5f);

		currentMagnitude = 999999.0f;
        // The body collider stays off through the wait and the header; every exit through
        // stopThisAi turns it back on.
        currentBaller.setBodyColliderEnabled(false);

        // Remaining wait, so the animation's hit frame lines up with the ball's arrival; flyTime
        // 1.1, hitTime 0.3 and a 0.5s run leave 0.3s.
        var waitForExe = flyTime - param.hitTime - currentElapsedtime;
		var currentTimeForExe = 0.0f;
        while (currentTimeForExe <= waitForExe)
		{
		    var magnitude = currentBaller.disBetweenTwoPoints(football.transform.position, flytargetPoint);
		    // Same abort rules as the run; currentElapsedtime no longer grows here, so its test
		    // reflects only the run phase.
		    if (magnitude > currentMagnitude
            || (currentBaller == PRIVORACoreGameManager.current.possessingBaller)
            || (currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller)
            || (currentElapsedtime > waitForJump))
            {
                stopThisAi(currentBaller);
                yield break;
            }
			
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
			{
				stopThisAi(currentBaller);
				yield break;
			}
			
			
			// Keeps steering toward the ground point while facing the live ball position.
			currentBaller.ForwardTo(flytargetPoint2, currentBaller.getMaxVelocity(), PRIVORACoreGameManager.current.football.transform.position);

			yield return mms;
			
            currentMagnitude = magnitude;

            currentTimeForExe += CMM.current.deltaTime;
		}

		currentBaller.useRootMotionBySkill = true;
		// A negative local x means the goal lies to the player's left, which picks the "L" or "R"
		// variant of the state.
		bool isLeft = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0;
		string stateName = param.stateName + (isLeft ? "L" : "R");
		// Playing from time 0 and then calling Update(0) applies the first pose of the clip at
		// once.
		currentBaller.animator.Play(stateName, 0, 0f);
		currentBaller.animator.Update(0);
		onAnimationExecuting(currentBaller);
		
		currentTimeForExe = 0;
		// Counts up to the animation's hit frame; in this phase only loss of lastHoldingBaller,
		// stopAI or an abnormal game state abort.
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
		
		isKickWhenExecute = false;
        // The ball is touched only if it wasn't stolen from this player as last holder.
        if ((!currentBaller.isLastHoldingBallerStealed))
		{
			isKickWhenExecute = true;
		}
		else
		{
			isKickWhenExecute = false;
		}

		if (isKickWhenExecute)
		{
			// Claims the ball, re-enables its collider, stops the kinetic flight and places the
			// ball at the head, so the pass starts from the contact point.
			PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
			football.setColliderEnabled(true);
			PRIVORACoreGameManager.current.stopKinetic();
			football.transform.position = currentBaller.headTranform.position;
			nextBaller_ = findPassedBaller(currentBaller);
			executePass(currentBaller, football, nextBaller_);
		}
		
		// The integer Random.Range excludes its maximum, so it yields 1 or 2, picking either clip
		// with equal odds.
		if (UnityEngine.Random.Range(1, 3) == 1)
		    CMM.current.playSoundEffect("Audio/_21KickBall1");
		else
		    CMM.current.playSoundEffect("Audio/_21KickBall2");
		currentTimeForExe = 0;
		// Holds the player for the tail of the clip before handing control back.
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
	
	protected PRIVORAAnimatorParam getParam(Vector3 targetDirection)
	{
		// Every branch below replaces this starting value.
		PRIVORAAnimatorParam param = this.param;
		
		// Uses this component's own transform to measure the direction.
		var targetDirectionLocalPos = transform.InverseTransformPoint(targetDirection);
		var angle = Mathf.Atan2(targetDirectionLocalPos.x, targetDirectionLocalPos.z);
		var xValue = Mathf.Abs(targetDirectionLocalPos.x);
		var zValue = Mathf.Abs(targetDirectionLocalPos.z);
		// A target at the local origin has no direction, so it is treated as straight ahead.
		if ((xValue >= 0 && xValue < 0.01f) && (zValue >= 0 && zValue < 0.01f))
		{
		    angle = 0;
		}
		// Atan2(x, z) measures from the forward axis, and the absolute value folds left and right
		// together; local (1,0,1) gives 45° for HeadingFace, (1,0,0) gives 90° for HeadingSide and
		// (0,0,-1) gives 180° for HeadingBack.
		float testAngle = angle * 180.0f / Mathf.PI;
	    testAngle = Mathf.Abs(testAngle);
	    if (testAngle <= 60.0f)
	    {
	        param = PRIVORAAnimatorParam.HeadingFace;
	    }
	    else if (testAngle <= 120.0f)
	    {
	        param = PRIVORAAnimatorParam.HeadingSide;
	    }
	    else
	    {
	        param = PRIVORAAnimatorParam.HeadingBack;
	    }
	    
		return param;
	}
	
	protected void executePass(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
	{
		var position = GenerateBallNewPosition (currentBaller, football, nextBaller);
		
		// A target 20 units or more away is pulled in to a random 15–20 units in the same
		// horizontal direction at the target's height; 30 units becomes somewhere from 15 to 20.
		if (currentBaller.disBetweenTwoPoints (football.transform.position, position) >= 20.0f) {
			var footBallPosition = football.transform.position;
			footBallPosition.y = position.y;

			var directionPosition = position - footBallPosition;
			var dir = directionPosition.normalized;

			var dis = Random.Range(15f, 20f);
			position = footBallPosition + dir * dis;
			currentBaller.disBetweenTwoPoints (football.transform.position, position);
		}
		currentBaller.passBall(position, nextBaller, PRIVORAPassType.HeadPass);
		CMM.current.playSoundEffect("Audio/headShoot");
	}
	
	private PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
	{
		// Autoplay and team B always choose automatically; otherwise a receiver picked with the
		// joystick wins, and failing that the click rule applies.
		if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay) {
			return findPassedBallerAuto(currentBaller);
		} else if (currentBaller.team == PRIVORACoreGameManager.current.teamB) {
			return findPassedBallerAuto(currentBaller);
		} else if (PRIVORACoreGameManager.current.joystickReceivingBaller != null) {
			return findPassedBallerDrag(currentBaller);
		} else {
			return findPassedBallerClick(currentBaller);
		}
	}

	private PRIVORABaller findPassedBallerDrag(PRIVORABaller currentBaller)
	{
		return PRIVORACoreGameManager.current.joystickReceivingBaller;
	}
	
	private PRIVORABaller findPassedBallerClick(PRIVORABaller currentBaller)
	{
		// Candidates are every teammate outside goal who isn't waiting on an animation; this can
		// include the passer.
		findPassedBallerClickBallers.Clear();
		foreach (var baller in currentBaller.team.ballers) {
			if (baller.scopeOfActivities.cardPosition != PRIVORACardPostion.GK && !baller.needWaitAnimationFinish) {
				findPassedBallerClickBallers.Add (baller);
			}
		}
		// Ascending holdGrade, so the last entry is the highest; if that is the passer, the one
		// before it is taken.
		var sortedballers = findPassedBallerClickBallers.OrderBy (a => a.gradeData.holdGrade).ToArray ();
		var ball = sortedballers [sortedballers.Length - 1];
		if (ball == currentBaller) {
			ball = sortedballers [sortedballers.Length - 2];
		}
		return ball;
	}
	
	/// <summary>
	/// Reused between calls and cleared at the start of each search.
	/// </summary>
	private List<PRIVORABaller> findPassedBallerClickBallers = new List<PRIVORABaller>();
	
	private PRIVORABaller findPassedBallerAuto(PRIVORABaller currentBaller)
	{
		findPassedBallerAutoBallers2.Clear();
		findPassedBallerAutoBallers3.Clear();
		findPassedBallerAutoBallers4.Clear();
		
		PRIVORABaller[] ballers = new PRIVORABaller[11];
		// The sign makes the z comparison mean lower z for team A and higher z for team B.
		var z = ((currentBaller.team == PRIVORACoreGameManager.current.teamA)? 1 : -1);
		
		foreach (var baller in currentBaller.team.ballers) {
			if (baller.scopeOfActivities.cardPosition != PRIVORACardPostion.GK && !baller.needWaitAnimationFinish) {
				// Three tiers: Ballers4 holds players on that side within 20 units, Ballers3
				// everyone on that side, and Ballers2 all candidates; the first non-empty tier is
				// used.
				if (baller.transform.position.z * z < currentBaller.transform.position.z * z) {
					if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, baller.transform.position) < 20) {
						findPassedBallerAutoBallers4.Add (baller);
					}
					findPassedBallerAutoBallers3.Add (baller);
				}
				findPassedBallerAutoBallers2.Add (baller);
			}
		}
		
		if (findPassedBallerAutoBallers4.Count > 0) {
			ballers = findPassedBallerAutoBallers4.OrderBy (a => a.gradeData.holdGrade).ToArray ();
		} else if (findPassedBallerAutoBallers3.Count > 0) {
			ballers = findPassedBallerAutoBallers3.OrderBy (a => a.gradeData.holdGrade).ToArray ();
		} else {
			ballers = findPassedBallerAutoBallers2.OrderBy (a => a.gradeData.holdGrade).ToArray ();
		}
		
		// The strict z comparison keeps the passer out of the first two tiers, so the fallback to
		// the second-highest grade can matter only for the full list.
		var ball = ballers [ballers.Length - 1];
		
		if (ball == currentBaller) {
			ball = ballers [ballers.Length - 2];
		}
		
		return ball;
	}
	
	private List<PRIVORABaller> findPassedBallerAutoBallers2 = new List<PRIVORABaller>();
	private List<PRIVORABaller> findPassedBallerAutoBallers3 = new List<PRIVORABaller>();
	private List<PRIVORABaller> findPassedBallerAutoBallers4 = new List<PRIVORABaller>();
	
	private Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
	{
		// Aims 0.1s ahead of the receiver along its current Rigidbody velocity.
		var position = nextBaller.transform.position + nextBaller.GetComponent<Rigidbody>().velocity * 0.1f;			
		return position;
	}
	
	private void resetShootButton()
	{
		PRIVORACoreGameManager.current.canPress = true;
	}
	
	protected float canNotGetBallHight = 1.0f;
	
	protected Vector3 finalStandPos_;
	
	/// <summary>
	/// Distance from the ball to the landing point in the previous frame, used to notice the ball
	/// moving away.
	/// </summary>
	protected float currentMagnitude = 999999.0f;

	/// <summary>
	/// Every exit path of execute ends here, including the normal finish.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity();
		PRIVORACoreGameManager.current.receivingBaller = null;
		resetShootButton();
	}
	
	public PRIVORAHeadingPassSkillAI()
	{
		// HeadReceive is the default until execute replaces it through getParam; ratio adds 0.201
		// to the inherited value.
		param = PRIVORAAnimatorParam.HeadReceive;
		level = 200;

		ratio = ratio + 0.201f;

		colorButton = 1;
		type = DFCAIType.Joystick;
	}
}
