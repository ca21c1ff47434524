/*
 * Keeps the goalkeeper placed between its goal centre and the ball, with one move per run. It is
 * ready only for a goalkeeper that is not holding the ball by hand. It acts when its team last
 * held the ball, or when the ball's z has the sign of its team's attackForward.z, unless the
 * keep-idle flag is set while its team defends. Each execute picks a target and a speed, issues
 * one move and yields a frame.
 */
using System.Collections;
using UnityEngine;

public class GoalKeeperScopeAI : SingleMatchNoramlAI
{
	public GoalKeeperScopeAI()
	{
		level = 100;
		ratio = 0.1222f;
		defaultMovingFactor = 4f;
	}

	protected override bool ready(Baller currentBaller)
	{
		GoalKeeper goalKeeper = currentBaller as GoalKeeper;
		if (goalKeeper != null && base.ready(currentBaller) && !goalKeeper.isHoldBallByHand)
		{
			return true;
		}
		return false;
	}

	protected override bool think(Baller goalKeeper)
	{
		if (CoreGameManager.current.keepIdle && CoreGameManager.current.currentDefensingTeam == goalKeeper.team)
		{
			return false;
		}
		if (CoreGameManager.current.lastHoldingBaller.team == goalKeeper.team || CoreGameManager.current.football.transform.position.z * goalKeeper.team.attackForward.z > 0f)
		{
			return true;
		}
		return false;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		Football football = CoreGameManager.current.football;
		GoalKeeper goalKeeper = currentBaller as GoalKeeper;
		goalKeeper.setKeeperSideMoveAmountBool(false);
		float max = goalKeeper.getMaxVelocity();
		Vector3 target = Vector3.zero;
		// offset is half the square root of the ball's distance, minus 0.6, plus 1.5 when the ball
		// is on the keeper's z side and 6 otherwise. A ball 25 units away on the same side gives
		// 2.5 - 0.6 + 1.5 = 3.4.
		float offset = Mathf.Pow(Mathf.Pow(football.transform.position.x - currentBaller.team.goalmouthCenterPoint.x, 2f) + Mathf.Pow(football.transform.position.z - currentBaller.team.goalmouthCenterPoint.z, 2f), 0.25f) / 2f - 0.6f;
		float ballDistance = Mathf.Sqrt(Mathf.Pow(football.transform.position.x - currentBaller.team.goalmouthCenterPoint.x, 2f) + Mathf.Pow(football.transform.position.z - currentBaller.team.goalmouthCenterPoint.z, 2f));
		if (football.transform.position.z * goalKeeper.transform.position.z > 0f)
		{
			offset += 1.5f;
		}
		else
		{
			offset += 6f;
		}
		// A ball exactly on the goal centre makes ballDistance zero.
		target.x = currentBaller.team.goalmouthCenterPoint.x + (GM.current.field.GoalmouthLength / 4f + offset) * (football.transform.position.x - currentBaller.team.goalmouthCenterPoint.x) / ballDistance;
		target.z = currentBaller.team.goalmouthCenterPoint.z + (GM.current.field.GoalmouthLength / 4f + offset) * (football.transform.position.z - currentBaller.team.goalmouthCenterPoint.z) / ballDistance;
		target.y = 0f;
		// Speed becomes 0.8 of max when the keeper is over 2 units from the target with the ball
		// on its side, 0.4 within 2 units, and 0.3 with the ball on the other side. If the ball or
		// keeper is at z 0, speed stays at max. These checks use the target before clamping.
		if (Vector3.Distance(target, goalKeeper.transform.position) > 2f && football.transform.position.z * goalKeeper.transform.position.z > 0f)
		{
			max *= 0.8f;
		}
		else if (Vector3.Distance(target, goalKeeper.transform.position) <= 2f && football.transform.position.z * goalKeeper.transform.position.z > 0f)
		{
			max *= 0.4f;
		}
		else if (football.transform.position.z * goalKeeper.transform.position.z < 0f)
		{
			max *= 0.3f;
		}
		// Keeps the target at |z| 35 or more on the keeper's own goal side and within |x| 19.
		if (Mathf.Abs(target.z) < 35f)
		{
			int goalSide = (int)(goalKeeper.team.goalmouthCenterPoint.z / Mathf.Abs(goalKeeper.team.goalmouthCenterPoint.z));
			target.z = 35 * goalSide;
		}
		if (Mathf.Abs(target.x) > 19f)
		{
			int xSide = (int)(target.x / Mathf.Abs(target.x));
			target.x = 19 * xSide;
		}
		if (goalKeeper.transform.position.y < 0f)
		{
			goalKeeper.transform.position = new Vector3(goalKeeper.transform.position.x, 0f, goalKeeper.transform.position.z);
		}
		goalKeeper.checkGKInOtherField();
		goalKeeper.lookTarget = football.transform;
		goalKeeper.ForwardToWithVelocity(target, max, football.transform.position);
		yield return new WaitForEndOfFrame();
	}

	protected override float getMovingVFactor(Baller baller, float sqrDetal)
	{
		// Ignores sqrDetal and returns the squared distance from the baller to its dynamic
		// formation position.
		return (baller.dynamicFormationPosition - baller.transform.position).sqrMagnitude;
	}
}
