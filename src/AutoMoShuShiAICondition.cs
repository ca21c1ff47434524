/*
 * Holds only for the team's myTeamBestDefender, and only when the last holder, checked for null
 * first, is on the opposing team.
 */
using System.Runtime.CompilerServices;

public class AutoMoShuShiAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return currentBaller == currentBaller.team.myTeamBestDefender &&
		       CoreGameManager.current.lastHoldingBaller != null &&
		       CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam;
	}
}
