/*
 * Overrides ShootingAICondition; ready returns false for any input here.
 */
using UnityEngine;

public class ShootingOutGoalAreaAICondition : ShootingAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return false; 
	}
}
