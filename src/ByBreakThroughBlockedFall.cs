/*
 * Plays a fall reaction on the player it is invoked on. It zeroes velocity, hands movement to root
 * motion, plays the clip for the sourcer's side, then holds for hitTime plus
 * waitingTimeWhenEnding. stopThisAi clears the param, root motion, needWaitAnimationFinish and
 * velocity both at the normal end and on an early exit when the match leaves Normal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 逆向跑位反馈AI(拦截摔倒状态)
/// </summary>
public class ByBreakThroughBlockedFall : UnionReceiveAI
{
    protected string L = "ByBlockedFallL";
    protected string R = "ByBlockedFallR";
    protected float dribblingTimeLimit = 1;
    public ByBreakThroughBlockedFall()
    {
        level = 14;
        priority = AIPriority.HighesetHigher;
        param = AnimatorParam.ByBlockedFall;
        ratio += 0.3331f;
    }


    protected override IEnumerator execute(Baller currentBaller)
    {

        currentBaller.setTempVelocity(Vector3.zero, 0, 0); //将速度堪称0
        currentBaller.useRootMotionBySkill = true;
        currentBaller.needWaitAnimationFinish = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);

        Baller sourcer = unionBallers.sourcer;
        // Negative local x means the sourcer is on the left, which picks L; subclasses change the
        // clips by reassigning L and R.
        string name = currentBaller.transform.InverseTransformPoint(sourcer.transform.position).x < 0 ? L : R;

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
    }



    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0, 0);


    }


}
