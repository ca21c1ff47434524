/*
 * Extends PassingLongAICondition; its ready returns false for any input.
 */
using UnityEngine;

public class PassingShortOtherGoalAreaAICondition : PassingLongAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return false; 
	}
}
