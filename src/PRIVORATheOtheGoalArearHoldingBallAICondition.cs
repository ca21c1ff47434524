/*
 * Ready when the baller has possession and stands inside the opposing team's goal area, without
 * calling base.ready.
 */
using UnityEngine;

public class PRIVORATheOtheGoalArearHoldingBallAICondition : PRIVORATapAICondition
{
	
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		return  	currentBaller == PRIVORACoreGameManager.current.possessingBaller
			       						&& 	currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position); 
	}




}
