/*
 * Ready when the inherited check passes and the baller is in the opponent's half, more than 45
 * units from z zero.
 */
using UnityEngine;

public class PRIVORAInOtherFieldAsFreeKickBallerAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		int goalDirection = ((currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0f) ? 1 : (-1));
		// At z of 0 the sign division gives NaN, so this check fails.
		bool isInOpponentHalf = (currentBaller.transform.position.z / Mathf.Abs(currentBaller.transform.position.z)) == (float)goalDirection;
		if (base.ready(currentBaller, ai, arg) && isInOpponentHalf && Mathf.Abs(currentBaller.transform.position.z) > 45f)
		{
			return true;
		}
		return false;
	}
}
