/*
 * Ignores the base check and holds only for the receiving baller in one of two cases. The first is
 * standing in the opponents' goal area with the ball above height 1.2. The second is the ball
 * flying, the receiver on its attacking side, and isSkillLongPassGoalArea true.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class PassToGoalAreaThinkAICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return currentBaller == CoreGameManager.current.receivingBaller &&
		       currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) &&
		       CoreGameManager.current.football.transform.position.y > 1.2f ||
		       currentBaller == CoreGameManager.current.receivingBaller &&
		       CoreGameManager.current.isFlying() &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f &&
		       currentBaller.isSkillLongPassGoalArea();
	}
}
