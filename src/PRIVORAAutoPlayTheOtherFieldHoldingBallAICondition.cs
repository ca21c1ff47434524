/*
 * Lets the auto-play AI act when the baller passes the holding-ball test, has possession, stands
 * on its team's attacking side, is within the game manager's computed distance of the opposing
 * goal mouth, and the match is not at a free kick.
 */
using UnityEngine;

public class PRIVORAAutoPlayTheOtherFieldHoldingBallAICondition : PRIVORAHoldingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		var start_x=0.2f;
		
		var dis=currentBaller.disBetweenTwoPoints (currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);                                         
		var should_dis=PRIVORACoreGameManager.current.getDistanseByExpression2(currentBaller,start_x);                                         

		var can_play_bool=false;
		
		if(dis<=should_dis)
		{
			can_play_bool=true;
		}
		
		
		// The z product is positive only when the baller's z and the attack direction's z share a
		// sign; at z = 0 it fails.
		var b=base.ready(currentBaller,ai,arg)
			&& PRIVORACoreGameManager.current.possessingBaller==currentBaller
				&& ((currentBaller.transform.position.z * currentBaller.team.attackForward.z)>0f)
				&& can_play_bool
				&& PRIVORACoreGameManager.current.matchState!=PRIVORAMatchState.FreeKick ;
		
		return b;
	}
	
	
}
