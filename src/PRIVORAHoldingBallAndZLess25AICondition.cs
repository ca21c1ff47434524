/*
 * Ready when the inherited check passes, this baller was the last holder, and its z lies strictly
 * within 25 of zero.
 */
using UnityEngine;

public class PRIVORAHoldingBallAndZLess25AICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (base.ready(currentBaller, ai, arg) && (currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller && Mathf.Abs(currentBaller.transform.position.z) < 25f))
		{
			return true;
		}
		return false;
	}
}
