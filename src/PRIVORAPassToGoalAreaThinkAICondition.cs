/// <summary>
/// Ready for the receiving baller in two cases, without using the inherited check. One is inside
/// the opponent's goal area with the ball above 1.2 height. The other is while the ball is flying,
/// the baller is in the attacking half, and isSkillLongPassGoalArea returns true.
/// </summary>
public class PRIVORAPassToGoalAreaThinkAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if ((currentBaller == PRIVORACoreGameManager.current.receivingBaller && currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) && PRIVORACoreGameManager.current.football.transform.position.y > 1.2f) || (currentBaller == PRIVORACoreGameManager.current.receivingBaller && PRIVORACoreGameManager.current.isFlying() && (currentBaller.transform.position.z * currentBaller.team.attackForward.z) > 0f && currentBaller.isSkillLongPassGoalArea()))
		{
			return true;
		}
		return false;
	}
}
