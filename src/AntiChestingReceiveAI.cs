/*
 * Lets a team's best defender cut off a flying ball that a nearby ball holder is trying to take on
 * the chest, by running to the point where the ball comes down to chest height and contesting it
 * there. think decides whether the move applies. execute then runs the interception as a
 * coroutine: run to the point, roll the steal, play the chest animation if there is time, then
 * either knock the ball off the holder or hand control back. Every exit from execute goes through
 * stopThisAi, which clears root motion, temporary velocity and the animator parameter.
 * ConsumeEnergyConflict and its two helpers work out how much stamina each side loses from the
 * other side's compete value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * @description: 这个是用在拦截上面，用胸前挡住之后，要pass，但是用baller覆盖了，所以会卡住
 *  1. 首先计算球会落到什么位置，
 * */
public class AntiChestingReceiveAI : BreakThroughForwardAI
{
    protected bool isGoalKickResetPos_;
    protected Baller nextBaller_;
    protected float kickDir_;

    /**
     * 这个会根据计算出来的球落地位置算出一个带冷却的ball位置
     * */
    protected Vector3 passPosition = Vector3.zero;
    protected float canNotGetBallHight = 1f;


    /* 尽量的靠近足球的轨迹 */
    protected float currentMagnitude = 999999f;

    public AntiChestingReceiveAI()
    {
        // The base constructor runs first, so this adds to the inherited ratio rather than
        // replacing it. The ChestingBack param supplies hitTime, stateName, paramName and the
        // start and end values that execute and stopThisAi read.
        ratio += 0.059f;
        param = AnimatorParam.ChestingBack;
        type = AIType.Basis;
    }

    /* 这个主要是防止无法getCanGetBall 的情况，强行接住 */
    protected float landPointY(Baller currentBaller)
    {
        //可以接触到的最小球的高度  + 0.1f 当作爱答案
        // +  0.1f 是为了防止一定碰撞不到
        return (float)(currentBaller.bodyTranform.transform.position.y + 0.1f);
    }
    /// <summary>
    /// Returns true only when every gate passes: this baller is its team's best defender, the mode
    /// allows it, and the holder is the receiver, the ball is flying, the holder is running
    /// ChestingReceiveAI and is unlocked, and the holder is within 10 units.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {

        //只有接球点是当前玩家的情况才让他触发
        if (currentBaller.team.myTeamBestDefender != currentBaller)
        {
            // Any player other than the team's best defender is filtered out, so at most one
            // defender per team can start this AI.
            return false;
        }
        //认为即便是球不可能是自己的队员拿着了，如果已经是自己队员拿着了，AI就不要做了， 
        //如果只是用脚控住了，那么也是可以的

        Baller lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;
        // Runs only in AutoPlay or while teamB is the defending team; otherwise it falls through
        // to false.
        if (CoreGameManager.current.playMode == PlayMode.AutoPlay || CoreGameManager.current.currentDefensingTeam == CoreGameManager.current.teamB)
        {
            //被攻击的球员是自己才回触发
            if (CoreGameManager.current.receivingBaller == lastHoldingBaller &&
                CoreGameManager.current.isFlying() &&  // 在AI走位，根本就不飞啊

                //如果有AI锁住了那么就不受理
                lastHoldingBaller.lockAntiChestingReceiveAI == false &&
                lastHoldingBaller.currentExeAI != null &&
                lastHoldingBaller.currentExeAI is ChestingReceiveAI &&
                currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastHoldingBaller.transform.position) <= 10.0f)
            {
                return true;
            }
        }

        return false;
    }
    protected override IEnumerator execute(Baller currentBaller)
    {

        // Sets the holder's lock, so think rejects later attempts against the same holder while
        // this one runs.
        CoreGameManager.current.lastHoldingBaller.lockAntiChestingReceiveAI = true;
        Football football = CoreGameManager.current.football;


        //统一起来，计算抢断的随机事件
        CCKinetic.TimePoint position_land_kin = CoreGameManager.current.kFootball.getAfterHighTimePointByAxisY(landPointY(currentBaller));
        // The point on the ball's trajectory after its peak where it falls to the height from
        // landPointY, which is the defender's body height plus 0.1.
        passPosition = position_land_kin.point;
        Vector3 targetPos = passPosition;
        // Flattened to the ground so the arrival test and the movement target compare positions on
        // the pitch plane.
        targetPos.y = 0f;

        football.needChangeVelicity = false;
        //剩余下降时间
        float fCanTime = position_land_kin.duration - CoreGameManager.current.getKineticElapsedtime();
        // The time budget for the run is the ball's remaining fall time, measured from the kinetic
        // time already elapsed.
        float aiExecutingTime = fCanTime;


        // Reset before each run so that the first frame cannot trip the "ball getting farther"
        // test, because any real distance is below this value.
        currentMagnitude = 999999f;
        float dt = 0;
        // Keeps running until the defender is within 0.2 of the flattened target point.
        while (!currentBaller.IsEnterArea(targetPos, 0.2f))
        {
            float magnitude = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            //如果已经出现了这种情况，就结束掉
            if (magnitude > currentMagnitude || dt > aiExecutingTime)
            {
                stopThisAi(currentBaller);
                yield break;

            }
            if (currentBaller.stopAI ||
                CoreGameManager.current.receivingBaller == null ||
                CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            Debug.DrawLine(currentBaller.transform.position, targetPos, Color.blue, 0.1f);
            /*方便判断胸口的覆盖情况*/
            currentBaller.ForwardTo(targetPos, currentBaller.getMaxVelocity(), targetPos);
            yield return new WaitForEndOfFrame();

            // Stored after the frame yield, so the next iteration compares the new distance with
            // this frame's distance.
            currentMagnitude = magnitude;

            dt += GM.current.deltaTime;

        }


        currentBaller.TurnToAtOnce(football.tickPosition);


        //判定 抢断是否成功
        Baller attackBaller = CoreGameManager.current.lastPassingBaller;
        // With no recorded passer, the steal roll and the facing test use the current holder.
        if (attackBaller == null)
        {
            attackBaller = CoreGameManager.current.lastHoldingBaller;
        }
        // The steal is rolled once, before any animation, and isKickWhenExecute decides which
        // branch runs after the animations.
        if (checkChestingStealRate(attackBaller, currentBaller))
        {
            currentBaller.showSpotFlyingText("拦截成功");
            //怎么判断抢断是否成功，使用那些数据会比较好啊
            currentBaller.team.teamStatisticData.spotBallNumber++;
            isKickWhenExecute = true;
        }
        else
        {
            isKickWhenExecute = false;
        }


        //计算应该播放那些动画
        string motionStatePostFix = "A";
        // Picks the B animation variant when the attacker is on the defender's local left
        // (negative x), otherwise A.
        if (currentBaller.transform.InverseTransformPoint(attackBaller.transform.position).x < 0)
        {
            motionStatePostFix = "B";
        }
        string motionFullStateName;
        // The chest animation time is the fall time left after the run, minus the hit time. For
        // example, fCanTime 1.2, a run of 0.5 and hitTime 0.3 leave 0.4 seconds.
        float chestAnmiationTime = fCanTime - dt - param.hitTime;
        //时间足够吧动画播放完毕，这里应该还存在下降时间不太够的情况，抢断失败也要进入下一步
        motionFullStateName = "ChestBattle" + CoreGameManager.current.getChestingRandomIndex() + motionStatePostFix;
        if (chestAnmiationTime > 0)
        {
            //判断当前的时间是否足够播放完整个动画
            currentBaller.useRootMotionBySkill = true;
            currentBaller.animator.Play(motionFullStateName, 0, 0f);
            // Updating with zero delta applies the new state on this same frame instead of waiting
            // for the next animator tick.
            currentBaller.animator.Update(0);
            onAnimationExecuting(currentBaller);
            dt = 0;
            //播放 其他 球员的动作播放过程


            while (dt < chestAnmiationTime)
            {
                dt += GM.current.deltaTime;
                if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                yield return new WaitForEndOfFrame();
            }
            //动作执行完毕
        }
        else
        {
            //直接不播放了吧， 这个 动画没有播放完毕，就不要停留在上面
            if (fCanTime - dt < param.hitTime)
            {
                // With less fall time left than hitTime, the hit cannot land, so a steal won in
                // the roll is dropped here.
                isKickWhenExecute = false;
            }
        }

        //从胸部开始反弹
        onBeforeRealExecute(currentBaller);


        if (isKickWhenExecute)
        {
            // On success the holder is made to run ByBreakThroughTacklingNotFall, with this
            // defender passed in.
            CoreGameManager.current.lastHoldingBaller.tryInvokingReceiveAI<ByBreakThroughTacklingNotFall>(new UnionBallers(currentBaller));

            string stateName = param.stateName;
            // Adds L or R to the hit state name, depending on which side of the defender the
            // opposing goal lies.
            stateName += currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0 ? "L" : "R";
            motionFullStateName = stateName;
            currentBaller.isHeadIKEnabled = false;

            //播放击中的动画， 这里需要针对不同的角度来做动画啊
            currentBaller.setTempVelocity(Vector3.zero, 0, 0f);
            currentBaller.useRootMotionBySkill = true;
            currentBaller.animator.SetFloat(param.paramName, param.startParamValue);  //这里应该开始播放动画的事情了
            currentBaller.animator.Play(stateName, 0, 0f);
            currentBaller.animator.Update(0);
            dt = 0;

            // Waits hitTime seconds so the contact matches the hit animation before the ball's
            // flight is stopped.
            float ChestTime = param.hitTime;
            while (dt < ChestTime)
            {
                if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                yield return new WaitForEndOfFrame();
                dt += GM.current.deltaTime;
            }

            // Stops the ball's trajectory so the football animator can take over its motion.
            CoreGameManager.current.stopKinetic();
            //瞬间停止一下，并且不让球球移动，但是其他人照样无法拦截，
            //要看AI如何赋予力量

            if (isKickWhenExecute)
            {
                CoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, motionFullStateName);
            }

            // The upper bound of the integer Random.Range is exclusive, so index is 1 or 2, each
            // with even odds.
            int index = UnityEngine.Random.Range(1, 3);
            CMM.current.soundEffect.volume = 1;
            if (index == 1)
            {
                CMM.current.playSoundEffect("Audio/_21KickBall1");
            }
            else
            {
                CMM.current.playSoundEffect("Audio/_21KickBall2");
            }


            //这里不能用对话框播放拦截动作 结束魔台的动作比较复杂
            dt = 0;
            float time = param.waitingTimeWhenEnding;
            while (dt <= time)
            {
                if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
                {
                    // During HalfTime, Fouls or Fouling the wait goes on instead of ending the AI,
                    // so the ending pose plays out.
                    if (CoreGameManager.current.matchState != MatchState.HalfTime
                       && CoreGameManager.current.matchState != MatchState.Fouls
                       && CoreGameManager.current.matchState != MatchState.Fouling)
                    {
                        stopThisAi(currentBaller);
                        yield break;
                    }

                }
                yield return new WaitForEndOfFrame();
                dt += GM.current.deltaTime;
            }
            // Only after the ending wait does the defender become the holder, and the ball's
            // collider is then turned off.
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            //动画的持续时间比长久，就直接断开
            football.setColliderEnabled(false);//这个地方需要更改， 这表示直接被他拿下了，但是没有

        }
        else
        {
            // On failure the defender itself runs ByBreakThroughTacklingNotFall, passing itself
            // in.
            currentBaller.tryInvokingReceiveAI<ByBreakThroughTacklingNotFall>(new UnionBallers(currentBaller));
        }
        stopThisAi(currentBaller);
        yield break;
    }

    /**
     * 这个函数会根据数据来也要好一点
     * */
    protected bool checkChestingStealRate(Baller attackBaller, Baller defenseBaller)
    {
        bool finalResult = false;
        if (CoreGameManager.current.receivingBaller != null && defenseBaller != null)
        {
            // dis_shot_recv is the attacker-to-receiver distance, and dis is the
            // receiver-to-defender distance.
            float dis_shot_recv = defenseBaller.disBetweenTwoPoints(attackBaller.transform.position, CoreGameManager.current.receivingBaller.transform.position);
            float dis = defenseBaller.disBetweenTwoPoints(CoreGameManager.current.receivingBaller.transform.position, defenseBaller.transform.position);

            //开放阈值 3* (100 + compete) /1000
            float notificationThreshold = dis_shot_recv * 0.3f * (1.0f + defenseBaller.data.spotScope / 100.0f);
            // The reach scales with pass length and the defender's spotScope, with a floor of 2.
            // For example, a length of 5 and spotScope 20 give 5 × 0.3 × 1.2 = 1.8, which is
            // raised to 2.
            if (notificationThreshold < 2)
            {
                notificationThreshold = 2;
            }
            /* 有一个比较是拦截体会到 */
            if (dis <= notificationThreshold)
            {
                // The integer range 1 to 100 is divided by 100, giving 0.01 to 1.00. A success
                // rate of 0.35 therefore succeeds on 35 of the 100 values.
                float ran = UnityEngine.Random.Range(1, 101) / 100.0f;
                float successRate = CoreGameManager.current.SpotSuccessRate(attackBaller, defenseBaller, null);
                if (ran <= successRate)
                {
                    finalResult = true;
                }
            }
        }

        return finalResult;
    }

    /**
    * 胸前反弹和腿的连接直接的能量消耗
    * 时间上来说，反弹是普通的伙伴，被轻易的碰到，但是被铲断的时候，腿部会直接的带走很多体力
    * */
    protected void ConsumeEnergyConflict(Baller attackBaller, Baller defenseBaller)
    {
        bool beKilled = true; //被杀

        // Each side's loss is computed from the other side's compete value. The attacker loses an
        // amount based on the defender, and the defender loses an amount based on the attacker.
        float hpAdd = caculateHoldingBallerHP(defenseBaller);
        float hpSub = caculateDefenderBallerHP(attackBaller);

        /* 只计算被铲到的消耗，不计算铲其他人的，先计算传球伯乐的消耗 */
        attackBaller.consumeEnergy(hpAdd, beKilled);
        defenseBaller.consumeEnergy(hpSub, beKilled);
    }
    private float caculateHoldingBallerHP(Baller attackBaller)
    {
        Baller baller = attackBaller;
        if (baller == null)
        {
            return 0;
        }
        float compete = baller.dataRevise.compete;
        float a = 0.08f;
        // For example, compete 50 gives a loss of 4, capped at a tenth of the same baller's
        // hpMaxValue. With hpMaxValue 30 the cap is 3, so 3 is returned.
        float addHP = compete * a;
        //修改扣除的最大体力是 hpMaxValue 的最大值
        float preventHP = attackBaller.hpMaxValue * 0.1f;
        if (addHP > preventHP)
        {
            addHP = preventHP;
        }
        return addHP;
    }
    private float caculateDefenderBallerHP(Baller defenderBaller)
    {
        Baller attackBaller = defenderBaller;
        if (attackBaller == null)
        {
            return 0;
        }
        float compete = attackBaller.dataRevise.compete;
        float a = 0.08f;
        float subHP = compete * a;
        float preventHP = defenderBaller.hpMaxValue * 0.1f;
        if (subHP > preventHP)
        {
            subHP = preventHP;
        }
        return subHP;
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        // The football animator is stopped only when the steal branch is flagged, since only that
        // branch starts it.
        if (isKickWhenExecute)
        {
            CoreGameManager.current.footBallAnimatorController.stopAnimator();
        }
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity();

        // Returns the animator parameter to its end value so the baller leaves the ChestingBack
        // blend.
        currentBaller.animator.SetFloat(
            param.paramName,
            param.endParamValue);


    }
}
