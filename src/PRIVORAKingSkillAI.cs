/*
 * Runs a scripted shooting skill for the player in possession. If the ball is still in flight, the
 * player first tracks the pass landing point until the flight time ends. The shot result and
 * target point are fixed before the animation starts. The ball's physics are switched off so an
 * animator can carry it through the wind-up. At hitTime1 the ball is released and shot toward that
 * target, followed by a hitTime2 follow-through. stopThisAi restores the colliders, root motion,
 * ball collision and the flags the skill changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAKingSkillAI : PRIVORALongBallSkillAI
{
    const float shootTime = 0.38f;
    /// <summary>
    /// Seconds from animation start to ball release. hitTime2 is the follow-through after release.
    /// </summary>
    const float hitTime1 = 1.0488f;
	const float hitTime2 = 1.7112f;
    const float waitWhenEndingTime = 20.0f/25;
    int k = 0;

    public PRIVORAKingSkillAI():base()
    {
        ratio = 0.1119f;
        // State names used by execute. Only L is played there.
        L = "KingL";
        R = "KingR";
    }
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // The skill needs the player to possess the ball at the start. Otherwise it ends
        // immediately.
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
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        if (PRIVORACoreGameManager.current.isFlying())
        {
            Vector3 passPosition = football.passPosition;

            float flyTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
            
            float runedTime = 0;
            bool canStepIn = false;
            // Runs for the remaining flight time. While outside the 0.2 radius the player moves to
            // the landing point; once inside, temporary velocity is zeroed.
            while (runedTime < flyTime)
            {
                if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                runedTime += CMM.current.deltaTime;
                if (!currentBaller.IsEnterArea(passPosition, 0.2f))
                {
                    currentBaller.ForwardTo(passPosition, currentBaller.getMaxVelocity(), passPosition);
                }
                else if (!canStepIn)
                {
                    currentBaller.setTempVelocity(Vector3.zero, 2.5f);
                }
                yield return mms;
            }
            currentBaller.resetTempVelocity();
            passPosition = new Vector3();
        }

        // Turned off during the skill; stopThisAi sets it back to true.
        football.isNeedResetingBallPosition = false;

        string clothsId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + clothsId);
        /**技能音效**/

        currentBaller.setBodyColliderEnabled(false);

        // The outcome and the shooting point are fixed here, before any animation, and are reused
        // unchanged at release.
        PRIVORASaveType saveType = currentBaller.getShootResult();
        Vector3 position = currentBaller.getShootingPoint(saveType);

        bool isSavedOrGoal = false;
        // Outcomes that reach the keeper or the goal also reset the steal-forbid timer, notify the
        // union-receive logic and open the breakthrough camera.
        if (saveType == PRIVORASaveType.HasPushed || saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.GoalIn)
        {
            isSavedOrGoal = true;
            currentBaller.resetSkillDribblingAIForbitStealTime();
        }
        if (isSavedOrGoal)
        {
            PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            PRIVORACoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5, 2, 6), new Vector3(5, 2, 6));
        }
        // The effect is parented under a global transform, placed at the player, and then moved
        // each frame by the animator's root-motion delta so it follows the player.
        var skillEffectInstance = PRIVORACoreGameManager.current.showSkillEffect(DFCGM.current.transform, 118);
        if (skillEffectInstance)
        {
            skillEffectInstance.transform.position = currentBaller.transform.position;
            skillEffectInstance.transform.rotation = currentBaller.transform.rotation;
        }
        string state = L;
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(state, 0, 0);
        currentBaller.animator.Update(0);
        currentBaller.stopTickMoveTo = true;
        // Stops the ball's kinetic flight, zeroes its velocity and disables its rigidbody, so only
        // the King animator drives the ball until release.
        PRIVORACoreGameManager.current.stopKinetic();
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();
        PRIVORACoreGameManager.current.footBallAnimatorController.playKing(currentBaller);
        float playedTime = 0;

        while (playedTime < hitTime1)
        {
            // An interruption during the wind-up drops the player to the Waiting state before
            // cleanup.
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                currentBaller.animator.Play("Waiting");
                currentBaller.animator.Update(0);
                stopThisAi(currentBaller);
                yield break;
            }
            if (skillEffectInstance)
            {
                skillEffectInstance.transform.position += currentBaller.animator.deltaPosition;
            }
            yield return mms;
            playedTime += CMM.current.deltaTime;
        }

        //踢球
        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
        // Collision is restored once the animator releases the ball. An inactive ball aborts
        // before any shot is made.
        football.setCollosionEnabled(true);
        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
        if (!football.gameObject.activeSelf)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        PRIVORACoreGameManager.current.loadGrassFX();

        if (currentBaller.isMoDiBuff())
        {
            PRIVORACoreGameManager.current.ballFlyDelayTime("1159",0,0.5f);
        }
        PRIVORACoreGameManager.current.ballFlyDelayTime("320",0.1f,0.5f);
        PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
        football.setColliderEnabled(true);
        shootBallMoveing(currentBaller);
        // Fires the ball using the result and point chosen before the wind-up.
        currentBaller.shootBallByResult(saveType, position);
        playedTime = 0;
        while (playedTime < hitTime2)
        {
            playedTime += CMM.current.deltaTime;
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                currentBaller.animator.Play("Waiting");
                currentBaller.animator.Update(0);
                stopThisAi(currentBaller);
                yield break;
            }

            yield return mms;
        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Reverses the skill's player and ball changes directly, without calling the base stopThisAi.
    /// The steal-forbid time is set to -1, which the kick skill's greater-than-zero check treats as
    /// no protection.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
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
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
        PRIVORACoreGameManager.current.football.shootStarting = false;
    }
}
