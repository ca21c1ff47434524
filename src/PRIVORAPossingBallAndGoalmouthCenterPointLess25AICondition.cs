/// <summary>
/// Ready when the inherited check passes and this baller holds the ball in the attacking half,
/// within a computed range of the opposing goal, outside a free kick.
/// </summary>
public class PRIVORAPossingBallAndGoalmouthCenterPointLess25AICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		float expressionFactor = 0.2f;
		float distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		bool isInRange = false;
		// The range is the expression-based distance for factor 0.2, minus 2 units. A computed 20
		// allows a distance of 18 or less.
		float rangeLimit = PRIVORACoreGameManager.current.getDistanseByExpression2(currentBaller, expressionFactor) - 2f;
		if (distanceToGoal <= rangeLimit)
		{
			isInRange = true;
		}
		if (base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.possessingBaller == currentBaller && (currentBaller.transform.position.z * currentBaller.team.attackForward.z) > 0f && isInRange)
		{
			return PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.FreeKick;
		}
		return false;
	}
}
