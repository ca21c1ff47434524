/// <summary>
/// Readiness comes from two routes. The first needs the inherited check to pass and an opponent to
/// be close. The second lets the team's best defender act whenever the other team held the ball
/// last.
/// </summary>
public class PRIVORAAutoConfrontPossingBallerOrBestDefenseBallerAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		PRIVORABaller[] ballers = currentBaller.theOtherTeam.ballers;
		bool hasNearOpponent = false;
		foreach (PRIVORABaller opponent in ballers)
		{
			// The opposing goalkeeper is skipped. The first other opponent closer than 4 units
			// sets the flag and ends the scan.
			if (opponent != currentBaller.theOtherTeam.GKBaller && currentBaller.disBetweenTwoPoints(opponent.transform.position, currentBaller.transform.position) < 4f)
			{
				hasNearOpponent = true;
				break;
			}
		}
		return (base.ready(currentBaller, ai, arg) && hasNearOpponent) || (currentBaller == currentBaller.team.myTeamBestDefender && PRIVORACoreGameManager.current.lastHoldingBaller != null && PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam);
	}
}
