/*
 * Runs the receiver out to meet a through pass and then plays the receive animation. First he runs
 * to a point half a unit past the ball's landing spot. Then he stands facing the passer, with the
 * low-receive animator flag set, until the time left before the ball lands covers only the receive
 * animation. After that the animation plays for hitTime, ball physics is stopped, the ball is
 * handed to the football animator, a kick sound plays and the pass is scored. A final wait runs
 * before executeEnd and stopThisAi. Each phase aborts through stopThisAi if the AI is stopped, the
 * receiver is no longer the last holder, or play is abnormal outside a LineHandBall state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 前场绕出跑接直传
/// 流程:
/// 1.A选手主控 决定开始绕出
/// 2.半圈绕出 落点根据球即将落点位置而定
/// 3.将至终点 调用接球方法
/// </summary>
public class PRIVORATakeLinePassAI : PRIVORAFootingReceiveAI
{
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    public PRIVORATakeLinePassAI()
    {
        this.ratio += 0.0021f;
        this.param = PRIVORAAnimatorParam.TakeLinePass;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        currentBaller.lookTarget = football.transform;
        currentBaller.isHeadIKEnabled = true;
        // The body collider stays off for the whole run; stopThisAi turns it back on.
        currentBaller.setBodyColliderEnabled(false);

        Vector3 ballStartingPoint = football.tickPosition;
        Vector3 ballEndPoint = football.passPosition;
        // Y 值降为0 使计算更准确
        ballStartingPoint.y = 0;
        ballEndPoint.y = 0;

        Vector3 ballDirection = (ballEndPoint - ballStartingPoint).normalized;
        // Despite its name, this is a point. For a start of (0,0,0) and an end of (0,0,10), the
        // direction is (0,0,1) and the run target is (0,0,10.5).
        Vector3 runningDirection = (ballEndPoint + ballDirection * 0.5f);
        runningDirection.y = 0;

        // This is the time left until the ball lands, minus the time the receive animation needs
        // before contact. With a flyTime of 2, 0.5 elapsed and a hitTime of 0.4, 1.1 seconds
        // remain for running and waiting.
        float totalReceiverTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
        float currentJiejjFixRuningTime = this.param.hitTime;
        float currentRuning2Ball = totalReceiverTime - currentJiejjFixRuningTime;

      
        currentBaller.TurnToAtOnce(ballEndPoint);
        // A large starting value lets the first distance comparison pass, because no earlier
        // distance exists yet.
        this.currentMagnitude = 999999;
        float currentJiejjRungTime = 0;
        float currentDistance;
        while (!currentBaller.IsEnterArea(runningDirection, 0.2f))
        {
            currentDistance = currentBaller.disBetweenTwoPoints(football.transform.position, ballEndPoint);
            // A distance larger than last frame's means the ball has passed its landing point and
            // is moving away, so the run is abandoned.
            if (currentBaller.stopAI || currentDistance > this.currentMagnitude || PRIVORACoreGameManager.current.possessingBaller == currentBaller
            || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || currentJiejjRungTime > currentRuning2Ball ||
                (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.LineHandBall && PRIVORACoreGameManager.current.notNormalGame()))
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(runningDirection, currentBaller.getMaxVelocity(), runningDirection);
            yield return this.waitForEndOfFrame;

            // Time and the previous distance are updated after the yield, so the checks compare
            // against the previous frame.
            currentJiejjRungTime += CMM.current.deltaTime;
            this.currentMagnitude = currentDistance;
        }
        currentBaller.TurnToAtOnce(ballStartingPoint);

        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        
        currentBaller.animator.SetInteger("LowReceiveAmount", 1);

        // The sentinel is reset so the waiting loop starts tracking distance afresh.
        this.currentMagnitude = 999999;
        // This is the wait that remains after the run. If the run took 0.8 of 1.1 seconds, he
        // waits 0.3; a negative value skips the loop.
        float currentWait = currentRuning2Ball - currentJiejjRungTime;
        float currentWaitTime = 0;
        while (currentWaitTime <= currentWait)
        {
            currentDistance = currentBaller.disBetweenTwoPoints(football.transform.position, ballEndPoint);
            // The running-time counter does not advance in this loop, so its condition here only
            // repeats the state left by the run.
            if (currentBaller.stopAI || currentDistance > this.currentMagnitude || PRIVORACoreGameManager.current.possessingBaller == currentBaller
            || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || currentJiejjRungTime > currentRuning2Ball ||
                (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.LineHandBall && PRIVORACoreGameManager.current.notNormalGame()))
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return this.waitForEndOfFrame;

            currentWaitTime += CMM.current.deltaTime;
            this.currentMagnitude = currentDistance;
        }

        currentBaller.animator.SetInteger("LowReceiveAmount", 0);

        this.onBeforeRealExecute(currentBaller, null);
        string stateName = this.param.stateName;
        currentBaller.isHeadIKEnabled = false;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(this.param.paramName, 0f);
        currentBaller.animator.Play(stateName, 0, 0f);
        // Updating with zero time applies the newly played state at once.
        currentBaller.animator.Update(0f);
        float timeCount = 0f;
        float timeAll = this.param.hitTime;
        while (timeCount <= timeAll)
        {
            if (currentBaller.stopAI || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller
            || (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.LineHandBall && PRIVORACoreGameManager.current.notNormalGame()))
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            else
            {
                yield return this.waitForEndOfFrame;
            }
            timeCount += CMM.current.deltaTime;
        }
        PRIVORACoreGameManager.current.stopKinetic();
        // Stopping the ball's flight may not take effect immediately, so this waits fixed steps
        // until the kinetic update has ended.
        while (PRIVORACoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }
        string stateNameTemp = stateName;
        PRIVORACoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, stateNameTemp);
        if (PRIVORAMath.RandaomA_B(1, 3) == 1) //踢球的声音有两种 (1/3话为_21KickBall1)有可能几率小点
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        // The successful catch is counted and commentary may play before the closing wait.
        this.caculateReceiveBallSuccessRate(currentBaller);
        timeCount = 0f;
        timeAll = this.param.waitingTimeWhenEnding;
        while (timeCount <= timeAll)
        {
            if (currentBaller.stopAI || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller
            || (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.LineHandBall && PRIVORACoreGameManager.current.notNormalGame()))
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            else
            {
                yield return this.waitForEndOfFrame;
            }
            timeCount += CMM.current.deltaTime;
        }
        this.executeEnd(currentBaller, football);
        this.stopThisAi(currentBaller);
        // The ball collider is switched off only if the receiver still holds the ball after the
        // final wait.
        if (currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller)
        {
            football.setColliderEnabled(false);
        }
    }
}
