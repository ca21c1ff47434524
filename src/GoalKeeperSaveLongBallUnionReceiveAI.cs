/*
 * A goalkeeper routine for long passes that land in the band where |z| is over 25 and |x| is under
 * 20. It either runs straight to a landing spot at |z| 38 or beyond, or waits between its goal
 * centre and the landing spot until the ball crosses |z| 38 at its own end and then chases it. On
 * reaching the ball it catches it, stops ball motion, puts the ball in its left hand and may start
 * a goal throw. Each frame loop ends the routine through stopThisAi if someone takes possession,
 * the match leaves Normal or stopAI is set.
 */
using System.Collections;
using UnityEngine;

public class GoalKeeperSaveLongBallUnionReceiveAI : GoalKeeperShootBallUnionReceiveAI
{
	/// <summary>
	/// Adds one to the level set by the base constructor and switches to a sideways ground catch at
	/// medium priority.
	/// </summary>
	public GoalKeeperSaveLongBallUnionReceiveAI()
	{
		level++;
		ratio = 0.71223f;
		param = AnimatorParam.SidewaysCatchGround;
		priority = AIPriority.Medium;
		paramFixTime = 0.25f;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		Football football = CoreGameManager.current.football;
		GoalKeeper goalkeeper = currentBaller as GoalKeeper;
		reset();
		exePassive(goalkeeper);
		initData(goalkeeper);
		Vector3 position = CoreGameManager.current.football.passPosition;
		position.y = 0f;
		// Flight time still left: the ball's total flyTime minus the time kinetic movement has
		// already run.
		ballFlyTime_ = CoreGameManager.current.football.flyTime - CoreGameManager.current.getKineticElapsedtime();
		// A landing outside this band falls through to stopThisAi, so the keeper does nothing.
		if (Mathf.Abs(position.z) > 25f && Mathf.Abs(position.x) < 20f)
		{
			if (Mathf.Abs(position.z) >= 38f)
			{
				// Runs at speed 8 to within 1 unit of the landing spot while facing the ball. The
				// zone check comes before each move, so the routine ends at once if the keeper
				// stands inside |z| 38 or outside |x| 20.
				while (goalkeeper.disBetweenTwoPoints(goalkeeper.transform.position, position) > 1f)
				{
					if (Mathf.Abs(goalkeeper.transform.position.z) < 38f || Mathf.Abs(goalkeeper.transform.position.x) > 20f)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					goalkeeper.ForwardToWithVelocity(position, 8f, football.transform.position);
					if (CoreGameManager.current.possessingBaller != null)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					if (CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					yield return new WaitForEndOfFrame();
				}
				while (goalkeeper.disBetweenTwoPoints(goalkeeper.transform.position, football.transform.position) > 1f)
				{
					if (CoreGameManager.current.possessingBaller != null)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					if (CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					yield return new WaitForEndOfFrame();
				}
			}
			else
			{
				Vector3 passPosition = football.passPosition;
				passPosition.y = 0f;
				// t is half the square root of the landing distance, minus 0.6. A landing 16 units
				// from the goal centre gives 4 / 2 - 0.6 = 1.4.
				float t = Mathf.Pow(Mathf.Pow(passPosition.x - currentBaller.team.goalmouthCenterPoint.x, 2f) + Mathf.Pow(passPosition.z - currentBaller.team.goalmouthCenterPoint.z, 2f), 0.25f) / 2f - 0.6f;
				float landingDistance = Mathf.Sqrt(Mathf.Pow(passPosition.x - currentBaller.team.goalmouthCenterPoint.x, 2f) + Mathf.Pow(passPosition.z - currentBaller.team.goalmouthCenterPoint.z, 2f));
				Vector3 arcPoint = Vector3.zero;
				// Point on the line from goal centre toward the landing spot, a quarter goal
				// length plus t out from the centre; a landing spot exactly on the goal centre
				// makes landingDistance zero.
				arcPoint.x = currentBaller.team.goalmouthCenterPoint.x + (GM.current.field.GoalmouthLength / 4f + t) * (passPosition.x - currentBaller.team.goalmouthCenterPoint.x) / landingDistance;
				arcPoint.z = currentBaller.team.goalmouthCenterPoint.z + (GM.current.field.GoalmouthLength / 4f + t) * (passPosition.z - currentBaller.team.goalmouthCenterPoint.z) / landingDistance;
				arcPoint.y = 0f;
				Vector3 waitPoint = arcPoint;
				// Clamps the wait point to |x| 19 and pushes it out to |z| 38 on the keeper's own
				// goal side.
				if (Mathf.Abs(waitPoint.x) > 19f)
				{
					float sideSign = Mathf.Abs(waitPoint.x) / waitPoint.x;
					waitPoint.x = sideSign * 19f;
				}
				if (Mathf.Abs(waitPoint.z) < 38f)
				{
					float goalSide = Mathf.Abs(goalkeeper.team.goalmouthCenterPoint.z) / goalkeeper.team.goalmouthCenterPoint.z;
					waitPoint.z = goalSide * 38f;
				}
				while (goalkeeper.disBetweenTwoPoints(goalkeeper.transform.position, waitPoint) > 1f)
				{
					// Walks at speed 6 toward the wait point. If the ball is already beyond |z|
					// 38, the walk stops early and the keeper waits where it is.
					goalkeeper.ForwardToWithVelocity(waitPoint, 6f, waitPoint);
					if (Mathf.Abs(football.transform.position.z) > 38f)
					{
						break;
					}
					if (CoreGameManager.current.possessingBaller != null)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					if (CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					yield return new WaitForEndOfFrame();
				}
				goalkeeper.setTempVelocity(Vector3.zero, 0f, 0f);
				goalkeeper.RotateTo(football.transform.position);
				// The wait lasts while the ball is inside |z| 38 or has the same z sign as the
				// opponent's goal. It ends only once the ball is past 38 at the keeper's own end.
				int attackSide = (int)(goalkeeper.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(goalkeeper.theOtherTeam.goalmouthCenterPoint.z));
				int ballSide = (int)(football.transform.position.z / Mathf.Abs(football.transform.position.z));
				while (Mathf.Abs(football.transform.position.z) < 38f || attackSide == ballSide)
				{
					// This is refreshed after the loop test, so each test uses the ball side from
					// the previous frame.
					ballSide = (int)(football.transform.position.z / Mathf.Abs(football.transform.position.z));
					if (CoreGameManager.current.possessingBaller != null)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					if (CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					yield return new WaitForEndOfFrame();
				}
				goalkeeper.resetTempVelocity(0f, 0f);
				// Here the move comes before the zone check, so one step can take the keeper
				// inside |z| 38 before the routine stops.
				int chaseSpeed = 8;
				while (goalkeeper.disBetweenTwoPoints(goalkeeper.transform.position, football.transform.position) > 1f)
				{
					goalkeeper.ForwardToWithVelocity(football.transform.position, chaseSpeed, football.transform.position);
					if (CoreGameManager.current.possessingBaller != null)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					if (Mathf.Abs(goalkeeper.transform.position.z) < 38f || Mathf.Abs(goalkeeper.transform.position.x) > 20f)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					if (CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI)
					{
						stopThisAi(goalkeeper);
						yield break;
					}
					yield return new WaitForEndOfFrame();
				}
				waitPoint = default(Vector3);
			}
			// For the catch, the keeper becomes the last holder, kinetic ball movement stops and
			// the ball is placed at the keeper's left hand.
			CoreGameManager.current.lastHoldingBaller = goalkeeper;
			football.setColliderEnabled(true);
			goalkeeper.setTempVelocity(Vector3.zero, 0f, 0f);
			goalkeeper.RotateTo(football.transform.position);
			CoreGameManager.current.stopKinetic();
			football.transform.position = goalkeeper.leftHandTransform.position;
			goalkeeper.animator.SetLayerWeight(1, 1f);
			goalkeeper.displayFootballAvatar();
			CMM.current.playCommentary("_34keeper_save1", 1);
			// A hand-held catch during half time, timeout, kick-off or a foul state hides the held
			// ball. Any other state becomes a goal throw.
			if (goalkeeper.isHoldBallByHand)
			{
				if (CoreGameManager.current.matchState == MatchState.HalfTime || CoreGameManager.current.matchState == MatchState.Timeout || CoreGameManager.current.matchState == MatchState.KickOff || CoreGameManager.current.matchState == MatchState.Fouls || CoreGameManager.current.matchState == MatchState.Fouling)
				{
					goalkeeper.hideFootballAvatar();
				}
				else
				{
					CoreGameManager.current.matchState = MatchState.GoalThrow;
				}
			}
		}
		stopThisAi(goalkeeper);
	}
}
