/*
 * Readies the skill when the base check passes and the holder stands on the side its team attacks
 * toward. The holder must also be within getDistanseByExpression2 at rate 0.2, less 2, of the
 * opponents' goal centre, and the match must not be in a free kick.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class AutoKingSkillAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		var inShootRange = false;
		var rangeRate = 0.2f;
		var distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
			currentBaller.theOtherTeam.goalmouthCenterPoint);
		// The margin is subtracted after the call, so the range is 2 units shorter than the
		// rate-0.2 value.
		var distanseByExpression2 = CoreGameManager.current.getDistanseByExpression2(currentBaller, rangeRate) - 2f;
		if (distanceToGoal <= distanseByExpression2)
			inShootRange = true;
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f && inShootRange &&
		       CoreGameManager.current.matchState != MatchState.FreeKick;
	}
}
