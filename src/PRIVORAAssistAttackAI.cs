/*
 * Increments level and overrides think to always return false.
 */
using UnityEngine;

public class PRIVORAAssistAttackAI: PRIVORAAttackScopeAI 
{
	public PRIVORAAssistAttackAI(){
		level++;
	}

	protected override bool think (PRIVORABaller baller)
	{
		return false;
	}
}
