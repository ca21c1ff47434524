using System.Runtime.CompilerServices;
using UnityEngine;

public class PossingBallAndGoalmouthCenterPointLess25AICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		var flag = false;
		var num1 = 0.2f;
		var num2 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
			currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Same range as the king skill test, 0.2 minus 2; the 25 in the name is not used.
		var distanseByExpression2 = CoreGameManager.current.getDistanseByExpression2(currentBaller, num1) - 2f;
		if ((double)num2 <= (double)distanseByExpression2)
			flag = true;
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f && flag &&
		       CoreGameManager.current.matchState != MatchState.FreeKick;
	}
}
