/// <summary>
/// Ready when the inherited check passes and an opponent other than their goalkeeper stands within
/// 4 units of this baller.
/// </summary>
public class PRIVORAAutoHoldingBallAndInDribblingAreaAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		PRIVORABaller[] ballers = currentBaller.theOtherTeam.ballers;
		bool hasNearOpponent = false;
		foreach (PRIVORABaller opponent in ballers)
		{
			// The goalkeeper never counts, and the scan stops at the first close opponent.
			if (opponent != currentBaller.theOtherTeam.GKBaller && currentBaller.disBetweenTwoPoints(opponent.transform.position, currentBaller.transform.position) < 4f)
			{
				hasNearOpponent = true;
				break;
			}
		}
		return base.ready(currentBaller, ai, arg) && hasNearOpponent;
	}
}
