/// <summary>
/// Ready in three cases: the team is attacking and held the ball last, this baller holds the ball,
/// or the best defender faces an opponent as last holder.
/// </summary>
public class PRIVORAAutoTikiTakaAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// The inherited check is not consulted, so only these three clauses decide the result.
		if ((currentBaller.team == PRIVORACoreGameManager.current.currentAttackingTeam && PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.team) || PRIVORACoreGameManager.current.possessingBaller == currentBaller || (currentBaller == currentBaller.team.myTeamBestDefender && PRIVORACoreGameManager.current.lastHoldingBaller != null && PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam))
		{
			return true;
		}
		return false;
	}
}
