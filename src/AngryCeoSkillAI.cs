/*
 * Runs a shooting skill as a coroutine that can take one of two paths. When a long pass is heading
 * into the goal area, the player runs to the landing point and waits so the header lines up with
 * the ball's arrival. Then it plays a left or right heading animation and passes the computed
 * result to headShootBall. If the aerial condition fails at the start, or the ball is lost late in
 * the run, control falls through to a ground strike instead. There the player reaches the ball,
 * plays KingL while the ball's own animator moves it, and then shoots by the computed result. Each
 * exit restores player and ball state through stopThisAi or stopThisAiFootShoot.
 */
using UnityEngine;

public class AngryCeoSkillAI : HeadingShootSkillAI
{
    private const float shootTime = 0.38f;
    /// <summary>
    /// Length of the KingL windup before the ball is released; the effect follows root motion
    /// during it.
    /// </summary>
    private const float hitTime1 = 1.0488f;
    /// <summary>
    /// Follow-through time after the ground shot before the skill ends.
    /// </summary>
    private const float hitTime2 = 1.7112f;

    public AngryCeoSkillAI()
    {
        // Adds to the inherited ratio rather than replacing it.
        ratio += 0.3122f;
    }

    protected override System.Collections.IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        bool isFootballFlyingNow = false;
        float totalTime = 0;
        // The aerial path is taken when the skill's long pass targets the goal area or the pass
        // lands in the team's heading area; otherwise the ground strike below runs directly.
        if (currentBaller.isSkillLongPassGoalArea() || currentBaller.team.isInGoalHeadReceiveArea(football.passPosition))
        {
            isFootballFlyingNow = true;
            Vector3 footballOriginalPosition = football.passPosition;
            Vector3 target = footballOriginalPosition;
            target.y = 0;
            football.needChangeVelicity = false;
            // Remaining flight time is the total flight minus what the kinetic motion has already
            // used, e.g. 2.0 - 0.4 = 1.6 s.
            float flyTime = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
            // getParam also sets playSoundTime, which the heading loop reads later, so this call
            // must come first.
            param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
            // Latest run time that still leaves param.hitTime for the heading animation; with 1.6
            // s left and a hitTime of 0.5, that is 1.1 s. Losing the ball after this deadline
            // switches to the ground strike instead of cancelling.
            float currendTime = flyTime - param.hitTime;
            currentBaller.resetTempVelocity();
            // Starting this huge means the first frame's distance can never count as the ball
            // moving away.
            this.currentMagnitude = 999999f;
            totalTime = 0;
            // Run toward the flattened landing point until the player is inside its area.
            while (currentBaller.IsEnterArea(target) == false)
            {
                float distance = currentBaller.disBetweenTwoPoints(football.transform.position, footballOriginalPosition);
                // Exit when the ball is farther from its landing point than it was last frame (it
                // has flown past), when this player already holds it, or when someone else touched
                // it last.
                if (distance > this.currentMagnitude || CoreGameManager.current.possessingBaller == currentBaller ||
                    currentBaller != CoreGameManager.current.lastHoldingBaller)
                {
                    if (totalTime > currendTime)
                    {
                        isFootballFlyingNow = false;
                        break;
                    }
                    stopThisAi(currentBaller);
                    yield break;
                }

                if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                currentBaller.ForwardTo(target, currentBaller.getMaxVelocity(), target);
                yield return new WaitForEndOfFrame();

                // Stored after the yield, so the next frame compares against this frame's
                // distance.
                this.currentMagnitude = distance;
                totalTime += GM.current.deltaTime;
            }
            if (isFootballFlyingNow == true)
            {
                Vector3 toVector = currentBaller.theOtherTeam.goalmouthCenterPoint;
                currentBaller.TurnToAtOnce(toVector);
                // Stop on the spot facing the goal, and turn the body collider off for the rest of
                // the heading.
                currentBaller.setTempVelocity(Vector3.zero, 2.5f);
                currentMagnitude = 999999f;

                currentBaller.setBodyColliderEnabled(false);

                // Wait out what is left after the run, so the animation starts exactly hitTime
                // before arrival; for example, 1.6 - 0.5 - 0.7 s of running leaves 0.4 s.
                flyTime = flyTime - param.hitTime - totalTime;
                float t = 0;
                while (t <= flyTime)
                {
                    float distance = currentBaller.disBetweenTwoPoints(football.transform.position, footballOriginalPosition);
                    if (distance > currentMagnitude || CoreGameManager.current.possessingBaller == currentBaller || 
                        currentBaller != CoreGameManager.current.lastHoldingBaller)
                    {
                        // totalTime here still holds the run time from the first loop; only t
                        // advances in this loop.
                        if (totalTime > currendTime)
                        {
                            isFootballFlyingNow = false;
                            break;
                        }
                        stopThisAi(currentBaller);
                        yield break;
                    }

                    if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
                    {
                        stopThisAi(currentBaller);
                        yield break;
                    }
                    // Holds position on the landing point while the look target follows the ball
                    // in flight.
                    currentBaller.ForwardTo(target, currentBaller.getMaxVelocity(), CoreGameManager.current.football.transform.position);
                    yield return new WaitForEndOfFrame();
                    currentMagnitude = distance;
                    t += GM.current.deltaTime;
                }


                if (isFootballFlyingNow == true)
                {
                    // The header strikes the ball only when the last holder wasn't stolen from;
                    // otherwise the animation still plays but no kick happens.
                    if (!currentBaller.isLastHoldingBallerStealed)
                    {
                        isKickWhenExecute = true;
                    }
                    else
                    {
                        isKickWhenExecute = false;
                    }

                    bool isHasShowAngryCeoHeadKingCameraAndAudioAndDelayRealityShootTime = false;
                    SaveType finalResult = currentBaller.getHeadShootResult();
                    if (isKickWhenExecute)
                    {
                        // The heading camera and delayed audio are used only for team A, and only
                        // when the result reaches the goal as pushed, saved or scored.
                        if (finalResult == SaveType.HasPushed || finalResult == SaveType.HasSaved || finalResult == SaveType.GoalIn)
                        {

                            if (currentBaller.team == CoreGameManager.current.teamA)
                            {
                                CoreGameManager.current.playAnimKeyTime = true;
                                // The key-time window covers the heading animation plus half a
                                // second.
                                CoreGameManager.current.AnimKeyTime = param.hitTime + 0.50f;
                                CoreGameManager.current.openHeadShootCamera();
                                isHasShowAngryCeoHeadKingCameraAndAudioAndDelayRealityShootTime = true;
                            }

                        }
                    }

                    currentBaller.useRootMotionBySkill = true;
                    // A goal on the player's local left (negative x) selects the L variant of
                    // param.stateName, otherwise R.
                    bool isLeft = (currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0);
                    string adjustAnimatorStateName = param.stateName + (isLeft ? "L" : "R");
                    currentBaller.animator.Play(adjustAnimatorStateName, 0, 0);
                    // Update(0) applies the new state this frame, before the first yield.
                    currentBaller.animator.Update(0);
                    
                        
                    totalTime = 0;
                    bool isAudioName23Played = false;

                    // Wait for the animation to reach its contact point; the ball only leaves
                    // after this loop.
                    while (totalTime < param.hitTime)
                    {
                        totalTime += GM.current.deltaTime;
                        if (currentBaller != CoreGameManager.current.lastHoldingBaller || currentBaller.stopAI || CoreGameManager.current.notNormalGame())
                        {
                            stopThisAi(currentBaller);
                            yield break;
                        }

                        if (isHasShowAngryCeoHeadKingCameraAndAudioAndDelayRealityShootTime)
                        {
                            // Plays the heading sound once, playSoundTime (0.04 s from getParam)
                            // into the animation, and only when the camera path was taken.
                            if (totalTime > playSoundTime && isAudioName23Played == false)
                            {
                                isAudioName23Played = true;

                                CMM.current.playSoundEffectBackup4("Audio/headShootNormal");
                            }

                        }

                        yield return new WaitForEndOfFrame();
                    }

                    onBeforeRealExecute(currentBaller, null);

                    if (isKickWhenExecute)
                    {
                        CoreGameManager.current.lastHoldingBaller = currentBaller;

                        football.setColliderEnabled(true);
                        currentBaller.isUseOtherSHootAudio = true;
                        CoreGameManager.current.stopKinetic();
                        // Snap the ball to the head bone with its flight stopped, so headShootBall
                        // starts from the contact point.
                        football.transform.position = currentBaller.ballHeadTranform.position;
                        CoreGameManager.current.showOrHideBallFx(true, "114");
                        currentBaller.team.teamStatisticData.passSuccessNumber++;
                        CoreGameManager.current.lastShootBaller = currentBaller;
                        CoreGameManager.current.lastHoldingBaller = currentBaller;
                        CoreGameManager.current.football.setColliderEnabled(true);
                        currentBaller.headShootBall(finalResult);
                        CoreGameManager.current.football.isFx = true;
                    }

                    // Random.Range with ints excludes the max, so id is 1 or 2; it picks one of
                    // two kick sounds when the heading sound wasn't used.
                    int id = Random.Range(1, 3);
                    if (!isHasShowAngryCeoHeadKingCameraAndAudioAndDelayRealityShootTime)
                    {
                        if (id == 1)
                        {
                            CMM.current.playSoundEffect("Audio/_21KickBall1");
                        }
                        else
                        {
                            CMM.current.playSoundEffect("Audio/_21KickBall2");
                        }
                    }
                     totalTime = 0;
                    // Hold for the ending time before releasing the skill, aborting if the match
                    // leaves normal play.
                    while (totalTime < param.waitingTimeWhenEnding)
                    {
                        totalTime += GM.current.deltaTime;
                        if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
                        {
                            stopThisAi(currentBaller);
                            yield break;
                        }
                        yield return new WaitForEndOfFrame();

                    }


                    stopThisAi(currentBaller);
                }
            }
        }

        if (isFootballFlyingNow == false)
        {
            // Ground strike, reached directly or after the aerial run was given up past the
            // deadline; when the opposing keeper passes isShiZiHou, addBuffToBFromA is applied
            // between keeper and shooter first.
            if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
            {
                CoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
            }

            CoreGameManager.current.football.isTapShootButton = true;
            if (currentBaller.isDribblingThinkShootOK)
            {
                currentBaller.isDribblingThinkShootOK = false;
            }

            // While the ball is still in the air, run to its landing point and wait there until
            // the remaining flight time ends, aborting if the player stops being the holder.
            if (CoreGameManager.current.isFlying())
            {
                Vector3 target = football.passPosition;
                float flyTime = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
                totalTime = 0;
                bool isStop = false;
                while (totalTime < flyTime)
                {
                    if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                    {
                        stopThisAiFootShoot(currentBaller);
                        yield break;
                    }

                    totalTime += GM.current.deltaTime;
                    if (!currentBaller.IsEnterArea(target))
                    {
                        currentBaller.ForwardTo(target, currentBaller.getMaxVelocity(), target);
                    }
                    else
                    {
                        if (!isStop)
                        {
                            // isStop is never set, so the zero velocity is reapplied every frame
                            // while the player is inside the area.
                            currentBaller.setTempVelocity(Vector3.zero, 2.5f);
                        }
                    }
                    yield return new WaitForEndOfFrame();
                }

                // Arriving after the flight has ended cancels the shot.
                if (!currentBaller.IsEnterArea(target))
                {
                    stopThisAiFootShoot(currentBaller);
                    yield break;
                }
                else
                {
                    currentBaller.resetTempVelocity();
                }
            }

            // Cleared here and set back to true in stopThisAiFootShoot, bracketing the animated
            // strike.
            football.isNeedResetingBallPosition = false;
            string soundEffectId = currentBaller.data.skills[0].soundEffectId;
            CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);
            currentBaller.setBodyColliderEnabled(false);

            // The result is fixed before the animation, and the shooting point is derived from it.
            SaveType result = currentBaller.getShootResult();
            Vector3 shootPosition = currentBaller.getShootingPoint(result);

            bool needHandleInstantDribbling = false;
            // Pushed, saved or goal counts as on target: this lifts the steal forbid time, tries
            // the union receive AI and opens the breakthrough camera.
            if (result == SaveType.HasPushed || result == SaveType.HasSaved || result == SaveType.GoalIn)
            {
                needHandleInstantDribbling = true;

                currentBaller.resetSkillDribblingAIForbitStealTime();
            }

            if (needHandleInstantDribbling)
            {
                CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);

                CoreGameManager.current.openBreakthrowCamera(0.2f, 3.0f, new Vector3(-5, 2.0f, 6), new Vector3(5, 2.0f, 6));
            }

            // The effect is created under GM.current.transform, so it is moved onto the player by
            // hand.
            GameObject fx = CoreGameManager.current.showSkillEffect(GM.current.transform, 118);
            if (fx)
            {
                fx.transform.position = currentBaller.transform.position;
                fx.transform.rotation = currentBaller.transform.rotation;
            }

            // Only the KingL state is used here, unlike the L/R choice in the header.
            string stateName = "KingL";
            currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
            currentBaller.isHeadIKEnabled = true;
            currentBaller.useRootMotionBySkill = true;
            currentBaller.animator.Play(stateName, 0, 0f);
            currentBaller.animator.Update(0);
            currentBaller.stopTickMoveTo = true;
            // Kinetic flight and the rigidbody are stopped so that playKing on the ball's animator
            // moves the ball during the windup.
            CoreGameManager.current.stopKinetic();
            football.resetRigidbodyVelocity();
            football.setRigiboadyfalse();
            CoreGameManager.current.footBallAnimatorController.playKing(currentBaller);

            totalTime = 0f;
            while (totalTime < hitTime1)
            {
                if (currentBaller.stopAI || CoreGameManager.current.matchState != MatchState.Normal)
                {
                    // Switching to Waiting keeps the King animation from running on after the
                    // cancel.
                    currentBaller.animator.Play("Waiting");
                    currentBaller.animator.Update(0);
                    stopThisAiFootShoot(currentBaller);
                    yield break;
                }

                if (fx)
                {
                    // Adds the animator's root-motion delta so the effect travels with the player.
                    fx.transform.position += currentBaller.animator.deltaPosition;
                }

                yield return new WaitForEndOfFrame();
                totalTime += GM.current.deltaTime;
            }

            // Windup done: the ball goes back from its animator to collisions before the shot.
            CoreGameManager.current.footBallAnimatorController.stopAnimator();
            football.setCollosionEnabled(true);
            CoreGameManager.current.lastShootBaller = currentBaller;
            // A ball deactivated during the windup cannot be shot, so the skill ends here.
            if (!football.gameObject.activeSelf)
            {
                stopThisAiFootShoot(currentBaller);
                yield break;
            }
            CoreGameManager.current.loadGrassFX();
            if (currentBaller.isMoDiBuff())
            {
                CoreGameManager.current.ballFlyDelayTime("1159", 0, 0.5f);
            }
            CoreGameManager.current.showOrHideBallFx(true, "114");
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            shootBallMoveing(currentBaller);
            currentBaller.shootBallByResult(result, shootPosition);
            CoreGameManager.current.football.isFx = true;

            totalTime = 0;
            while (totalTime < hitTime2)
            {
                if (currentBaller.stopAI || CoreGameManager.current.matchState != MatchState.Normal)
                {
                    currentBaller.animator.Play("Waiting");
                    currentBaller.animator.Update(0);
                    stopThisAiFootShoot(currentBaller);
                    yield break;
                }
                totalTime += GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            stopThisAiFootShoot(currentBaller);
        }
    }

    /// <summary>
    /// Ignores the direction and always returns HeadingFace; the heading loop times its sound by
    /// the playSoundTime of 0.04 s set here.
    /// </summary>
    protected override AnimatorParam getParam(Vector3 targetDirection)
    {
        AnimatorParam animatorParam = AnimatorParam.HeadingFace;
        playSoundTime = 0.04f;
        return animatorParam;
    }

    /// <summary>
    /// Undoes the ground strike: camera, body collider, ball animator, root motion, steal forbid
    /// time (-1) and ball flags; head IK ends enabled.
    /// </summary>
    protected void stopThisAiFootShoot(Baller currentBaller)
    {
        CoreGameManager.current.closeBreakthrowCamera();
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isHeadIKEnabled = false;
        CoreGameManager.current.footBallAnimatorController.stopAnimator();
        currentBaller.useRootMotionBySkill = false;
        Football football = CoreGameManager.current.football;
        football.setCollosionEnabled(true);
        // Restores the flag cleared before the strike.
        football.isNeedResetingBallPosition = true;

        currentBaller.skillDribblingAIForbitStealTime = -1;

        currentBaller.isHeadIKEnabled = true;
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
        CoreGameManager.current.football.shootStarting = false;
    }
}
