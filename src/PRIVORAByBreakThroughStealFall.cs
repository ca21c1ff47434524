/*
 * Plays the fall of a baller whose ball was stolen. It zeroes velocity, enables root motion, and
 * picks StealFallL or StealFallR by the source baller's side. The clip is held for hitTime plus
 * waitingTimeWhenEnding before stopThisAi restores control. It follows the blocked-fall flow but
 * never sets needWaitAnimationFinish.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 突破被抢-倒地
/// </summary>
public class PRIVORAByBreakThroughStealFall : PRIVORAUnionReceiveAI
{
    protected string L = "StealFallL";
    protected string R = "StealFallR";
    readonly WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    public PRIVORAByBreakThroughStealFall()
    {
        level = 14;
        priority = DFCAIPriority.HighesetHigher;
        param = PRIVORAAnimatorParam.StealFall;

        ratio += 0.4231f;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        PRIVORABaller sourcer = unionBallers.sourcer; //准备方向
        currentBaller.useRootMotionBySkill = true;

        // A negative local x for the source baller picks StealFallL; otherwise StealFallR is
        // chosen.
        var state = currentBaller.transform.InverseTransformPoint(sourcer.transform.position).x < 0 ? L : R;
        currentBaller.animator.Play(state, 0, 0);
        currentBaller.animator.Update(0); // 立刻更新一次动画状态                                                         
        float deltaTime = 0;
        float allThedeltaTime = param.hitTime + param.waitingTimeWhenEnding;
        // Runs until elapsed time exceeds the sum of the two times; leaving the Normal match state
        // ends it at once.
        while (deltaTime <= allThedeltaTime)
        {
            if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return waitForEndOfFrame;
            // Adds the frame's elapsed time once per rendered frame, so real duration does not
            // depend on frame rate.
            deltaTime += CMM.current.deltaTime;
        }
        stopThisAi(currentBaller);
        
    }

    /// <summary>
    /// Sets endParamValue and restores velocity and root motion on both exits.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.useRootMotionBySkill = false;
    }
}
