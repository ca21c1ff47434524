/*
 * Ready when the inherited check passes and the baller's z lies strictly between -34 and 34.
 */
using UnityEngine;

public class PRIVORAHoldingBallAndInDribblingAreaAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (base.ready(currentBaller, ai, arg) && Mathf.Abs(currentBaller.transform.position.z) < 34f)
		{
			return true;
		}
		return false;
	}
}
