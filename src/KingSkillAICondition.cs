/*
 * The holder must pass the base check and stand on its attacking side. The ball must be at height
 * 0.5 or lower and within 1 unit of the holder.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class KingSkillAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller &&
		       (double)CoreGameManager.current.football.transform.position.y <= 0.5f && (double)currentBaller
			       .disBetweenTwoPoints(currentBaller.transform.position,
				       CoreGameManager.current.football.transform.position) <= 1.0f &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f;
	}
}
