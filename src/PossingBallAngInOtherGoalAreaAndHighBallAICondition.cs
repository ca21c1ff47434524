/*
 * Ignores the base check. It holds for the receiving baller standing in the opponents' goal area
 * while the football is above height 1.2.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class
	PossingBallAngInOtherGoalAreaAndHighBallAICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return currentBaller == CoreGameManager.current.receivingBaller &&
		       currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) &&
		       CoreGameManager.current.football.transform.position.y > 1.2f;
	}
}
