/// <summary>
/// Ready when the inherited check passes. Otherwise only the team's best defender qualifies, and
/// only while the last holder belongs to the other team.
/// </summary>
public class PRIVORAPossingBallerOrBestDefenseBallerAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (!base.ready(currentBaller, ai, arg) && (currentBaller != currentBaller.team.myTeamBestDefender || PRIVORACoreGameManager.current.lastHoldingBaller == null || PRIVORACoreGameManager.current.lastHoldingBaller.team != currentBaller.theOtherTeam))
		{
			return false;
		}
		return true;
	}
}
