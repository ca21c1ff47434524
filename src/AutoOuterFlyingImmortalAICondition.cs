/*
 * Works like the other shooting-range conditions: base check, possession, attacking side, and no
 * free kick. The range is getDistanseByExpression2 at rate 1 minus 6.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class AutoOuterFlyingImmortalAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		var inShootRange = false;
		var rangeRate = 1f;
		var distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
			currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Example: if the call returns 30, the holder must be within 24 of the goal centre.
		var distanseByExpression2 = CoreGameManager.current.getDistanseByExpression2(currentBaller, rangeRate) - 6f;
		if (distanceToGoal <= distanseByExpression2)
			inShootRange = true;
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f && inShootRange &&
		       CoreGameManager.current.matchState != MatchState.FreeKick;
	}
}
