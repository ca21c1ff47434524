/*
 * A wall-pass (二过一) skill that freezes the receiver, turns him at once toward the ball, and plays
 * one of six obstruct animations from the start. It then waits out that clip's listed length and
 * restores the running state. Obstructs and ObstructTimes are parallel arrays read with the same
 * index, so they must keep the same length and order. Root motion and the wait-for-animation flag
 * are on only while the clip plays; stopThisAi switches them back off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 二过一
/// </summary>
public class PRIVORAPassSkillUnionReceiveAI : PRIVORAUnionReceiveAI
{
    protected string[] Obstructs;
    protected float[] ObstructTimes;
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    public PRIVORAPassSkillUnionReceiveAI()
    {
        this.level += 1;
        this.ratio = 0.688f; //测试
        // Each name here pairs with the duration at the same position in ObstructTimes.
        this.Obstructs = new string[] { "GrabLForPassSkill", "Obstruct1ForPassSkill", "Obstruct2ForPassSkill", "Obstruct3ForPassSkill", "Obstruct4ForPassSkill", "Obstruct5ForPassSkill" };
        this.ObstructTimes = new float[] { 0.667f, 1.5f, 1.5f, 0.767f, 0.9f, 1.067f };
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        currentBaller.needWaitAnimationFinish = true;
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.TurnToAtOnce(football.transform.position);
        // The random index chooses both the clip and its length.
        int animationIndex = PRIVORACoreGameManager.current.random6Index();
        currentBaller.animator.Play(this.Obstructs[animationIndex], 0, 0.0f);
        currentBaller.animator.Update(0.0f); //这一句是为了立即生效 ，使属性得以立即变化
        float timeCount = 0f;
        float animationTime = this.ObstructTimes[animationIndex];
        // Time is counted with the game's own delta. For index 3 the wait is about 0.767 seconds
        // of accumulated delta.
        while (timeCount <= animationTime)
        {
            timeCount += CMM.current.deltaTime;
            // An abnormal match state ends the clip early through the same reset path.
            if (PRIVORACoreGameManager.current.notNormalGame())
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            else
            {
                yield return this.waitForEndOfFrame;
            }
        }
        this.stopThisAi(currentBaller);

        // One more frame is yielded after the reset so the restored animator state is applied
        // before the coroutine ends.
        yield return this.waitForEndOfFrame;
    }

    /// <summary>
    /// 停止这个AI的方法
    /// </summary>
    /// <param name="currentBaller"></param>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.animator.Play("Run6ForWaiting"); //停掉以前播放的动画 
        currentBaller.animator.Update(0.0f); //这一句是为了立即生效 ，使属性得以立即变化
        currentBaller.useRootMotionBySkill = false;
    }

}
