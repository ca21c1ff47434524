/// <summary>
/// Ready only when the inherited check passes and this baller holds the ball in the attacking half,
/// within a computed range of the opposing goal, and the match is not in a free kick.
/// </summary>
public class PRIVORAAutoOuterFlyingImmortalAICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		float expressionFactor = 1f;
		float distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		bool isInRange = false;
		// The range is the expression-based distance for factor 1, minus 6 units. A computed 30
		// allows a distance of 24 or less.
		float rangeLimit = PRIVORACoreGameManager.current.getDistanseByExpression2(currentBaller, expressionFactor) - 6f;
		if (distanceToGoal <= rangeLimit)
		{
			isInRange = true;
		}
		// A positive product of z and the attack direction means the baller's z has the same sign
		// as the way its team attacks.
		if (base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.possessingBaller == currentBaller && (currentBaller.transform.position.z * currentBaller.team.attackForward.z) > 0f && isInRange)
		{
			return PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.FreeKick;
		}
		return false;
	}
}
