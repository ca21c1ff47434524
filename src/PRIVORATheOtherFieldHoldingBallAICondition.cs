/*
 * Adds three checks to the holding-ball test: the football's y is at most 0.5, the baller is
 * within 1 of the ball, and the baller's z is on the attacking side.
 */
using UnityEngine;

public class PRIVORATheOtherFieldHoldingBallAICondition : PRIVORAHoldingBallAICondition
{
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		
		return base.ready (currentBaller, ai, arg) 
			&& PRIVORACoreGameManager.current.football.transform.position.y <= 0.5f                              //足球在地面上
				&& currentBaller.disBetweenTwoPoints (currentBaller.transform.position, PRIVORACoreGameManager.current.football.transform.position) <= 1f   //足球离球员的距离小于球员能触碰到球的距离
					&& currentBaller.transform.position.z * currentBaller.team.attackForward.z>0f;
	}


}
