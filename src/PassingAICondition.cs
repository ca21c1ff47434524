/*
 * Its ready override returns false whatever baller, AI or argument arrive.
 */
using UnityEngine;

public class PassingAICondition : TriggerAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return false; 
	}
}
