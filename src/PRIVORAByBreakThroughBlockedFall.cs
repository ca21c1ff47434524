/*
 * Plays the reaction of a baller whose breakthrough was blocked and who falls. It zeroes velocity,
 * enables root motion, and picks the left or right clip by the side the source baller is on. The
 * clip is held for hitTime plus waitingTimeWhenEnding before stopThisAi restores control. The
 * constructor sets a high level and priority, and the clip names and param are protected so a
 * subclass can swap the animation while reusing execute.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 突破被挡-倒地
/// </summary>
public class PRIVORAByBreakThroughBlockedFall : PRIVORAUnionReceiveAI
{
    /// <summary>
    /// The clip names are fields so a subclass constructor can replace them.
    /// </summary>
    protected string L = "ByBlockedFallL";
    protected string R = "ByBlockedFallR";
    /// <summary>
    /// 限制时间，随便乱带什么的
    /// </summary>
    protected float dribblingTimeLimit = 1;
    /// <summary>
    /// One WaitForEndOfFrame is built per instance and yielded every frame.
    /// </summary>
    readonly WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    
    public PRIVORAByBreakThroughBlockedFall()
    {
        level = 14;
        priority = DFCAIPriority.HighesetHigher;
        param = PRIVORAAnimatorParam.ByBlockedFall;

        ratio += 0.3331f;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.useRootMotionBySkill = true;
        // needWaitAnimationFinish stays true until stopThisAi clears it.
        currentBaller.needWaitAnimationFinish = true;

        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        PRIVORABaller sourcer = unionBallers.sourcer; //准备方向
        // A source baller at negative local x picks the L clip; zero or positive picks R.
        var state = currentBaller.transform.InverseTransformPoint(sourcer.transform.position).x < 0 ? L : R;
        currentBaller.animator.Play(state, 0, 0);
        currentBaller.animator.Update(0); // 立刻更新一次动画状态                                                         
        float deltaTime = 0;
        float allThedeltaTime = param.hitTime + param.waitingTimeWhenEnding;

        // Time is added after each frame wait and the test is <=, so with hitTime 0.5 and
        // waitingTimeWhenEnding 0.3 the loop runs until more than 0.8 has passed; leaving the
        // Normal match state stops it early.
        while (deltaTime <= allThedeltaTime)
        {
            if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;             
            }
            yield return waitForEndOfFrame;
            deltaTime += CMM.current.deltaTime;
        }

        stopThisAi(currentBaller);
       
    }

    /// <summary>
    /// Restores the baller on both exits, leaving the param at endParamValue.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0, 0);
    }
}
