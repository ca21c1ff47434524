/*
 * Receives a ball coming from the line. The baller runs to a point just past the pass point, then
 * waits facing the landing point until the estimated contact time. It then plays the receive
 * animation, halts the kinetic ball simulation, plays a kick sound and records the pass. Every
 * phase aborts through stopThisAi if the baller is told to stop, is no longer the last holder, or
 * the match is outside line handball while notNormalGame() is true. The running and waiting phases
 * also abort when the ball drifts away from the pass point or the time budget runs out.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 接底线传球的AI
/// </summary>
public class TakeLinePassAI : FootingReceiveAI
{
    public TakeLinePassAI()
    {
        ratio += 0.0021f;
        param = AnimatorParam.TakeLinePass;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        currentBaller.lookTarget = football.transform;
        currentBaller.isHeadIKEnabled = true;
        currentBaller.setBodyColliderEnabled(false);
        //开始执行技能
        Vector3 targetLandPoint = football.tickPosition;
        Vector3 passPoint = football.passPosition;
        // Heights are zeroed so that the direction and the target point lie on the ground plane.
        targetLandPoint.y = 0f;
        passPoint.y = 0f;
        var dir = (passPoint - targetLandPoint).normalized;
        // dir points from the landing point toward the pass point, so the baller overshoots by 0.5
        // along the ball's path. With tick (0,0,0) and pass (0,0,4), finalPoint is (0,0,4.5).
        var finalPoint = passPoint + dir * 0.5f;
        finalPoint.y = 0f;
        //默认在传球点开始执行技能
        //播放技能动画，估算出球到达接球声音的时间
        var needWaitingTime = football.flyTime - CoreGameManager.current.getKineticElapsedtime() - param.hitTime;
        currentBaller.TurnToAtOnce(passPoint);
        // The large start value keeps the first distance comparison from counting as the ball
        // moving away.
        currentMagnitude = 999999f;
        var currentWaitingTime = 0f;
        float ballerTosancaryMagnude;
        // The run continues until the baller is within 0.2 of finalPoint.
        while (!currentBaller.IsEnterArea(finalPoint, 0.2f))
        {
            // If the ball's distance to the pass point grows between frames, the ball is leaving
            // and the receive is abandoned.
            ballerTosancaryMagnude = currentBaller.disBetweenTwoPoints(football.transform.position, passPoint);
            if (currentBaller.stopAI || ballerTosancaryMagnude > currentMagnitude || CoreGameManager.current.possessingBaller == currentBaller || currentBaller != CoreGameManager.current.lastHoldingBaller || currentWaitingTime > needWaitingTime || (CoreGameManager.current.matchState != MatchState.LineHandBall && CoreGameManager.current.notNormalGame()))
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(finalPoint, currentBaller.getMaxVelocity(), finalPoint);
            yield return new WaitForEndOfFrame();
            // Time is added after each frame and checked against needWaitingTime on the next pass
            // through the loop.
            currentWaitingTime += GM.current.deltaTime;
            currentMagnitude = ballerTosancaryMagnude;
        }
        //转身
        currentBaller.TurnToAtOnce(targetLandPoint);
        // The baller is stopped and LowReceiveAmount is set to 1 while it waits. The value is
        // reset to 0 just before the receive state plays.
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.animator.SetInteger("LowReceiveAmount", 1);
        currentMagnitude = 999999f;
        //到达制定时间后再执行技能
        var realWillWaitingTime = needWaitingTime - currentWaitingTime;
        var resultTime = 0f;
        while (resultTime <= realWillWaitingTime)
        {
            ballerTosancaryMagnude = currentBaller.disBetweenTwoPoints(football.transform.position, passPoint);
            if (currentBaller.stopAI || ballerTosancaryMagnude > currentMagnitude || CoreGameManager.current.possessingBaller == currentBaller || currentBaller != CoreGameManager.current.lastHoldingBaller || currentWaitingTime > needWaitingTime || (CoreGameManager.current.matchState != MatchState.LineHandBall && CoreGameManager.current.notNormalGame()))
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            resultTime += GM.current.deltaTime;
            currentMagnitude = ballerTosancaryMagnude;
        }
        currentBaller.animator.SetInteger("LowReceiveAmount", 0);
        onBeforeRealExecute(currentBaller);
        var stateName = param.stateName;
        currentBaller.isHeadIKEnabled = false;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, 0f);
        // The state restarts at time 0 on layer 0, and Update(0) applies its first pose in this
        // same frame.
        currentBaller.animator.Play(stateName, 0, 0f);
        currentBaller.animator.Update(0f);
        // The timer is reused to wait until the animation's hit moment.
        currentWaitingTime = 0f;
        while (true)
        {
            if (currentWaitingTime > param.hitTime)
            {
                break;
            }
            if (currentBaller.stopAI || currentBaller != CoreGameManager.current.lastHoldingBaller || (CoreGameManager.current.matchState != MatchState.LineHandBall && CoreGameManager.current.notNormalGame()))
            {
                stopThisAi(currentBaller);
                yield break;
            }
            else
            {
                yield return new WaitForEndOfFrame();
                currentWaitingTime += GM.current.deltaTime;
            }
        }
        // The kinetic simulation is halted, then the loop waits one physics step at a time until
        // it reports it has stopped, logging an error on each step it is still running.
        CoreGameManager.current.stopKinetic();
        while (true)
        {
            if (!CoreGameManager.current.isKineticUpdate())
            {
                break;
            }
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }
        var resultName = stateName;
        CoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, resultName);
        // A result of 1 picks the first kick sound; any other value picks the second.
        var result = CCMath.RandaomA_B(1, 3);
        CMM.current.soundEffect.volume = 1f;
        if (result == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        // Counts the pass and may play commentary before the closing wait of
        // waitingTimeWhenEnding.
        caculateReceiveBallSuccessRate(currentBaller);
        currentWaitingTime = 0f;
        while (true)
        {
            if (currentWaitingTime > param.waitingTimeWhenEnding)
            {
                break;
            }
            if (currentBaller.stopAI || currentBaller != CoreGameManager.current.lastHoldingBaller || (CoreGameManager.current.matchState != MatchState.LineHandBall && CoreGameManager.current.notNormalGame()))
            {
                stopThisAi(currentBaller);
                yield break;
            }
            else
            {
                yield return new WaitForEndOfFrame();
                currentWaitingTime += GM.current.deltaTime;
            }
        }
        // The ball collider is switched off only when this baller is still the last holder after
        // cleanup.
        executeEnd(currentBaller, football);
        stopThisAi(currentBaller);
        if (currentBaller == CoreGameManager.current.lastHoldingBaller)
        {
            football.setColliderEnabled(false);
        }
    }
}
