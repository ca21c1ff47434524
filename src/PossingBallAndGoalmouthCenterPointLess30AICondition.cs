using System.Runtime.CompilerServices;
using UnityEngine;

public class PossingBallAndGoalmouthCenterPointLess30AICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		var flag = false;
		var num1 = 0.2f;
		var num2 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
			currentBaller.theOtherTeam.goalmouthCenterPoint);
		// Range with 0.2, reduced by 3; the 30 in the name is not used.
		var distanseByExpression2 = CoreGameManager.current.getDistanseByExpression2(currentBaller, num1) - 3f;
		if ((double)num2 <= (double)distanseByExpression2)
			flag = true;
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f && flag &&
		       CoreGameManager.current.matchState != MatchState.FreeKick;
	}
}
