using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Goalkeeper AI that rushes out to claim or challenge the ball when an opponent is alone near
/// goal, the ball is in the penalty area, or a pass lands in the goal area before its receiver can
/// reach it.
/// </summary>
public class GoalKeeperAttackAIForLongPassCenter : DefenseScopeAI {
	public Baller[] allBallers;
	private float GKToCrossPointTime;
	private float BallToCrossPointTime;
	private float GKToNewPointTime;
	private float BallToNewPointTime;

	public GoalKeeperAttackAIForLongPassCenter()
	{
		this.level = 100;
		this.ratio = 0.1225f;
		this.param = AnimatorParam.SidewaysCatchGround;
	}

	/// <summary>
	/// Returns true if the keeper should close down the ball holder; it caches that holder on the
	/// team, and a cached holder still in the goal area short-circuits the search.
	/// </summary>
	protected bool soloGK(Baller currentBaller)
	{
		if (currentBaller.team.GKAttackToTheOtherTeamBaller!=null&&currentBaller.team.GKAttackToTheOtherTeamBaller == CoreGameManager.current.possessingBaller && currentBaller.team.isInGoalArea(CoreGameManager.current.possessingBaller.transform.position))
		{
			return true;
		}
		// 999 is a sentinel larger than any pitch distance, so the first player in the goal area
		// always replaces it.
		float closestDistance = 999f;
		Baller closestBaller = null;
		if (CoreGameManager.current.possessingBaller != null)
		{
			Baller[] ballers = CoreGameManager.current.teamA.ballers;
			foreach (Baller candidate in ballers)
			{
				// Both teams are scanned, so the closest player to goal may be a teammate; the
				// keeper itself is skipped.
				if (!(candidate == currentBaller))
				{
					float distanceToGoal = Vector3.Distance(candidate.transform.position, currentBaller.team.goalmouthCenterPoint);
					if (distanceToGoal < closestDistance && currentBaller.team.isInGoalArea(candidate.transform.position))
					{
						closestDistance = distanceToGoal;
						closestBaller = candidate;
					}
				}
			}
			ballers = CoreGameManager.current.teamB.ballers;
			foreach (Baller candidate in ballers)
			{
				if (!(candidate == currentBaller))
				{
					float distanceToGoal = Vector3.Distance(candidate.transform.position, currentBaller.team.goalmouthCenterPoint);
					if (distanceToGoal < closestDistance && currentBaller.team.isInGoalArea(candidate.transform.position))
					{
						closestDistance = distanceToGoal;
						closestBaller = candidate;
					}
				}
			}
		}
		if (closestBaller != null&&CoreGameManager.current.possessingBaller!=null)
		{
			// The keeper engages only if the holder is the player closest to goal, or the holder
			// is nearer the goal centre than the keeper is.
			if (closestBaller == CoreGameManager.current.possessingBaller || Vector3.Distance(CoreGameManager.current.possessingBaller.transform.position, currentBaller.team.goalmouthCenterPoint) < Vector3.Distance(currentBaller.transform.position, currentBaller.team.goalmouthCenterPoint))
			{
				currentBaller.team.GKAttackToTheOtherTeamBaller = CoreGameManager.current.possessingBaller;
				return true;
			}
		}
		// Clearing the cache here keeps a stale target from re-triggering the rush on later
		// checks.
		currentBaller.team.GKAttackToTheOtherTeamBaller = null;
		return false;
	}

	protected bool ballInPenaltyArea(Baller currentBaller)
	{
		Football football = CoreGameManager.current.football;
		if (currentBaller.team.isPenaltyArea(football.transform.position))
		{
			return true;
		}
		return false;
	}

	protected bool theOtherTeamPassBallInSky(Baller currentBaller)
	{
		GoalKeeper goalKeeper = currentBaller as GoalKeeper;
		Football football = CoreGameManager.current.football;
		if (CoreGameManager.current.receivingBaller == null)
		{
			return false;
		}
		Baller receivingBaller = CoreGameManager.current.receivingBaller;
		Vector3 passPosition = football.passPosition;
		Vector3 receiverToTarget = receivingBaller.transform.position - passPosition;
		Vector3 keeperToTarget = currentBaller.transform.position - passPosition;
		// Squared distance over squared speed gives the square of the time to reach the pass
		// target, which is enough for comparing the two times. The keeper's time uses his maximum
		// speed; a receiver standing still gives division by zero, which in float yields infinity.
		float receiverTimeSquared = receiverToTarget.sqrMagnitude / receivingBaller.GetComponent<Rigidbody>().velocity.sqrMagnitude;
		float keeperTimeSquared = keeperToTarget.sqrMagnitude / (goalKeeper.getMaxVelocity() * goalKeeper.getMaxVelocity());
		// True when the ball will land in the goal area and the keeper's time is shorter than the
		// receiver's.
		if (goalKeeper.isFallPointInGoalArea(passPosition) && receiverTimeSquared > keeperTimeSquared)
		{
			return true;
		}
		return false;
	}

	protected bool theOtherTeamPassBallOnGround(Baller currentBaller)
	{
		GoalKeeper goalKeeper = currentBaller as GoalKeeper;
		Football football = CoreGameManager.current.football;
		// Projection of the keeper's position onto the ball's line of travel: the nearest point
		// where the keeper can cut the pass.
		Vector3 crossPoint = getCrossPoint(football.transform.position, football.GetComponent<Rigidbody>().velocity, currentBaller.transform.position);
		Vector3 passPosition = football.passPosition;
		GKToCrossPointTime = (goalKeeper.transform.position - crossPoint).magnitude / goalKeeper.getMaxVelocity();
		BallToCrossPointTime = (football.transform.position - crossPoint).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;
		GKToNewPointTime = (goalKeeper.transform.position - passPosition).magnitude / goalKeeper.getMaxVelocity();
		BallToNewPointTime = (football.transform.position - passPosition).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;
		if (goalKeeper.isFallPointInGoalArea(crossPoint))
		{
			// Either the crossing point comes before the pass target and the keeper beats the ball
			// there by 0.2 s, or the target comes first and the keeper beats the ball to it by 0.2
			// s.
			if ((GKToCrossPointTime + 0.2f < BallToCrossPointTime && BallToCrossPointTime < BallToNewPointTime) || (GKToNewPointTime + 0.2f < BallToNewPointTime && BallToCrossPointTime >= BallToNewPointTime))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Projects B onto the line through A with direction ADir. Example: A=(0,0,0), ADir=(2,0,0),
	/// B=(3,0,4) gives (3,0,0). A zero ADir divides by zero.
	/// </summary>
	protected Vector3 getCrossPoint(Vector3 A, Vector3 ADir, Vector3 B)
	{
		Vector3 lineDir = ADir;
		Vector3 aToB = B - A;
		float projection = Vector3.Dot(lineDir, aToB);
		float dirLengthSquared = Vector3.Dot(lineDir, lineDir);
		projection /= dirLengthSquared;
		return A + projection * lineDir;
	}

	protected bool isKeeperNearBall(Baller currentBaller)
	{
		Football football = CoreGameManager.current.football;
		Vector3 position = football.transform.position;
		// A ball above 0.15 is treated as airborne, so it doesn't count as loose near the keeper.
		if (position.y > 0.15f)
		{
			return false;
		}
		Baller frontestBaller = currentBaller.theOtherTeam.frontestBaller;
		float frontestToBall = currentBaller.disBetweenTwoPoints(frontestBaller.transform.position, position);
		float keeperToBall = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, position);
		// Near only when the opponents' frontmost player is more than twice as far from the ball
		// as the keeper.
		if (!(frontestToBall > keeperToBall * 2f))
		{
			return false;
		}
		return true;
	}

	protected override bool think(Baller currentBaller)
	{
		if (CoreGameManager.current.keepIdle && CoreGameManager.current.currentDefensingTeam == currentBaller.team)
		{
			return false;
		}
		if (CoreGameManager.current.willShowShootCamera || CoreGameManager.current.willShowBreakthrowCamera)
			return false;
		if (CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart)
		{
			return false;
		}
		if (soloGK(currentBaller) || ballInPenaltyArea(currentBaller) || theOtherTeamPassBallInSky(currentBaller) || theOtherTeamPassBallOnGround(currentBaller))
		{
			return true;
		}
		// Fallback: the ball is within 16 of the keeper, deep in an end zone (|z| > 36), and
		// nearer the keeper than the closest opponent.
		if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, CoreGameManager.current.football.transform.position) < 16f
			&& Mathf.Abs(CoreGameManager.current.football.transform.position.z) > 36f
			&& currentBaller.theOtherTeam.nearestBallerOfBall != null
			&& Vector3.SqrMagnitude(currentBaller.theOtherTeam.nearestBallerOfBall.transform.position - CoreGameManager.current.football.transform.position) > Vector3.SqrMagnitude(currentBaller.transform.position - CoreGameManager.current.football.transform.position))
			return true;
		return false;
	}

	protected override bool ready(Baller currentBaller)
	{
		return base.ready(currentBaller);
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		currentBaller.tryInvokingPassiveSkill("InterceptFWOtherBeforeAICondition");
		GoalKeeper keeper = currentBaller as GoalKeeper;
		Football football = CoreGameManager.current.football;
		keeper.resetTempVelocity(0f, 0f);
		currentBaller.ForwardTo(football.transform.position, 7f, football.transform.position);
		// The rush ends unless the keeper got within 1.2 of the ball, and it never grabs a ball
		// already being shot.
		if (!(keeper.disBetweenTwoPoints(keeper.transform.position, football.transform.position) <= 1.2f) || football.shootStarting)
		{
			yield break;
		}
		CoreGameManager.current.lastHoldingBaller = keeper;
		football.setColliderEnabled(true);
		keeper.setTempVelocity(Vector3.zero, 0f, 0f);
		if (!(CoreGameManager.current.possessingBaller != null))
		{
			// Ball height picks the save animation: below 0.5 bottom, below 1.2 middle, otherwise
			// top.
			if (football.transform.position.y < 0.5f)
			{
				param = AnimatorParam.SaveKineticShootBallMidFarSaveBallBottomSpeed;
			}
			else if (football.transform.position.y < 1.2f)
			{
				param = AnimatorParam.SaveKineticShootBallMidFarSaveBallMiddleSpeed;
			}
			else
			{
				param = AnimatorParam.SaveKineticShootBallMidFarSaveBallTopSpeed;
			}
		}
		else
		{
			// With a holder present, the holder is made to react to the keeper's tackle instead,
			// and the keeper plays the sideways ground catch.
			CoreGameManager.current.possessingBaller.tryInvokingReceiveAI<ByBreakThroughTacklingFall>(new UnionBallers(currentBaller));
			param = AnimatorParam.SidewaysCatchGround;
		}
		string state = param.stateName + "L";
		keeper.useRootMotionBySkill = true;
		keeper.animator.Play(state, 0, 0f);
		// Update(0) applies the new state immediately, so the hand position read below matches its
		// first frame.
		keeper.animator.Update(0f);
		CoreGameManager.current.stopKinetic();
		// The ball is snapped into the left hand because the animation played is always the "L"
		// variant.
		football.transform.position = keeper.leftHandTransform.position;
		float time = param.hitTime;
		while (time > 0f)
		{
			if (keeper.stopAI)
			{
				stopThisAi(keeper);
				yield break;
			}
			yield return new WaitForEndOfFrame();
			time -= GM.current.deltaTime;
		}
		// Layer 1 is weighted up only after hitTime, once the catch point in the animation is
		// reached.
		keeper.animator.SetLayerWeight(1, 1f);
		keeper.displayFootballAvatar();
		CMM.current.playCommentary("_34keeper_save1", 1);
		time = param.waitingTimeWhenEnding;
		while (time > 0f)
		{
			if (keeper.stopAI)
			{
				stopThisAi(keeper);
				yield break;
			}
			yield return new WaitForEndOfFrame();
			time -= GM.current.deltaTime;
		}
		stopThisAi(keeper);
	}

	protected void stopThisAi(GoalKeeper keeper)
	{
		keeper.hideFootballAvatar();
		Football football = CoreGameManager.current.football;
		// Drops the ball back to ground height, as the catch left it at hand height.
		football.transform.position = new Vector3(football.transform.position.x, 0.11f, football.transform.position.z);
		keeper.animator.SetLayerWeight(1, 0.0f);
		keeper.animator.Play("Waiting");
		keeper.animator.Update(0f);
		keeper.resetTempVelocity(0f, 0f);
		keeper.useRootMotionBySkill = false;
	}
}
