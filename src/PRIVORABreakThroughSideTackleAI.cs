/*
 * Runs a side or slide tackle by one baller as a coroutine AI action, built on the forward
 * break-through AI. think decides whether to act, then execute picks the baller to tackle through
 * getLastDefinder. If that baller is absent or more than 3.5 units away, execute plays a slide
 * that touches no one. Otherwise it rolls for a foul, for success and for fault, plays a near-side
 * clip and passes the result to doSideTackle. Ball, possession and pass history come from
 * PRIVORACoreGameManager.current, which also computes the rates and energy cost, and each path
 * that turns on skill root motion ends in stopThisAi.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORABreakThroughSideTackleAI : PRIVORABreakThroughForwardAI
{
    public bool isLastHoldingBallerBreakThroughSuccess;
    /// <summary>
    /// Animator state names played on layer 0 in execute; the Near pair is picked by which side of
    /// the tackler the target stands on, then by the success roll.
    /// </summary>
    protected const string SlideTackleNearRightSucess = "SlideTackleNearRightSucess";
    protected const string SlideTackleNearRightFail = "SlideTackleNearRightFail";
    protected const string SlideTackleNearLeftSucess = "SlideTackleNearLeftSucess";
    protected const string SlideTackleNearLeftFail = "SlideTackleNearLeftFail";

    /// <summary>
    /// Plain slide clips with no contact; the slide with no target picks L or R by the ball's side,
    /// while the out-of-reach tackle always uses R.
    /// </summary>
    protected const string SkillTackleL = "SkillTackleL";
    protected const string SkillTackleR = "SkillTackleR";
    private float hpLimit = 0.3f;
    /// <summary>
    /// Raises the inherited ratio by 0.01 and sets the inherited animator param and AI type.
    /// </summary>
    public PRIVORABreakThroughSideTackleAI()
    {
        this.ratio += 0.01f;
        this.param = PRIVORAAnimatorParam.SlideTackleNearSucc;
        this.type = DFCAIType.Joystick;
    }

    /// <summary>
    /// Returns true when the side-tackle flag is already set or the baller is not in break-through
    /// AI mode; otherwise it calls isHasTacleSkillAi and returns false.
    /// </summary>
    protected override bool think(PRIVORABaller currentBaller)
    {
        if (currentBaller.stealThinkSideTackleOK)
        {
            return true;
        }
        if (!currentBaller.aiBreakThrough)
        {
            return true;
        }
        currentBaller.isHasTacleSkillAi(currentBaller);
        return false;
    }

    /// <summary>
    /// Picks the baller to tackle: the current possessor if there is one. Otherwise, when both a
    /// passer and a receiver are recorded, it takes whichever is nearer the ball, and with no such
    /// record it takes the other team's baller nearest the ball. Example: passer 4 units from the
    /// ball and receiver 6 gives the passer, and a tie gives the receiver because the test is
    /// strict.
    /// </summary>
    protected PRIVORABaller getLastDefinder(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        PRIVORABaller currentPossesBaller = PRIVORACoreGameManager.current.possessingBaller;
        if (currentPossesBaller == null)
        {
            var lastPassingBaller = PRIVORACoreGameManager.current.lastPassingBaller;
            var lastReceivingBaller = PRIVORACoreGameManager.current.lastReceivingBaller;
            if (lastPassingBaller == null || lastReceivingBaller == null)
            {
                currentPossesBaller = currentBaller.theOtherTeam.nearestBallerOfBall;
            }
            else
            {
                float lastPassingBallerDis = currentBaller.disBetweenTwoPoints(lastPassingBaller.transform.position, football.transform.position);
                float recivingDis = currentBaller.disBetweenTwoPoints(football.transform.position, lastReceivingBaller.transform.position);
                if (lastPassingBallerDis < recivingDis)
                {
                    currentPossesBaller = lastPassingBaller;
                }
                else
                {
                    currentPossesBaller = lastReceivingBaller;
                }
            }
        }

        return currentPossesBaller;
    }
    override protected IEnumerator execute(PRIVORABaller currentBaller)
    {
        currentBaller.stealThinkSideTackleOK = false;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        // Also stored in the inherited lastDefinder_ field, which the distance check and rate
        // calls below read.
        PRIVORABaller lastDefinder = lastDefinder_ = getLastDefinder(currentBaller);
        //域内持球不能选中门将
        if (lastDefinder == currentBaller.theOtherTeam.GKBaller || lastDefinder == currentBaller || (lastDefinder && lastDefinder.team == currentBaller.team))
        {
            // Stops at once, before any animation, when the target is the other team's goalkeeper,
            // the tackler itself or a teammate.
            yield break;
        }

        var lastHoldingBaller = lastDefinder;

        // 做假动作
        if (lastHoldingBaller == null || (lastHoldingBaller.disBetweenTwoPoints(lastHoldingBaller.transform.position, currentBaller.transform.position) > 3.5f))
        {
            //以下代码前移了位置, 用非动画脚去铲球
            Vector3 ballPosition = football.transform.position;
            // No target, or one more than 3.5 units away: the tackler only faces the ball and
            // slides without contact.
            currentBaller.TurnToAtOnce(ballPosition);

            // Zeroing the temp velocity and turning on skill root motion lets the clip move the
            // baller; stopThisAi undoes both.
            currentBaller.setTempVelocity(Vector3.zero, 0, 0);
            currentBaller.useRootMotionBySkill = true;

            //play 侧铲动画
            string slideAnimName;
            // InverseTransformPoint puts the ball in the tackler's local space, so x >= 0 (ball to
            // the right or straight ahead) picks SkillTackleL.
            if (currentBaller.transform.InverseTransformPoint(football.transform.position).x >= 0)
            {
                slideAnimName = SkillTackleL;
            }
            else
            {
                slideAnimName = SkillTackleR;
            }

            currentBaller.animator.Play(slideAnimName, 0, 0f);
            // Update(0) applies the Play at once, so the new state is active before the hooks
            // below run.
            currentBaller.animator.Update(0);
            //动画执行前
            onAnimationExecuting(currentBaller);
            //动画执行前
            onBeforeRealExecute(currentBaller, null);

            //消耗体力
            ConsumeEnergy(lastHoldingBaller, currentBaller);
            // Waits 1.1815556 s, the same wait as the out-of-reach SkillTackleR branch, counted
            // with CMM.current.deltaTime.
            float fakeTimer = 0;
            float lenght = 1.1815556f;
            while (fakeTimer < lenght)
            {
                fakeTimer += CMM.current.deltaTime;
                yield return mms;
            }

            stopThisAi(currentBaller);
            yield break;
        }


        //选择持球人,两只脚去铲对方
        bool slideStealSuccess = true;
        // Used as a distance: a target more than 2 units away clears slideStealSuccess. This
        // changes only the clip and wait time, because the result sent to doSideTackle still comes
        // from trackPer.
        float timeOutSkillGrab = 2;
        float lastHoldingBallerAnimWaitTime = 0;
        if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastDefinder_.transform.position) > timeOutSkillGrab)
        {
            slideStealSuccess = false;
        }

        //记录最后抢偷的球员
        lastHoldingBaller.lastGrabOrSlideBaller = currentBaller;

        //铲球被动技能的优先级比铲球成功率高, 根据需求进行更改
        doPassiveSkill(currentBaller, lastHoldingBaller);

        // Aims at the target's position, led 0.6 units along its movement when the unit velocities
        // have a dot above -0.5, an angle under 120 degrees. If either body is still, normalized
        // gives zero, the dot is 0 and the lead adds nothing.
        Vector3 targetPosition = lastHoldingBaller.transform.position;

        //速度点乘 大于-0.5dot是 15-165度 (转身角很小) , 其性质是 边与动量的相切面点乘, 小于0是反身, 大于0是同向
        if (Vector3.Dot(currentBaller.GetComponent<Rigidbody>().velocity.normalized, lastHoldingBaller.GetComponent<Rigidbody>().velocity.normalized) > -0.5)
        {
            //预测目标铲球
            targetPosition = lastHoldingBaller.transform.position + lastHoldingBaller.GetComponent<Rigidbody>().velocity.normalized * 0.6f;
        }

        currentBaller.TurnToAtOnce(targetPosition);


        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.useRootMotionBySkill = true;

        //犯规
        if (lastHoldingBaller.data.forcefoulPer > 0 && !currentBaller.team.isHasYellowCard(currentBaller))
        {
            // forcefoulPer works as a percent, because integer Range(0,100) gives 0..99, so 30
            // means a 30% forced foul that ends the tackle before any clip. The roll is skipped
            // when isHasYellowCard reports the tackler.
            if (UnityEngine.Random.Range(0, 100) < lastHoldingBaller.data.forcefoulPer)
            {
                PRIVORACoreGameManager.current.foul(currentBaller, lastHoldingBaller, false, true);
                stopThisAi(currentBaller);
                yield break;
            }
        }
        // Integer Range(1,100) gives 1..99; it is the roll fed to the manager's success formula.
        int randNum = UnityEngine.Random.Range(1, 100);
        bool trackPer = SideTackleSuccessRate(currentBaller, lastDefinder_, true, randNum);

        // In Guide and YoungCup matches teamB's tackles are set to miss here, though the
        // isQianDuanToChanQiu roll further down can still set trackPer back to true.
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Guide || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
        {
            if (currentBaller.team == PRIVORACoreGameManager.current.teamB)
            {
                trackPer = false;
            }
        }

        // Any remaining forbid-steal time on the target, or any of the three listed target skills,
        // also forces a miss.
        if (lastHoldingBaller.skillDribblingAIForbitStealTime > 0)
        {
            trackPer = false;
        }
        if (lastHoldingBaller.isSkillKuangFeng() || lastHoldingBaller.isSkillXiaDiKuangFeng() || lastHoldingBaller.isSkillXingYunLiuShui())
        {
            trackPer = false;
        }
        //梅西技能, 一定概率触发buff
        if (lastHoldingBaller.isSkillMessiLighting() && UnityEngine.Random.Range(1, 100) < 50)
        {
            // With isSkillMessiLighting, a 1..99 roll below 50 (49 of 99 values) shows effect 2241
            // on the tackler and calls addBuffDelay for the pair.
            PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
            //延长被动技能时间
            PRIVORACoreGameManager.current.addBuffDelay(lastHoldingBaller, currentBaller);
        }
        // The roll runs 0.01..0.99, so a FaultRate of 0.2 is hit by rolls 0.01 to 0.19;
        // doSideTackle turns a hit on a successful tackle into a foul.
        bool isFaultRate = (UnityEngine.Random.Range(1, 100) / 100f) < FaultRate(currentBaller, lastDefinder_, targetPosition);

        string clip;
        // A target on the tackler's right or ahead picks the Left clips, the other side the Right
        // ones. A successful roll waits 1 s, a failed one 1.73 s, and an out-of-reach tackle plays
        // SkillTackleR for 1.1815556 s.
        if (currentBaller.transform.InverseTransformPoint(lastHoldingBaller.transform.position).x >= 0)
        {
            if (slideStealSuccess)
            {

                if (trackPer)
                {
                    lastHoldingBallerAnimWaitTime = 1;
                    clip = SlideTackleNearLeftSucess;
                }
                else
                {
                    lastHoldingBallerAnimWaitTime = 1.73f;
                    clip = SlideTackleNearLeftFail;
                }
            }
            else
            {
                lastHoldingBallerAnimWaitTime = 1.1815556f;
                clip = SkillTackleR;
            }
        }
        else
        {
            if (slideStealSuccess)
            {
                if (trackPer)
                {
                    lastHoldingBallerAnimWaitTime = 1;
                    clip = SlideTackleNearRightSucess;
                }
                else
                {
                    lastHoldingBallerAnimWaitTime = 1.73f;
                    clip = SlideTackleNearRightFail;
                }
            }
            else
            {
                lastHoldingBallerAnimWaitTime = 1.1815556f;
                clip = SkillTackleR;
            }
        }

        //玩家方向
        Vector3 clientDir = currentBaller.transform.position;

        currentBaller.animator.Play(clip, 0, 0f);
        currentBaller.animator.Update(0);
        onAnimationExecuting(currentBaller);
        //动画执行前
        onBeforeRealExecute(currentBaller, null);

        //消耗体力
        ConsumeEnergy(lastHoldingBaller, currentBaller);

        // Length of the animTarget offset, 1 in both cases: animTarget is one unit from the
        // tackler toward targetPosition, with the direction measured from clientDir, the position
        // taken before the clip was played.
        float duration = 1;
        if (slideStealSuccess)
        {
            duration = 1;
        }

        //铲球方向角度
        Vector3 animTarget = (currentBaller.transform.position + (targetPosition - clientDir).normalized * duration);

        // isQianDuanToChanQiu gives a separate roll in which Range(0,100) below
        // data.trackSuccesRate forces success and clears the fault, overriding every earlier veto;
        // for example a rate of 40 succeeds on 0..39.
        if (currentBaller.isQianDuanToChanQiu())
        {
            int randnum = UnityEngine.Random.Range(0, 100);
            float selffailper = currentBaller.data.trackSuccesRate;
            Debug.Log("<color=yellow>铲球成功率:" + selffailper + " 随机数:" + randnum + "</color>");

            if (randnum < selffailper)
            {
                Debug.Log("<color=cyan>铲球成功</color>");
                trackPer = true;
                isFaultRate = false;
            }
        }
        // skillIngore true lets the fault roll turn into a foul; isSkill false makes the
        // defender's fall animation a coin flip.
        doSideTackle(currentBaller, lastHoldingBaller, trackPer, isFaultRate, animTarget, true, false);

        // Holds the AI until the chosen clip time has passed in CMM time, then restores movement.
        float timer = 0;
        while (timer < lastHoldingBallerAnimWaitTime)
        {
            timer += CMM.current.deltaTime;
            yield return mms;
        }

        stopThisAi(currentBaller);
        yield break;
    }

    //铲球
    protected void doSideTackle(PRIVORABaller currentBaller, PRIVORABaller defender, bool slideStealSuccess, bool slideStealFoulRate, Vector3 ballTarget, bool skillIngore, bool isSkill)
    {
        // Applies a tackle result and does nothing while football.shootStarting is set. A success
        // may hand over the ball, trigger a foul or award the intercept, and a failure plays
        // commentary and triggers passive skills.
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        //射门动画阶段不走死球
        if (!football.shootStarting)
        {
            if (slideStealSuccess)
            {
                // Only when the ball is not flying does the tackler become lastHoldingBaller and
                // the ball collider get turned on.
                if (!PRIVORACoreGameManager.current.isFlying())
                {
                    PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                    football.setColliderEnabled(true);

                }
                //死球动画
                if (isSkill)
                {
                    // Skill tackles always knock the defender down; otherwise Range(0,2) gives 0
                    // or 1, an even choice between falling and staying up.
                    defender.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedFall>(new PRIVORAUnionBallers(currentBaller));
                }
                else if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    defender.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedFall>(new PRIVORAUnionBallers(currentBaller));
                }
                else
                {
                    defender.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedNotFall>(new PRIVORAUnionBallers(currentBaller));
                }

                //不是飞行状态且球在一定范围内  强制持球
                if (!PRIVORACoreGameManager.current.isFlying() && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) <= 2)
                {
                    // Grabs the ball only when it is not flying and within 2 units; otherwise the
                    // tackle still counts but the ball stays loose.
                    currentBaller.grabKickBall(ballTarget);
                }

                //犯规
                if (skillIngore)
                {
                    ///技能无效
                    if (slideStealFoulRate || currentBaller.isSkillAirWithBaller(defender))
                    {
                        // A foul returns before the commentary, passive skill, intercept count and
                        // hardTime change, so a fouled tackle is not counted as an intercept.
                        PRIVORACoreGameManager.current.foul(currentBaller, defender, true, false);
                        return;
                    }
                }

                // Commentary picks clip 1..4 for teamA and 1..2 for teamB, since integer Range
                // excludes its upper bound. Then the defender's passive skill fires, the team's
                // intercept count rises, and hardTime is set to half of HardTimerMin so the
                // defender does not keep sliding.
                if (PRIVORACoreGameManager.current.teamA == currentBaller.team)
                {
                    CMM.current.playCommentary("_31tackle" + UnityEngine.Random.Range(1, 5).ToString(), 1);
                }
                else if (PRIVORACoreGameManager.current.teamB == currentBaller.team)
                {
                    CMM.current.playCommentary("_27by_tackle" + UnityEngine.Random.Range(1, 3).ToString(), 1);
                }
                //被动技能
                defender.tryInvokingPassiveSkill("BreakThroughFailAICondition");

                //统计 当前球员失败后, 国家队统计失败次数
                //防守方成功
                currentBaller.team.teamStatisticData.interceptNumber++;
                //此处设计不合理, 时间效果可叠加, 而且强制去掉时间也不合理, 时间可以用来转身, 转身技能过长  而且没设置下个球的优先级高, 后果可能会导致铲球与截球冲突
                // 此处光是人物停止转身, 还需要将值归零 不然会带着速度滑行
                defender.hardTime = defender.HardTimerMin / 2;

            }
            else
            {
                if (PRIVORACoreGameManager.current.teamA == currentBaller.team)
                {
                    // Failure commentary for teamA plays only when the tackler's z is below -30;
                    // teamB uses clips 1..3.
                    if (currentBaller.transform.position.z < -30)
                        CMM.current.playCommentary("_33defence_bad", 2);
                }
                else if (PRIVORACoreGameManager.current.teamB == currentBaller.team)
                {
                    CMM.current.playCommentary("_26past" + UnityEngine.Random.Range(1, 4).ToString(), 2);
                }
                // A failed tackle fires the tackler's intercept-fail condition and the defender's
                // break-through-success condition.
                currentBaller.tryInvokingPassiveSkill("InterceptFailAfterAICondition");
                defender.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
            }

        }
    }
    /// <summary>
    /// Fires passive-skill conditions before the foul and success rolls; execute calls it right
    /// after recording the tackler on the target.
    /// </summary>
    protected void doPassiveSkill(PRIVORABaller currentBaller, PRIVORABaller defender)
    {

        if (defender.lastCorePersionBaller == null) defender.tryInvokingPassiveSkill("BreakThroughM3Other1AICondition");
        if (defender.theOtherTeam.isInGoalArea(defender.transform.position)) defender.tryInvokingPassiveSkill("InterceptInOtherGoalAreaAICondition");
        currentBaller.tryInvokingPassiveSkill("PRIVORAInterceptOtherBeforeAICondition");
        Vector3 ballerSelfPoss = defender.transform.InverseTransformPoint(currentBaller.transform.position);
        // Atan2(x, z) is the tackler's bearing from the defender's forward axis, so within 60
        // degrees either side counts as a frontal tackle; local (1,0,1) gives 45 degrees.
        if (Mathf.Abs(Mathf.Atan2(ballerSelfPoss.x, ballerSelfPoss.z)) < 60 * Mathf.Deg2Rad)
        {
            //精准狙击评定
            currentBaller.tryInvokingPassiveSkill("InterceptFrontOtherBeforeAICondition");
        }
        //本球员是最后一位后卫, 因为本方守门员不参与主动防守
        if (currentBaller.team.backestBaller == currentBaller && currentBaller != currentBaller.team.GKBaller)
        {
            // Fires only when the tackler is its team's backest baller and not its goalkeeper.
            currentBaller.tryInvokingPassiveSkill("InterceptLastDefinderBeforeAICondition");
        }
    }
    /// <summary>
    /// Pure pass-through; the success formula and how it uses isUseAng and rand live in the game
    /// manager.
    /// </summary>
    protected bool SideTackleSuccessRate(PRIVORABaller currentBaller, PRIVORABaller lastHoldingBaller, bool isUseAng, float rand)
    {
        return PRIVORACoreGameManager.current.SideTackleSuccessRate(currentBaller, lastHoldingBaller, isUseAng, rand);
    }
    /// <summary>
    /// Returns the manager's fault rate, which execute compares with a 0.01..0.99 roll.
    /// </summary>
    protected float FaultRate(PRIVORABaller currentBaller, PRIVORABaller lastHoldingBaller, Vector3 animTarget)
    {
        return PRIVORACoreGameManager.current.FaultRate(currentBaller, lastHoldingBaller, animTarget);
    }

    /// <summary>
    /// Overrides the base cost, charging energy through the game manager for both ballers.
    /// </summary>
    protected override void ConsumeEnergy(PRIVORABaller lastHoldingBaller, PRIVORABaller currentBaller)
    {
        PRIVORACoreGameManager.current.ConsumeEnergy(lastHoldingBaller, currentBaller);
    }
    /// <summary>
    /// Undoes what execute set up by restoring the temp velocity and turning off skill root motion,
    /// without calling the base version.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {

        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.useRootMotionBySkill = false;
    }

    /// <summary>
    /// This method and the three after it call the base versions of the overridden members, so code
    /// outside the class can still reach them.
    /// </summary>
    public bool IFIX_INVOKE_BASE_msf_Implement(PRIVORABaller P0)
    {
        return base.think(P0);
    }

    public IEnumerator IFIX_INVOKE_BASE_msf_ExecuteEnumerator(PRIVORABaller P0)
    {
        return base.execute(P0);
    }

    public void IFIX_INVOKE_BASE_msf_ConsumeEnergy(PRIVORABaller P0, PRIVORABaller P1)
    {
        base.ConsumeEnergy(P0, P1);
    }

    public void IFIX_INVOKE_BASE_msf_StopThisAi(PRIVORABaller P0)
    {
        base.stopThisAi(P0);
    }
}
