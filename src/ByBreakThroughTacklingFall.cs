/*
 * BreakThroughStealAI invokes this reaction, or its NotFall subclass chosen at random, on its
 * target after a successful steal. It zeroes velocity, stops rigidbody movement, enables root
 * motion and needWaitAnimationFinish, plays a clip picked by the sourcer's side and holds for
 * hitTime plus waitingTimeWhenEnding. stopThisAi clears these both at the normal end and on an
 * early exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 逆向跑位拦截(严重上铲)反馈AI(摔倒状态)
/// </summary>
public class ByBreakThroughTacklingFall : UnionReceiveAI
{
    protected string L = "BlockedTackL";
    protected string R = "BlockedTackR";
    public ByBreakThroughTacklingFall()
    {
        level = 18;
        priority = AIPriority.HighesetHigher;
        param = AnimatorParam.ByTacklingFall;
        ratio += 0.4441f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, 0.1f);
        currentBaller.setTempVelocity(Vector3.zero, 0, 0); //将速度堪称0
        currentBaller.useRootMotionBySkill = true;
        currentBaller.needWaitAnimationFinish = true;
        currentBaller.StopRigibodyMove();

        Baller sourcer = unionBallers.sourcer;
        // This mapping is the reverse of the other reactions: a sourcer on the left (negative
        // local x) plays R, and one on the right plays L.
        string name = currentBaller.transform.InverseTransformPoint(sourcer.transform.position).x < 0 ? R : L;
        currentBaller.animator.Play(name, 0, 0f);
        currentBaller.animator.Update(0);

        float time2 = 0;
        float time3 = param.hitTime + param.waitingTimeWhenEnding;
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
        yield break;
    }

    protected override void stopThisAi(Baller currentBaller)
    {

        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0, 0);
    }
}
