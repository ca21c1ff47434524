/*
 * Runs a defensive header intercept for the team's best defender when a ball is in flight to the
 * last holder and that player is within 6 units of the defender. think gates entry. execute locks
 * the passer and runs the defender to the landing point. It then rolls heading and chest steal
 * chances and plays a timed ready animation, then a heading animation. On success it puts the ball
 * at the defender's head and, through executePass, heads it to a teammate chosen by
 * findPassedBaller. Every exit of execute, finished or aborted, ends in stopThisAi, which restores
 * the defender's movement state and clears the shared heading and corner-kick state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PRIVORAAntiHeadShootAI : PRIVORABreakThroughForwardAI
{
	protected bool isGoalKickResetPos_ = false;
	protected PRIVORABaller nextBaller_;
	protected float kickDir_ = 0;
	protected bool isSkill = false;

	/// <summary>
	/// Target of the header pass. executePass overwrites it only when it has a teammate other than
	/// the header; otherwise the previous value is reused, which starts as the origin.
	/// </summary>
	protected Vector3 passPosition = Vector3.zero;
	protected float canNotGetBallHight = 1f;

	/// <summary>
	/// Ball-to-landing-point distance from the previous frame. execute resets it to 999999 so the
	/// first frame can never count as the ball moving away.
	/// </summary>
	protected float currentMagnitude = 999999;
	/// <summary>
	/// One cached instance, yielded by every wait loop in execute.
	/// </summary>
	WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame ();
	/// <summary>
	/// Scratch list for findPassedBaller, cleared at the start of each call.
	/// </summary>
	List<PRIVORABaller> tempBallers1 = new List<PRIVORABaller> ();

	/// <summary>
	/// Adds 0.06 to the inherited ratio. param starts as HeadReceive, but execute replaces it
	/// through getParam before any animation plays.
	/// </summary>
	public PRIVORAAntiHeadShootAI ()
	{
		ratio += 0.06f;
		param = PRIVORAAnimatorParam.HeadReceive;
		type = DFCAIType.Basis;
		isSkill = false;
	}

	protected float landPointY (PRIVORABaller currentBaller)
	{
		return 2.3f;
	}

	protected override bool think (PRIVORABaller currentBaller)
	{
		// Only the team's designated best defender may run this AI.
		if (currentBaller.team.myTeamBestDefender != currentBaller) {
			return false;
		}

		PRIVORABaller passingBaller_ = PRIVORACoreGameManager.current.lastHoldingBaller;//获取传球的人

		// Applies in auto play, or whenever teamB is the defending team.
		if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay ||
			PRIVORACoreGameManager.current.currentDefensingTeam == PRIVORACoreGameManager.current.teamB) {
			// The z test projects the last holder onto the attack axis. With attackForward.z of
			// -1, a holder at z = -25 gives 25 and passes, while one at z = -15 gives 15 and
			// fails.
			if (PRIVORACoreGameManager.current.receivingBaller == passingBaller_ 
				&& PRIVORACoreGameManager.current.isFlying () //球正在飞行
				&& !passingBaller_.lockAntiHeadShootAI //没被锁住
				&& PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.z * PRIVORACoreGameManager.current.lastHoldingBaller.team.attackForward.z > 20f //球最后在半场线前
				&& passingBaller_.currentExeAI != null 
				&& currentBaller.data.skills [0] != null 
				&& currentBaller.data.skills [0].skillType != 8 //不是门将技能
				&& currentBaller.disBetweenTwoPoints (currentBaller.transform.position, passingBaller_.transform.position) <= 6 //当前防守队员离球不能太远
				&& currentBaller.isSkillAirWithBaller (passingBaller_) //带顶球技能而且顶瞄模式范围判断
			) {

				return true;
			}
		}
		return false;
	}

	protected override IEnumerator execute (PRIVORABaller currentBaller)
	{
		PRIVORACoreGameManager.current.lastHoldingBaller.lockAntiHeadShootAI = true;//给传球员加锁，防止反复起跳顶球

		PRIVORAFootball currentFootball = PRIVORACoreGameManager.current.football;
		// The run target is the landing point flattened to the ground, while the ball distance
		// checks use the full 3D point.
		Vector3 footballTargetPosition_ = currentFootball.passPosition;
		Vector3 footballTargerPositionXZ_ = footballTargetPosition_;
		footballTargerPositionXZ_.y = 0f;
		currentFootball.needChangeVelicity = false;

		// Remaining flight time is the total flyTime minus the time already elapsed; srcFlyTime_
		// keeps it as the run timeout.
		float flyTime_ = currentFootball.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime ();
		float srcFlyTime_ = flyTime_;

		// Chooses face, side or back heading from where the opponents' goal centre lies.
		param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
		PRIVORACoreGameManager.current.lastHoldingBaller.isLastHoldingBallerStealed = false;

		if (currentBaller.isJiaoQiuZhanShu ()) {
			currentBaller.showBuffFX ("40042", 5f);
		}

		currentMagnitude = 999999;
		float countTime = 0f;
		while (!currentBaller.IsEnterArea (footballTargerPositionXZ_, 0.2f)) {
			float magnitude = currentBaller.disBetweenTwoPoints (currentFootball.transform.position, footballTargetPosition_);
			// Aborts when the ball's distance to the landing point has grown since the last frame,
			// meaning it passed or missed it, or when the run has taken longer than the remaining
			// flight time.
			if (magnitude > currentMagnitude || countTime > srcFlyTime_) {
				stopThisAi (currentBaller);
				yield break;
			}
			if (currentBaller.stopAI
				|| PRIVORACoreGameManager.current.notNormalGame ()) {
				stopThisAi (currentBaller);
				yield break;
			}
			currentBaller.ForwardTo (footballTargerPositionXZ_, currentBaller.getMaxVelocity (), footballTargerPositionXZ_);

			yield return waitForEndOfFrame;

			// The distance measured before the yield becomes the comparison base for the next
			// frame.
			currentMagnitude = magnitude;
			countTime += CMM.current.deltaTime;
		}

		//面向球位观察
		currentBaller.TurnToAtOnce (currentFootball.tickPosition);
		//不能移动
		currentBaller.setTempVelocity (Vector3.zero, 0f, 0f);

		PRIVORABaller lastHoldingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;
		isKickWhenExecute = false;

		// Short-circuit: the chest roll happens only when the heading check returns false, and
		// either success marks the passer as stolen from.
		if (checkHeadingStealRate (currentBaller, lastHoldingBaller) || //头球命中判断
			checkChestingStealRate (currentBaller, lastHoldingBaller)) //胸部顶球判断
		{
			isKickWhenExecute = true;
		} else {
			isKickWhenExecute = false;
		}
		// The corner-kick skill flag is consumed here. With the TaiShanYaDing2 skill the header is
		// cancelled and the steal mark undone.
		if (PRIVORACoreGameManager.current.isCornerKickForSkill) {
			PRIVORACoreGameManager.current.isCornerKickForSkill = false;
			if (currentBaller.isSkillTaiShanYaDing2 ()) {
				isKickWhenExecute = false;
				lastHoldingBaller.isLastHoldingBallerStealed = false;
			}
		}

		bool isForward = false;
		// Time left before the heading animation must start so that its hit lands as the ball
		// arrives. Example: flyTime_ 1.5, a run of 0.8 and hitTime 0.4 give 0.3 seconds of
		// ChestBattle ready animation. At zero or below, that phase is skipped.
		float startAnimationTime_ = flyTime_ - countTime - param.hitTime;
		string realState_ = "ChestBattle" + PRIVORACoreGameManager.current.getChestingRandomIndex () + "B";
		if (startAnimationTime_ > 0f) {
			currentBaller.useRootMotionBySkill = true;
			currentBaller.animator.Play (realState_, 0, 0);
			currentBaller.animator.Update (0f);
			onAnimationExecuting (currentBaller);
			countTime = 0f;
			while (true) {
				countTime += CMM.current.deltaTime;
				Vector3 pos = currentBaller.transform.InverseTransformPoint (lastHoldingBaller.transform.position);
				// Switches once to the A variant, with a new random index, when the last holder's
				// local x turns positive, that is, to the defender's right.
				if (!isForward && pos.x > 0f) {
					isForward = true;
					realState_ = "ChestBattle" + PRIVORACoreGameManager.current.getChestingRandomIndex () + "A";
					currentBaller.animator.Play (realState_, 0, 0);
					currentBaller.animator.Update (0f);
				}
				if (currentBaller.stopAI
					|| PRIVORACoreGameManager.current.notNormalGame ()) {
					stopThisAi (currentBaller);
					yield break;
				}

				yield return waitForEndOfFrame;
				if (countTime >= startAnimationTime_) {
					break;
				}
			}
		}

		currentBaller.useRootMotionBySkill = true;
		// Uses the L state when the opponents' goal centre has negative local x, and the R state
		// otherwise.
		bool isLeft = currentBaller.transform.InverseTransformPoint (currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0f;
		realState_ = param.stateName + (isLeft ? "L" : "R");
		currentBaller.animator.Play (realState_, 0, 0);
		currentBaller.animator.Update (0f);
		onAnimationExecuting (currentBaller);

		countTime = 0f;
		while (true) {
			countTime += CMM.current.deltaTime;
			if (currentBaller.stopAI
				|| PRIVORACoreGameManager.current.notNormalGame ()) {
				stopThisAi (currentBaller);
				yield break;
			}

			yield return waitForEndOfFrame;
			// Waits param.hitTime so the ball is touched at the animation's hit point.
			if (countTime >= param.hitTime) {
				break;
			}
		}

		onBeforeRealExecute (currentBaller);
		// A shot starting by now overrides the won header and undoes the steal mark.
		if (isKickWhenExecute && currentFootball.shootStarting) {
			isKickWhenExecute = false;
			lastHoldingBaller.isLastHoldingBallerStealed = false;
		}
		if (isKickWhenExecute) {
			playSoundAndFXEffect (currentBaller);
			// The defender becomes last holder before the pass. The local lastHoldingBaller still
			// refers to the passer captured earlier.
			PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
			currentFootball.setColliderEnabled (true);
			// Kinetic flight is stopped before the ball is moved to the head, so the new pass
			// starts from there.
			PRIVORACoreGameManager.current.stopKinetic ();
			currentFootball.transform.position = currentBaller.headTranform.position;

			nextBaller_ = findPassedBaller (currentBaller);
			executePass (currentBaller, currentFootball, nextBaller_);
		}

		countTime = 0f;
		while (true) {
			countTime += CMM.current.deltaTime;
			if (currentBaller.stopAI
				|| PRIVORACoreGameManager.current.notNormalGame ()) {
				stopThisAi (currentBaller);
				yield break;
			}

			yield return waitForEndOfFrame;
			// Holds the pose for param.waitingTimeWhenEnding before cleanup.
			if (countTime >= param.waitingTimeWhenEnding) {
				break;
			}
		}

		stopThisAi (currentBaller);
	}

	/// <summary>
	/// Takes atan2(x, z) of the target in the local space of transform, which is the angle from its
	/// forward axis, folded to 0 to 180 degrees. Up to 60 gives HeadingFace, up to 120 gives
	/// HeadingSide, and anything beyond gives HeadingBack. Example: local (5, 0, 5) is 45 degrees,
	/// Face; (0, 0, -5) is 180, Back. A target within 0.01 on both axes counts as straight ahead.
	/// </summary>
	protected PRIVORAAnimatorParam getParam (Vector3 targetDirection)
	{
		PRIVORAAnimatorParam result = param;
		Vector3 currentBallerPosition = transform.InverseTransformPoint (targetDirection);
		float ang = Mathf.Atan2 (currentBallerPosition.x, currentBallerPosition.z);
		float currentBallerPositionX = Mathf.Abs (currentBallerPosition.x);
		float currentBallerPositionZ = Mathf.Abs (currentBallerPosition.z);
		if (currentBallerPositionX >= 0f
			&& currentBallerPositionX < 0.01f
			&& currentBallerPositionZ >= 0f
			&& currentBallerPositionZ < 0.01f) {
			ang = 0f;
		}
		float ang2 = ang * Mathf.Rad2Deg;              
		ang2 = Mathf.Abs (ang2);
		if (ang2 <= 60f) {
			result = PRIVORAAnimatorParam.HeadingFace;
		} else if (ang2 <= 120f) {
			result = PRIVORAAnimatorParam.HeadingSide;
		} else {
			result = PRIVORAAnimatorParam.HeadingBack;
		}
		return result;
	}

	/// <summary>
	/// Acts only when the defender's air skill covers this holder. A roll from 0.01 to 1.00 at or
	/// below headSuccessRate lets the attacker keep the ball; above it the defender steals, so a
	/// rate of 0.6 steals on 40 of 100 rolls. Energy is consumed in both outcomes.
	/// </summary>
	protected bool checkHeadingStealRate (PRIVORABaller currentBaller, PRIVORABaller lastHoldingBaller)
	{
		bool result = false;

		if (currentBaller.isSkillAirWithBaller (lastHoldingBaller)) {			
			float headSuccessRate_ = headSuccessRate (currentBaller, lastHoldingBaller);
			if (Random.Range (1, 101) / 100f <= headSuccessRate_) {
				lastHoldingBaller.isLastHoldingBallerStealed = false;
				result = false;
			} else {
				lastHoldingBaller.isLastHoldingBallerStealed = true;
				result = true;
			}

			PRIVORACoreGameManager.current.ConsumeEnergyForSteal (lastHoldingBaller, currentBaller);
		}
		return result;
	}

	/// <summary>
	/// The reach grows with pass length and the defender's spotScope and is floored at 2. Example:
	/// a 10-unit pass and spotScope 50 give 10 times 0.3 times 1.5 = 4.5, so the defender must be
	/// within 4.5 of the receiver before the roll against HeadSpotSuccessRate. A 5-unit pass with
	/// spotScope 0 gives 1.5, which is raised to 2.
	/// </summary>
	protected bool checkChestingStealRate (PRIVORABaller defenseBaller, PRIVORABaller attackBaller)
	{
		bool result = false;
		if (PRIVORACoreGameManager.current.lastPassingBaller != null && defenseBaller != null && attackBaller != null) {
			float distance = defenseBaller.disBetweenTwoPoints (PRIVORACoreGameManager.current.lastPassingBaller.transform.position, attackBaller.transform.position);
			float distance2 = defenseBaller.disBetweenTwoPoints (attackBaller.transform.position, defenseBaller.transform.position);
			float distanceScope = distance * 0.3f * (1f + defenseBaller.data.spotScope / 100f);
			if (distanceScope < 2f) {
				distanceScope = 2f;
			}
			if (distance2 <= distanceScope) {
				float rate = Random.Range (1, 101) / 100f;
				float headSpotSuccessRate = PRIVORACoreGameManager.current.HeadSpotSuccessRate (PRIVORACoreGameManager.current.lastPassingBaller, defenseBaller, null);
				if (rate <= headSpotSuccessRate) {
					result = true;
					attackBaller.isLastHoldingBallerStealed = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The attacker's chance to keep the ball is the header ratio halved, then scaled by both
	/// sides' striveHeadballPer. Example: equal header values give 0.5, and attacker 20 against
	/// defender 0 gives 0.5 times 1.2 divided by 1 = 0.6. A result of 1 or more means the header
	/// never steals.
	/// </summary>
	protected float headSuccessRate (PRIVORABaller currentBaller, PRIVORABaller lastHoldingBaller)
	{
		float success_ = lastHoldingBaller.dataRevise.header / currentBaller.dataRevise.header / 2f;
		float upValue_ = lastHoldingBaller.data.striveHeadballPer / 100f;
		float downValue_ = currentBaller.data.striveHeadballPer / 100f;
		return success_ * (1f + upValue_) / (1f + downValue_);
	}

	protected Vector3 GenerateBallNewPosition (PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
	{
		// Leads the teammate by 0.1 seconds of current velocity: a teammate at (0, 0, 10) moving
		// at (0, 0, 5) gives (0, 0, 10.5).
		return nextBaller.transform.position + nextBaller.GetComponent<Rigidbody> ().velocity * 0.1f;
	}

	protected void executePass (PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
	{
		//足球落点为队友当前位置
		if (nextBaller != null && nextBaller != currentBaller) {
			passPosition = GenerateBallNewPosition (currentBaller, football, nextBaller);
		}
		Vector3 pointTo = passPosition;

		//超出一定距离时，沿传球方向随机取一个点
		if (currentBaller.disBetweenTwoPoints (football.transform.position, pointTo) >= 20f)
		{
			// Example: a target 30 units away is replaced by a point 15 to 20 units along the same
			// direction, at the target's height.
			Vector3 tempFootballPosition = football.transform.position;
			//y轴高度统一
			tempFootballPosition.y = pointTo.y; 
			Vector3 v = (pointTo - tempFootballPosition);
			Vector3 v2 = v.normalized;
			float temp = Random.Range (15f, 20f);
			pointTo = tempFootballPosition + v2 * temp;
			currentBaller.disBetweenTwoPoints (football.transform.position, pointTo);
		}
		CMM.current.playCommentary ("_27by_tackle2", 2);
		CMM.current.playCommentary ("_39head_clear", 2);
		CMM.current.playCommentary ("_16___", 2);
		// The constructor sets isSkill to false, so HeadDuel is used unless isSkill is set to
		// true.
		if (isSkill) {
			currentBaller.passBall (pointTo, nextBaller, PRIVORAPassType.HeadPass);
		} else {
			currentBaller.passBall (pointTo, nextBaller, PRIVORAPassType.HeadDuel);
		}
		CMM.current.playSoundEffect("Audio/headShoot");
	}

	/// <summary>
	/// Prefers teammates whose z is nearer 0 than the header's and who are 5 to 15 units away along
	/// z, picked at random. Failing that, it takes any teammate nearer z = 0. Both loops start at
	/// index 1, so ballers[0] is never picked. Example: with the header at z = 30, a teammate at z
	/// = 20 qualifies in the first pass, but one at z = 27 only in the fallback.
	/// </summary>
	protected PRIVORABaller findPassedBaller (PRIVORABaller currentBaller)
	{
		PRIVORABaller result = currentBaller;

		tempBallers1.Clear ();
		for (int i = 1; i < currentBaller.team.ballers.Length; i++) {
			PRIVORABaller tempBaller = currentBaller.team.ballers [i];
			if (tempBaller != currentBaller
				&& Mathf.Abs (tempBaller.transform.position.z) < Mathf.Abs (currentBaller.transform.position.z)
				&& Mathf.Abs (tempBaller.transform.position.z - currentBaller.transform.position.z) > 5f
			    && Mathf.Abs (tempBaller.transform.position.z - currentBaller.transform.position.z) < 15f) {
				tempBallers1.Add (tempBaller);
			}
		}
		if (tempBallers1.Count > 0) {	
			PRIVORABaller[] candidates = tempBallers1.ToArray ();
			int index = PRIVORAMath.RandaomA_B (0, candidates.Length);
			result = candidates [index];
		} else {
			for (int i = 1; i < currentBaller.team.ballers.Length; i++) {
				PRIVORABaller tempBaller = currentBaller.team.ballers [i];
				if (tempBaller != currentBaller
				    && Mathf.Abs (tempBaller.transform.position.z) < Mathf.Abs (currentBaller.transform.position.z)) {
					tempBallers1.Add (tempBaller);
				}
			}
			// If nobody qualifies, the array is empty and the header itself stays the result.
			PRIVORABaller[] candidates = tempBallers1.ToArray ();
			if (candidates.Length > 0) {
				int index = PRIVORAMath.RandaomA_B (0, candidates.Length);
				result = candidates [index];
			}
		}

		return result;
	}

	protected virtual void playSoundAndFXEffect (PRIVORABaller currentBaller)
	{

		// Random.Range with ints excludes the maximum, so it returns 1 or 2 and each sound plays
		// half the time.
		if (Random.Range (1, 3) == 1) {
			CMM.current.playSoundEffect ("Audio/_21KickBall1");
		} else {
			CMM.current.playSoundEffect ("Audio/_21KickBall2");
		}
	}

	/// <summary>
	/// Cleanup for every exit of execute: it returns the defender to normal movement and collisions
	/// and clears the team's heading defender and the corner-kick skill flag.
	/// </summary>
	protected override void stopThisAi (PRIVORABaller currentBaller)
	{
		currentBaller.useRootMotionBySkill = false;
		currentBaller.setBodyColliderEnabled (true);
		currentBaller.resetTempVelocity (0f, 0f);

		currentBaller.team.currentHeadingDefenseBaller = null;//顶球中的防守队员置空
		PRIVORACoreGameManager.current.isCornerKickForSkill = false;
	}

}
