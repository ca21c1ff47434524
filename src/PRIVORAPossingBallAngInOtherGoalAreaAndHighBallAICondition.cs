/// <summary>
/// Ready for the receiving baller inside the opponent's goal area while the ball is above 1.2 in
/// height. The inherited check is not used.
/// </summary>
public class PRIVORAPossingBallAngInOtherGoalAreaAndHighBallAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (currentBaller == PRIVORACoreGameManager.current.receivingBaller && currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) && PRIVORACoreGameManager.current.football.transform.position.y > 1.2f)
		{
			return true;
		}
		return false;
	}
}
