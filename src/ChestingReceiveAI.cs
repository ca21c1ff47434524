/*
 * Runs a chest-trap receive as a coroutine in phases: run to where the ball's kinetic path reaches
 * a height just above the body transform, wait there (playing one battle animation if a defender
 * comes close), play the left or right chest animation for its hit time, then stop the kinetic
 * path, hand the ball to the football animator, play commentary and a kick sound, and wait out the
 * ending time. Each phase checks abort conditions every frame and leaves through stopThisAi, which
 * resets the shared game-manager and animator state. The battle flag links execute and stopThisAi.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 这是第一版胸停球AI，现在不使用
/// </summary>
public class ChestingReceiveAI : TakePassAI
{
    const string stateName = "ChestReceiving";

    public ChestingReceiveAI()
    {
        // execute swaps param for ChestingBack before its phases start, so from then on stopThisAi
        // and the chest animation read ChestingBack's names, times and values.
        param = AnimatorParam.ChestingReceive;
        ratio += 0.001f;
        canNotGetBallHight = 0.4f;
        ballLeftTime = 0.5f;
    }

    protected override float landPointY(Baller currentBaller)
    {
        // Catch height is 0.1 above the body transform; execute asks the ball's kinetic path for
        // the time point at this height.
        return currentBaller.bodyTranform.transform.position.y + 0.1f;
	}

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        CCKinetic.TimePoint landPoint = CoreGameManager.current.kFootball.getAfterHighTimePointByAxisY(landPointY(currentBaller));

        Vector3 landPos = landPoint.point, landPosZero = landPos;
        landPosZero.y = 0;
        
        football.needChangeVelicity = false;

        param = AnimatorParam.ChestingBack;
        // Seconds until the ball reaches the catch point, minus the animation's hitTime, give the
        // budget for running and waiting; e.g. duration 1.2, elapsed 0.4 and hitTime 0.3 leave 0.5
        // s.
        float kinematicRemainingTime = landPoint.duration - CoreGameManager.current.getKineticElapsedtime();
        float chestingBackRemainingTime = param.hitTime;
        float chestBlockTime = kinematicRemainingTime - chestingBackRemainingTime;

        // Sentinel so the first frame's distance check cannot abort; afterwards it holds the
        // previous frame's ball-to-catch-point distance, and a growing distance ends the AI.
        currentMagnitude = 999999f;
        float elapsedtime = 0;
        // Run at full speed until within 0.2 of the catch point projected to the ground, aborting
        // if the budget runs out, the ball moves away, possession changes or play stops.
        while (!currentBaller.IsEnterArea(landPosZero, 0.2f))
        {
            float magnitude = currentBaller.disBetweenTwoPoints(football.transform.position, landPos);

            if (currentBaller.stopAI || (magnitude > currentMagnitude || elapsedtime > chestBlockTime || currentBaller != CoreGameManager.current.lastHoldingBaller 
                                        || CoreGameManager.current.possessingBaller == currentBaller || CoreGameManager.current.notNormalGame()))
            {
                stopThisAi(currentBaller);
                yield break;
            }

            currentBaller.ForwardTo(landPosZero, currentBaller.getMaxVelocity(), landPosZero);

            yield return new WaitForEndOfFrame();
            currentMagnitude = magnitude;
            elapsedtime += GM.current.deltaTime;
        }

        Vector3 goalmouthCenterPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
        // Face the ball and raise HighReceiveAmount for the waiting pose; every exit from the next
        // loop sets it back to 0.
        currentBaller.TurnToAtOnce(football.tickPosition);
        currentBaller.setTempVelocity(Vector3.zero, 2.5f);
        currentMagnitude = 999999f;
        currentBaller.animator.SetInteger("HighReceiveAmount", 1);

        // Waiting fills whatever budget the approach left; this loop has no separate time check.
        float remainingTime = chestBlockTime - elapsedtime;
        isLastDefenseBallerExe = false;
        float playBattleTime = 0;
        while (playBattleTime <= remainingTime)
        {
            float magnitude = currentBaller.disBetweenTwoPoints(football.transform.position, landPos);
            // A defender within 1 unit triggers one battle animation per run; the flag stops it
            // restarting and tells stopThisAi to switch to Run6ForWaiting.
            if (currentBaller.lastDefenseBaller != null && isLastDefenseBallerExe == false && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.lastDefenseBaller.transform.position) <= 1)
            {
                isLastDefenseBallerExe = true;
                currentBaller.useRootMotionBySkill = true;
                string right = "A";
                // A defender on the baller's left (negative local x) picks variant B, otherwise A;
                // random index 2 on the left gives ChestBattle2B.
                if (currentBaller.transform.InverseTransformPoint(currentBaller.lastDefenseBaller.transform.position).x < 0)
                {
                    right = "B";
                }
                string battledAnimal = "ChestBattle" + CoreGameManager.current.getChestingRandomIndex() + right;
                
                currentBaller.animator.Play(battledAnimal, 0, 0);
                // Update(0) applies the newly played state within this frame.
                currentBaller.animator.Update(0);
            }
            if (currentBaller.stopAI || (magnitude > currentMagnitude || currentBaller != CoreGameManager.current.lastHoldingBaller
                                        || CoreGameManager.current.possessingBaller == currentBaller || CoreGameManager.current.notNormalGame()))
            {
                currentBaller.animator.SetInteger("HighReceiveAmount", 0);
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
            currentMagnitude = magnitude;
            playBattleTime += GM.current.deltaTime;
        }

        currentBaller.animator.SetInteger("HighReceiveAmount", 0);

        onBeforeRealExecute(currentBaller);
        // This local name hides the const field; L or R is appended by which side the opposing
        // goal centre lies on, and the same name is later handed to the football animator.
        string stateName = param.stateName;
        stateName += currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0 ? "L" : "R";
        string controllerStateName = stateName;

        currentBaller.isHeadIKEnabled = false;
        currentBaller.setTempVelocity(Vector3.zero, 0);
        currentBaller.useRootMotionBySkill = true;

        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        currentBaller.animator.Play(stateName, 0, 0);
        currentBaller.animator.Update(0);
        elapsedtime = 0;
        float chestBlockDuration = param.hitTime;
        // Play the chest animation for hitTime seconds; unlike the earlier loops, gaining
        // possession does not abort here.
        while (elapsedtime < chestBlockDuration)
        {
            if (currentBaller.stopAI || currentBaller != CoreGameManager.current.lastHoldingBaller || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
            elapsedtime += GM.current.deltaTime;
        }

        caculateReceiveBallSuccessRate(currentBaller);

        // The kinetic ball path must have stopped before the football animator takes over, so
        // wait, logging an error, for each frame it still updates.
        CoreGameManager.current.stopKinetic();
        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForEndOfFrame();
        }

        CoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, controllerStateName);
        string openingSong = "CardName/" + currentBaller.baseData.sound;
        CMM.current.playCommentary(openingSong, 1);
        // Integer Range excludes 3, so one of the two kick clips is picked.
        int playerKickVoice = UnityEngine.Random.Range(1, 3);
        CMM.current.soundEffect.volume = 1f;
        if (playerKickVoice == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }

        // wait until animation complete
        elapsedtime = 0;
        chestingBackRemainingTime = param.waitingTimeWhenEnding;
        while (elapsedtime <= chestingBackRemainingTime)
        {
            // During HalfTime, Fouls or Fouling the abort is skipped and the wait runs on to
            // executeEnd.
            if (currentBaller.stopAI || (currentBaller != CoreGameManager.current.lastHoldingBaller || CoreGameManager.current.notNormalGame()))
            {
                if(CoreGameManager.current.matchState != MatchState.HalfTime && CoreGameManager.current.matchState != MatchState.Fouls && CoreGameManager.current.matchState != MatchState.Fouling)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
            }

            yield return new WaitForEndOfFrame();
            elapsedtime += GM.current.deltaTime;
        }

        executeEnd(currentBaller, football);
        stopThisAi(currentBaller);
        // The football collider is disabled only if this baller is still the last holder.
        if (currentBaller == CoreGameManager.current.lastHoldingBaller)
        {
            football.setColliderEnabled(false);
        }
    }

    bool isLastDefenseBallerExe;
    /// <summary>
    /// Shared cleanup for every exit path: clears the receiving and shooting state, stops the
    /// football animator, restores param's end value and takes movement back from root motion and
    /// temporary velocity. isLastDefenseBallerExe is cleared only when the battle phase starts.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        if (isLastDefenseBallerExe)
        {
			currentBaller.animator.Play("Run6ForWaiting");
			currentBaller.animator.Update(0);
        }
        CoreGameManager.current.football.shootStarting = false;
        CoreGameManager.current.receivingBaller = null;
        CoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity();
    }
}
