/*
 * Ready when the baller's z is opposite in sign to its team's attack z; z = 0 fails.
 */
using UnityEngine;

public class PRIVORATheOurFieldAICondition : PRIVORATapAICondition
{


	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		return base.ready (currentBaller, ai, arg)
		       && ((currentBaller.transform.position.z * currentBaller.team.attackForward.z)<0f);
	}


}
