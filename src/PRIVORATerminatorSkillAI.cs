/*
 * Performs a shot skill as a coroutine for the player holding the ball. If the ball is in flight,
 * the player moves to the pass point and waits out the flight, then closes to within 2 units of
 * the ball. It takes a shot result and point from the player and plays a left or right
 * holding-shot animation, with the ball pinned at a fixed offset in front of the player. The shot
 * launches once the kicking foot reaches the ball or hitTime passes. The body collider is turned
 * off early and only stopThisAi restores it; every exit after that point calls it.
 */
using System.Collections;
using UnityEngine;

public class PRIVORATerminatorSkillAI : PRIVORALongBallSkillAI
{
    /// <summary>
    /// execute overwrites these animation names and param with the holding-shot values, and the
    /// instance keeps those afterwards.
    /// </summary>
    public PRIVORATerminatorSkillAI()
    {
        ratio = 0.1118f;
        param = PRIVORAAnimatorParam.SkillTerminator;
        L = "TerminatorL";
        R = "TerminatorR";
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Precondition: this player must be the one in possession.
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
        {
            PRIVORACoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
        }
        PRIVORACoreGameManager.current.football.isTapShootButton = true;
        // The steal timer starts at -1. It is raised to 1 only for a pushed, saved or goal result,
        // and stopThisAi puts it back to -1.
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (currentBaller.isDribblingThinkShootOK) currentBaller.isDribblingThinkShootOK = false;

        var football = PRIVORACoreGameManager.current.football;
        var lastFootballHolder = PRIVORACoreGameManager.current.lastHoldingBaller;
        currentBaller.setBodyColliderEnabled(false);
        //wait for football
        if (PRIVORACoreGameManager.current.isFlying())
        {
            var passPoint = football.passPosition;
            var waitTimeCnt = 0f;
            // Remaining flight time: flyTime 1.2 with 0.5 elapsed gives a 0.7 second wait. A value
            // at or below zero skips the loop.
            float waitLimitTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
            bool hasMoveInWaitting = false;
            while (waitTimeCnt < waitLimitTime)
            {
                if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                waitTimeCnt += CMM.current.deltaTime;
                // Runs toward the pass point until within 0.2, then holds velocity at zero.
                if (!currentBaller.IsEnterArea(passPoint, 0.2f))
                {
                    currentBaller.ForwardTo(passPoint, currentBaller.getMaxVelocity(), passPoint);
                }
                else if (!hasMoveInWaitting)
                {
                    currentBaller.setTempVelocity(Vector3.zero, 2.5f);
                }
                yield return mms;
            }
            currentBaller.resetTempVelocity();
            passPoint = Vector3.zero;
        }
        //wait end
        var distance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastFootballHolder.transform.position);
        while (distance > 2f &&
            followTimeLimit > 0f)
        {
            lastFootballHolder = PRIVORACoreGameManager.current.lastHoldingBaller;
            currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(), football.transform.position);
            if (!isMatchNormal() || currentBaller.stopAI || PRIVORACoreGameManager.current.lastHoldingBaller != currentBaller)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return mms;
            distance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position);
            followTimeLimit -= CMM.current.deltaTime;
        }
        var id = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + id);
        currentBaller.setTempVelocity(Vector3.zero);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        var shootMaxDistance = 12f;
        var shootDistance = currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        var shootResult = currentBaller.getShootResult();
        // In that training match state, the player with data id 90010 always gets GoalIn.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter &&
            currentBaller.data.id == 90010)
        {
            shootResult = PRIVORASaveType.GoalIn;
        }
        var shootPoint = currentBaller.getShootingPoint(shootResult);
        var local = currentBaller.transform.InverseTransformPoint(shootPoint);
        // local is already in this player's frame, so its x sign gives the side for either team.
        var isShootToLeft = local.x < 0;
        var needDelayToShow = false;
        // These three outcomes block steals for 1 and mark the shot for the camera sequence below.
        if (shootResult == PRIVORASaveType.HasPushed || shootResult == PRIVORASaveType.HasSaved
            || shootResult == PRIVORASaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1f;
            needDelayToShow = true;
        }

        // Stops the kinetic update, then waits frame by frame until the manager reports it has
        // stopped, logging an error each frame.
        PRIVORACoreGameManager.current.stopKinetic();
        while (PRIVORACoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
            yield return mms;
        }
        param = PRIVORAAnimatorParam.ShootWhileHolding;
        // Ball offset in the player's frame, mirrored in x for the shot side.
        var omLocal = isShootToLeft ? new Vector3(-0.2289996f, 0.13f, 1.278999f) : new Vector3(0.2289996f, 0.13f, 1.278999f);
        L = "ShootWhileL";
        R = "ShootWhileR";
        var animatorName = (isShootToLeft ? L : R);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(animatorName, 0, 0f);
        currentBaller.animator.Update(0f);
        football.resetRigidbodyVelocity();
        // Ball velocity is cleared and physics turned off before the ball is moved, so it stays at
        // the offset until the shot.
        football.setRigiboadyfalse();
        football.transform.position = currentBaller.transform.TransformPoint(omLocal);
        yield return new WaitForSeconds(0.1f);
        // The shoot camera opens only for those three outcomes, when the ball is over 12 from the
        // goal centre, and for team A.
        if (needDelayToShow && shootDistance > shootMaxDistance && currentBaller.team == PRIVORACoreGameManager.current.teamA)
        {
            PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime;
            PRIVORACoreGameManager.current.openShootCamera(0.15f, 3f);
        }
        var delayCnt = 0f;
        var footTransform = isShootToLeft ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
        // Waits until the foot on the shot side is within 0.3 of the ball, or until hitTime has
        // been counted. Fouls or the training pre-start state abort instead.
        while (currentBaller.disBetweenTwoPoints(footTransform.position, football.transform.position) > 0.3f)
        {
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls ||
                PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (delayCnt >= param.hitTime)
            {
                break;
            }
            delayCnt += CMM.current.deltaTime;
            yield return mms;
        }

        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
        // If the ball is inactive, no shot is made and only the ending wait runs.
        if (football.gameObject.activeSelf)
        {
            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            playFX();
            currentBaller.isUseOtherSHootAudio = true;
            // Skill 1165 or the buff picks fly-delay key 1159 with no delay; otherwise key 320
            // with 0.1.
            if (currentBaller.data.skillId1 == 1165 || currentBaller.isMoDiBuff())
            {
                PRIVORACoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
            }
            else
            {
                PRIVORACoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
            }
            currentBaller.shootBallByResult(shootResult, shootPoint);
        }
        float timeCnt = 0f;
        // Ending wait of waitingTimeWhenEnding, cut short only by stopAI.
        while (timeCnt < param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return mms;
            timeCnt += CMM.current.deltaTime;
        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Undoes what execute changed: body collider, temporary velocity, root motion, steal timer,
    /// shoot camera and the ball's shootStarting flag.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillShootAIForbitStealTime = -1f;
        PRIVORACoreGameManager.current.closeShootCamera();
        PRIVORACoreGameManager.current.football.shootStarting = false;
    }

    /// <summary>
    /// Virtual hook for the shot effect; the default loads the grass effect.
    /// </summary>
    protected virtual void playFX()
    {
        PRIVORACoreGameManager.current.loadGrassFX();
    }
}
