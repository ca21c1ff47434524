/// <summary>
/// Ready for a member of the defending team while the ball is held and the last holder was an
/// opponent. This baller need not hold the ball.
/// </summary>
public class PRIVORAAutoQuanChangBiQiang : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (currentBaller.team == PRIVORACoreGameManager.current.currentDefensingTeam && PRIVORACoreGameManager.current.lastHoldingBaller != null && PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam && PRIVORACoreGameManager.current.possessingBaller != null)
		{
			return true;
		}
		return false;
	}
}
