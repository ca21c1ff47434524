/*
 * Drives a player's chest trap of a dropping ball as a coroutine in four timed phases. The player
 * runs to where the ball will pass just above body height, then holds a high-receive pose. Next it
 * plays a chest-trap clip mirrored toward the opposing goal and, after the clip's hit time, halts
 * the ball's kinetic flight. Last, it waits out the clip's ending time. Every phase checks each
 * frame whether the receive is still valid and exits through stopThisAi, which is also called
 * after the normal finish.
 */
using System;
using System.Collections;
using UnityEngine;

public class PRIVORAChestingReceiveAI : PRIVORATakePassAI
{
    /// <summary>
    /// One cached yield instruction is reused by the approach and ready-pose loops, so those loops
    /// create no new object per frame.
    /// </summary>
    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    const string stateName = "ChestReceiving";
    /// <summary>
    /// Set when the defender chest-battle clip has been started, so that stopThisAi knows to force
    /// the animator back into a running state.
    /// </summary>
    bool isLastDefenseBallerExe;
    public PRIVORAChestingReceiveAI()
    {
        // This is only the starting value: execute replaces it with ChestingBack before any timing
        // value is read.
        param = PRIVORAAnimatorParam.ChestingReceive;
        ratio = ratio + 0.001f;
        canNotGetBallHight = 0.4f;
        ballLeftTime = 0.5f;
    }

    /// <summary>
    /// Intercept height is 0.1 above the body transform; execute uses it to find the point after
    /// the apex where the falling ball crosses it.
    /// </summary>
    protected override float landPointY(PRIVORABaller currentBaller)
    {
        return currentBaller.bodyTranform.transform.position.y + 0.1f;
    }
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        CCKinetic.TimePoint landingTimePointByHighTimePoint = PRIVORACoreGameManager.current.kFootball.getAfterHighTimePointByAxisY(landPointY(currentBaller));

        Vector3 landPoint = landingTimePointByHighTimePoint.point;

        Vector3 landingPointNoY = landPoint;
        // This is the flattened copy of the landing point. It is used for running and for the
        // arrival test, so ball height never inflates the horizontal distance.
        landingPointNoY.y = 0;


        football.needChangeVelicity = false;
        this.param = PRIVORAAnimatorParam.ChestingBack;
        // For example, a duration of 1.2 with 0.5 already elapsed gives baseTime 0.7. A hitTime of
        // 0.3 then leaves l_mov_time 0.4 seconds for running and waiting before the trap clip must
        // start.
        float baseTime = landingTimePointByHighTimePoint.duration - PRIVORACoreGameManager.current.getKineticElapsedtime();
        float diffTime = param.hitTime;
        float l_mov_time = baseTime - diffTime;

        //기다리는시간은 베이스타임 - 현재애니 시간
        //실제 히팅하는 포인트는 = 베이스타임 -히팅애니시간
        currentMagnitude = 999999;
        float elaspedTime = 0;
        while (!currentBaller.IsEnterArea(landingPointNoY, 0.2f))
        {

            float distance = currentBaller.disBetweenTwoPoints(football.transform.position, landPoint);
            if (currentBaller.stopAI || distance > currentMagnitude || elaspedTime > l_mov_time)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            if (currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || PRIVORACoreGameManager.current.possessingBaller == currentBaller || PRIVORACoreGameManager.current.notNormalGame())
            {
                this.stopThisAi(currentBaller);
                yield break;
            }

            currentBaller.ForwardTo(landingPointNoY, currentBaller.getMaxVelocity(), landingPointNoY);
            yield return this.waitForEndOfFrame;
            // Time is added after the yield. If arrival happens on the frame that pushes elapsed
            // time past l_mov_time, the loop ends without the budget abort.
            elaspedTime = elaspedTime + CMM.current.deltaTime;
            currentMagnitude = distance;
        }

        // Face the ball, stop, and enter the ready pose. The sentinel is reset so the moving-away
        // check starts fresh for the waiting phase.
        currentBaller.TurnToAtOnce(football.tickPosition);
        currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);
        currentMagnitude = 999999;
        currentBaller.animator.SetInteger("HighReceiveAmount", 1);

        // This is the unused part of the budget. If the run overshot it, diffTime2 is negative and
        // the waiting loop is skipped.
        float diffTime2 = l_mov_time - elaspedTime;
        isLastDefenseBallerExe = false;
        float elaspedTime2 = 0;
        while (elaspedTime2 <= diffTime2)
        {
            float distance2 = currentBaller.disBetweenTwoPoints(football.transform.position, landPoint);

            // This fires at most once per receive, when the last defender is within 1 unit. The
            // clip suffix is A when the defender is ahead or to the right (local x ≥ 0) and B when
            // the defender is to the left.
            if (currentBaller.lastDefenseBaller && !isLastDefenseBallerExe && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.lastDefenseBaller.transform.position) <= 1)
            {
                isLastDefenseBallerExe = true;
                currentBaller.useRootMotionBySkill = true;
                string dir = "A";
                if (currentBaller.transform.InverseTransformPoint(currentBaller.lastDefenseBaller.transform.position).x < 0)
                {
                    dir = "B";
                }
                string name = "ChestBattle" + PRIVORACoreGameManager.current.getChestingRandomIndex() + dir;
                currentBaller.animator.Play(name, 0, 0);
                currentBaller.animator.Update(0);
            }
            if (currentBaller.stopAI || distance2 > currentMagnitude || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || PRIVORACoreGameManager.current.possessingBaller == currentBaller || PRIVORACoreGameManager.current.notNormalGame())
            {
                currentBaller.animator.SetInteger("HighReceiveAmount", 0);
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return this.waitForEndOfFrame;

            elaspedTime2 = elaspedTime2 + CMM.current.deltaTime;
            currentMagnitude = distance2;
        }

        currentBaller.animator.SetInteger("HighReceiveAmount", 0);
        onBeforeRealExecute(currentBaller, null);

        string stateName1 = param.stateName;
		// The variant follows the side the opposing goal lies on in local space: L when it is
		// left, otherwise R. A goal dead ahead gives R.
		if (currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0)
		{
			stateName1 = stateName1 + "L";
		}
		else
		{
			stateName1 = stateName1 + "R";
		}
		string stateZero = stateName1;

        currentBaller.isHeadIKEnabled = false;

        // While the trap clip plays, its root motion moves the player. Play at time 0 followed by
        // Update(0) applies the first pose on this frame.
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        currentBaller.animator.Play(stateZero, 0, 0);
        currentBaller.animator.Update(0);


        float elaspedTime3 = 0;



        float hitTime = param.hitTime;
        while (elaspedTime3 < hitTime)
        {
            if (currentBaller.stopAI || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || PRIVORACoreGameManager.current.notNormalGame())
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return this.waitForEndOfFrame;
            elaspedTime3 = elaspedTime3 + CMM.current.deltaTime;
        }
        this.caculateReceiveBallSuccessRate(currentBaller);
        // The flight is stopped only after the contact moment. The loop then waits until the
        // kinetic update has really ended before the ball animator is started.
        PRIVORACoreGameManager.current.stopKinetic();
        while (PRIVORACoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForEndOfFrame();
        }

        // The ball animator plays the same state name as the player, so the two stay matched.
        PRIVORACoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, stateZero);
        currentBaller.playCardName();
		// The upper bound of the integer Random.Range is exclusive, so this returns 1 or 2, giving
		// each sound an even chance.
		if (UnityEngine.Random.Range(1, 3) == 1)
		{
			CMM.current.playSoundEffect("Audio/_21KickBall1");
		}
		else
		{
			CMM.current.playSoundEffect("Audio/_21KickBall2");
		}
		elaspedTime3 = 0;



        while (elaspedTime3 <= param.waitingTimeWhenEnding)
        {
            // During HalfTime, Fouls or Fouling an interruption is ignored and the ending wait
            // runs to completion. Any other interruption aborts.
            if (currentBaller.stopAI || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || PRIVORACoreGameManager.current.notNormalGame())
            {
                if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.HalfTime && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Fouls && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Fouling)
                {
                    this.stopThisAi(currentBaller);
                    yield break;
                }
            }
            yield return new WaitForEndOfFrame();
            elaspedTime3 = elaspedTime3 + CMM.current.deltaTime;
        }
        this.executeEnd(currentBaller, football);
        this.stopThisAi(currentBaller);
        // The ball collider is disabled only while this player is still the last holder.
        if (currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller)
        {
            football.setColliderEnabled(false);
        }
        yield break;
    }





    /// <summary>
    /// This cleanup is shared by every exit. Once execute has begun, param is ChestingBack, so its
    /// endParamValue is the one written here.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        if (isLastDefenseBallerExe)
        {
            currentBaller.animator.Play("Run6ForWaiting");
            currentBaller.animator.Update(0);
        }
        PRIVORACoreGameManager.current.football.shootStarting = false;

        PRIVORACoreGameManager.current.receivingBaller = null;
        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0, 0);
    }

}
