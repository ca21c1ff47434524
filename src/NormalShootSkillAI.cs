/*
 * Runs a skill shot for the player holding the ball. If the ball is still in flight, the player
 * first runs toward the pass position until the remaining flight time is used up. The shot outcome
 * and target are then chosen up front, and the player is frozen facing goal. A left or right kick
 * animation plays, with the ball pinned at a mirrored local offset. After a fixed delay the shot
 * is released through shootBallByResult, followed by a second fixed wait. Every exit path of
 * execute ends in stopThisAi, which undoes the collider, constraint, root-motion and steal-timer
 * changes made along the way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NormalShootSkillAI : ShootWhileHoldingAI
{
    /// <summary>
    /// The base ShootWhileHoldingAI constructor runs first, so these += adjust its level and ratio
    /// instead of replacing them.
    /// </summary>
    public NormalShootSkillAI()
    {
        level += 100;
        ratio += 0.3622f;
        type = AIType.Initiative;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // When the opposing goalkeeper's isShiZiHou check passes, that keeper gets a buff from the
        // shooter before any other shot setup.
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
        {
            CoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
        }


        CoreGameManager.current.football.isTapShootButton = true;
        // The steal-forbid timer starts at -1. It is raised to 1 only for saved, pushed or goal
        // results below, and stopThisAi sets it back to -1.
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }
        var football = CoreGameManager.current.football;
        if (CoreGameManager.current.isFlying())
        {
            var shootBasePoint = football.passPosition;
            // Remaining flight time is total flyTime minus the kinetic time already elapsed. For
            // example, 1.2 minus 0.5 gives about 0.7 s of running; a value at or below zero skips
            // the loop.
            var maySetFlyTime = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
            //快接近传球球员时
            const float runCloseDis = 0.2f;
            float runTime = 0f;
            var haveMoveClose = false;
            //距离超过0.2米，跑向baller。在0.2米内，停止跑动
            while (runTime < maySetFlyTime)
            {
                // Losing possession, a non-normal match, or stopAI aborts the run-in before any
                // animation or collider change has been made.
                if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                runTime += GM.current.deltaTime;
                if (!currentBaller.IsEnterArea(shootBasePoint, runCloseDis))
                {
                    currentBaller.ForwardTo(shootBasePoint,currentBaller.getMaxVelocity(),shootBasePoint);
                }
                else if (!haveMoveClose)
                {
                    // Inside the 0.2 radius the player holds a zero temporary velocity while
                    // haveMoveClose is false, instead of pushing on toward the point.
                    currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);
                }
                yield return new WaitForEndOfFrame();
            }
            // Clears the temporary velocity used during the run-in so it does not carry into the
            // shot.
            currentBaller.resetTempVelocity();
            shootBasePoint = default;
        }
        
        var audioEffectID = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1($"Audio/skillAudio/{audioEffectID}");
        // Captured before the ball is moved to the kick offset, then handed to executeDirect as
        // the starting position.
        var ballPosAtStart = football.transform.position;
        
        // Body collider off, an instant turn to the goal centre, and all rigidbody axes frozen
        // keep physics from shifting the player during the animation. stopThisAi restores the
        // collider and FreezeRotation.
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.useRootMotionBySkill = true;
        const float otherCloseDisLimit = 12f;
        // Ball-to-goal distance, compared later against the 12 m limit to decide whether the shot
        // camera opens.
        var shootBallDis = currentBaller.
            disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        // The outcome and the shooting point are fixed here, before the animation, and reused
        // unchanged at the kick.
        var saveType = currentBaller.getShootResult();
        var shootPoint = currentBaller.getShootingPoint(saveType);
        var isOtherClose = false;
        if (saveType == SaveType.HasPushed || saveType == SaveType.HasSaved || saveType == SaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1f;
            isOtherClose = true;
            // Exact comparison on the runtime type's full name. For an instance of this class it
            // is false, so the delayed buff only applies to an object whose type is named
            // SuYaSkillAI.
            if (GetType().FullName.Equals(
                "SuYaSkillAI"))
            {
                CoreGameManager.current.addBuffDelay(currentBaller, currentBaller.theOtherTeam.GKBaller
                );
            }
        }

        var m_lastPos = ballPosAtStart;
        
        DirData dirData = genDirData(currentBaller, football);
        currentBaller.animator.SetFloat("OPLeg", dirData.dir);
        beginAnimation(currentBaller);
        
        var leftPos = currentBaller.transform.InverseTransformPoint(shootPoint);
        // Side is judged in the player's local space, so the rule serves both halves of the pitch.
        var isBallLeft= leftPos.x < 0 ? 1 : 0;
        var fullPathTemp = isBallLeft == 1 ? rqy : rqz;
        currentBaller.animator.Play(fullPathTemp,0,0);
        // Starts the chosen state at normalized time 0 on layer 0, and Update(0) evaluates it
        // immediately so the pose is set this frame.
        currentBaller.animator.Update(0);
        
        football.resetRigidbodyVelocity();
        // Velocity is cleared and the rigidbody turned off so the ball stays where it is placed
        // next, at a mirrored offset in front of the player.
        football.setRigiboadyfalse();
        var ballExPos = isBallLeft == 1 ? new Vector3(-0.2289996f, 0.13f, 1.278999f) : new Vector3(0.2289996f, 0.13f, 1.278999f);
        football.transform.position 
            = currentBaller.transform.TransformPoint(ballExPos);
        
        // Needs a qualifying result, more than 12 m to goal, and team A. For example, a goal from
        // 15 m opens the camera; from 10 m it does not.
        if (isOtherClose && shootBallDis > otherCloseDisLimit && currentBaller.team == CoreGameManager.current.teamA)
        {
            CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            // The camera's key time is the animation's hitTime.
            CoreGameManager.current.AnimKeyTime = param.hitTime;
            CoreGameManager.current.openShootCamera(0.15f, 3f);
        }
        if (GetType().FullName.Equals("SuYaSkillAI"))
        {
            CoreGameManager.current.showSkillEffect(currentBaller.transform, 1179);
        }
        else
        {
            CoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
        }
        onAnimationExecuting(currentBaller);
        executeDirect(currentBaller, m_lastPos);
        // Fixed wind-up before the kick. A non-normal match state or stopAI closes the shot
        // camera, since it may already be open, before cleaning up.
        float downElapseTime = 0.65428203f;
        
        while (downElapseTime > 0)
        {
            if (CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI)
            {
                CoreGameManager.current.closeShootCamera();
                stopThisAi(currentBaller);
                yield break;
            }

            downElapseTime -= GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }


        // No pass target exists for a shot, so null is passed.
        onBeforeRealExecute(currentBaller,null);

        CoreGameManager.current.lastShootBaller = currentBaller;

        // 控制球有时候会被某球员截断，那么球就不会继续下来
        // 所以确保不是这种情况才执行
        if (football.gameObject.activeSelf)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            currentBaller.isUseOtherSHootAudio = true;
            // Effects are triggered before shootBallByResult launches the ball with the outcome
            // chosen earlier.
            shootBallMoveing(currentBaller);
            currentBaller.shootBallByResult(saveType,shootPoint);
        }

        // Post-kick hold. Only stopAI can cut it short here; the match state is not checked.
        float waitingTime = 0.81271803f;
        while (waitingTime > 0f)
        {
            if (currentBaller.stopAI)
            {
                CoreGameManager.current.closeShootCamera();
                stopThisAi(currentBaller);
                yield break;
            }

            waitingTime -= GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Loads grass effects, adds the 1159 delayed effect only under the isMoDiBuff buff, and always
    /// schedules the 2242 one.
    /// </summary>
    protected override void shootBallMoveing(Baller currentBaller)
    {
        CoreGameManager.current.loadGrassFX();
        if (currentBaller.isMoDiBuff())
        {
            CoreGameManager.current.ballFlyDelayTime("1159",0,0.5f);
        }

        CoreGameManager.current.ballFlyDelayTime("2242",0.2f, 0.5f);
    }

    /// <summary>
    /// Does not close the shot camera itself; the aborts in execute that can follow the camera
    /// opening call closeShootCamera first.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        endAnimation(currentBaller);
        currentBaller.resetTempVelocity();
        currentBaller.skillShootAIForbitStealTime = -1f;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        CoreGameManager.current.football.shootStarting = false;
    }
}
