/*
 * The skill is ready when the base check passes and the holder is on the side its team attacks
 * toward. It must also be within getDistanseByExpression2 at rate 1 of the opponents' goal centre,
 * with no reduction, and the match must not be in a free kick.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class AutoNeuropathyBladeAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		var inShootRange = false;
		float rangeRate = 1f;
		float distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
			currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Rate 1 is used here with no margin, unlike the rate-0.2 variants.
		float distanseByExpression2 = CoreGameManager.current.getDistanseByExpression2(currentBaller, rangeRate);
		if (distanceToGoal <= distanseByExpression2)
			inShootRange = true;
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f && inShootRange &&
		       CoreGameManager.current.matchState != MatchState.FreeKick;
	}
}
