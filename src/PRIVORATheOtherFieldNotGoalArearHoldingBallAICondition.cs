/*
 * Same as the attacking-side holding-ball test, but fails while the baller is inside the opposing
 * team's goal area.
 */
using UnityEngine;

public class PRIVORATheOtherFieldNotGoalArearHoldingBallAICondition : PRIVORATheOtherFieldHoldingBallAICondition
{
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		return base.ready (currentBaller, ai, arg) 
			&& !currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position); 
	}


}
