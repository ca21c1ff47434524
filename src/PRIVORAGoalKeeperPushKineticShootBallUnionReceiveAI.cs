/*
 * Goalkeeper reactions run as Unity coroutines: punching or catching a shot in flight, collecting
 * a loose ball near the keeper's own goal, and closing down a dribbler. The shot classes call the
 * base reset, exePassive and initData in that order. They then take the ball's remaining flight
 * time (flyTime minus the kinetic elapsed time) and count it down frame by frame with
 * CMM.current.deltaTime, so that the animation's hit frame lands when the ball arrives. When the
 * keeper takes the ball, the shared PRIVORACoreGameManager.current state is updated (kinetic
 * stopped, lastHoldingBaller set). A keeper holding the ball by hand turns play into GoalThrow
 * unless the match is in one of the listed stoppage states.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a save animation timed to a shot in flight and pushes the ball away at the hit frame
/// instead of catching it.
/// </summary>
public class PRIVORAGoalKeeperPushKineticShootBallUnionReceiveAI : PRIVORAGoalKeeperShootBallUnionReceiveAI
{
	/// <summary>
	/// Cached and reused for every yield, so no new wait object is allocated each frame.
	/// </summary>
	private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

	public PRIVORAGoalKeeperPushKineticShootBallUnionReceiveAI()
	{
		// The base constructor runs first, so this raises the level it set by one.
		level++;
		ratio = 0.7f;
		param = PRIVORAAnimatorParam.SaveBall;
		priority = DFCAIPriority.Medium;
		paramFixTime = 0.25f;
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
		reset();
		exePassive(keeper);
		initData(keeper);
		keeper.setTempVelocity(Vector3.zero, 0f, 0f);
		// Remaining flight time, for example flyTime 1.2 with 0.4 already elapsed gives 0.8.
		ballFlyTime_ = PRIVORACoreGameManager.current.football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
		setAnimationParams(true);
		// Lead time before starting the animation. With 0.8 left and a hitTime of 1.0 the result
		// is -0.2, which is too slow, so the speed variant is tried. If that variant's hitTime is
		// 0.5, the lead time becomes 0.3.
		float paramTime = ballFlyTime_ - param.hitTime;
		if (paramTime < 0f)
		{
			setAnimationParams(false);
			paramTime = ballFlyTime_ - param.hitTime;
		}
		// When even the speed variant is too slow, paramTime stays negative and this loop is
		// skipped, so the animation starts at once.
		while (paramTime > 0f)
		{
			yield return waitForEndOfFrame;
			paramTime -= CMM.current.deltaTime;
		}
		keeper.isHeadIKEnabled = false;
		keeper.useRootMotionBySkill = true;
		keeper.animator.Play(stateName_, 0, 0f);
		// Update(0) applies the newly played state within this frame, before the next wait.
		keeper.animator.Update(0f);
		// Reached only when the chosen hitTime is longer than the ball's remaining flight. The
		// push fires when the ball arrives, then the rest of the animation is waited out. For
		// example, with 0.3 left and hitTime 0.5 it waits 0.3, pushes, then waits 0.2.
		if (ballFlyTime_ < param.hitTime)
		{
			paramTime = ballFlyTime_;
			while (paramTime > 0f)
			{
				yield return waitForEndOfFrame;
				paramTime -= CMM.current.deltaTime;
			}
			doConsumeExtEnergy(keeper, saveType_);
			doPushBall(keeper, football);
			paramTime = param.hitTime - ballFlyTime_;
			while (paramTime > 0f)
			{
				yield return waitForEndOfFrame;
				paramTime -= CMM.current.deltaTime;
			}
		}
		else
		{
			// Here the lead wait already aligned the clip, so the ball arrives exactly when
			// hitTime runs out.
			paramTime = param.hitTime;
			while (paramTime > 0f)
			{
				yield return waitForEndOfFrame;
				paramTime -= CMM.current.deltaTime;
			}
			doConsumeExtEnergy(keeper, saveType_);
			doPushBall(keeper, football);
		}
		keeper.checkMiaoShouHuiQun();
		// Holds the ending pose for waitingTimeWhenEnding before the AI is released.
		paramTime = param.waitingTimeWhenEnding;
		while (paramTime > 0f)
		{
			yield return waitForEndOfFrame;
			paramTime -= CMM.current.deltaTime;
		}
		stopThisAi(keeper);
	}

	/// <summary>
	/// Chooses the normal or the speed variant of the shot's animation, then appends L or R to the
	/// state name according to shootData_.isParamLeft.
	/// </summary>
	private void setAnimationParams(bool isTimeOK)
	{
		if (isTimeOK)
		{
			param = shootData_.param;
		}
		else
		{
			param = shootData_.speedParam;
		}
		if (shootData_.isParamLeft)
		{
			stateName_ = param.stateName + "L";
		}
		else
		{
			stateName_ = param.stateName + "R";
		}
	}
}
/// <summary>
/// Picks up a loose ball that no one possesses inside the area in front of the keeper's own goal.
/// The keeper waits out any flight, runs to the ball and plays a grounded catch.
/// </summary>
public class PRIVORAGoalKeeperSaveBallWithoutHoldingBallerAI : PRIVORAGoalKeeperScopeAI
{
	/// <summary>
	/// Snapshot of lastHoldingBaller taken when execute starts. If another player touches the ball
	/// afterwards, the value changes and the coroutine aborts.
	/// </summary>
	protected PRIVORABaller lastShootBaller;

	private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

	public PRIVORAGoalKeeperSaveBallWithoutHoldingBallerAI()
	{
		level = 17;
		ratio = 0.1224f;
		param = PRIVORAAnimatorParam.SidewaysCatchGround;
		priority = DFCAIPriority.Medium;
		ratio = 0.31f;
	}

	protected override bool think(PRIVORABaller currentBaller)
	{
        PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        int ownSide = (int)(currentBaller.team.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.team.goalmouthCenterPoint.z));
        int ballSide = (int)(football.transform.position.z / Mathf.Abs(football.transform.position.z));
        // All conditions must hold: normal play, no possessor, this keeper is the team's nearest
        // to the ball, he was not the last passer, and the ball is on his half with |z| > 36 and
        // |x| < 20. For example, a goal at z -52 and a ball at (5, 0, -40) passes.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal && PRIVORACoreGameManager.current.possessingBaller == null && PRIVORACoreGameManager.current.possessingBaller == null && currentBaller.team.isBallerNearestBall(currentBaller) && PRIVORACoreGameManager.current.lastPassingBaller != currentBaller && ownSide == ballSide && Mathf.Abs(football.transform.position.z) > 36f && Mathf.Abs(football.transform.position.x) < 20f)
		{
			keeper.team.lastDefinder = keeper;
			return true;
		}
		return false;
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		keeper.getMaxVelocity();
		lastShootBaller = PRIVORACoreGameManager.current.lastHoldingBaller;
		// A ball above 0.5 height that is still flying is not chased. The coroutine waits out its
		// remaining flight time first.
		if (football.transform.position.y > 0.5f && PRIVORACoreGameManager.current.isFlying())
		{
			float waitingTime = 0f;
			float flyTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
			while (waitingTime < flyTime)
			{
				waitingTime += CMM.current.deltaTime;
				yield return waitForEndOfFrame;
			}
		}
		// A chase budget of 10 seconds. The loop ends when the keeper is within 2 units of the
		// ball or the budget runs out.
		float counter = 10f;
		keeper.RotateTo(football.transform.position);
		while (counter > 0f && keeper.disBetweenTwoPoints(keeper.transform.position, football.transform.position) > 2f)
		{
			if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || lastShootBaller != PRIVORACoreGameManager.current.lastHoldingBaller || currentBaller.stopAI)
			{
				stopThisAi(keeper);
				yield break;
			}
			// Same z bound as think, which accepts |z| > 36: the chase stops once the ball leaves
			// that area.
			if (Mathf.Abs(football.transform.position.z) <= 36f || Mathf.Abs(football.transform.position.x) > 20f)
			{
				stopThisAi(keeper);
				yield break;
			}
			keeper.ForwardTo(football.transform.position, 10f, football.transform.position);
			yield return waitForEndOfFrame;
			counter -= CMM.current.deltaTime;
		}
		// The keeper stops and snaps to face the ball's position at this moment before the catch
		// clip plays. Only the L variant is used here.
		keeper.setTempVelocity(Vector3.zero, 0f, 0f);
		Vector3 ballTarget = football.transform.position;
		keeper.TurnToAtOnce(ballTarget);
		string tmp = param.stateName + "L";
		keeper.isHeadIKEnabled = true;
		keeper.useRootMotionBySkill = true;
		keeper.animator.SetFloat(param.paramName, 0f);
		keeper.animator.Play(tmp, 0, 0f);
		keeper.animator.Update(0f);
		counter = param.hitTime;
		while (counter > 0f)
		{
			// Unlike the chase loop, this check lets lastHoldingBaller become the keeper himself
			// without aborting.
			if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || (lastShootBaller != PRIVORACoreGameManager.current.lastHoldingBaller && PRIVORACoreGameManager.current.lastHoldingBaller != keeper) || currentBaller.stopAI)
			{
				stopThisAi(keeper);
				yield break;
			}
			yield return waitForEndOfFrame;
			counter -= CMM.current.deltaTime;
		}
		// Runs only after the full hitTime has passed without an abort.
		afterGetBall(keeper, football);
		counter = param.waitingTimeWhenEnding;
		while (counter > 0f)
		{
			yield return waitForEndOfFrame;
			counter -= CMM.current.deltaTime;
		}
		keeper.checkMiaoShouHuiQun();
		setMatchState(keeper);
		stopThisAi(keeper);
	}

	/// <summary>
	/// Hands the ball to the keeper. Effects are hidden, the ball is snapped to the left hand, the
	/// kinetic motion is stopped, and any current possessor is sent into a tackle-fall. The keeper
	/// is then recorded as lastHoldingBaller and the ball collider is turned back on.
	/// </summary>
	protected virtual void afterGetBall(PRIVORAGoalKeeper keeper, PRIVORAFootball football)
	{
		PRIVORACoreGameManager.current.hideBallAllFx();
		football.shootStarting = false;
		football.transform.position = keeper.leftHandTransform.position;
		keeper.animator.SetLayerWeight(1, 1f);
		PRIVORACoreGameManager.current.stopKinetic();
		if (PRIVORACoreGameManager.current.possessingBaller != null)
		{
			PRIVORACoreGameManager.current.possessingBaller.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingFall>(new PRIVORAUnionBallers(keeper));
		}
		keeper.displayFootballAvatar();
		CMM.current.playCommentary("_34keeper_save1", 1);
		PRIVORACoreGameManager.current.lastHoldingBaller = keeper;
		football.setColliderEnabled(true);
	}

	/// <summary>
	/// Has no effect unless the keeper holds the ball by hand. During HalfTime, Timeout, KickOff,
	/// Fouls or Fouling the ball avatar is hidden and the match state is left alone; otherwise play
	/// becomes GoalThrow.
	/// </summary>
	protected virtual void setMatchState(PRIVORAGoalKeeper goalKeeper)
	{
		if (goalKeeper.isHoldBallByHand)
		{
			if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.HalfTime || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Timeout || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickOff || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
			{
				goalKeeper.hideFootballAvatar();
			}
			else
			{
				PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.GoalThrow;
			}
		}
	}

	/// <summary>
	/// This overload takes a PRIVORAGoalKeeper and adds the keeper-specific cleanup. Calls made with a
	/// PRIVORABaller reach only the base cleanup.
	/// </summary>
	protected virtual void stopThisAi(PRIVORAGoalKeeper keeper)
	{
		base.stopThisAi(keeper);
		keeper.resetTempVelocity(0f, 0f);
		keeper.isHeadIKEnabled = false;
		keeper.useRootMotionBySkill = false;
		// Restores the animator float that execute set to 0 before the catch clip.
		keeper.animator.SetFloat(param.paramName, param.endParamValue);
		PRIVORACoreGameManager.current.football.realShootStarting = false;
	}

	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		base.stopThisAi(currentBaller);
	}
}
/// <summary>
/// Answers a dribbler coming at goal. The keeper first moves to the centre of his goal line and
/// waits there. He rushes the ball once it is within 5 units and takes it at 2 units.
/// </summary>
public class PRIVORAGoalKeeperSaveDribblingBallUnionReceiveAI : PRIVORAGoalKeeperShootBallUnionReceiveAI
{
	private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

	public PRIVORAGoalKeeperSaveDribblingBallUnionReceiveAI()
	{
		level++;
		ratio = 0.712233f;
		param = PRIVORAAnimatorParam.SidewaysCatchGround;
		priority = DFCAIPriority.Medium;
		paramFixTime = 0.25f;
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
		reset();
		exePassive(keeper);
		initData(keeper);
		ballFlyTime_ = PRIVORACoreGameManager.current.football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
		// The sign of the goal's z, giving the keeper's half. A goal at z -52 yields -1 and the
		// destination (0, 0, -51.5).
		int side = (int)(keeper.team.goalmouthCenterPoint.z / Mathf.Abs(keeper.team.goalmouthCenterPoint.z));
		Vector3 destination = new Vector3(0f, 0f, 51.5f * side);
		// Each loop checks abort conditions every frame: possession lost (the dribble ended), play
		// no longer Normal, or stopAI set.
		while (keeper.disBetweenTwoPoints(keeper.transform.position, destination) > 0.2f)
		{
			// Beyond 4 units the keeper moves fast while looking at the destination. Within 4
			// units he slows down and turns to look at the ball.
			if (keeper.disBetweenTwoPoints(keeper.transform.position, destination) < 4f)
			{
				keeper.ForwardToWithVelocity(destination, 3f, football.transform.position);
			}
			else
			{
				keeper.ForwardToWithVelocity(destination, 12f, destination);
			}
			if (PRIVORACoreGameManager.current.possessingBaller == null)
			{
				stopThisAi(keeper);
				yield break;
			}
			if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI)
			{
				stopThisAi(keeper);
				yield break;
			}
			yield return waitForEndOfFrame;
		}
		keeper.RotateTo(football.transform.position);
		// The keeper holds position until the ball comes within 5 units.
		while (keeper.disBetweenTwoPoints(keeper.transform.position, football.transform.position) > 5f)
		{
			if (PRIVORACoreGameManager.current.possessingBaller == null)
			{
				stopThisAi(keeper);
				yield break;
			}
			if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI)
			{
				stopThisAi(keeper);
				yield break;
			}
			yield return waitForEndOfFrame;
		}
		while (keeper.disBetweenTwoPoints(keeper.transform.position, football.transform.position) > 2f)
		{
			keeper.ForwardToWithVelocity(football.transform.position, 12f, football.transform.position);
			if (PRIVORACoreGameManager.current.possessingBaller == null)
			{
				stopThisAi(keeper);
				yield break;
			}
			if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI)
			{
				stopThisAi(keeper);
				yield break;
			}
			// Leaving the box of |z| >= 36 and |x| <= 20 ends the rush, the same bound the
			// loose-ball AI uses.
			if (Mathf.Abs(keeper.transform.position.z) < 36f || Mathf.Abs(keeper.transform.position.x) > 20f)
			{
				stopThisAi(keeper);
				yield break;
			}
			yield return waitForEndOfFrame;
		}
		keeper.checkMiaoShouHuiQun();
		// The dribbler is tackled before setColliderEnabled(true) clears the possession.
		if (PRIVORACoreGameManager.current.possessingBaller != null)
		{
			PRIVORACoreGameManager.current.possessingBaller.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingFall>(new PRIVORAUnionBallers(keeper));
		}
		PRIVORACoreGameManager.current.lastHoldingBaller = keeper;
		football.setColliderEnabled(true);
		keeper.setTempVelocity(Vector3.zero, 0f, 0f);
		keeper.RotateTo(football.transform.position);
		PRIVORACoreGameManager.current.stopKinetic();
		// The ball is placed in the left hand only after stopKinetic, so the kinetic motion no
		// longer moves it.
		football.transform.position = keeper.leftHandTransform.position;
		keeper.animator.SetLayerWeight(1, 1f);
		keeper.displayFootballAvatar();
		CMM.current.playCommentary("_34keeper_save1", 1);
		if (keeper.isHoldBallByHand)
		{
			if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.HalfTime || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Timeout || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickOff || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
			{
				keeper.hideFootballAvatar();
			}
			else
			{
				PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.GoalThrow;
			}
		}
		stopThisAi(keeper);
	}
}
/// <summary>
/// Catches a shot in flight, using the same lead timing as the push AI. There is no short-flight
/// branch: after playing the clip it always waits the full hitTime before saving.
/// </summary>
public class PRIVORAGoalKeeperSaveKineticShootBallUnionReceiveAI : PRIVORAGoalKeeperShootBallUnionReceiveAI
{
	private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

	public PRIVORAGoalKeeperSaveKineticShootBallUnionReceiveAI()
	{
		level++;
		ratio = 0.71f;
		param = PRIVORAAnimatorParam.SaveBall;
		priority = DFCAIPriority.Medium;
		paramFixTime = 0.25f;
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
		reset();
		exePassive(keeper);
		initData(keeper);
		keeper.setTempVelocity(Vector3.zero, 0f, 0f);
		ballFlyTime_ = PRIVORACoreGameManager.current.football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
		setAnimationParams(true);
		// If even the speed variant's hitTime exceeds the remaining flight, the lead wait is
		// skipped. The save then happens hitTime after now, not when the ball arrives; for
		// example, 0.3 of flight left and hitTime 0.5 puts the save at 0.5.
		float faraway = ballFlyTime_ - param.hitTime;
		if (faraway < 0f)
		{
			setAnimationParams(false);
			faraway = ballFlyTime_ - param.hitTime;
		}
		while (faraway > 0f)
		{
			yield return waitForEndOfFrame;
			faraway -= CMM.current.deltaTime;
		}
		keeper.isHeadIKEnabled = false;
		keeper.useRootMotionBySkill = true;
		keeper.animator.Play(stateName_, 0, 0f);
		keeper.animator.Update(0f);
		faraway = param.hitTime;
		while (faraway > 0f)
		{
			yield return waitForEndOfFrame;
			faraway -= CMM.current.deltaTime;
		}
		doConsumeExtEnergy(keeper, saveType_);
		doSaveBall(keeper, football);
		keeper.checkMiaoShouHuiQun();
		faraway = param.waitingTimeWhenEnding;
		while (faraway > 0f)
		{
			yield return waitForEndOfFrame;
			faraway -= CMM.current.deltaTime;
		}
		if (keeper.isHoldBallByHand)
		{
			if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.HalfTime || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Timeout || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickOff || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
			{
				keeper.hideFootballAvatar();
			}
			else
			{
				PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.GoalThrow;
			}
		}
		stopThisAi(keeper);
		// After release, this runs only for a teamB keeper in a Novice match whose club has not
		// yet passed guide 10005, and it closes that guide.
		if (keeper.team == PRIVORACoreGameManager.current.teamB && DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice && !DFCGM.current.PRIVORAPlayerClub.passGuide(10005))
		{
			DFCGM.current.PRIVORAPlayerClub.closeGuide(10005);
		}
	}

	/// <summary>
	/// Same selection as in the push AI: the speed variant is used when the normal clip would be
	/// too slow, and L or R follows shootData_.isParamLeft.
	/// </summary>
	private void setAnimationParams(bool isTimeOK)
	{
		if (isTimeOK)
		{
			param = shootData_.param;
		}
		else
		{
			param = shootData_.speedParam;
		}
		if (shootData_.isParamLeft)
		{
			stateName_ = param.stateName + "L";
		}
		else
		{
			stateName_ = param.stateName + "R";
		}
	}
}
