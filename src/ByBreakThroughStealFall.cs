/*
 * Plays a reaction relative to a sourcer: velocity is zeroed, root motion is enabled, the clip
 * matching the sourcer's side plays, and the coroutine holds for hitTime plus
 * waitingTimeWhenEnding unless the match leaves Normal. Unlike the blocked and tackled reactions,
 * it does not set needWaitAnimationFinish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 持球者被逆向跑位抢断反馈AI
/// </summary>
public class ByBreakThroughStealFall : UnionReceiveAI
{
    protected string L = "StealFallL";
    protected string R = "StealFallR";
    public ByBreakThroughStealFall()
    {
        level = 14;
        priority = AIPriority.HighesetHigher;
        param = AnimatorParam.StealFall;
        ratio += 0.4231f;

    }

    protected override IEnumerator execute(Baller currentBaller)
    {


        currentBaller.setTempVelocity(Vector3.zero, 0, 0); //将速度堪称0
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);

        Baller sourcer = unionBallers.sourcer;

        currentBaller.useRootMotionBySkill = true;
        // A sourcer on the left (negative local x) picks StealFallL; otherwise StealFallR plays.
        string name = currentBaller.transform.InverseTransformPoint(sourcer.transform.position).x < 0 ? L : R;
        currentBaller.animator.Play(name, 0, 0f);
        currentBaller.animator.Update(0);



        float time2 = 0;
        float time3 = param.hitTime + param.waitingTimeWhenEnding;
        // Time is summed from GM.current.deltaTime after each frame, and <= allows one extra frame
        // when the total lands exactly on the limit.
        while (time2 <= time3)
        {

            if (CoreGameManager.current.matchState != MatchState.Normal)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            time2 += GM.current.deltaTime;

        }
        this.stopThisAi(currentBaller);
    }

    protected override void stopThisAi(Baller currentBaller)
    {

        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.useRootMotionBySkill = false;
    }

}
