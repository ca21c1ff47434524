/*
 * The base for catching a pass in flight. Its own execute only waits one frame; subclasses supply
 * the movement and reuse its helpers. executeEnd records the receive time and heart time.
 * caculateReceiveBallSuccessRate triggers commentary and counts a completed pass.
 * generateWillPlayAnimationLeg picks the leg sign from the geometry of the pass. stopThisAi clears
 * the receiving baller and restores the animator, velocity, body collider and rigidbody
 * constraints. currentMagnitude is shared state that subclasses reset to a large sentinel before
 * each loop that tracks distance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 球在空中飞时接球的AI【球员启动接球的AI(主动的)】【抛高球】【长传】
/// 流程：控制球在地面移动 让接球者跑到球飞过来的【抛物线】的落地点 走到时开始接球 
/// </summary>
public class PRIVORATakePassAI : PRIVORAUnionReceiveAI
{
    protected float ballLeftTime;
    protected float canNotGetBallHight;
    /// <summary>
    /// This holds the ball's distance to its landing point from the previous frame; the large start
    /// value means that no distance is known yet.
    /// </summary>
    protected float currentMagnitude = 999999;

    public PRIVORATakePassAI()
    {
        this.level += 1;
        this.ratio = 0.6f; //测试
        this.canNotGetBallHight = 0f;
        this.ballLeftTime = 0.45f;
        this.param = PRIVORAAnimatorParam.TakePass;
    }

    public override void receive(PRIVORABaller receiver, PRIVORAUnionBallers ub)
    {
        base.receive(receiver, ub);
    }

    protected virtual float landPointY(PRIVORABaller currentBaller)
    {
        // The default landing height is a fixed 0.2, and subclasses may override it.
        return 0.2f;
    }

    protected virtual void executeEnd(PRIVORABaller currentBaller, PRIVORAFootball football)
    {
        //时间
        currentBaller.lastReceiveBallTime = Time.time;
        currentBaller.heartTime = currentBaller.getRadomHeart();
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        yield return new WaitForEndOfFrame();
    }

    protected virtual void caculateReceiveBallSuccessRate(PRIVORABaller currentBaller)
    {
        // 解说触发 获得传球成功
        if (PRIVORACoreGameManager.current.lastPassingBaller != null && currentBaller.team == PRIVORACoreGameManager.current.lastPassingBaller.team)
        {
            // Commentary plays only when the passer is a teammate and the match is in the Normal
            // state.
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
            {
                if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
                {
                    // The integer Random.Range excludes its upper bound, so this picks clip suffix
                    // 1, 2 or 3.
                    CMM.current.playCommentary("_24catch_area" + Random.Range(1, 4), 1);
                }
                else
                {
                    // Range(1, 101) yields 1 to 100, so values above 70 give about a 30% chance of
                    // this clip.
                    if (Random.Range(1, 101) > 70)
                    {
                        CMM.current.playCommentary("_24catch_area3", 1);
                    }
                    else
                    {
                        CMM.current.playCommentary("_23catch" + Random.Range(1, 3), 2);
                    }

                }
            }
        }
        // The pass count rises on every call, whatever the passer's team or the match state.
        ++currentBaller.team.teamStatisticData.passSuccessNumber;
    }

    protected virtual float generateWillPlayAnimationLeg(PRIVORABaller currentBaller)
    {
        // 默认先拿右腿与球碰撞
        // 获取 动画哪条腿与球发生碰撞的对应腿的方向(是右脚 就为1 否为 -1)
        float currentPlayLeg = currentBaller.currentFrontFoot() == currentBaller.rightFootTransform ? 1 : -1;
        //逻辑处理
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        Vector3 ballStartingPoint = football.tickPosition;
        Vector3 ballEndPoint = football.passPosition;
        Vector3 baller = currentBaller.transform.position;
        // Both branches overwrite the foot-based default, so the result depends only on positions.
        // For a ball coming from ahead (start z at or beyond the baller) and landing at or left of
        // his x, it returns -1; from behind, the same landing gives 1.
        if (ballStartingPoint.z >= baller.z)
        {
            if (ballEndPoint.x <= baller.x)
            {
                currentPlayLeg = -1f;
            }
            else
            {
                currentPlayLeg = 1f;
            }
        }
        else
        {

            if (ballEndPoint.x <= baller.x)
            {
                currentPlayLeg = 1f;
            }
            else
            {
                currentPlayLeg = -1f;
            }
        }
        return currentPlayLeg;
    }

    /// <summary>
    /// 停止这个AI的方法
    /// </summary>
    /// <param name="currentBaller"></param>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        //解决 拿到球被 感应球拿一拿 球员又哗哗往前移动bug
        PRIVORACoreGameManager.current.receivingBaller = null;
        // The animator parameter is set to the value this param defines for ending, so the run
        // blend returns to its resting value.
        currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue); //设置跑动时的params需要的值
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.setBodyColliderEnabled(true);
        // Assigning FreezeRotation replaces all constraints, so any frozen position axes are
        // released.
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
    }

}
