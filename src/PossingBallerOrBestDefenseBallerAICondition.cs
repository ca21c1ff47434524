/*
 * True when the base check passes. Otherwise it is true for myTeamBestDefender when the last
 * holder, checked for null, belongs to the other team.
 */
using System.Runtime.CompilerServices;

public class PossingBallerOrBestDefenseBallerAICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg) || currentBaller == currentBaller.team.myTeamBestDefender &&
		       CoreGameManager.current.lastHoldingBaller != null &&
		       CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam;
	}
}
