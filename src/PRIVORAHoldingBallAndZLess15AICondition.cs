/*
 * Ready when the inherited check passes, this baller was the last holder, and its z lies strictly
 * within 15 of zero.
 */
using UnityEngine;

public class PRIVORAHoldingBallAndZLess15AICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (base.ready(currentBaller, ai, arg) && (currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller && Mathf.Abs(currentBaller.transform.position.z) < 15f))
		{
			return true;
		}
		return false;
	}
}
