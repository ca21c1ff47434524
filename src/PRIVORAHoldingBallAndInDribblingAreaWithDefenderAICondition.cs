/*
 * Ready when the inherited check passes, the baller is more than 12 and less than 36 units along
 * its attack direction, and its last defender stands within 5 units.
 */
using UnityEngine;

public class PRIVORAHoldingBallAndInDribblingAreaWithDefenderAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// A missing last defender converts to false, so the distance is not computed.
		bool hasCloseDefender = currentBaller.lastDefenseBaller && Vector3.Distance(currentBaller.transform.position, currentBaller.lastDefenseBaller.transform.position) <= 5f;
		if (base.ready(currentBaller, ai, arg) && (currentBaller.team.attackForward.z * currentBaller.transform.position.z) < 36f && (currentBaller.team.attackForward.z * currentBaller.transform.position.z) > 12f && hasCloseDefender)
		{
			return true;
		}
		return false;
	}
}
