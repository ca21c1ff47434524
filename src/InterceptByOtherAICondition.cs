/*
 * Its ready override returns false for any baller, AI or argument.
 */
using UnityEngine;

public class InterceptByOtherAICondition : TriggerAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return false; 
	}
}
