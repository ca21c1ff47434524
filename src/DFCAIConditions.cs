/*
 * Decides when a footballer's AI action may fire. Each class overrides ready to return true only
 * when the live match state fits one situation: who holds or is receiving the ball, where that
 * baller stands, who is the team's best defender, how high the ball is flying, or how long the
 * match has run. Every check reads shared state from PRIVORACoreGameManager.current and field
 * sizes from DFCGM.current.field and changes nothing. Several classes narrow a parent's test by
 * calling base.ready first. A recurring test is position.z times attackForward.z being positive,
 * which means the baller stands on the side of z = 0 that its team attacks toward.
 */
using UnityEngine;

public class PRIVORAAutoShootSkillByExpressionAICondition:PRIVORATapAICondition{
	
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		bool bl= false;
		float expres=0.2f;
		// Distance from this baller to the centre of the opposing goalmouth, compared below with a
		// range that the game manager derives from the baller and the factor 0.2.
		float dis=currentBaller.disBetweenTwoPoints(currentBaller.transform.position,currentBaller.theOtherTeam.goalmouthCenterPoint);
		float len=PRIVORACoreGameManager.current.getDistanseByExpression2(currentBaller,expres);
		if(dis<=len){
			
			bl=true;
		}
		// All parts must hold: the base tap condition, this baller possessing the ball, the baller
		// being on its attacking side, within range of goal, and the match not being in a free
		// kick.
		return base.ready(currentBaller,ai,arg)&&PRIVORACoreGameManager.current.possessingBaller==currentBaller
			&&currentBaller.transform.position.z*currentBaller.team.attackForward.z>0
				&&bl
					&&PRIVORACoreGameManager.current.matchState!=PRIVORAMatchState.FreeKick;
	}
}

public class PRIVORATheOtheField2AreaHoldingBallAICondition:PRIVORATapAICondition{

	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){

		float x = Mathf.Abs(currentBaller.transform.position.x);
		// && binds tighter than ||, so this reads (isHolder and receiving) or possessing. A
		// possessing baller passes even when isHolder is false.
		if(currentBaller.isHolder()&&currentBaller==PRIVORACoreGameManager.current.receivingBaller||currentBaller==PRIVORACoreGameManager.current.possessingBaller){
			
			if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0)
			{
				// Strict bounds on the absolute x. For example, with GoalAreaLength 20 and Width
				// 68, x must lie between 10 and 34.
				return x > DFCGM.current.field.GoalAreaLength * 0.5f && x < DFCGM.current.field.Width * 0.5f;
			}
		}
		
		return false;
	}
}

public class PRIVORATianShenXiaFanCondition : PRIVORATapAICondition{

	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		
		// Either of the two tests below can set this, and neither clears it. Meeting one of them
		// is enough.
		bool backoK = false;
		// First path: the last holder is an opponent who is not a goalkeeper, and this baller is
		// its team's best defender.
		if(PRIVORACoreGameManager.current.lastHoldingBaller&&
			PRIVORACoreGameManager.current.lastHoldingBaller.formationPosInfo.cardPosition != PRIVORACardPostion.GK &&
				PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam&&currentBaller==currentBaller.team.myTeamBestDefender){
			backoK = true;
		}
		// Second path: this baller is receiving the ball inside the opponent's goal area while the
		// ball is above height 1.2.
		if(currentBaller == PRIVORACoreGameManager.current.receivingBaller &&currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) && PRIVORACoreGameManager.current.football.transform.position.y >1.2f){
			backoK = true;
		}
		return backoK;
	}
}

public class PRIVORATheOtheGoalArea2AreaHoldingBallAICondition:PRIVORATapAICondition{

	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		
		float x = Mathf.Abs(currentBaller.transform.position.x);
		float z = Mathf.Abs(currentBaller.transform.position.z);
		if(currentBaller.isHolder()&&currentBaller==PRIVORACoreGameManager.current.receivingBaller||currentBaller==PRIVORACoreGameManager.current.possessingBaller){

			// Fixed open bounds: x between 20.16 and 34, and then z between 26 and 52.5, both on
			// the attacking side.
			if (currentBaller.team.attackForward.z * currentBaller.transform.position.z > 0 && x>20.16f&&x<34f)
			{
				return z>26f&&z<52.5f;
			}
		}

		return false;
	}
}

public class PRIVORATheOtheFieldFront2AreaHoldingBallAICondition:PRIVORATapAICondition{

	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		
		float x = Mathf.Abs(currentBaller.transform.position.x);
		float z = Mathf.Abs(currentBaller.transform.position.z);
		if(currentBaller.isHolder()&&currentBaller==PRIVORACoreGameManager.current.receivingBaller||currentBaller==PRIVORACoreGameManager.current.possessingBaller){
			
			if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0&&
				x>DFCGM.current.field.GoalAreaLength*0.5f && x<DFCGM.current.field.Width*0.5f)
			{
				// z must fall between about 16.5% and 33% of the field length. With Length 105,
				// that is between 17.325 and 34.65.
				return z>DFCGM.current.field.Length*0.5f*0.33f&&z<DFCGM.current.field.Length*0.5f*0.66f;
			}
		}

		return false;
	}
}

public class PRIVORATheOtherTeamHoldingBallAICondition : PRIVORATapAICondition{
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		// The last holder is tested for existence through its bool conversion before its team is
		// read.
		return PRIVORACoreGameManager.current.lastHoldingBaller&&PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam;
	}
}

public class PRIVORATheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : PRIVORATapAICondition{
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		return PRIVORACoreGameManager.current.lastHoldingBaller&&PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam&&currentBaller==currentBaller.team.myTeamBestDefender;
	}
}

public class PRIVORATheOtherTeamHoldingBallAndIsMyTeamBestDefenserAIConditionAndSpeciallyMile : PRIVORATheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition{
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		// Adds to the parent's test that someone possesses the ball and stands less than 4 units
		// from this defender. The null check must come before the Distance call.
		return base.ready(currentBaller,ai,arg) &&
			PRIVORACoreGameManager.current.possessingBaller!=null&&
				Vector3.Distance(PRIVORACoreGameManager.current.possessingBaller.transform.position,currentBaller.transform.position)<4;
	}
}

public class PRIVORAAutoTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : PRIVORATapAICondition{
	
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){

		// Five tests run in order and stop at the first false one. The opponent's last holder must
		// be outside this team's goal area and on its own attacking side, and within 5 units of
		// the best defender.
		return PRIVORACoreGameManager.current.lastHoldingBaller&&PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam
			&& currentBaller==currentBaller.team.myTeamBestDefender
			&& !currentBaller.team.isInGoalArea(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position)
			&& PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.z*(PRIVORACoreGameManager.current.lastHoldingBaller.team.attackForward.z) >0
			&& currentBaller.disBetweenTwoPoints(currentBaller.transform.position,PRIVORACoreGameManager.current.lastHoldingBaller.transform.position)<5;


	}
}

public class PRIVORAAutoSlideTackleTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : PRIVORATapAICondition{
	
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		// Uses possessingBaller rather than lastHoldingBaller, so the ball must be held right now.
		// The range is 8 units.
		return PRIVORACoreGameManager.current.possessingBaller!=null&&PRIVORACoreGameManager.current.possessingBaller.team == currentBaller.theOtherTeam
			&& currentBaller==currentBaller.team.myTeamBestDefender
				&& currentBaller.disBetweenTwoPoints(currentBaller.transform.position,PRIVORACoreGameManager.current.possessingBaller.transform.position)<8;
		
	}
}

public class PRIVORAAutoOveraweTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : PRIVORATapAICondition{
	
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		PRIVORABaller holdinger = PRIVORACoreGameManager.current.lastHoldingBaller;
		if(holdinger!=null && holdinger.team == currentBaller.theOtherTeam)
		{
			// Only opposing wingers (LW, RW) or strikers (ST) count.
			if(holdinger.formationPosInfo.cardPosition==PRIVORACardPostion.LW||
				holdinger.formationPosInfo.cardPosition == PRIVORACardPostion.RW||
				holdinger.formationPosInfo.cardPosition == PRIVORACardPostion.ST){
				// The product must exceed 10, not just 0. If attackForward.z is ±1, the holder is
				// more than 10 units past z = 0 toward the goal it attacks.
				if(currentBaller==currentBaller.team.myTeamBestDefender&&
					holdinger.team.attackForward.z*holdinger.transform.position.z>10)
				{

					// Even when every position test passes, the condition fails if
					// isSkillAirWithBaller reports true for this defender and the holder.
					return !currentBaller.isSkillAirWithBaller(holdinger);
				}
			}
		}
		return false;
	}
}

public class PRIVORAAutoShaoLinTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : PRIVORATapAICondition{
	
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		return PRIVORACoreGameManager.current.possessingBaller!=null&&PRIVORACoreGameManager.current.possessingBaller.team == currentBaller.theOtherTeam
			&& currentBaller==currentBaller.team.myTeamBestDefender
				&& currentBaller.disBetweenTwoPoints(currentBaller.transform.position,PRIVORACoreGameManager.current.possessingBaller.transform.position)<4;
		
	}
}

public class PRIVORAAutoShadowlessTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : PRIVORATapAICondition{
	
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		bool ok=false;
		if(PRIVORACoreGameManager.current.lastHoldingBaller != null && PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam
		   && currentBaller==currentBaller.team.myTeamBestDefender)
		{
			
			// dir1 and dir2 are the signs of z (+1 or -1). For example, own goal at z = -52.5
			// gives -1, and a holder at z = -10 gives -1. They match, so the opponent is in this
			// team's half.
			int dir1=(int)(currentBaller.team.goalmouthCenterPoint.z/Mathf.Abs(currentBaller.team.goalmouthCenterPoint.z));
			int dir2=(int)(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.z/Mathf.Abs(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.z));

			if(dir1==dir2){
				ok=true;
			}
			
		}
		// ok is false whenever lastHoldingBaller is null, so the short-circuit stops the goal-area
		// call from reading its position.
		return ok&&!currentBaller.team.isInGoalArea(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position);
	}
}

public class PRIVORAAutoOneManTheOtherTeamHoldingBallAndIsMyTeamBestDefenserAICondition : PRIVORATapAICondition{
	
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){

		// This guard must come first, because the next two lines read the holder's fields.
		if(!PRIVORACoreGameManager.current.lastHoldingBaller) return false;
		// Side of the goal the holder attacks. A z of exactly 0 counts as -1 here.
		int dir1=(PRIVORACoreGameManager.current.lastHoldingBaller.theOtherTeam.goalmouthCenterPoint.z>0)?1:-1;
		int dir2=(int)(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.z/Mathf.Abs(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.z));
		bool ok=dir2==dir1;
		return PRIVORACoreGameManager.current.lastHoldingBaller&&PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam
			&& currentBaller==currentBaller.team.myTeamBestDefender
				&&(ok&&Mathf.Abs(PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.z)<26);
		
	}
}

public class PRIVORATheOtheFieldHighBallHoldingBallAICondition:PRIVORATapAICondition{

	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){

		// A pass or shot counts as high when its trajectory is active and its peak is above 1.2.
		return PRIVORACoreGameManager.current.receivingBaller==currentBaller && PRIVORACoreGameManager.current.football.trajectory.enable && PRIVORACoreGameManager.current.football.trajectory.highPoint.y>1.2f;
	}
}

public class PRIVORATheOtheGoalAreaHighBallHoldingBallAICondition:PRIVORATheOtheFieldHighBallHoldingBallAICondition{

	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		
		// Narrows the parent's high-ball test to a receiver who stands inside the opponent's goal
		// area.
		return base.ready(currentBaller,ai,arg) &&
			PRIVORACoreGameManager.current.football &&
				currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position)&& 
					PRIVORACoreGameManager.current.football.trajectory.enable &&PRIVORACoreGameManager.current.football.trajectory.highPoint.y>1.2f;
	}
}


public class PRIVORATheGameTimeMoreThan20MinsAICondition:PRIVORATapAICondition{

	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		
		// Fires only in normal play, once matchElapsedTimeByGame reaches 20*60 = 1200.
		return PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal&&PRIVORACoreGameManager.current.matchElapsedTimeByGame >=20*60;
	}
}


public class PRIVORATheDangerAreaAndOutGoalAreaAICondition:PRIVORAPossingBallAICondition{

	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		float x = Mathf.Abs(currentBaller.transform.position.x);
		float z = Mathf.Abs(currentBaller.transform.position.z);
		
		bool ok=false;
		// The base test requires this baller to possess the ball.
		if(base.ready(currentBaller,ai,arg) &&
			currentBaller.team.attackForward.z*currentBaller.transform.position.z >0)
		{

			// The baller must be inside the fixed box (x from 0 to 27, z from 26 to 52.5) but
			// outside the goal-area box, which runs along the end line between Length/2 -
			// GoalAreaWidth and Length/2. x must be above 0 in both tests.
			if(!(x>0&&x<DFCGM.current.field.GoalAreaLength*0.5f && z>DFCGM.current.field.Length*0.5f-DFCGM.current.field.GoalAreaWidth  && z<DFCGM.current.field.Length*0.5f)&&
				(x>0&&x<27f && z>26f && z<52.5f))
			{
				ok=true;
			}
		}

		return ok;
	}
}


public class PRIVORATheOtheGoalArea2AreaAndHasTeammatesInOtheGoalAreaAICondition:PRIVORAPossingBallAICondition{

	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		float x,z;
		// Scans teammates, skipping the goalkeeper and this baller, for one close to a spot in
		// front of the opponent's goal.
		PRIVORABaller[] TeamBallers = currentBaller.team.ballers;
		bool someBody = false;
		for(int i=0; i<TeamBallers.Length; i++) {
			
			PRIVORABaller ball = TeamBallers[i];
			if(ball==currentBaller.team.GKBaller) continue;
			if(ball==currentBaller) continue;
			
			 x = Mathf.Abs(ball.transform.position.x);
			 z = Mathf.Abs(ball.transform.position.z);

			// The side test uses currentBaller, so it gives the same result on every pass of the
			// loop. The spot is (0, 0, (Length/2 - 8) * attackForward.z). With Length 105 and
			// attackForward.z of 1, that is z = 44.5, and a teammate within 10 units of it counts.
			if(currentBaller.team.attackForward.z*currentBaller.transform.position.z >0 &&
				ball.disBetweenTwoPoints(new Vector3(0,0,(DFCGM.current.field.Length*0.5f - 8)*currentBaller.team.attackForward.z),ball.transform.position)<10)
			{
				someBody = true;
				break;
			}
		}
		x = Mathf.Abs(currentBaller.transform.position.x);
		z = Mathf.Abs(currentBaller.transform.position.z);
		// The possessor itself must be wide of the goal area (x between GoalAreaLength/2 and
		// Width/2) but within the goal area's depth from the end line.
		return base.ready(currentBaller,ai,arg) &&
			currentBaller.team.attackForward.z*currentBaller.transform.position.z >0 &&
				x>DFCGM.current.field.GoalAreaLength*0.5f && x<DFCGM.current.field.Width*0.5f &&
					(z>DFCGM.current.field.Length*0.5f-DFCGM.current.field.GoalAreaWidth  && z<DFCGM.current.field.Length*0.5f) && someBody;
	}
}


public class PRIVORAPossingBallAICondition:PRIVORAHoldingBallAICondition{
	public override bool ready (PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg){
		// Ignores the parent test. True only for the baller the game manager records as possessing
		// the ball.
		return currentBaller==PRIVORACoreGameManager.current.possessingBaller;
	}
}

public class PRIVORAAutoPossingBallAICondition : PRIVORAHoldingBallAICondition
{
	
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// Looks for a teammate other than the goalkeeper and this baller whose positionType is ST
		// and who stands in the opponent's goal area.
		PRIVORABaller[] ballers = currentBaller.team.ballers;
		bool someBody = false;
		for(int i=0; i<ballers.Length; i++) 
		{
			
			PRIVORABaller baller = ballers[i];
			if(baller==currentBaller.team.GKBaller)
				continue;
			if(baller==currentBaller)continue;
			// The attacking-side test applies to the possessor, not to the striker being checked.
			if(baller.positionType ==PRIVORACardPostionMini.ST &&currentBaller.team.attackForward.z*currentBaller.transform.position.z>0 &&
				currentBaller.theOtherTeam.isInGoalArea(baller.transform.position)) 
			{
				
				someBody=true;
				break;
			}
		}

		// someBody alone is not enough. This baller must also be the one possessing the ball.
		return currentBaller==PRIVORACoreGameManager.current.possessingBaller&&someBody;

	}
}

public class PRIVORAAutoPointsPossingBallAICondition : PRIVORAHoldingBallAICondition
{
	
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		// Same test as PRIVORAAutoPossingBallAICondition. It needs a non-goalkeeper ST teammate in
		// the opponent's goal area while the possessor is on its attacking side.
		PRIVORABaller[] ballers = currentBaller.team.ballers;
		bool someBody = false;
		for(int i=0; i<ballers.Length; i++) 
		{
			
			PRIVORABaller baller = ballers[i];
			if(baller==currentBaller.team.GKBaller)
				continue;
			if(baller==currentBaller)continue;
			if(baller.positionType ==PRIVORACardPostionMini.ST &&currentBaller.team.attackForward.z*currentBaller.transform.position.z>0 &&
				currentBaller.theOtherTeam.isInGoalArea(baller.transform.position)) 
			{
				
				someBody=true;
				break;
			}
		}
		
		// The result is true only when this baller possesses the ball and that striker was found.
		return currentBaller==PRIVORACoreGameManager.current.possessingBaller&&someBody;
		
	}
}
