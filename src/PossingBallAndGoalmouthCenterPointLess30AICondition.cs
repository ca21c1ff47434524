/*
 * Works like the other shooting-range conditions: base check, possession, attacking side, and no
 * free kick. The range is getDistanseByExpression2 at rate 0.2 minus 3.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class PossingBallAndGoalmouthCenterPointLess30AICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		var inRange = false;
		var rangeFactor = 0.2f;
		var distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
			currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Example: if the call returns 33, the holder must be within 30 of the goal centre.
		var distanseByExpression2 = CoreGameManager.current.getDistanseByExpression2(currentBaller, rangeFactor) - 3f;
		if (distanceToGoal <= distanseByExpression2)
			inRange = true;
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f && inRange &&
		       CoreGameManager.current.matchState != MatchState.FreeKick;
	}
}
