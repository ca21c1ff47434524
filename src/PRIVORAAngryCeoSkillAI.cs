/*
 * A skill AI that either heads an incoming ball at the opposing goal or performs a scripted KingL
 * shot. execute takes the heading route when the baller is in the long-pass goal area or the pass
 * lands in the team's goal head-receive area: it runs the baller under the ball, plays a left or
 * right heading animation and calls headShootBall. Otherwise it waits out any flying ball, then
 * plays the shot animation alongside the ball animator and calls shootBallByResult. Each route
 * ends in stopThisAi or stopThisAiFootShoot, which restore the baller and the ball.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAAngryCeoSkillAI : PRIVORAHeadingShootSkillAI
{
    #region Constructors

    private const float shootTime = 0.38f;
    /// <summary>
    /// Seconds of the KingL animation, counted with CMM's deltaTime, before the ball leaves the
    /// ball animator and is shot.
    /// </summary>
    private const float hitTime1 = 1.0488f;
    /// <summary>
    /// Seconds waited after the shot before stopThisAiFootShoot restores state.
    /// </summary>
    private const float hitTime2 = 1.7112f;

    public PRIVORAAngryCeoSkillAI()
    {
        ratio += 0.3122f;
    }
    #endregion

    #region Methods

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        bool canbeTarget = false;
        Vector3 passPosition = Vector3.zero;
        Vector3 newPassPosition = Vector3.zero;
        float estimateFlyTime = 0f;
        float waitingTime = 0f;
        float timer = 0f;
        // The route is chosen once, from the baller's area or the ball's landing point, before
        // anything moves.
        if ((currentBaller.isSkillLongPassGoalArea() || currentBaller.team.isInGoalHeadReceiveArea(football.passPosition)))
        {
            canbeTarget = true;
            passPosition = football.passPosition;
            newPassPosition = passPosition;
            newPassPosition.y = 0f;
            football.needChangeVelicity = false;
            // Timing example: a flyTime of 1.5 with 0.6 already elapsed leaves 0.9 s of flight; if
            // hitTime were 0.4, the baller would have 0.5 s to get under the ball before the
            // heading animation must start.
            estimateFlyTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
            // param is replaced on the instance here, so the later reads of stateName, hitTime and
            // waitingTimeWhenEnding, and the playSoundTime value, all come from getParam.
            this.param = this.getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
            waitingTime = estimateFlyTime - this.param.hitTime;
            currentBaller.resetTempVelocity(0, 0);
            // A huge starting distance means the first frame can never count as the ball moving
            // away.
            currentMagnitude = 999999;
            timer = 0f;
            while (timer <= waitingTime)
            {
                float dis = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
                // The attempt is dropped in three cases: the ball's distance to the landing point
                // grew since the last frame, this baller already has possession, or another baller
                // touched the ball last.
                if ((dis > currentMagnitude || PRIVORACoreGameManager.current.possessingBaller == currentBaller || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller))
                {
                    if (timer > waitingTime)
                    {
                        canbeTarget = false;
                        break;
                    }
                    else
                    {
                        stopThisAi(currentBaller);
                        yield break;
                    }
                }
                if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                // The target is the landing point flattened to y = 0, so the baller runs under the
                // ball along the ground.
                currentBaller.ForwardTo(newPassPosition, currentBaller.getMaxVelocity(), newPassPosition);
                currentMagnitude = dis;
                yield return mms;
                timer = timer + CMM.current.deltaTime;
            }
        }
        if (canbeTarget == true)
        {
            Vector3 v = currentBaller.theOtherTeam.goalmouthCenterPoint;
            // The baller faces the opposing goal at once and is halted, with its body collider off
            // until a stop routine turns it back on.
            currentBaller.TurnToAtOnce(v);
            currentBaller.setTempVelocity(Vector3.zero, 0, 0);
            currentMagnitude = 999999;
            currentBaller.setBodyColliderEnabled(false);
            estimateFlyTime = waitingTime - timer;
            float timer2 = 0f;
            while (timer2 <= estimateFlyTime)
            {
                float dis2 = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
                if ((dis2 > currentMagnitude || PRIVORACoreGameManager.current.possessingBaller == currentBaller || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller))
                {
                    if (timer > waitingTime)
                    {
                        canbeTarget = false;
                        break;
                    }
                    else
                    {
                        stopThisAi(currentBaller);
                        yield break;
                    }
                }
                if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                currentMagnitude = dis2;
                yield return mms;
                timer2 = timer2 + CMM.current.deltaTime;
            }
        }
        if (canbeTarget == true)
        {
            // The ball is actually struck only when the baller's last holding was not stolen;
            // otherwise the animation still plays but the kick block below is skipped.
            if (currentBaller.isLastHoldingBallerStealed == false)
            {
                this.isKickWhenExecute = true;
            }
            else
            {
                this.isKickWhenExecute = false;
            }
            bool needPlusTime2 = false;
            PRIVORASaveType saveType = currentBaller.getHeadShootResult();
            // The slow key-time and heading camera are used only for team A, and only when the
            // heading result is pushed, saved or a goal. In that case needPlusTime2 also swaps the
            // generic kick sound for the heading sound.
            if (isKickWhenExecute == true && (saveType == PRIVORASaveType.HasPushed || saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.GoalIn))
            {
                if (currentBaller.team == PRIVORACoreGameManager.current.teamA)
                {
                    PRIVORACoreGameManager.current.playAnimKeyTime = true;
                    PRIVORACoreGameManager.current.AnimKeyTime = this.param.hitTime + 0.5f;
                    PRIVORACoreGameManager.current.openHeadShootCamera(false);
                    needPlusTime2 = true;
                }
            }
            currentBaller.useRootMotionBySkill = true;
            string name;
            // A negative local x means the goal centre lies to the baller's left, which selects
            // the state name ending in L; otherwise the one ending in R is used.
            bool isTranslateX = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0f;
            if (isTranslateX == true)
            {
                name = this.param.stateName + "L";
            }
            else
            {
                name = this.param.stateName + "R";
            }
            // Playing from normalised time 0 and updating with zero delta applies the first frame
            // at once, before the timed loop starts.
            currentBaller.animator.Play(name, 0, 0f);
            currentBaller.animator.Update(0f);
            timer = 0f;
            bool isPlaySoundAlready2 = false;
            while (timer < this.param.hitTime)
            {
                timer += CMM.current.deltaTime;
                if (currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
                {
                    this.stopThisAi(currentBaller);
                    yield break;
                }
                // playSoundTime is 0.04 from getParam, so the heading sound fires once, on the
                // first frame past 0.04 s.
                if (needPlusTime2 == true && timer > this.playSoundTime)
                {
                    if (isPlaySoundAlready2 == false)
                    {
                        isPlaySoundAlready2 = true;
                        CMM.current.playSoundEffectBackup4("Audio/headShootNormal");
                    }
                }
                yield return mms;
            }
            this.onBeforeRealExecute(currentBaller, null);
            if (isKickWhenExecute == true)
            {
                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                football.setColliderEnabled(true);
                currentBaller.isUseOtherSHootAudio = true;
                PRIVORACoreGameManager.current.stopKinetic();
                // The ball is stopped and moved to the head bone so headShootBall starts from the
                // contact point; the strike also counts as a successful pass in the team
                // statistics.
                football.transform.position = currentBaller.ballHeadTranform.position;
                PRIVORACoreGameManager.current.showOrHideBallFx(true, "114");
                currentBaller.team.teamStatisticData.passSuccessNumber++;
                PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                PRIVORACoreGameManager.current.football.setColliderEnabled(true);
                currentBaller.headShootBall(saveType, -1);
                PRIVORACoreGameManager.current.football.isFx = true;
            }
            // With int arguments the maximum is excluded, so RandomNumber is 1 or 2, which picks
            // one of the two kick sounds with equal odds.
            int RandomNumber = UnityEngine.Random.Range(1, 3);
            if (needPlusTime2 == false)
            {
                if (RandomNumber == 1)
                {
                    CMM.current.playSoundEffect("Audio/_21KickBall1");
                }
                else
                {
                    CMM.current.playSoundEffect("Audio/_21KickBall2");
                }
            }
            timer = 0f;
            while (timer < this.param.waitingTimeWhenEnding)
            {
                timer += CMM.current.deltaTime;
                if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
                {
                    this.stopThisAi(currentBaller);
                    yield break;
                }
                yield return mms;
            }
            stopThisAi(currentBaller);
        }
        else
        {
            // On the shot route, the opposing keeper first receives a buff from this baller when
            // isShiZiHou is true.
            if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
            {
                PRIVORACoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
            }
            football.isTapShootButton = true;
            if (currentBaller.isDribblingThinkShootOK)
            {
                currentBaller.isDribblingThinkShootOK = false;
            }
            // While the ball is still in flight, the baller chases its landing point until the
            // remaining flight time runs out, stopping once within 0.2 of it. Losing possession, a
            // non-normal match or stopAI aborts the shot, and so does ending outside that area.
            if (PRIVORACoreGameManager.current.isFlying())
            {
                passPosition = football.passPosition;
                estimateFlyTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
                timer = 0f;
                bool zeroSpeedAlready = false;
                while (timer <= estimateFlyTime)
                {
                    if (currentBaller.isHolder() == false || isMatchNormal() == false || currentBaller.stopAI)
                    {
                        stopThisAiFootShoot(currentBaller);
                        yield break;
                    }
                    timer = timer + CMM.current.deltaTime;
                    if (currentBaller.IsEnterArea(passPosition, 0.2f) == false)
                    {
                        currentBaller.ForwardTo(passPosition, currentBaller.getMaxVelocity(), passPosition);
                    }
                    else
                    {
                        if (zeroSpeedAlready == false)
                        {
                            currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
                        }
                    }
                    yield return mms;
                }
                if (currentBaller.IsEnterArea(passPosition, 0.2f) == false)
                {
                    stopThisAiFootShoot(currentBaller);
                    yield break;
                }
                else
                {
                    currentBaller.resetTempVelocity(0, 0);
                }
            }
            football.isNeedResetingBallPosition = false;
            string soundIDStr = currentBaller.data.skills[0].soundEffectId;
            CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundIDStr);
            currentBaller.setBodyColliderEnabled(false);
            // The outcome and the aim point are fixed before the animation, so shootBallByResult
            // later plays out a result that is already chosen.
            PRIVORASaveType saveType = currentBaller.getShootResult();
            Vector3 shootPoint = currentBaller.getShootingPoint(saveType);
            bool isSlowMotion = false;
            // Pushed, saved and goal outcomes get slow motion: the other team's union receive is
            // tried and a breakthrough camera opens, which stopThisAiFootShoot later closes.
            if (saveType == PRIVORASaveType.HasPushed || saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.GoalIn)
            {
                isSlowMotion = true;
                currentBaller.resetSkillDribblingAIForbitStealTime();
            }
            if (isSlowMotion == true)
            {
                PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
                PRIVORACoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5f, 2f, 6f), new Vector3(5f, 2f, 6f));
            }
            GameObject effect2 = PRIVORACoreGameManager.current.showSkillEffect(DFCGM.current.transform, 118);
            if (effect2)
            {
                effect2.transform.position = currentBaller.transform.position;
                effect2.transform.rotation = currentBaller.transform.rotation;
            }
            string name;
            name = "KingL";
            currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
            currentBaller.isHeadIKEnabled = true;
            currentBaller.useRootMotionBySkill = true;
            currentBaller.animator.Play(name, 0, 0f);
            currentBaller.animator.Update(0f);
            currentBaller.stopTickMoveTo = true;
            // Physics is halted and the ball's rigidbody is switched off, so the ball animator
            // alone moves the ball during the KingL wind-up.
            PRIVORACoreGameManager.current.stopKinetic();
            football.resetRigidbodyVelocity();
            football.setRigiboadyfalse();
            PRIVORACoreGameManager.current.footBallAnimatorController.playKing(currentBaller);
            timer = 0f;
            while (timer < hitTime1)
            {
                if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
                {
                    currentBaller.animator.Play("Waiting");
                    currentBaller.animator.Update(0f);
                    stopThisAiFootShoot(currentBaller);
                    yield break;
                }
                if (effect2)
                {
                    // Each frame the effect follows the root motion by adding the animator's
                    // deltaPosition.
                    effect2.transform.position += currentBaller.animator.deltaPosition;
                }
                yield return mms;
                timer = timer + CMM.current.deltaTime;
            }
            PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
            football.setCollosionEnabled(true);
            PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
            // If the ball is inactive after the wind-up, the skill ends without shooting.
            if (football.gameObject.activeSelf == false)
            {
                stopThisAiFootShoot(currentBaller);
                yield break;
            }
            PRIVORACoreGameManager.current.loadGrassFX();
            if (currentBaller.isMoDiBuff() == true)
            {
                PRIVORACoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
            }
            PRIVORACoreGameManager.current.showOrHideBallFx(true, "114");
            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            this.shootBallMoveing(currentBaller);
            currentBaller.shootBallByResult(saveType, shootPoint);
            PRIVORACoreGameManager.current.football.isFx = true;
            timer = 0f;
            while (timer < hitTime2)
            {
                timer += CMM.current.deltaTime;
                if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
                {
                    currentBaller.animator.Play("Waiting");
                    currentBaller.animator.Update(0f);
                    stopThisAiFootShoot(currentBaller);
                    yield break;
                }
                yield return mms;
            }
            stopThisAiFootShoot(currentBaller);
            shootPoint = new Vector3();
            effect2 = null;
        }
        yield break;
    }
    #endregion
    /// <summary>
    /// Shared cleanup for the shot route and each of its aborts. It closes the breakthrough camera,
    /// stops the ball animator, re-enables body and ball collision, drops root motion, flags the
    /// ball to be reset again, sets the steal lock to -1 and lets move ticking resume.
    /// </summary>
    protected void stopThisAiFootShoot(PRIVORABaller currentBaller)
    {
        PRIVORACoreGameManager.current.closeBreakthrowCamera();
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isHeadIKEnabled = false;
        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.useRootMotionBySkill = false;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setCollosionEnabled(true);
        football.isNeedResetingBallPosition = true;
        currentBaller.skillDribblingAIForbitStealTime = -1;
        currentBaller.isHeadIKEnabled = true;
        if (currentBaller.stopTickMoveTo == true)
        {
            currentBaller.stopTickMoveTo = false;
        }
        PRIVORACoreGameManager.current.football.shootStarting = false;
    }
    /// <summary>
    /// Ignores the direction and always returns HeadingFace; it also sets playSoundTime to 0.04,
    /// which the heading loop in execute uses.
    /// </summary>
    protected override PRIVORAAnimatorParam getParam(Vector3 targetDirection)
    {
        PRIVORAAnimatorParam param = PRIVORAAnimatorParam.HeadingFace;
        this.playSoundTime = 0.04f;
        return param;
    }
}
