/*
 * Decides whether a goalkeeper should rush out at the ball, then runs the rush and a sideways
 * ground catch as a coroutine. think first checks match-state guards, then tries four triggers in
 * order: an attacker alone near goal, the ball in the penalty area, a lofted pass the keeper
 * reaches first, and a ground pass whose line he can cut off. execute re-checks those triggers to
 * choose where to run. If the keeper ends within one unit of that spot while someone holds the
 * ball, execute plays the catch, puts the ball in his hand and ends in a goal throw or a reset.
 * soloGK records its chosen attacker on the team and reads it back on later calls, so that
 * decision carries over between calls.
 */
using UnityEngine;
using System.Collections;

public class PRIVORAGoalKeeperAttackAIForDownPassCenter:PRIVORADefenseScopeAI {
	
	public PRIVORABaller[] allBallers;
	
	private float GKToCrossPointTime;
	private float BallToCrossPointTime;
	private float GKToNewPointTime;
	private float BallToNewPointTime;
	
	/// <summary>
	/// param supplies the state name, hitTime and waitingTimeWhenEnding that execute uses.
	/// </summary>
	public PRIVORAGoalKeeperAttackAIForDownPassCenter(){
		level=100;
		ratio=0.1225f;
		param=PRIVORAAnimatorParam.SidewaysCatchGround;
	}
	/// <summary>
	/// Returns true at once while the attacker remembered from an earlier call still has the ball
	/// inside the goal area. Otherwise it scans both teams, skipping the keeper, for the player
	/// nearest the goalmouth centre who is inside the goal area.
	/// </summary>
	protected bool soloGK(PRIVORABaller currentBaller)
	{
		if (currentBaller.team.GKAttackToTheOtherTeamBaller!=null && currentBaller.team.GKAttackToTheOtherTeamBaller == PRIVORACoreGameManager.current.possessingBaller 
		    && currentBaller.team.isInGoalArea(PRIVORACoreGameManager.current.possessingBaller.transform.position))
		{
			return true;
		}
		// Players farther than 999 units from the goalmouth can never be chosen.
		float minDis=999;
		
		PRIVORABaller nearestBallerInGoalArea=null;
		if(PRIVORACoreGameManager.current.possessingBaller!=null)
		{
			foreach (PRIVORABaller ballerA in PRIVORACoreGameManager.current.teamA.ballers)
			{
				if(ballerA!=currentBaller){
					float dis=Vector3.Distance(ballerA.transform.position,currentBaller.team.goalmouthCenterPoint);
					if(dis<minDis && currentBaller.team.isInGoalArea(ballerA.transform.position))
					{
						minDis=dis;
						nearestBallerInGoalArea=ballerA;
					}
				}
			}
			foreach (PRIVORABaller ballerB in PRIVORACoreGameManager.current.teamB.ballers)
			{
				if(ballerB!=currentBaller)
				{
					float dis=Vector3.Distance(ballerB.transform.position,currentBaller.team.goalmouthCenterPoint);
					if(dis<minDis && currentBaller.team.isInGoalArea(ballerB.transform.position))
					{
						minDis=dis;
						nearestBallerInGoalArea=ballerB;
					}
				}
			}
		}
		if(nearestBallerInGoalArea!=null && PRIVORACoreGameManager.current.possessingBaller!=null)
		{
			// The possessor need not be the one found in the scan: it is enough that someone is in
			// the goal area and the possessor is closer to goal than the keeper.
			if(nearestBallerInGoalArea==PRIVORACoreGameManager.current.possessingBaller || Vector3.Distance(PRIVORACoreGameManager.current.possessingBaller.transform.position, currentBaller.team.goalmouthCenterPoint) < Vector3.Distance(currentBaller.transform.position, currentBaller.team.goalmouthCenterPoint))
			{
				currentBaller.team.GKAttackToTheOtherTeamBaller = PRIVORACoreGameManager.current.possessingBaller;
				return true;
			}
		}
		// Clearing the field means the early return above cannot fire on the next call.
		currentBaller.team.GKAttackToTheOtherTeamBaller=null;
		return false;
	}

	
	protected bool ballInPenaltyArea(PRIVORABaller currentBaller)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		if(currentBaller.team.isPenaltyArea(football.transform.position))
		{
			return true;
		}
		return false;
	}
	
	protected bool theOtherTeamPassBallInSky(PRIVORABaller currentBaller)
	{
		// Assumes currentBaller is a PRIVORAGoalKeeper, since the cast result is used without a
		// null check.
		PRIVORAGoalKeeper keeper=currentBaller as PRIVORAGoalKeeper;
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		// Without a receiver there is no lofted pass to contest.
		if(PRIVORACoreGameManager.current.receivingBaller==null) return false;
		PRIVORABaller theOtherTeamBaller=PRIVORACoreGameManager.current.receivingBaller;
		
		Vector3 passPos=football.passPosition;
		
		// Both times are squared distance over squared speed, so they compare as
		// (distance/speed)^2; the ordering matches real times but the values are not seconds. A
		// receiver standing still gives speed zero and an infinite time, which makes the keeper
		// count as faster. The keeper's time uses his maximum speed.
		float time1 = (theOtherTeamBaller.transform.position - passPos).sqrMagnitude / theOtherTeamBaller.GetComponent<Rigidbody>().velocity.sqrMagnitude;
		float time2 = (keeper.transform.position - passPos).sqrMagnitude/(keeper.getMaxVelocity()*keeper.getMaxVelocity());
		if(keeper.isFallPointInGoalArea(passPos) && time1>time2)
		{
			return true;
		}
		return false;
	}
	
	protected bool theOtherTeamPassBallOnGround(PRIVORABaller currentBaller)
	{
		PRIVORAGoalKeeper keeper=currentBaller as PRIVORAGoalKeeper;
		PRIVORAFootball football=PRIVORACoreGameManager.current.football;
		// The cross point is the keeper's position projected onto the line of the ball's current
		// velocity.
		Vector3 crossPoint=getCrossPoint(football.transform.position, football.GetComponent<Rigidbody>().velocity, keeper.transform.position);
		Vector3 passPos=football.passPosition;
		// These four times feed only the test below and are stored in fields, so each call
		// overwrites them. The keeper is timed at his top speed; a ball at rest divides by zero
		// speed and yields Infinity, or NaN when the distance is also zero.
		GKToCrossPointTime = (keeper.transform.position-crossPoint).magnitude / keeper.getMaxVelocity();
		// These times are real seconds, unlike the squared ratios in the lofted-pass test.
		BallToCrossPointTime = (football.transform.position-crossPoint).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;
		GKToNewPointTime = (keeper.transform.position-passPos).magnitude / keeper.getMaxVelocity();
		BallToNewPointTime = (football.transform.position-passPos).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;
		
		if(keeper.isFallPointInGoalArea(crossPoint))
		{
			// First case: the ball passes the cross point before reaching the pass position, so
			// the keeper must reach the cross point at least 0.2 s before the ball.
			if(GKToCrossPointTime+0.2f < BallToCrossPointTime && BallToCrossPointTime<BallToNewPointTime) //GK足够快在球到交叉 带球员到来之前到交叉点
			{
				return true;
			}
			// Second case: the ball reaches the pass position first, so the keeper must beat it
			// there by the same 0.2 s margin.
			if(GKToNewPointTime+0.2f < BallToNewPointTime && BallToCrossPointTime>=BallToNewPointTime)
			{
				return true;
			}
		}
		return false;
	}
		
		/// <summary>
		/// Projects B onto the infinite line through A along ADir, with t = dot(ADir,
		/// B-A)/dot(ADir, ADir). For example, A=(0,0,0), ADir=(2,0,0) and B=(3,0,4) give t=6/4=1.5
		/// and P=(3,0,0). A negative t puts P behind A, and a zero ADir gives 0/0, so P is NaN.
		/// </summary>
		protected Vector3 getCrossPoint(Vector3 A,Vector3 ADir,Vector3 B)
		{
			Vector3 trajA= ADir;
			Vector3 trajB= B-A;
			float d=Vector3.Dot(trajA,trajB);
			float d_A=Vector3.Dot(trajA,trajA);
			float t=d/d_A;
			Vector3 P=A+t*trajA;
			return P;
		}
		
		protected bool isKeeperNearBall(PRIVORABaller currentBaller){
			PRIVORAGoalKeeper keeper=currentBaller as PRIVORAGoalKeeper;
			PRIVORAFootball football=PRIVORACoreGameManager.current.football;
			// A ball higher than 0.15 units is treated as not near.
			if(football.transform.position.y>0.15f)
			{
				return false;
			}
			PRIVORABaller opponent=currentBaller.theOtherTeam.frontestBaller;
			float opponentDis = currentBaller.disBetweenTwoPoints(opponent.transform.position,football.transform.position);
			float keeperDis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,football.transform.position);
			// For example, with the keeper 5 units from the ball, true needs the opposing team's
			// frontestBaller to be more than 10 units away.
			if(opponentDis>keeperDis*2){
				return true;
			}
			return false;
		}
		protected override bool think (PRIVORABaller currentBaller){

		if(PRIVORACoreGameManager.current.keepIdle &&PRIVORACoreGameManager.current.currentDefensingTeam == currentBaller.team){
			return false;
		}
		if(PRIVORACoreGameManager.current.willShowShootCamera)
		{
			return false;
		}
		
		if(PRIVORACoreGameManager.current.willShowBreakthrowCamera)
		{
			return false;
		}
		if(PRIVORACoreGameManager.current.matchState==PRIVORAMatchState.TrainGameBeforeStart)
		{
			return false;
		}
		
		// The || stops at the first true test, so soloGK always runs and updates the team field.
		// The ground-pass times are overwritten only when all three earlier tests are false.
		if(soloGK(currentBaller) || ballInPenaltyArea(currentBaller) || theOtherTeamPassBallInSky(currentBaller) || theOtherTeamPassBallOnGround(currentBaller))
		{
			return true;
		}
		return false;
	}
	
	protected override bool ready (PRIVORABaller currentBaller){
		return base.ready (currentBaller);
	}
	
	protected override IEnumerator execute (PRIVORABaller currentBaller){
		currentBaller.tryInvokingPassiveSkill("InterceptFWOtherBeforeAICondition");
		//执行
		PRIVORAGoalKeeper keeper=currentBaller as PRIVORAGoalKeeper;
		PRIVORAFootball football=PRIVORACoreGameManager.current.football;
		
		float maxForwardingVelocity=keeper.getMaxVelocity();
		keeper.lookTarget=football.transform;
		
		float distance=Vector3.Distance(football.transform.position,new Vector3(0f,0f,-52.5f*keeper.team.attackForward.z));
		Vector3 targetPos=football.transform.position;
		
		// The triggers are evaluated again here, so soloGK updates its team field once more. When
		// only the penalty-area trigger held, control reaches the final else and the keeper runs
		// to the ball.
		if(soloGK(currentBaller))
		{
			keeper.ForwardToWithVelocity(targetPos,maxForwardingVelocity,football.transform.position);
		}
		else if(theOtherTeamPassBallInSky(currentBaller) && PRIVORACoreGameManager.current.isFlying())
		{
			targetPos=football.passPosition;
			keeper.ForwardToWithVelocity(targetPos,maxForwardingVelocity,football.transform.position);
		}
		else if(theOtherTeamPassBallOnGround(currentBaller))
		{
			keeper.ForwardToWithVelocity(targetPos,maxForwardingVelocity,football.transform.position);
		}
		else
		{
			keeper.ForwardToWithVelocity(football.transform.position,maxForwardingVelocity,football.transform.position);
		}
		// targetPos is the ball's position except in the lofted-pass branch, where it is the pass
		// position. If the keeper is not within 1 unit of it, the coroutine ends without a catch.
		if(keeper.disBetweenTwoPoints(keeper.transform.position,targetPos)<=1f && !football.shootStarting && PRIVORACoreGameManager.current.possessingBaller!=null)
		{
			// The ball holder runs the tackling-fall receive AI, with the keeper as the other
			// player involved.
			PRIVORACoreGameManager.current.possessingBaller.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingFall>(new PRIVORAUnionBallers(currentBaller));
		}
		else
		{
			yield break;
		}
		PRIVORACoreGameManager.current.lastHoldingBaller=keeper;
		
		football.setColliderEnabled(true);
		//执行扑击动作
		keeper.setTempVelocity(Vector3.zero,0f,0f);
		// The catch plays as the "L" variant of the param state, which matches the ball being
		// snapped to the left hand later.
		string tagStateName=this.param.stateName+"L";
		
		keeper.useRootMotionBySkill=true;
		keeper.animator.Play(tagStateName,0,0);
		// Update(0) applies the new state in the same frame, without waiting for the next animator
		// tick.
		keeper.animator.Update(0);
		
		float time=this.param.hitTime;
		// Waits hitTime of game time, measured with CMM's deltaTime, and checks every frame
		// whether to abort.
		while(time>0)
		{
			//强制停止AI
			if(keeper.stopAI || PRIVORACoreGameManager.current.matchState==PRIVORAMatchState.TrainGameBeforeStart)
			{
				stopThisAi(keeper);
				yield break;
			}
			yield return new WaitForEndOfFrame();
			time-=CMM.current.deltaTime;
		}
		PRIVORACoreGameManager.current.stopKinetic();
		// The ball is placed in the keeper's left hand only after its motion is stopped.
		football.transform.position = keeper.leftHandTransform.position;
		keeper.animator.SetLayerWeight(1,1f);	
		keeper.displayFootballAvatar();
		CMM.current.playCommentary("_34keeper_save1",1);
		time=this.param.waitingTimeWhenEnding;
		
		while(time>0)
		{
			//强制停止AI
			if(keeper.stopAI || PRIVORACoreGameManager.current.matchState==PRIVORAMatchState.TrainGameBeforeStart)
			{
				stopThisAi(keeper);
				yield break;
			}
			yield return new WaitForEndOfFrame();
			time-=CMM.current.deltaTime;
		}
		if(keeper.isHoldBallByHand)
		{
			// In half time, timeout or kick-off the ball is only hidden; in any other state the
			// keeper's hold turns into a goal throw.
			if(PRIVORACoreGameManager.current.matchState==PRIVORAMatchState.HalfTime||PRIVORACoreGameManager.current.matchState==PRIVORAMatchState.Timeout||PRIVORACoreGameManager.current.matchState==PRIVORAMatchState.KickOff)
			{
				keeper.hideFootballAvatar();
			}
			else
			{
				PRIVORACoreGameManager.current.matchState=PRIVORAMatchState.GoalThrow;
			}
		}
		stopThisAi(keeper);
	}
	
	/// <summary>
	/// Shared by the abort paths and the normal ending. It hides the held ball, drops the real ball
	/// to height 0.11 at its current x and z, and returns the keeper to the Waiting state without
	/// root motion.
	/// </summary>
	protected void stopThisAi( PRIVORAGoalKeeper keeper)
	{
		keeper.setTempVelocity(Vector3.zero,0,0);
		keeper.hideFootballAvatar();
		PRIVORAFootball football=PRIVORACoreGameManager.current.football;
		football.transform.position=new Vector3(football.transform.position.x,0.11f,football.transform.position.z);	
		keeper.animator.SetLayerWeight(1,0f);
		keeper.animator.Play("Waiting");
		keeper.animator.Update(0);
		keeper.resetTempVelocity(0,0);
		keeper.useRootMotionBySkill=false;
	}
}
