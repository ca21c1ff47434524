/*
 * Its ready override returns false for every baller, AI and argument.
 */
using UnityEngine;

public class ShootingAICondition : TriggerAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{ 
		return false; 
	}
}
