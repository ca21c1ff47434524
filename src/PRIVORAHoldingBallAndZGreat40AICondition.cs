/*
 * Ready for a receiver in the opponent's half more than 40 units from z zero, when the inherited
 * check passes. The ball's trajectory must also be enabled and peak above 1.2 in height.
 */
using UnityEngine;

public class PRIVORAHoldingBallAndZGreat40AICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// The sign of the opposing goal's z, +1 or -1, decides which half is the opponent's.
		int goalDirection = ((currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0f) ? 1 : (-1));
		// Dividing z by its magnitude gives its sign. At z of exactly 0 the result is NaN, which
		// never equals the goal sign.
		bool isInOpponentHalf = (currentBaller.transform.position.z / Mathf.Abs(currentBaller.transform.position.z)) == (float)goalDirection;
		if (base.ready(currentBaller, ai, arg) && isInOpponentHalf && Mathf.Abs(currentBaller.transform.position.z) > 40f && (PRIVORACoreGameManager.current.receivingBaller == currentBaller && PRIVORACoreGameManager.current.football.trajectory.enable && PRIVORACoreGameManager.current.football.trajectory.highPoint.y > 1.2f))
		{
			return true;
		}
		return false;
	}
}
