/*
 * Ready when the baller is holder and receiving baller, or is the possessing baller at all, since
 * && binds before ||.
 */
using UnityEngine;

public class PRIVORAHoldingBallAICondition : PRIVORATapAICondition
{
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{ 
		return currentBaller.isHolder() 
				&& currentBaller==PRIVORACoreGameManager.current.receivingBaller
				|| currentBaller==PRIVORACoreGameManager.current.possessingBaller;
	}
}
