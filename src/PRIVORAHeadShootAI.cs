/*
 * Drives a header at a ball in flight as a coroutine: the baller runs to the ball's landing point,
 * waits there facing the opponents' goal, then plays a heading animation and heads the ball.
 * Timing rests on the ball's remaining flight time minus the chosen animation's hitTime, so the
 * run, the standing wait and the animation together add up to the flight time left. getParam picks
 * the animation and a sound delay from the goal's angle, and onBeforeRealExecute fires
 * passive-skill hooks just before contact. Every exit of execute goes through stopThisAi, which
 * restores colliders, root motion and velocity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAHeadShootAI : PRIVORAUnionReceiveAI
{
    protected bool isGoalKickResetPos_;

	protected PRIVORABaller nextBaller_;
	
	protected Vector3 finalStandPos_;

	/// <summary>
	/// Set once a chest-battle animation has started against the last defender, so it plays at most
	/// once per header and stopThisAi knows to switch back to Run6ForWaiting.
	/// </summary>
	private bool isLastDefenseBallerExe;
	
	/// <summary>
	/// Returns 2.4 whichever baller is passed.
	/// </summary>
	protected float landPointY(PRIVORABaller currentBaller)
	{
        return 2.4f;
	}

	/// <summary>
	/// Delay into the heading animation before the header sound plays; getParam sets it to 0.04,
	/// 0.32 or 0.26 depending on the animation chosen.
	/// </summary>
	private float playSoundTime = 0f;

	protected float canNotGetBallHight = 1f;

	/// <summary>
	/// Ball-to-landing-point distance from the previous frame; both waiting loops abort when the
	/// current distance is larger, meaning the ball is moving away. It is reset to 999999 before
	/// each loop so the first frame never trips the check.
	/// </summary>
	protected float currentMagnitude = 999999f;

	/// <summary>
	/// One cached yield instruction reused every frame instead of allocating a new one.
	/// </summary>
	private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
	
	public PRIVORAHeadShootAI()
	{
		param = PRIVORAAnimatorParam.HeadReceive;
		ratio += 0.001f;
		colorButton = 3;
		priority = DFCAIPriority.HighesetHigher;
	}
	
	/// <summary>
	/// Fires passive-skill hooks by name just before contact: the general shooting hook always,
	/// exactly one of the in-area and out-of-area hooks depending on the baller's position relative
	/// to the opponents' goal area, a flow hook when a teammate is recorded as
	/// lastKickedBallerSecond less than 2 seconds ago, and a last hook when five or more opponents
	/// stand in their own goal area. nextBaller is not read.
	/// </summary>
	protected override void onBeforeRealExecute(PRIVORABaller currentBaller, PRIVORABaller nextBaller)
	{
        currentBaller.tryInvokingPassiveSkill("PRIVORAShootingAICondition");
        if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
        {
            currentBaller.tryInvokingPassiveSkill("ShootingInGoalAreaAICondition");
        }
        if (!currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOutGoalAreaAICondition");
        }
        if(PRIVORACoreGameManager.current.lastKickedBallerSecond!=null && PRIVORACoreGameManager.current.lastKickedBallerSecond.team == currentBaller.team && UnityEngine.Time.time-PRIVORACoreGameManager.current.lastKickedBallerSecondShootTime < 2f)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingFlowAICondition");
        }
        int conut = 0;
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            
            if(currentBaller.theOtherTeam.isInGoalArea(currentBaller.theOtherTeam.ballers[i].transform.position))
            {
                conut++;

            }
        }
        if(conut>=5)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOtherGreat5AICondition");
        }
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		Vector3 passPos = football.passPosition;
		// Flattened copy of the landing point used as the run target; passPos keeps its height for
		// the distance checks.
		Vector3 passPosition = passPos;
		passPosition.y = 0f;
		
        football.needChangeVelicity = false;
        float flyt = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
		// readyTime is how long the run may take while still leaving room for the animation's
		// hitTime; for example, 1.5 s of flight left with a hitTime of 0.4 leaves 1.1 s to arrive.
		param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
        float readyTime = flyt - param.hitTime;
        currentBaller.resetTempVelocity();
        currentMagnitude = 999999;
		float time = 0f;
		float currentMagnitude_ = 0f;
        // Runs to within 0.2 of the landing point, aborting if the ball starts moving away, the
        // baller gains possession, someone else becomes lastHoldingBaller, or the run outlasts
        // readyTime.
        while (!currentBaller.IsEnterArea(passPosition, 0.2f))
        {
	        currentMagnitude_ = currentBaller.disBetweenTwoPoints(football.transform.position, passPos);
	        if(currentMagnitude_>this.currentMagnitude || PRIVORACoreGameManager.current.possessingBaller == currentBaller || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || time>readyTime)
	        {
		        stopThisAi(currentBaller);
		        yield break;
	        }
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
			{
				stopThisAi(currentBaller);
				yield break;
			}
			currentBaller.ForwardTo(passPosition, currentBaller.getMaxVelocity(), passPosition);
			yield return waitForEndOfFrame;
			// Stored after the yield so the next frame compares against this frame's distance.
			this.currentMagnitude = currentMagnitude_;
			time+=CMM.current.deltaTime;
		}
		Vector3 facePoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
		currentBaller.TurnToAtOnce(facePoint);
		currentBaller.setTempVelocity(Vector3.zero, 0, 0f);
		isLastDefenseBallerExe = false;
		this.currentMagnitude = 999999;
		// Colliders stay off while waiting and heading; stopThisAi turns them back on.
		currentBaller.setBodyColliderEnabled(false);
		currentBaller.setColiderState(false);
		// Time left to stand before the heading animation must start; with the numbers above and a
		// 0.6 s run, the baller waits 0.5 s, then the 0.4 s animation uses up the rest of the 1.5
		// s.
		float time2 = flyt-param.hitTime - time;
		float ti = 0f;
		currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play("HeadingWaitting", 0, 0f);
        currentBaller.animator.Update(0f);
		while (ti<=time2)
		{
			// When the last defender comes within 1 unit, a chest-battle animation plays once,
			// with suffix B if the defender is on the baller's local left (negative x) and A
			// otherwise.
			if(currentBaller.lastDefenseBaller!=null && !isLastDefenseBallerExe && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.lastDefenseBaller.transform.position)<=1f)
			{
				isLastDefenseBallerExe = true;
                string lA = "A";
				if(currentBaller.transform.InverseTransformPoint(currentBaller.lastDefenseBaller.transform.position).x<0)
				{
					lA = "B";
				}
				string name = "ChestBattle" + PRIVORACoreGameManager.current.getChestingRandomIndex() + lA;
				currentBaller.animator.Play(name, 0, 0f);
				currentBaller.animator.Update(0f);
			}
			currentMagnitude_ = currentBaller.disBetweenTwoPoints(football.transform.position, passPos);
			// LineHandBall is the only state exempted here from the abnormal-game abort.
			if(currentBaller.stopAI || currentMagnitude_>this.currentMagnitude || currentBaller!=PRIVORACoreGameManager.current.lastHoldingBaller || PRIVORACoreGameManager.current.possessingBaller == currentBaller || (PRIVORACoreGameManager.current.matchState!=PRIVORAMatchState.LineHandBall && PRIVORACoreGameManager.current.notNormalGame()))
			{
				currentBaller.animator.Play("Run6ForWaiting");
				currentBaller.animator.Update(0f);
				stopThisAi(currentBaller);
				yield break;
			}
			yield return waitForEndOfFrame;
			this.currentMagnitude = currentMagnitude_;
			ti+=CMM.current.deltaTime;
		}
		// If the last-holding flag is marked stolen, the animation still plays but the ball is not
		// touched at the end.
		if (!currentBaller.isLastHoldingBallerStealed)
		{
			isKickWhenExecute = true;
		}
        else
		{
			isKickWhenExecute = false;
		}
        //用来判断是否是头球扑点玩家，以方便播放音效
        bool showCard = false;
        //增加抢镜头逻辑）
        PRIVORASaveType privoRaSaveType = currentBaller.getHeadShootResult();
		if (isKickWhenExecute)
		{
			// Only on-target outcomes by teamA open the header camera with the key time set to the
			// hit moment; showCard then selects the header sound instead of a kick sound.
			if (privoRaSaveType == PRIVORASaveType.HasPushed || privoRaSaveType == PRIVORASaveType.HasSaved || privoRaSaveType == PRIVORASaveType.GoalIn)
			{
				if (currentBaller.team == PRIVORACoreGameManager.current.teamA)
				{
                    PRIVORACoreGameManager.current.playAnimKeyTime = true;
                    PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime;
                    PRIVORACoreGameManager.current.openHeadShootCamera(false);
                    showCard = true;
				}
			}
		}
        
        string stateName;
        // Suffix L when the goal lies on the baller's local left (negative x), R otherwise.
        bool isRight = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0;
        if(isRight)
		{
            stateName = param.stateName + "L";
		}
        else 
		{
            stateName = param.stateName + "R";
        }
        currentBaller.animator.Play(stateName, 0, 0f);
        currentBaller.animator.Update(0f);
        onAnimationExecuting(currentBaller);
        float an = 0f;
        float soundTime = 0f;
        bool playSoundB = false;
        // Plays the heading animation for hitTime, aborting if the match leaves Normal or the
        // corner-kick states outside training, and plays the header sound once after
        // playSoundTime.
        while (an < param.hitTime)
        {
            an += CMM.current.deltaTime;
            if (currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || currentBaller.stopAI || (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.CornerKick && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.CornerKickNext && PRIVORACoreGameManager.current.notTrainGame()))
            {
                stopThisAi(currentBaller);
                yield break;
            }
            //播放摸球时间
            soundTime += CMM.current.deltaTime;
            if (showCard && soundTime > playSoundTime && !playSoundB)
            {
                playSoundB = true;
                CMM.current.playSoundEffectBackup4("Audio/headShootNormal");
            }
			yield return waitForEndOfFrame;
		}
        // The hooks fire here, after the animation has reached its hit time and before the ball is
        // moved.
        onBeforeRealExecute(currentBaller, null);

		if (isKickWhenExecute)
		{
            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            // The ball's kinetic motion is stopped and the ball is placed at the head point before
            // being sent off.
            PRIVORACoreGameManager.current.stopKinetic();
            football.transform.position = currentBaller.ballHeadTranform.position;
            // If the first skill has id 1162 and the active-skill flag is set, its own delay key
            // is used and the flag is cleared; every other case uses the key 320.
            if (currentBaller.data.skills[0] != null && currentBaller.data.skills[0].id == 1162 && currentBaller.isRealExeActiveSkill)
            {
                currentBaller.isRealExeActiveSkill = false;
                PRIVORACoreGameManager.current.ballFlyDelayTime("1162", 0.2f, 0.5f);
            }
            else
            {
                PRIVORACoreGameManager.current.ballFlyDelayTime("320", 0.2f, 0.5f);
            }
            

            currentBaller.playCardName();
            CMM.current.playCommentary("_40head_shoot", 1);
            // A header is counted as a successful pass in the team statistics.
            currentBaller.team.teamStatisticData.passSuccessNumber++;
            PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            currentBaller.headShootBall(privoRaSaveType,-1);
            PRIVORACoreGameManager.current.football.isFx = true;
        }
        // Random.Range with int bounds excludes the upper bound, so ran is 1 or 2, each selecting
        // one kick sound when no header sound was set up.
        int ran = UnityEngine.Random.Range(1, 3);
        if(!showCard)
		{
            if (ran == 1)
            {
                CMM.current.playSoundEffect("Audio/_21KickBall1");
            }
            else
            {
                CMM.current.playSoundEffect("Audio/_21KickBall2");
            }
        }
        
		// Holds for the animation's ending time before releasing the baller.
		float waitingTimes = 0f;
		while (waitingTimes < param.waitingTimeWhenEnding)
		{
			waitingTimes += CMM.current.deltaTime;
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
			{
				stopThisAi(currentBaller);
				yield break;
			}
			yield return waitForEndOfFrame;
		}
		stopThisAi(currentBaller);
		yield break;
	}

	/// <summary>
	/// Chooses the heading animation from the absolute angle between this object's own forward axis
	/// and the target, computed as Atan2 of local x over z: up to 60 degrees gives HeadingFace, up
	/// to 120 gives HeadingSide, and anything larger gives HeadingBack, with playSoundTime set
	/// alongside. Example: local (1, 0, 1) gives 45 degrees, so face; (1, 0, 0) gives 90, so side;
	/// (0, 0, -1) gives 180, so back. A target within 0.01 on both axes counts as 0 degrees.
	/// </summary>
	protected PRIVORAAnimatorParam getParam(Vector3 targetDirection)
	{
        PRIVORAAnimatorParam param = this.param;
		Vector3 localTarget = base.transform.InverseTransformPoint(targetDirection);
        float prevDir = Mathf.Atan2(localTarget.x, localTarget.z);
        // add zero prevDir position deviation -----------------------
        float x = Mathf.Abs(localTarget.x);
        float z = Mathf.Abs(localTarget.z);
        if (x >= 0f && x < 0.01f && z >= 0f && z < 0.01f)
        {
            prevDir = 0f;
        }
        // add zero prevDir position deviation -----------------------
		float resultDir = prevDir * Mathf.Rad2Deg;
		resultDir = Mathf.Abs(resultDir);
		if (resultDir <= 60)
		{			
            param = PRIVORAAnimatorParam.HeadingFace;
            playSoundTime = 0.04f;
		}
		else if (resultDir <= 120)
		{
			param = PRIVORAAnimatorParam.HeadingSide;
			playSoundTime = 0.32f;
		}
		else
		{
			param = PRIVORAAnimatorParam.HeadingBack;
			playSoundTime = 0.26f;
		}
		return param;
    }
	
	/// <summary>
	/// Undoes execute's setup on every exit: colliders, root motion and velocity are restored,
	/// receivingBaller and the stolen flag are cleared, and the header camera is closed when
	/// needShowShootCamera is set. If a chest-battle animation was played, Run6ForWaiting replaces
	/// it.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
        currentBaller.setColiderState(true);
        if (isLastDefenseBallerExe)
        {
            currentBaller.animator.Play("Run6ForWaiting");
            currentBaller.animator.Update(0f);
        }
        PRIVORACoreGameManager.current.football.shootStarting = false;
		currentBaller.useRootMotionBySkill = false;
		currentBaller.setBodyColliderEnabled(true);
		currentBaller.resetTempVelocity(0f, 0f);
		PRIVORACoreGameManager.current.receivingBaller = null;
		currentBaller.isLastHoldingBallerStealed = false;
		if (PRIVORACoreGameManager.current.needShowShootCamera)
		{
			PRIVORACoreGameManager.current.closeHeadShootCamera();
		}
	}
}
