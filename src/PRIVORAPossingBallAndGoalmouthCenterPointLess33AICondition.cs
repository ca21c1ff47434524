/*
 * Ready when the inherited check passes and this baller holds the ball in the attacking half,
 * within 33 units in a straight line of the opposing goal centre, and no free kick is underway.
 */
using UnityEngine;

public class PRIVORAPossingBallAndGoalmouthCenterPointLess33AICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		if (base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.possessingBaller == currentBaller && (currentBaller.transform.position.z * currentBaller.team.attackForward.z) > 0f && Vector3.Distance(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint) <= 33f)
		{
			return PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.FreeKick;
		}
		return false;
	}
}
