/*
 * Ready when an opponent holds the ball, this baller is its team's best defender, and the holder
 * is within 10 units. The first term relies on Unity's object-to-bool conversion to require a
 * holder.
 */
using UnityEngine;

public class TheOtherTeamHoldingBallAndIsMyTeamBestDefenserAndInDistanseAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return CoreGameManager.current.possessingBaller && CoreGameManager.current.possessingBaller.team == currentBaller.theOtherTeam && currentBaller == currentBaller.team.myTeamBestDefender && Vector3.Distance(CoreGameManager.current.possessingBaller.transform.position, currentBaller.transform.position) <= 10f;
	}
}
