/*
 * Runs a goal kick for the keeper who holds the ball, and is picked only while the match state is
 * GoalKick and the base readiness check passes. execute hides the restart behind a splash screen,
 * places the keeper at a random spot beside the goal-kick point on the ball's side, and plays the
 * kick animation while both teams walk back to formation. It then calls generateNextBaller to
 * choose a receiver and store a landing point in newPositonForBall_, which the pass reads straight
 * after. Speed-up flags on PRIVORABallOnKeeperAI controllers are set while players reposition and
 * cleared once the kick is made.
 */
using UnityEngine;
using System.Collections;

using System.Linq;
using System.Collections.Generic;

public class PRIVORAGoalKickAI : PRIVORASingleMatchNoramlAI
{
	/// <summary>
	/// Target point for the pass; generateNextBaller writes it and execute passes to it, so it is
	/// only valid after that call in the same kick.
	/// </summary>
	private Vector3 newPositonForBall_;
	/// <summary>
	/// Seconds to wait, with the ball frozen, between the run-up animation and the actual kick.
	/// </summary>
	public float waittime = 3.8f;
	WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
	List<PRIVORABaller> tempBallers1 = new List<PRIVORABaller>();
	/// <summary>
	/// Reused candidate lists, cleared at the start of every generateNextBaller call: mBallers
	/// takes LM/CM/RM players, bBallers takes LB/CB/RB/CDM.
	/// </summary>
	List<PRIVORABaller> mBallers = new List<PRIVORABaller>();
	List<PRIVORABaller> bBallers = new List<PRIVORABaller>();
	public PRIVORAGoalKickAI ()
	{
		priority = DFCAIPriority.Higher;
		level += 1;
		ratio = 0.34f;
		param = null;
	}
	override protected bool ready (PRIVORABaller currentBaller)
	{
		return PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.GoalKick && baseReady(currentBaller);

	}
	
	override protected bool think (PRIVORABaller currentBaller)
	{
		return currentBaller.isHolder();
	}
	
	override protected IEnumerator execute (PRIVORABaller currentBaller)
	{
		// Set inside the splash callback when a pending substitution is carried out; the coroutine
		// then ends before any kick is set up.
		bool isNeedChhangeBaller = false;
		yield return StartCoroutine (PRIVORACoreGameManager.current.openDisplaySplash(()=>{
			if(DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller)
			{
				DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller = false;
				PRIVORACoreGameManager.current.changeTeamBaller();
				PRIVORACoreGameManager.current.isYellowCardNeedShow = true;
				isNeedChhangeBaller = true;
			}
		}));
		if(isNeedChhangeBaller)
		{
			yield break;
		}
		PRIVORACoreGameManager.current.forceCloseShootCamera ();

		PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		football.setColliderEnabled (true);
		football.setCollosionEnabled (true);
		
		// The keeper's x is shifted by a random 7 to 0.45 × PenaltyAreaLength toward the ball's
		// side (for example a length of 40 gives 7–18); a ball at x = 0 counts as the positive
		// side.
		Vector3 instandPos = keeper.team.goalKickPoint; 
		int temppisitve=1;
		if(football.transform.position.x<0)
		{
			temppisitve=-1;
		}
		instandPos.x += Random.Range (7, DFCGM.current.field.PenaltyAreaLength * .5f*0.9f)*temppisitve;
		PRIVORACoreGameManager.current.stopKinetic ();
		
		keeper.setKeeperSideMoveAmountBool (false);
		keeper.transform.position = instandPos;
		keeper.displayFootballAvatar ();
		
		// The ball is snapped to the keeper's ball avatar so the animation appears to hold it.
		football.transform.position = keeper.footballAvatarPosition;
		keeper.TurnToAtOnce (Vector3.zero);
		yield return StartCoroutine (PRIVORACoreGameManager.current.closeDisplaySplash(()=>{
			if(PRIVORACoreGameManager.current.isYellowCardNeedShow)
			{
				PRIVORACoreGameManager.current.ShowChangeTeamBallerBoard();
			}
		}));

		keeper.useRootMotionBySkill = true;
		PRIVORACoreGameManager.current.switchCameras.current.transform.LookAt(
			currentBaller.transform);
		keeper.animator.SetFloat("GoalKeeperKickAmount", 0.1f);
		keeper.isHeadIKEnabled = false;
		// Waits frame by frame until the animator reports the Keeper.GoalKick state.
		while (!keeper.isEnterState ("Keeper.GoalKick")) {
			yield return waitForEndOfFrame;
		}

		// Only starts once the kick state is entered, so players move back while the run-up plays.
		displayOriginFormation (keeper);
		float timeCounter = 0.0f;
		// For 1.4 seconds of CMM delta time the ball is re-pinned to the avatar every frame,
		// because the avatar moves with the animation.
		while (timeCounter < 1.4f) {
			timeCounter += CMM.current.deltaTime;
			football.transform.position = keeper.footballAvatarPosition;
			yield return waitForEndOfFrame;
		}
		keeper.hideFootballAvatar ();
		// Waiting one physics step lets the hidden avatar settle before the ball's velocity is
		// zeroed and its rigidbody switched off.
		yield return new WaitForFixedUpdate ();

		football.resetRigidbodyVelocity();
		football.setRigiboadyfalse();
		yield return new WaitForSeconds (waittime);
		isKickWhenExecute = true;
		this.onBeforeRealExecute (currentBaller);
		// Must run before passBall, because it also fills newPositonForBall_.
		PRIVORABaller nextBaller = generateNextBaller (keeper);
		// The integer overload of Random.Range excludes its upper bound, so this yields 1 or 2 and
		// each sound has even odds.
		if (Random.Range (1, 3) == 1) {
			CMM.current.playSoundEffect ("Audio/_21KickBall1");
		} else {
			CMM.current.playSoundEffect ("Audio/_21KickBall2");
		}
		keeper.passBall (this.newPositonForBall_, nextBaller, PRIVORAPassType.GoalKick);
		// Returning the match to Normal stops ready from picking this AI again for the same goal
		// kick.
		PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
		resetSpeedUp(currentBaller,false);
		// After 0.88 seconds the keeper's colliders, head IK and normal motion are restored, and
		// the kick animation parameter is reset.
		yield return new WaitForSeconds (0.88f);
		keeper.setBodyColliderEnabled (true);
		keeper.isHeadIKEnabled = true;
		keeper.useRootMotionBySkill = false;
		keeper.animator.SetFloat("GoalKeeperKickAmount", -1.0f);
	}
	
	/// <summary>
	/// Picks the pass receiver: it fills the midfield and defence lists using the attack tactic,
	/// chooses one list by a chance set by the defence tactic, and takes one of its two highest-hp
	/// players, then computes the landing point.
	/// </summary>
	protected PRIVORABaller generateNextBaller(PRIVORABaller currentBaller)
	{
		PRIVORABaller ballerP = null;
		tempBallers1.Clear ();
		mBallers.Clear ();
		bBallers.Clear();
		// Percent chance of passing to a midfielder: 50 by default and for Stance, 70 for
		// FrontCourt and 30 for Bus.
		int temp1 = 50;
		if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.Stance) {
			temp1 = 50;
		}
		if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.FrontCourt) {
			temp1 = 70;
		}
		if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.Bus) {
			temp1 = 30;
		}
		// Left tactics keep only players on one x side: negative x when the kicker's z is
		// negative, positive x otherwise. Right tactics below mirror this. Every loop starts at
		// index 1, so ballers[0] is never a candidate.
		if(currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftAI || 
		   currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftGround ||
		   currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LeftHead)
		{
			for (int i = 1; i < currentBaller.team.ballers.Length; i++) {
				PRIVORABaller temp=currentBaller.team.ballers[i];
				if(currentBaller.transform.position.z<0)
				{
					if(temp.transform.position.x<0)
					{
						if (temp.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
						    temp.formationPosInfo.cardPosition == PRIVORACardPostion.CM || 
						    temp.formationPosInfo.cardPosition == PRIVORACardPostion.RM) {	
							mBallers.Add (temp);
						}
						if (temp.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
						    temp.formationPosInfo.cardPosition == PRIVORACardPostion.CB || 
						    temp.formationPosInfo.cardPosition == PRIVORACardPostion.RB ||
						    temp.formationPosInfo.cardPosition == PRIVORACardPostion.CDM){
							bBallers.Add (temp);
						}
					}
				}
				else
				{
					if(temp.transform.position.x>0)
					{
						if (temp.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
						    temp.formationPosInfo.cardPosition == PRIVORACardPostion.CM || 
						    temp.formationPosInfo.cardPosition == PRIVORACardPostion.RM) {	
							mBallers.Add (temp);
						}
						if (temp.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
						    temp.formationPosInfo.cardPosition == PRIVORACardPostion.CB || 
						    temp.formationPosInfo.cardPosition == PRIVORACardPostion.RB ||
						    temp.formationPosInfo.cardPosition == PRIVORACardPostion.CDM){
							bBallers.Add (temp);
						}
					}
				}
			}
		}

		if(currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightAI ||
		   currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightGround ||
		   currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.RightHead)
		{
			for (int i = 1; i < currentBaller.team.ballers.Length; i++) {
				PRIVORABaller temp=currentBaller.team.ballers[i];
				if(currentBaller.transform.position.z<0)
				{
					if(temp.transform.position.x>0)
					{
						if(temp.formationPosInfo.cardPosition==PRIVORACardPostion.LM ||
						   temp.formationPosInfo.cardPosition==PRIVORACardPostion.CM ||
						   temp.formationPosInfo.cardPosition==PRIVORACardPostion.RM ){	
							mBallers.Add(temp);
						}
						if(temp.formationPosInfo.cardPosition==PRIVORACardPostion.LB ||
						   temp.formationPosInfo.cardPosition==PRIVORACardPostion.CB ||
						   temp.formationPosInfo.cardPosition==PRIVORACardPostion.RB ||
						   temp.formationPosInfo.cardPosition==PRIVORACardPostion.CDM){
							bBallers.Add (temp);

						}
					}
				}
				else
				{
					if(temp.transform.position.x<0)
					{
						if(temp.formationPosInfo.cardPosition==PRIVORACardPostion.LM ||
						   temp.formationPosInfo.cardPosition==PRIVORACardPostion.CM ||
						   temp.formationPosInfo.cardPosition==PRIVORACardPostion.RM ){	
							mBallers.Add(temp);
						}
						if(temp.formationPosInfo.cardPosition==PRIVORACardPostion.LB ||
						   temp.formationPosInfo.cardPosition==PRIVORACardPostion.CB ||
						   temp.formationPosInfo.cardPosition==PRIVORACardPostion.RB ||
						   temp.formationPosInfo.cardPosition==PRIVORACardPostion.CDM){
							bBallers.Add (temp);

						}
					}
				}
			}
		}

		// Side, long-pass and middle tactics ignore position and consider every player from index
		// 1 on.
		if(currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideAI ||
		   currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideGround ||
		   currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.SideHead ||
		   currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.LongPass ||
		   currentBaller.team.data.lineup.newTacticsAttackId == PRIVORATacticsAttackType.Middle)
		{
			for(int i=1;i<currentBaller.team.ballers.Length;i++)
			{
				PRIVORABaller temp=currentBaller.team.ballers[i];

				if (temp.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
				    temp.formationPosInfo.cardPosition == PRIVORACardPostion.CM || 
				    temp.formationPosInfo.cardPosition == PRIVORACardPostion.RM) {	
					mBallers.Add (temp);
				}
				if (temp.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
				    temp.formationPosInfo.cardPosition == PRIVORACardPostion.CB || 
				    temp.formationPosInfo.cardPosition == PRIVORACardPostion.RB ||
				    temp.formationPosInfo.cardPosition == PRIVORACardPostion.CDM){
					bBallers.Add (temp);
				}
			}
		}
		
		// Random.Range(0, 100) gives 0–99, so with temp1 = 70 about 70 of 100 kicks go to a
		// midfielder.
		if (Random.Range (0, 100) < temp1) {
			ballerP = getMaxHPBaller (mBallers);
		} else {
			ballerP = getMaxHPBaller (bBallers);
		}
		
		// Null when the chosen list is empty, for example an attack tactic in none of the groups
		// above; a random player from index 1 to Length − 1 is then used.
		if (ballerP == null)
		{
			int rand = Random.Range (1, currentBaller.team.ballers.Length);
			ballerP = currentBaller.team.ballers [rand];
		}
		newPositonForBall_ = this.generateNewPositionForBall (currentBaller,ballerP);
		return ballerP;
	}

	/// <summary>
	/// Sorts by hpValue descending and returns the top or the second player with even odds; with
	/// one candidate it returns that one, and with none it returns null.
	/// </summary>
	private PRIVORABaller getMaxHPBaller(List<PRIVORABaller> tBallers)
	{
		PRIVORABaller tempBaller = null;
		if(tBallers.Count>0)
		{
			PRIVORABaller[] sortedBallers = tBallers.OrderByDescending(a => a.hpValue).ToArray();
			if(sortedBallers.Length>=2)
			{
				if(Random.Range(0,100)<50)
				{
					tempBaller=sortedBallers[0];
				}
				else
				{
					tempBaller=sortedBallers[1];
				}
			}
			else
			{
				tempBaller =sortedBallers[0];
			}
		}
		return tempBaller;
	}

	/// <summary>
	/// The receiver's position plus bodyHeight (y scaled by 1.5) is flattened to the ground and
	/// then pushed 2–6 units toward the opposing goalmouth centre. For example, a receiver at
	/// (0,0,10) with the goal centre at (0,0,52) gives (0,0,10+r).
	/// </summary>
	protected Vector3 generateNewPositionForBall(PRIVORABaller currentBaller,PRIVORABaller nextBaller)
	{
		Vector3 overallHeight = nextBaller.bodyHeight + new Vector3 (0.0f, 0.5f * nextBaller.bodyHeight.y, 0.0f);

		Vector3 directFrom = nextBaller.transform.position + overallHeight;
		Vector3 currentGoalMouseCenterPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
		currentGoalMouseCenterPoint.y = 0.0f;
		directFrom.y = 0.0f;
		Vector3 baseDirection = currentGoalMouseCenterPoint - directFrom;
		directFrom += baseDirection.normalized * Random.Range (2.0f, 6.0f);
		return directFrom;
	}
	/// <summary>
	/// Sends the kicker's teammates to their formation spots at 0.7 of max speed and the opponents,
	/// apart from their GK, at 0.8, all facing the ball. Speed-up is set before each skip, so
	/// skipped players get it too.
	/// </summary>
	private void displayOriginFormation (PRIVORABaller exceptBaller = null)
	{
		for (int x = 0, xxx = exceptBaller.team.ballers.Length; x < xxx; ++x) {
			PRIVORABaller item = exceptBaller.team.ballers [x];
			resetBallerSpeedUp(item,true);
			if (item == exceptBaller) {
				continue;
			}
			item.ForwardTo (item.formationPosition , item.getMaxVelocity() * 0.7f, PRIVORACoreGameManager.current.football.transform.position);
		}
		for (int x = 0, xxx = exceptBaller.theOtherTeam.ballers.Length; x < xxx; ++x) {
			PRIVORABaller item = exceptBaller.theOtherTeam.ballers [x];
			resetBallerSpeedUp(item,true);
			if (item.positionType == PRIVORACardPostionMini.GK) {
				continue;
			}
			item.ForwardTo (item.formationPosition , item.getMaxVelocity() * 0.8f, PRIVORACoreGameManager.current.football.transform.position);
		}
	}
	/// <summary>
	/// Applies one speed-up value to every player of both teams; execute calls it with false after
	/// the kick.
	/// </summary>
	private void resetSpeedUp(PRIVORABaller curentBaller,bool speedUp)
	{
		for (int x = 0, xxx = curentBaller.team.ballers.Length; x < xxx; ++x) {
			PRIVORABaller item = curentBaller.team.ballers [x];
			resetBallerSpeedUp(item,speedUp);
		}
		for (int x = 0, xxx = curentBaller.theOtherTeam.ballers.Length; x < xxx; ++x) {
			PRIVORABaller item = curentBaller.theOtherTeam.ballers [x];
			resetBallerSpeedUp(item,speedUp);
		}
	}
	/// <summary>
	/// Only players that carry a PRIVORABallOnKeeperAI are affected.
	/// </summary>
	private void resetBallerSpeedUp(PRIVORABaller baller,bool speedUp)
	{
		PRIVORABallOnKeeperAI ai=baller.findControllerAI<PRIVORABallOnKeeperAI>();
		if(ai!=null)
		{
			ai.isSpeedUp=speedUp;
		}
	}
}
