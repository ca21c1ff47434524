/*
 * Ready when the baller's z shares a sign with its team's attack z; z = 0 fails.
 */
using UnityEngine;

public class PRIVORATheOtherFieldAICondition : PRIVORATapAICondition
{
	
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		return base.ready (currentBaller, ai, arg) 
			&& ((currentBaller.transform.position.z * currentBaller.team.attackForward.z)>0f);
	}


}
