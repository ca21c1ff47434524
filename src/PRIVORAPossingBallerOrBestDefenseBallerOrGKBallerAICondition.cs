/// <summary>
/// Extends the holder-or-best-defender rule with a fallback. When both routes fail, a baller who
/// held the ball last still qualifies if its formation card position is GK.
/// </summary>
public class PRIVORAPossingBallerOrBestDefenseBallerOrGKBallerAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (!base.ready(currentBaller, ai, arg) && (currentBaller != currentBaller.team.myTeamBestDefender || PRIVORACoreGameManager.current.lastHoldingBaller == null || PRIVORACoreGameManager.current.lastHoldingBaller.team != currentBaller.theOtherTeam))
		{
			if (currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller)
			{
				// Any other last holder is rejected here.
				return currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.GK;
			}
			return false;
		}
		return true;
	}
}
