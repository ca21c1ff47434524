/*
 * Runs a stealer's tackle attempt as a coroutine. It picks which opponent to challenge and plays a
 * steal clip. It then decides, by chance plus many skill, match-type and guide overrides, whether
 * the ball changes hands, and waits out a recovery period. The target is kept in the inherited
 * lastDefinder_ field and copied to the local definder; a missing target, or one far from the
 * ball, only gets a whiff animation. The outcome flag missed passes through a fixed chain of
 * overrides before and after the hit window, and the order matters because the lightning-fall
 * check and the success count read it midway. Every exit after root motion is switched on restores
 * the baller through stopThisAi or stopThisAiForFall.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 抢断AI
/// </summary>
public class PRIVORABreakThroughStealAI : PRIVORABreakThroughSideTackleAI
{
    /// <summary>
    /// Animator state names: the 1 or 2 variant follows the target's angle to the stealer, and L or
    /// R follows the side the target is on.
    /// </summary>
    protected const string Stealing1L = "Stealing1L";
    protected const string Stealing1R = "Stealing1R";
    protected const string Stealing2L = "Stealing2L";
    protected const string Stealing2R = "Stealing2R";
    /// <summary>
    /// 铲球或抢断距离限制
    /// </summary>
    [SerializeField] private float distanseLimit = 3.5f;

    /// <summary>
    /// The Stealing1 default is replaced on each attempt in execute, so stopThisAi always acts on
    /// whichever param was chosen last.
    /// </summary>
    public PRIVORABreakThroughStealAI()
    {
        ratio += 0.0231f;
        param = PRIVORAAnimatorParam.Stealing1;

        type = DFCAIType.Joystick;
    }

    protected override bool think(PRIVORABaller currentBaller)
    {
        return false;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Random.Range(0, 100) gives 0 to 99, so 5 of 100 draws (5%) leave here with
        // stealThinkSideTackleOK set and no animation played.
        if ((Random.Range(0, 100) < 5))
        {
            //直接进入失败逻辑
            currentBaller.stealThinkSideTackleOK = true;
            yield break;
        }

        // Same flag and early exit as above, taken whenever isQianDuanToChanQiu reports true.
        if (currentBaller.isQianDuanToChanQiu())
        {
            Debug.Log("<color=yellow>抢断变铲球</color>");
            currentBaller.stealThinkSideTackleOK = true;
            yield break;
        }

        var football = PRIVORACoreGameManager.current.football;
        lastDefinder_ = PRIVORACoreGameManager.current.possessingBaller; // 先找拥有者
        // With no possessor, the target is the passer or the receiver, whichever is closer to the
        // ball: a passer 4 units away and a receiver 6 away picks the passer, and a tie picks the
        // receiver.
        if (lastDefinder_ == null)
        {
            //尝试找传球者和接球者之间最近的人判断为防守者
            var passing = PRIVORACoreGameManager.current.lastPassingBaller;
            var receiving = PRIVORACoreGameManager.current.lastReceivingBaller;

            // If either end of the last pass is unknown, fall back to the opponent nearest the
            // ball.
            if (passing == null || receiving == null)
            {
                lastDefinder_ = currentBaller.theOtherTeam.nearestBallerOfBall;
            }
            else
            {
                var distance1 = currentBaller.disBetweenTwoPoints(passing.transform.position
                    , football.transform.position);
                var distance2 = currentBaller.disBetweenTwoPoints(football.transform.position
                    , receiving.transform.position);

                if (distance1 < distance2)
                {
                    lastDefinder_ = passing;
                }
                else
                {
                    lastDefinder_ = receiving;
                }
            }
        }

        // Stops without any animation if the target is the opposing keeper, the stealer itself or
        // a teammate; a null target gets past this check unless the opposing GKBaller is also
        // null.
        if (lastDefinder_ == currentBaller.theOtherTeam.GKBaller || lastDefinder_ == currentBaller
            || (lastDefinder_ && (lastDefinder_.team == currentBaller.team)))
        {
            yield break;
        }

        //抢断声音
        if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB)
        {
            // The steal sound plays only in auto-play or when the stealer is on teamB;
            // Random.Range(1, 5) yields 1 to 4, giving the paths Audio/steal1 to Audio/steal4.
            var stealClip = "Audio/steal";
            var clipNumber = Random.Range(1, 5);
            stealClip += clipNumber;
            CMM.current.playSoundEffect(stealClip);
        }

        // From here on definder and lastDefinder_ refer to the same baller.
        var definder = lastDefinder_;
        // A missing target, or one more than 1 unit from the ball, gets a whiff: the stealer turns
        // to the ball and plays Stealing1, with no contest, no stats and no skill triggers.
        if (definder == null
            || (definder != null && definder.disBetweenTwoPoints(definder.transform.position, football.transform.position) > 1f))
        {
            Vector3 targetPos = football.transform.position;
            currentBaller.TurnToAtOnce(targetPos);
            currentBaller.setTempVelocity(Vector3.zero, 0, 0);
            currentBaller.useRootMotionBySkill = true;
            string stealState;
            Vector3 footballLocalPosition = currentBaller.transform.InverseTransformPoint(football.transform.position);
            // A ball at or to the right of the stealer's forward axis (local x >= 0) picks the R
            // clip.
            if (footballLocalPosition.x >= 0)
            {
                stealState = Stealing1R;
            }
            else
            {
                stealState = Stealing1L;
            }

            param = PRIVORAAnimatorParam.Stealing1;

            currentBaller.animator.SetFloat(param.paramName, 0.1f);
            currentBaller.animator.Play(stealState, 0, 0);
            currentBaller.animator.Update(0); // 立刻更新一次动画状态
            onAnimationExecuting(currentBaller);

            onBeforeRealExecute(currentBaller, null);

            // Waits hitTime and then waitingTimeWhenEnding, adding CMM's deltaTime once per mms
            // yield; unlike the main recovery loop, a change of match state does not cut this
            // short.
            float deltaTime = 0;
            while (deltaTime < param.hitTime)
            {
                deltaTime += CMM.current.deltaTime;
                yield return mms;
            }

            deltaTime = 0;
            while (deltaTime < param.waitingTimeWhenEnding)
            {
                deltaTime += CMM.current.deltaTime;
                yield return mms;
            }

            stopThisAi(currentBaller);
            yield break;
        }
        lastDefinder_.lastGrabOrSlideBaller = currentBaller; //保证抢断别被人抢断
        // The concatenation gives the condition name BreakThroughM3Other1AICondition, which fires
        // only while the target's lastCorePersionBaller is unset.
        if (lastDefinder_.lastCorePersionBaller == null)
        {
            lastDefinder_.tryInvokingPassiveSkill("BreakThroughM" + 3 + "Other1AICondition");
        }

        if (lastDefinder_.theOtherTeam.isInGoalArea(lastDefinder_.transform.position))
        {
            lastDefinder_.tryInvokingPassiveSkill("InterceptInOtherGoalAreaAICondition");
        }

        currentBaller.tryInvokingPassiveSkill("PRIVORAInterceptOtherBeforeAICondition");
        var ballerInLocalPosition = lastDefinder_.transform.InverseTransformPoint(currentBaller.transform.position);
        // Atan2(x, z) is the stealer's angle off the target's forward axis; under 60 degrees
        // either side means the stealer comes from a 120-degree cone in front of the target.
        if (Mathf.Abs(Mathf.Atan2(ballerInLocalPosition.x, ballerInLocalPosition.z) * Mathf.Rad2Deg) < 60)
        {
            currentBaller.tryInvokingPassiveSkill("InterceptFrontOtherBeforeAICondition");
        }

        // Only the team's backmost outfield player triggers this.
        if (currentBaller.team.backestBaller == currentBaller && currentBaller != currentBaller.team.GKBaller)
        {
            currentBaller.tryInvokingPassiveSkill("InterceptLastDefinderBeforeAICondition");
        }

        Vector3 target = lastDefinder_.transform.position;
        currentBaller.TurnToAtOnce(target);
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.useRootMotionBySkill = true;

        Vector3 ballerPosition = currentBaller.transform.InverseTransformPoint(lastDefinder_.transform.position);
        // Atan2(z, x) measures from the stealer's right axis, so 45 to 135 degrees means the
        // target lies more ahead or behind than sideways and picks Stealing2. For example, local
        // (1, 3) gives 71.6 degrees and Stealing2R, while (3, 1) gives 18.4 degrees and
        // Stealing1R.
        float degree = Mathf.Atan2(ballerPosition.z, ballerPosition.x) * Mathf.Rad2Deg;
        degree = Mathf.Abs(degree);
        string stateName;
        if (ballerPosition.x >= 0)
        {
            if (degree > 45 && degree < 135)
            {
                param = PRIVORAAnimatorParam.Stealing2;
                stateName = Stealing2R;
            }
            else
            {
                param = PRIVORAAnimatorParam.Stealing1;
                stateName = Stealing1R;
            }
        }
        else
        {
            if (degree > 45 && degree < 135)
            {
                param = PRIVORAAnimatorParam.Stealing2;
                stateName = Stealing2L;
            }
            else
            {
                param = PRIVORAAnimatorParam.Stealing1;
                stateName = Stealing1L;
            }
        }

        // A forced foul only fires if the stealer has no yellow card; the coroutine ends after
        // stopThisAi here.
        if (lastDefinder_.data.forcefoulPer > 0)
        {
            if (!currentBaller.team.isHasYellowCard(currentBaller)
                && Random.Range(0, 100) < lastDefinder_.data.forcefoulPer)
            {
                PRIVORACoreGameManager.current.foul(currentBaller, lastDefinder_, false, true);
                stopThisAi(currentBaller);
                yield break;
            }
        }
        bool missed = false;
        // Draws 0.01 to 0.99 in steps of 0.01, and missed becomes true when the draw is below the
        // success rate. With a rate of 0.4, 39 of 99 draws give true, and true is the outcome that
        // takes the ball further down.
        float random = Random.Range(1, 100) / 100f;
        missed = random < StealTackleSuccessRate(currentBaller, lastDefinder_);             
        //引导比赛
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Guide|| PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
        {
            if (currentBaller.team == PRIVORACoreGameManager.current.teamB)
            {
                missed = false;
            }
        }
        //训练场
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter&&currentBaller.data.id==90027)
        {
            if (DFCGM.current.PRIVORAPlayerClub.passGuide(20006))
            {
                missed = false;
            }else
            {
                missed = true;
            }
        }

        // A target with skillDribblingAIForbitStealTime running cannot be robbed.
        if (lastDefinder_.skillDribblingAIForbitStealTime > 0)
        {
            missed = false;
        }

        // stealCount counts every attempt that reaches here, while stealSucceed uses missed as it
        // stands now, so the overrides further down do not change it.
        currentBaller.team.stealCount++;
        // Each of these three target skills cancels the steal.
        if (lastDefinder_.isSkillXiaoFeiXiao()
            || lastDefinder_.isSkillKuangFeng()
            || lastDefinder_.isSkillXingYunLiuShui())
        {
            missed = false;
        }
        if (missed)
        {
            currentBaller.team.stealSucceed++;
        }

        currentBaller.lastStealTime = Time.time;
        // Applies only when the steal has already failed: Random.Range(1, 100) gives 1 to 99, so
        // 49 of 99 draws make the stealer fall instead, with a skill effect and a delayed buff on
        // the target.
        if (!missed && lastDefinder_.isSkillMessiLighting() && Random.Range(1, 100) < 50)
        {
            PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
            PRIVORACoreGameManager.current.addBuffDelay(lastDefinder_, currentBaller);
            param = PRIVORAAnimatorParam.ByBlockedFall;
            string lostaState = "ByBlockedFallL";

            currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
            currentBaller.animator.Play(lostaState, 0, 0);
            currentBaller.animator.Update(0); // 立刻更新一次动画状态
            float deltaTimes = 0;
            float allThedeltaTime = param.hitTime + param.waitingTimeWhenEnding;
            // Runs while elapsed time is at most hitTime plus waitingTimeWhenEnding, then ends
            // through stopThisAiForFall, which leaves the param at ByBlockedFall's endParamValue
            // rather than -1.
            while (deltaTimes <= allThedeltaTime)
            {
                if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
                {
                    stopThisAiForFall(currentBaller);
                    yield break;
                }

                yield return mms;
                deltaTimes += CMM.current.deltaTime;
            }
            stopThisAiForFall(currentBaller);
            yield break;
        }
        //抢断到吕因施特战术
        if (lastDefinder_.isSkillLvYinJingLing())
        {
            // This is checked after the fall branch, so this skill cannot send the stealer into
            // the fall above.
            missed = false;
        }
        
        // Plays the clip chosen from the angle earlier, with the animator param starting at 0.1.
        currentBaller.animator.SetFloat(param.paramName, 0.1f);
        currentBaller.animator.Play(stateName, 0, 0);
        currentBaller.animator.Update(0); // 立刻更新一次动画状态
        onAnimationExecuting(currentBaller);

        onBeforeRealExecute(currentBaller, null);

        //攻防变扣条件：攻方将要射门或传球；防方被跑过，现速度慢于攻击者，或截球距离足够近。
        bool shootOrPassing = false;
        float hitDeltaTime = 0;
        // During the hit window the contest latches true once the target has frontConstration, or
        // once both the stealer-to-target and target-to-ball distances are within distanseLimit.
        // With the default 3.5, a stealer 3 units off and a ball 0.5 from the target qualify,
        // while a stealer 4 units off does not.
        while (hitDeltaTime < param.hitTime)
        {
            hitDeltaTime += CMM.current.deltaTime;
            if ((!definder.frontConstration && !shootOrPassing
                 && Vector3.Distance(currentBaller.transform.position, definder.transform.position) <= distanseLimit
                 && Vector3.Distance(definder.transform.position, football.transform.position) <= distanseLimit)
                || (definder.frontConstration && !shootOrPassing))
            {
                shootOrPassing = true;
            }

            yield return mms;
        }

        if (missed)
        {
            // A target that is shooting keeps the ball even after a winning draw: this covers a
            // running shoot-forbid time, an executing shoot skill AI, or
            // PRIVORAShootWhileHoldingAI as its current AI.
            if (definder.skillShootAIForbitStealTime > 0 || definder.isShootSkillAiExe(definder)
                || (definder != null && definder.currentExeAI != null && definder.currentExeAI is PRIVORAShootWhileHoldingAI))
            {
                missed = false;
            }
        }

        //引导比赛
        if(currentBaller.team==PRIVORACoreGameManager.current.teamB
            && DFCGM.current.PRIVORAPlayerClub != null &&
           DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide &&
           !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10401))
        {
            // In an unpassed FetterGuide step 10401 a teamB stealer always enters the contest, and
            // clearing shootStarting keeps the next check from skipping it.
            shootOrPassing = true;
            football.shootStarting = false;
        }
        // There is no contest if the target never came into reach or a shot is already under way;
        // then only the recovery wait below runs.
        if (shootOrPassing && !football.shootStarting)
        {
            bool hunsui = false;
            // The ShaFaGuoDuan skills apply fetter buffs instead of draining energy; hunsui
            // becomes true only when the stealer has both ShaFaGuoDuan3 and ShaFaGuoDuan2.
            if (currentBaller.isSkillShaFaGuoDuan() || currentBaller.isSkillShaFaGuoDuan3())
            {
                if (currentBaller.isSkillShaFaGuoDuan())
                {
                    PRIVORACoreGameManager.current.addFetterBuff(currentBaller, definder, 9010);
                }

                if (currentBaller.isSkillShaFaGuoDuan3())
                {
                    PRIVORACoreGameManager.current.addFetterBuff(currentBaller, definder, 9011);
                    if (currentBaller.isSkillShaFaGuoDuan2())
                    {
                        hunsui = true;
                    }
                }

            }
            else
            {
                // Without those skills, energy is consumed, and ManHuangPower adds a second call
                // with the last argument true.
                PRIVORACoreGameManager.current.ConsumeEnergyForSteal(definder, currentBaller, false);
                if (currentBaller.isSkillManHuangPower())
                {
                    PRIVORACoreGameManager.current.ConsumeEnergyForSteal(definder, currentBaller, true);
                }

            }

            if (currentBaller.team == PRIVORACoreGameManager.current.teamB
                && DFCGM.current.PRIVORAPlayerClub != null &&
                DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide &&
                !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10401))
            {
                // The same guide condition now closes that guide step and forces a winning steal
                // with the fall reaction.
                DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10401);
                missed = true;
                hunsui = true;
            }

            if (missed)
            {
                // Random.Range(0, 2) gives 0 or 1, so the target falls half the time, and hunsui
                // forces the fall.
                var randomNum = Random.Range(0, 2);
                if (hunsui)
                {
                    randomNum = 0;
                }

                if (randomNum == 0)
                {
                    definder.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingFall>(
                        new PRIVORAUnionBallers(currentBaller));
                }
                else
                {
                    definder.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingNotFall>(
                        new PRIVORAUnionBallers(currentBaller));
                }

                // Unless isFlying reports true, the stealer takes the ball at once: its hardTime
                // is cleared, it is recorded as last holder, and the ball's collider is enabled
                // and its motion stopped. The ball is then kicked to a point 3 units ahead along
                // the stealer's forward.
                if (!PRIVORACoreGameManager.current.isFlying())
                {
                    currentBaller.hardTime = 0;
                    PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;

                    football.setColliderEnabled(true);
                    football.StopRigibodyMove();
                    const float sickDistance = 3f;

                    var kickPosition = currentBaller.transform.TransformPoint(Vector3.forward * sickDistance);
                    currentBaller.grabKickBall(kickPosition);
                }

                //播放解说
                if (PRIVORACoreGameManager.current.teamA == currentBaller.team)
                {
                    //头上出现名字
                    currentBaller.playCardName();

                    CMM.current.playCommentary("_15___", 2);
                    // Random.Range(1, 5) picks a suffix from 1 to 4, while the teamB line below
                    // uses Random.Range(1, 3) for 1 or 2.
                    CMM.current.playCommentary("_31tackle" + Random.Range(1, 5), 2);
                }
                else if (PRIVORACoreGameManager.current.teamB == currentBaller.team)
                {
                    //please be patient(解说词太长，中间控制换行 \n)
                    CMM.current.playCommentary(
                        "_27by_tackle" + Random.Range(1, 3), 1);
                }
                definder.tryInvokingPassiveSkill("BreakThroughFailAICondition");
                currentBaller.team.teamStatisticData.interceptNumber++;
                // The robbed target is held for half of its HardTimerMin.
                definder.hardTime = definder.HardTimerMin / 2;

                if (PRIVORACoreGameManager.current.football.shootStarting)
                {
                    PRIVORACoreGameManager.current.football.shootStarting = false;
                }
            }
            else
            {
                // On a lost contest the stealer is held for StealFall's hitTime.
                currentBaller.hardTime = PRIVORAAnimatorParam.StealFall.hitTime;

                // Multiplying by attackForward.z makes the test work for either end: with
                // attackForward.z at 1 and z at -35, the product -35 is below -30, so the line
                // plays for a stealer far back along its attack direction.
                if (PRIVORACoreGameManager.current.teamA == currentBaller.team
                    && currentBaller.transform.position.z * currentBaller.team.attackForward.z < -30)
                {
                    CMM.current.playCommentary("_33defence_bad", 2);
                }
                // Random.Range(1, 4) picks a suffix from 1 to 3.
                if (PRIVORACoreGameManager.current.teamB == currentBaller.team)
                {
                    //please be patient(解说词太长，中间控制换行 \n)
                    CMM.current.playCommentary("_26past" + Random.Range(1, 4), 2);
                }
                definder.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
                currentBaller.tryInvokingPassiveSkill("InterceptFailAfterAICondition");
            }
        }

        // Recovery wait after the contest; a match state other than Normal ends it early, and both
        // exits reset through stopThisAi.
        float deltaTime1 = 0;
        while (deltaTime1 < param.waitingTimeWhenEnding)
        {
            if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;                
            }

            yield return mms;
            deltaTime1 += CMM.current.deltaTime;
        }
        stopThisAi(currentBaller);
            
    }

    /// <summary>
    /// Delegates to the core manager, passing the target baller as the second argument.
    /// </summary>
    protected float StealTackleSuccessRate(PRIVORABaller currentBaller, PRIVORABaller lastHoldingBaller)
    {
        return PRIVORACoreGameManager.current.StealTackleSuccessRate(currentBaller, lastHoldingBaller);
    }

    /// <summary>
    /// Used only by the lightning-fall branch: it restores velocity and root motion and sets the
    /// param to its endParamValue, and unlike stopThisAi it does not write -1.
    /// </summary>
    private void stopThisAiForFall(PRIVORABaller currentBaller)
    {
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
    }

    /// <summary>
    /// Shared exit for the whiff, forced-foul and contest paths: it writes -1 to whichever param
    /// was chosen last, then restores velocity and root motion.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, -1);
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.useRootMotionBySkill = false;
    }
}
