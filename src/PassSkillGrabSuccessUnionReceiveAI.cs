/*
 * Performs a successful grab. The receiving baller is made the last holder, the ball's collider is
 * switched on, and a single 0.667 s grab clip plays with velocity frozen and the baller facing the
 * ball. After the clip, the current ball holder is randomly sent one of two blocked reactions, the
 * ball is kicked to a point 3 units in front of the grabber, and stopThisAi restores the waiting
 * state. Unlike the failure variant, the wait loop does not check match state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PassSkillGrabSuccessUnionReceiveAI : UnionReceiveAI
{
    protected string Obstruct;
    protected float ObstructTime;


    public PassSkillGrabSuccessUnionReceiveAI()
    {
        level++;
        ratio = 0.699f;
        Obstruct = "GrabLForPassSkillGrabSuccess";
        ObstructTime = 0.667f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;

        // Recorded before the clip starts, so the grabber counts as last holder throughout the
        // animation.
        CoreGameManager.current.lastHoldingBaller = currentBaller;

        football.setColliderEnabled(true);

        currentBaller.needWaitAnimationFinish = true;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.TurnToAtOnce(football.transform.position);

        currentBaller.animator.Play(Obstruct, 0, 0);
        currentBaller.animator.Update(0);

        float currentTime = 0;
        // The <= test lets the loop run one frame past 0.667 s before it ends.
        while (currentTime <= ObstructTime)
        {
            currentTime += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        #region Test
        // Random.Range(0, 2) returns 0 or 1, so the falling and non-falling reactions are equally
        // likely.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            if (CoreGameManager.current.possessingBaller != null)
            {
                CoreGameManager.current.possessingBaller.tryInvokingReceiveAI<ByBreakThroughBlockedFall>(new UnionBallers(currentBaller));
            }
        }
        else
        {
            if (CoreGameManager.current.possessingBaller != null)
            {
                CoreGameManager.current.possessingBaller.tryInvokingReceiveAI<ByBreakThroughBlockedNotFall>(new UnionBallers(currentBaller));
            }
        }
        #endregion

        float DistanceToken = 3f;
        // TransformPoint turns the local forward offset into world space; a baller at the origin
        // facing +z gets (0, 0, 3).
        Vector3 position = currentBaller.transform.TransformPoint(Vector3.forward * DistanceToken);
        currentBaller.grabKickBall(position);

        stopThisAi(currentBaller);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Undoes execute's setup: clears the animation wait, resets the velocity, plays the waiting
    /// run clip at once and disables skill root motion.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0);
        currentBaller.useRootMotionBySkill = false;
    }
}
