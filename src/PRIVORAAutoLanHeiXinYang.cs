/// <summary>
/// Ready for the ball holder. Also ready for a member of the defending team while the ball is held
/// and the last holder was an opponent.
/// </summary>
public class PRIVORAAutoLanHeiXinYang : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (PRIVORACoreGameManager.current.possessingBaller == currentBaller || (currentBaller.team == PRIVORACoreGameManager.current.currentDefensingTeam && PRIVORACoreGameManager.current.lastHoldingBaller != null && PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam && PRIVORACoreGameManager.current.possessingBaller != null))
		{
			return true;
		}
		return false;
	}
}
