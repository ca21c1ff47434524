/*
 * Decides when the AI fires this tap skill, in one of three cases. First, the baller holds the
 * ball within shooting range on the attacking side, outside a free kick, and the base tap check
 * passes. Second, the baller is receiving a long pass into the goal area on the attacking side.
 * Third, the baller is receiving a ball higher than 1.2 units inside the opponents' goal area.
 */
using UnityEngine;

public class AutoAGodHandsSkillAICondition : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		bool inShootRange = false;
		float rangeRate = 0.2f;
		float distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		float shootRange = CoreGameManager.current.getDistanseByExpression2(currentBaller, rangeRate);
		if (distanceToGoal <= shootRange)
		{
			inShootRange = true;
		}
		// z times attackForward.z is positive when the baller is past z = 0 in the direction the
		// team attacks.
		return (base.ready(currentBaller, ai, arg) && CoreGameManager.current.possessingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f && inShootRange && CoreGameManager.current.matchState != MatchState.FreeKick) || (currentBaller.isSkillLongPassGoalArea() && CoreGameManager.current.receivingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f) || (currentBaller == CoreGameManager.current.receivingBaller && currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) && CoreGameManager.current.football.transform.position.y > 1.2f);
	}
}
