/*
 * The holder must pass the base check and be on its attacking side, with no free kick under way.
 * It must also be within a fixed straight-line Vector3.Distance of 33 from the opponents' goal
 * centre.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class PossingBallAndGoalmouthCenterPointLess33AICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f &&
		       (double)Vector3.Distance(currentBaller.transform.position,
			       currentBaller.theOtherTeam.goalmouthCenterPoint) <= 33.0 &&
		       CoreGameManager.current.matchState != MatchState.FreeKick;
	}
}
