/// <summary>
/// Ready for the baller who holds the ball or the current receiving baller. The inherited check is
/// not used.
/// </summary>
public class PRIVORAAutoWaiXingRen : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (currentBaller == PRIVORACoreGameManager.current.possessingBaller || currentBaller == PRIVORACoreGameManager.current.receivingBaller)
		{
			return true;
		}
		return false;
	}
}
