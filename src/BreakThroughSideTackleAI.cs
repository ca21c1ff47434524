/*
 * Runs a slide-tackle attempt against the opponent treated as the ball holder. think decides
 * whether the attempt may start. execute picks that target through getLastDefinder and then takes
 * one of two paths. If the target is missing or farther than 3.5 units, the tackler only plays a
 * skill tackle toward the ball. If the target is closer, it rolls for a forced foul, a steal and a
 * foul. It then plays a left or right clip and settles the result in doSideTackle. Both paths set
 * a temporary velocity and root motion, wait out the clip, and call stopThisAi to undo them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class BreakThroughSideTackleAI :BreakThroughForwardAI {
	public bool isLastHoldingBallerBreakThroughSuccess;
	
	public BreakThroughSideTackleAI(){
		// Raises the inherited ratio by 0.01 over whatever value the base constructor set.
		ratio += 0.01f;
		param = AnimatorParam.SlideTackleNearSucc;
		type = AIType.Joystick;
	}
	/// <summary>
	/// These clip names are passed to animator.Play and also used as keys into
	/// ResourcesManager.animatorStatesDic to look up clip lengths.
	/// </summary>
	protected const string SlideTackleNearRightSucess = "SlideTackleNearRightSucess";
	protected const string SlideTackleNearRightFail = "SlideTackleNearRightFail";
	
	protected const string SlideTackleNearLeftSucess = "SlideTackleNearLeftSucess";
	protected const string SlideTackleNearLeftFail = "SlideTackleNearLeftFail";
		
	protected const string SkillTackleL = "SkillTackleL";
	protected const string SkillTackleR = "SkillTackleR";

	private float hpLimit = 0.3f;

	/// <summary>
	/// Returns true at once when the baller has aiBreakThrough off, and false when a tackle-skill
	/// AI is available. Otherwise it can return true only in auto-play or when teamB defends. That
	/// needs the baller past -36 along his team's attack axis, within 3.5 units of the ball, and a
	/// roll of 0..99 below 5, so about a 5% chance per call.
	/// </summary>
	protected override bool think (Baller currentBaller)
	{
		if (!currentBaller.aiBreakThrough) {
			return true;
		}else if (currentBaller.isHasTacleSkillAi (currentBaller)) {
			return false;
		}else{
			if (CoreGameManager.current.playMode == PlayMode.AutoPlay ||
				CoreGameManager.current.currentDefensingTeam == CoreGameManager.current.teamB) {
				int checkAutoTackle = UnityEngine.Random.RandomRange(0, 100);
				if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > -36 &&
					currentBaller.disBetweenTwoPoints (currentBaller.transform.position, CoreGameManager.current.football.transform.position) < 3.5f &&
					checkAutoTackle < 5) {
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// The possessing baller wins. With no possessor, it falls back to the other team's player
	/// nearest the ball if either the last passer or the last receiver is unknown. If both are
	/// known, it takes whichever stands closer to the ball, and a tie goes to the receiver.
	/// </summary>
	protected Baller getLastDefinder(Baller currentBaller){
		Football ball = CoreGameManager.current.football;
		Baller lastDefinder = CoreGameManager.current.possessingBaller;
		if (lastDefinder == null) {
			Baller lastKickBaller = CoreGameManager.current.lastPassingBaller;
			Baller lastReceiveBaller = CoreGameManager.current.lastReceivingBaller;
			if(lastKickBaller == null || lastReceiveBaller == null){
				lastDefinder = currentBaller.theOtherTeam.nearestBallerOfBall;
			}else{
				float disOflastKickBaller = currentBaller.disBetweenTwoPoints(lastKickBaller.transform.position, ball.transform.position);
				float disOflastReceiveBaller = currentBaller.disBetweenTwoPoints(ball.transform.position, lastReceiveBaller.transform.position);
				if(disOflastKickBaller < disOflastReceiveBaller){
					lastDefinder = lastKickBaller;
				}else{
					lastDefinder = lastReceiveBaller;
				}
			}
		}
		return lastDefinder;
	}

	protected override IEnumerator execute (Baller currentBaller)
	{
		Football ball = CoreGameManager.current.football;
		lastDefinder_ = getLastDefinder (currentBaller);
		// Aborts when the target is the opposing keeper, the tackler himself or a teammate. A null
		// target passes this check and drops into the ball-only branch below.
		if (lastDefinder_ == currentBaller.theOtherTeam.GKBaller || lastDefinder_ ==
			currentBaller || (lastDefinder_ && lastDefinder_.team == currentBaller.team)) {
			yield break;
		}
		Baller defender = lastDefinder_;
		// Reached when there is no defender or he is more than 3.5 units from the tackler; this
		// branch only plays a tackle animation aimed at the ball and never resolves a steal or foul.
		if (defender == null ||
			defender.disBetweenTwoPoints (defender.transform.position, currentBaller.transform.position) > 3.5f) {
			Vector3 tmpTargetPoint;
			tmpTargetPoint = ball.transform.position;
			currentBaller.TurnToAtOnce (tmpTargetPoint);
			currentBaller.setTempVelocity (Vector3.zero, 0, 0);
			currentBaller.useRootMotionBySkill = true;
			string actionName;
			// A local x of zero or more selects SkillTackleL, so a ball straight ahead counts as
			// that side.
			if (currentBaller.transform.InverseTransformPoint (ball.transform.position).x >= 0) {
				actionName = SkillTackleL;
			} else {
				actionName = SkillTackleR;
			}
			currentBaller.animator.Play (actionName, 0, 0);
			currentBaller.animator.Update (0);
			onAnimationExecuting (currentBaller);
			onBeforeRealExecute(currentBaller, null);
			
			ConsumeEnergy (defender, currentBaller);
			float currentTime1 ;
			// The wait length is the clip length from the animator state table. The loop adds
			// GM.current.deltaTime per frame until it reaches that length.
			float delayTime1 = ResourcesManager.animatorStatesDic[CoreGameManager.localAssetBundle,actionName].length;
			for (currentTime1 = 0; currentTime1 < delayTime1; currentTime1 += GM.current.deltaTime)
				yield return new WaitForEndOfFrame ();
			stopThisAi (currentBaller);
		} else {
			// Within 2 units the near success or fail clips are used; between 2 and 3.5 units a
			// skill tackle clip is used.
			bool isNear = true;
			float nearDis = 2f;
			if (currentBaller.disBetweenTwoPoints (currentBaller.transform.position, lastDefinder_.transform.position) > nearDis) {
				isNear = false;
			}
			
			// Set before any roll, so the defender records this tackler even if a forced foul ends
			// the attempt.
			defender.lastGrabOrSlideBaller = currentBaller;
			
			doPassiveSkill (currentBaller, defender);
			Vector3 otherGrabTartget = defender.transform.position;
			// The aim leads the defender by 0.6 units along his own velocity unless the two
			// velocities point roughly opposite, that is at more than about 120 degrees apart.
			if (Vector3.Dot (currentBaller.GetComponent<Rigidbody> ().velocity.normalized, defender.GetComponent<Rigidbody> ().velocity.normalized) > -0.5f) {
				otherGrabTartget = defender.transform.position + defender.GetComponent<Rigidbody> ().velocity.normalized * 0.6f;
			}
			currentBaller.TurnToAtOnce (otherGrabTartget);
			currentBaller.setTempVelocity (Vector3.zero, 0, 0);
			currentBaller.useRootMotionBySkill = true;
			
			//抢断强制犯规
			if (defender.data.forcefoulPer > 0 && !currentBaller.team.isHasYellowCard (currentBaller) && (UnityEngine.Random.Range (0, 100) < defender.data.forcefoulPer)) {
				// Skipped for a tackler already on a yellow card. With forcefoulPer 30, rolls
				// 0..29 foul, so 30 of 100.
				CoreGameManager.current.foul (currentBaller, defender, false, true);
				stopThisAi (currentBaller);
				yield break;
			}
			
			// The roll runs 0.01..0.99. With a rate of 0.4, rolls 0.01..0.39 succeed, so 39 of 99
			// outcomes.
			bool slideStealSuccess = UnityEngine.Random.Range(1, 100) / 100f < SideTackleSuccessRate(currentBaller, lastDefinder_, true);
			
			// In these match types teamB tacklers never steal, and the later checks can only clear
			// success, never restore it.
			if (CoreGameManager.currentMatchType == MatchType.Guide || CoreGameManager.currentMatchType == MatchType.YoungCup) {
				if(currentBaller.team == CoreGameManager.current.teamB){
					slideStealSuccess = false;
				}
			}
			
			if(defender.skillDribblingAIForbitStealTime > 0)
				slideStealSuccess = false;
			if (defender.isSkillXiaoFeiXiao ()
			    || defender.isSkillKuangFeng ()
			    || defender.isSkillLvYinJingLing () ) {
				slideStealSuccess = false;
			}
			// 梅西雷霆技能
			if (defender.isSkillMessiLighting() && UnityEngine.Random.Range(1, 100) < 50){
				CoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
				CoreGameManager.current.addBuffDelay(defender, currentBaller);
			}
			// Rolled whether or not the steal succeeded, but doSideTackle reads it only on a
			// successful steal.
			bool slideStealFoulRate = UnityEngine.Random.Range(1, 100) / 100f < FaultRate (currentBaller, lastDefinder_, otherGrabTartget);
			
			string actionName;
			float currentTime;
			float delayTime;
			
			// A defender at local x zero or more selects the Left-named near clips. Near success
			// clips wait 1 second and near fails 1.73 seconds.
			if (currentBaller.transform.InverseTransformPoint (defender.transform.position).x >= 0) {
				if (isNear) {
					if (slideStealSuccess) {
						actionName = SlideTackleNearLeftSucess;
						delayTime = 1;
					} else {
						delayTime = 1.73f;
						actionName = SlideTackleNearLeftFail;
					}	
				} else {
					actionName = SkillTackleR;
					delayTime = ResourcesManager.animatorStatesDic[CoreGameManager.localAssetBundle,actionName].length;
				}
			} else {
				if (isNear) {
					if (slideStealSuccess) {
						actionName = SlideTackleNearRightSucess;
						delayTime = 1;
					} else {
						delayTime = 1.73f;
						actionName = SlideTackleNearRightFail;
					}
				} else {
					actionName = SkillTackleR;
					delayTime = ResourcesManager.animatorStatesDic[CoreGameManager.localAssetBundle,actionName].length;
				}
			}
			
			Vector3 lastHoldingBallerPos = currentBaller.transform.position;
			currentBaller.animator.Play (actionName, 0, 0);
			currentBaller.animator.Update (0);
			onAnimationExecuting (currentBaller);
			onBeforeRealExecute(currentBaller, null);
			
			ConsumeEnergy (defender, currentBaller);
			// The slide covers 1.5 units when near and 2 when farther. It is aimed from the
			// tackler's current position toward the grab target.
			float disTackle = 2f;
			if (isNear) {
				disTackle = 1.5f;
			}
			Vector3 targetMoveTo = currentBaller.transform.position + (otherGrabTartget - lastHoldingBallerPos).normalized * disTackle;
			doSideTackle (currentBaller, defender, slideStealSuccess, slideStealFoulRate, targetMoveTo, true, false);
			
			float disDelayTime = delayTime;
			
			for (currentTime = 0; currentTime < disDelayTime; currentTime += GM.current.deltaTime)
				yield return new WaitForEndOfFrame ();
			stopThisAi (currentBaller);
		}
	}
	/// <summary>
	/// Does nothing while a shot is starting. On success it first hands the ball to the tackler and
	/// knocks the defender back, and then either awards a foul and returns, or credits the
	/// interception. On failure it only plays commentary and fires the failure passive skills.
	/// </summary>
	protected void doSideTackle(Baller currentBaller, Baller defender, bool slideStealSuccess, bool slideStealFoulRate, Vector3 ballTarget, bool skillIngore, bool isSkill)
	{
		Football ball = CoreGameManager.current.football;
		if (!ball.shootStarting) {
			if (slideStealSuccess) {
				CoreGameManager.current.lastHoldingBaller = currentBaller;
				ball.setColliderEnabled (true);
				if(isSkill){
					defender.tryInvokingReceiveAI<ByBreakThroughBlockedFall> (new UnionBallers (currentBaller));
				}else{
					// Outside skill use the defender falls on a roll of 0 and stays up on 1, each
					// about half the time.
					if(UnityEngine.Random.Range(0,2) == 0){
						defender.tryInvokingReceiveAI <ByBreakThroughBlockedFall> (new UnionBallers(currentBaller));
					}else{
						defender.tryInvokingReceiveAI <ByBreakThroughBlockedNotFall> (new UnionBallers(currentBaller));
					}
				}
				
				// The ball is kicked toward ballTarget only when it is within 2 units and no
				// flying state is active.
				if (!CoreGameManager.current.isFlying () &&
					currentBaller.disBetweenTwoPoints (currentBaller.transform.position, ball.transform.position) <= 2) {
					currentBaller.grabKickBall (ballTarget);
				}
				
				if (skillIngore &&
					(slideStealFoulRate || currentBaller.isSkillAirWithBaller(defender))) {
					// Closes guide step 611 for teamA in the young-cup guide under half-auto play
					// before the foul is called.
					if (CoreGameManager.current.yongCupGuideState
						&& CoreGameManager.current.playMode == PlayMode.HalfAutoPlay
						&& GM.current.playerClub.cupYoung == 1
						&& currentBaller.team == CoreGameManager.current.teamA
						&& !GM.current.playerClub.needGuide (611)) {
						GM.current.playerClub.closeGuide (611);	
					}
					CoreGameManager.current.foul (currentBaller, defender, true, false);
					return;
				} else {
					if(CoreGameManager.current.teamA == currentBaller.team){
						CMM.current.playCommentary("_31tackle" + UnityEngine.Random.Range(1,5).ToString(), 1);
					}else if(CoreGameManager.current.teamB == currentBaller.team){
						CMM.current.playCommentary("_27by_tackle" + UnityEngine.Random.Range(1,3).ToString(), 1);
					}
					defender.tryInvokingPassiveSkill ("BreakThroughFailAICondition");
					currentBaller.team.teamStatisticData.interceptNumber++;

					// After a clean steal the defender's hardTime becomes half of his
					// HardTimerMin.
					defender.hardTime = defender.HardTimerMin/2f;
				}
			} else {
				if(CoreGameManager.current.teamA == currentBaller.team && currentBaller.transform.position.z < -30){
					CMM.current.playCommentary("_33defence_bad", 2);
				}
				if(CoreGameManager.current.teamB == currentBaller.team){
					CMM.current.playCommentary("_26past" + UnityEngine.Random.Range(1,4).ToString(), 2);
				}
				currentBaller.tryInvokingPassiveSkill ("InterceptFailAfterAICondition");
				defender.tryInvokingPassiveSkill ("BreakThroughSuccAICondition");
			}
		}
	}
	protected void doPassiveSkill (Baller currentBaller, Baller defender)
	{
		if (defender.lastCorePersionBaller == null) {
			defender.tryInvokingPassiveSkill ("BreakThroughM3Other1AICondition");
		}
		if (defender.theOtherTeam.isInGoalArea (defender.transform.position)) {
			defender.tryInvokingPassiveSkill ("InterceptInOtherGoalAreaAICondition");
		}
		currentBaller.tryInvokingPassiveSkill ("InterceptOtherBeforeAICondition");
		// The bearing of the tackler in the defender's local space is the angle from the
		// defender's facing. A tackler at local (1,0,1) is at 45 degrees and counts as in front,
		// within the 120-degree frontal cone.
		Vector3 ang = defender.transform.InverseTransformPoint (currentBaller.transform.position);
		if (Mathf.Abs (Mathf.Atan2(ang.x, ang.z) * Mathf.Rad2Deg) < 60) {
			currentBaller.tryInvokingPassiveSkill ("InterceptFrontOtherBeforeAICondition");
		}
		// Only the team's rearmost outfield player fires the last-defender skill.
		if (currentBaller.team.backestBaller == currentBaller &&
			currentBaller != currentBaller.team.GKBaller) {
			currentBaller.tryInvokingPassiveSkill ("InterceptLastDefinderBeforeAICondition");
		}
	}
	protected float SideTackleSuccessRate (Baller currentBaller, Baller lastHoldingBaller, bool isUseAng)
	{
		return CoreGameManager.current.SideTackleSuccessRate(currentBaller, lastHoldingBaller, isUseAng);
	}
	protected float FaultRate (Baller currentBaller, Baller lastHoldingBaller, Vector3 animTarget)
	{
		return CoreGameManager.current.FaultRate(currentBaller, lastHoldingBaller, animTarget);
	}
	protected void ConsumeEnergy (Baller lastHoldingBaller, Baller currentBaller)
	{
		CoreGameManager.current.ConsumeEnergy(lastHoldingBaller, currentBaller);
	}
	/// <summary>
	/// Undoes the temporary velocity and root-motion flag that execute sets before playing a clip.
	/// </summary>
	protected override void stopThisAi (Baller currentBaller){
		currentBaller.resetTempVelocity (0f, 0f);
		currentBaller.useRootMotionBySkill = false;
	}
}
