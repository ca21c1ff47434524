using System.Runtime.CompilerServices;
using UnityEngine;

public class AutoTerminatorSkillAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		var flag = false;
		var num1 = 0.2f;
		var num2 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
			currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Same as the king skill test but with the full range, no reduction.
		var distanseByExpression2 = CoreGameManager.current.getDistanseByExpression2(currentBaller, num1);
		if ((double)num2 <= (double)distanseByExpression2)
			flag = true;
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f && flag &&
		       CoreGameManager.current.matchState != MatchState.FreeKick;
	}
}
