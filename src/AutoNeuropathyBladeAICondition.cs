using System.Runtime.CompilerServices;
using UnityEngine;

public class AutoNeuropathyBladeAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		var flag = false;
		double num1 = 1f;
		float num2 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
			currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Uses 1 rather than 0.2 as the argument, with no reduction.
		float distanseByExpression2 = CoreGameManager.current.getDistanseByExpression2(currentBaller, (float)num1);
		if ((double)num2 <= (double)distanseByExpression2)
			flag = true;
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f && flag &&
		       CoreGameManager.current.matchState != MatchState.FreeKick;
	}
}
