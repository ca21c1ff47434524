/*
 * Runs a push shot by the ball holder as a coroutine. If the ball is still flying, the baller
 * follows it to its landing point until the flight time runs out, then closes to within 0.5 of the
 * ball, faces the opponents' goal and decides the shot result and target point. The foot is chosen
 * from the side that target lies on, and the ball is placed in front of that foot. The matching
 * animation then plays, and the shot is taken once the foot reaches the ball or hitTime passes.
 * Every exit ends in stopThisAi, which reverses the collider, root-motion, steal-protection and
 * camera changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAPushShootAI : PRIVORAShootWhileHoldingAI
{
	/// <summary>
	/// Raises level by one over the inherited value and names the two push-shot states that execute
	/// chooses between.
	/// </summary>
	public PRIVORAPushShootAI()
	{
		ratio = 0.331f;
		level++;
        param = PRIVORAAnimatorParam.PushShoot;
		leftShootAnimName = "ShootPushL";
		rightShootAnimName = "ShootPushR";
	}

	/// <summary>
	/// Returns a point offset from the ball, not from fallPos, with offsets scaled by the team's
	/// attackForward. The z offset is always -0.25 times attackForward.z. The x offset is ±0.5
	/// times attackForward.x when the ball is behind the baller along the attack axis and ±0.2
	/// otherwise, with the sign set by the side of x = 0 the ball is on. Example: attackForward (0,
	/// 0, 1) gives offset (0, 0, -0.25), a stand point 0.25 behind the ball.
	/// </summary>
	protected override Vector3 getStandPos(Vector3 fallPos, PRIVORABaller currentBaller, PRIVORAFootball football)
	{
		Vector3 position = football.transform.position;
		Vector3 standPos = Vector3.zero;
		
		if((football.transform.position - currentBaller.transform.position).z * currentBaller.team.attackForward.z < 0f)
		{
			if (football.transform.position.x * currentBaller.team.attackForward.z < 0)
			{
				standPos = new Vector3(currentBaller.team.attackForward.x * -0.5f,currentBaller.team.attackForward.y * 0f, currentBaller.team.attackForward.z * -0.25f);
			}
			else
			{
				standPos = new Vector3(currentBaller.team.attackForward.x * 0.5f,currentBaller.team.attackForward.y * 0f, currentBaller.team.attackForward.z * -0.25f);
			}
		}
		else
		{
			if (football.transform.position.x * currentBaller.team.attackForward.z < 0f)
			{
				standPos = new Vector3(currentBaller.team.attackForward.x * 0.2f,currentBaller.team.attackForward.y * 0f, currentBaller.team.attackForward.z * -0.25f);
			}
			else
			{
				standPos = new Vector3(currentBaller.team.attackForward.x * -0.2f,currentBaller.team.attackForward.y * 0f, currentBaller.team.attackForward.z * -0.25f);
			}
		}
		return position + standPos;
	}

	
	/// <summary>
	/// Empty override, so the call made just before shootBallByResult does nothing for this class.
	/// </summary>
	protected override void shootBallMoveing(PRIVORABaller currentBaller)
	{
	}    
	
	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		// -1 means no steal protection until a goal-reaching result sets it to 1.
		currentBaller.skillShootAIForbitStealTime = -1f;
		currentBaller.stopTickMoveTo = false; 
        currentBaller.useRootMotionBySkill = false;
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        Vector3 prePos = Vector3.zero;
        Vector3 passPos = Vector3.zero;
        float lastMoveTime = 0f;
        bool isV = false;
		// While the ball is in flight, the baller heads for the landing point and holds still once
		// there, for the flight time left, aborting if it stops being the holder or the match
		// stops being normal.
		if(PRIVORACoreGameManager.current.isFlying())
		{
            passPos = football.passPosition;
            var flyt = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
            lastMoveTime = 0f;
            isV = false;
            while (lastMoveTime < flyt)
			{
                if(!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                lastMoveTime += CMM.current.deltaTime;
                if(!currentBaller.IsEnterArea(passPos, 0.2f))
                {
                    currentBaller.ForwardTo(passPos, currentBaller.getMaxVelocity(), passPos);
                }
                else
                {
                    if(isV==false)
                    {
                        currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);
                    }
                }
                yield return new WaitForEndOfFrame();
			}
			currentBaller.resetTempVelocity();
            passPos = Vector3.zero;
		}

        prePos = football.transform.position;
		// The body collider stays off from the approach onward until stopThisAi turns it back on.
		currentBaller.setBodyColliderEnabled(false);
		while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) > 0.5f)
		{
            if (!currentBaller.isHolder() || PRIVORACoreGameManager.current.notNormalGame() || currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(),football.transform.position);
			yield return new WaitForEndOfFrame();
		}
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        Vector3 prePos2 = prePos;
        PRIVORADirData directionData = genDirData(currentBaller, football);
        // Drawn from 1 to 100 for the camera check below.
        var rPoint = UnityEngine.Random.Range(1, 101);
        PRIVORASaveType resultType = currentBaller.getShootResult();
        // Training overrides force the result for specific baller ids in two training states; in
        // the long-pass state, a goal is given only beyond z 35.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter && currentBaller.data.id == 90010)
        {
            resultType = PRIVORASaveType.GoalIn;
        }
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall && currentBaller.data.id == 90050)
        {
            if (currentBaller.transform.position.z > 35f)
            {
                resultType = PRIVORASaveType.GoalIn;
            }
            else
            {
                resultType = PRIVORASaveType.UnSave;
            }
        }
		Vector3 shootPoint = currentBaller.getShootingPoint(resultType);
        var diff = currentBaller.transform.InverseTransformPoint(shootPoint);
        // Chooses the leg from which side of the baller the shot point lies on.
        bool isPlayInsteLeg = diff.x < 0;
		bool isForbitStealTime = false;
        // Outcomes that reach the goal set steal protection to 1 and make the shot eligible for
        // the shoot camera.
        if (resultType == PRIVORASaveType.HasPushed || resultType == PRIVORASaveType.HasSaved ||  resultType == PRIVORASaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1f;
            isForbitStealTime = true;
        }
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat("OPLeg", directionData.dir);
        beginAnimation(currentBaller);
        string stateName;
        if (isPlayInsteLeg)
        {
            stateName = leftShootAnimName;
        }
        else 
		{
            stateName = rightShootAnimName;
        }
        currentBaller.animator.Play(stateName, 0, 0f);
        currentBaller.animator.Update(0f);
        // Stops the ball's kinetic motion and waits until the kinetic update reports finished
        // before zeroing the rigidbody and moving the ball by hand.
        PRIVORACoreGameManager.current.stopKinetic();
		while (PRIVORACoreGameManager.current.isKineticUpdate())
		{
			Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
			yield return new WaitForEndOfFrame();
		}
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();

        // In the baller's local space, the ball goes 1 unit ahead, 0.11 up and 0.168 to the side
        // of the kicking foot.
        Vector3 newPos = isPlayInsteLeg ? new Vector3(-0.1680003f, 0.11f, 1f) : new Vector3(0.1680003f, 0.11f, 1f);
        football.transform.position = currentBaller.transform.TransformPoint(newPos);
        // TeamA shots from farther than this from the goal centre with a goal-reaching result get
        // the shoot camera, with the key time set to hitTime + 0.3.
        float maxDistance = 12f;

        float dis = currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        // only normal shoot close, double shoot has other sequence
        if (isForbitStealTime && rPoint<=100 && dis > maxDistance && currentBaller.team == PRIVORACoreGameManager.current.teamA)
        {
            // This is an exact type check, so subclasses such as PRIVORAPushShootSkillAI open the
            // camera without setting isNormalShoot.
            if (this.GetType().FullName.Equals("PRIVORAPushShootAI"))
            {
                PRIVORACoreGameManager.current.isNormalShoot = true;
            }
            PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            PRIVORACoreGameManager.current.playAnimKeyTime = true;
            PRIVORACoreGameManager.current.AnimKeyTime=param.hitTime+0.3f;
			PRIVORACoreGameManager.current.openShootCamera(0.15f, 3f);
		}
		onAnimationExecuting(currentBaller);
		// prePos2 holds the ball's position recorded before the approach.
		this.executeDirect(currentBaller, prePos2);
        float a = 0f;
		Transform legPoint;
		if(isPlayInsteLeg)
		{
			legPoint = currentBaller.ballInstelLTranform;
		}
		else
		{
			legPoint = currentBaller.ballInstelRTranform;
			
		}
		// Waits until the chosen foot point is within 0.3 of the ball or hitTime has elapsed,
		// whichever comes first; the foul states and the pre-start training state abort.
		while (currentBaller.disBetweenTwoPoints(legPoint.position, football.transform.position) > 0.3f)
		{
            if(currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)
            {
                stopThisAi(currentBaller);
                yield break;
            }
			if (a < param.hitTime)
			{
				a += CMM.current.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			else
			{
				break;
			}
		}

        onBeforeRealExecute(currentBaller, null);
        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;	
		// An inactive ball means there is nothing to shoot, so the AI stops before any effects or
		// shot.
		if (!football.gameObject.activeSelf)
		{
			stopThisAi(currentBaller);
			yield break;
		}
        PRIVORACoreGameManager.current.loadGrassFX();
		PRIVORACoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
		PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
		football.setColliderEnabled(true);
		currentBaller.isUseOtherSHootAudio = false;
		shootBallMoveing(currentBaller);
		currentBaller.shootBallByResult(resultType, shootPoint);
        // The ending wait is 0.3 shorter than the configured waitingTimeWhenEnding.
        float waitingTimes = param.waitingTimeWhenEnding - 0.3f;
        while (waitingTimes > 0f)
        {
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			waitingTimes -= CMM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
		stopThisAi(currentBaller);
		yield break;
	}

	/// <summary>
	/// Reverses execute's setup: ends the animation, zeroes velocity, turns root motion off and the
	/// body collider on, resets steal protection to -1, closes the shoot camera when
	/// needShowShootCamera is set, and clears shootStarting.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		endAnimation(currentBaller);
		currentBaller.resetTempVelocity(0f, 0f);
		currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
		currentBaller.skillShootAIForbitStealTime = -1f;
		if (PRIVORACoreGameManager.current.needShowShootCamera)
		{
			PRIVORACoreGameManager.current.closeShootCamera();
		}
        PRIVORACoreGameManager.current.football.shootStarting = false;
    }
    

}
