/*
 * Runs one steal attempt as a coroutine. It picks a target, gives up on teammates or the opposing
 * keeper, and whiffs toward the ball when the target is over 1 unit from it. Otherwise it fires
 * passive-skill hooks, faces the target and picks a clip by angle, and may end early on a forced
 * foul or a fall. A success roll, overridden by match and skill rules, is applied only if hasDeal
 * finds contact during the hit window. Every path that started an animation ends by resetting
 * through stopThisAi or stopThisAiForFall.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 抢断AI
/// </summary>
public class BreakThroughStealAI : BreakThroughSideTackleAI
{
    protected const string Stealing1L = "Stealing1L";
    protected const string Stealing1R = "Stealing1R";

    protected const string Stealing2L = "Stealing2L";
    protected const string Stealing2R = "Stealing2R";

    /// <summary>
    /// Maximum distance for both the stealer-to-target and target-to-ball checks in the hit window;
    /// serialized so it can be tuned per instance.
    /// </summary>
    [SerializeField]
    private float distanseLimit = 3.5f;
    public BreakThroughStealAI()
    {
        ratio += 0.0231f;
        param = AnimatorParam.Stealing1;
        this.type = AIType.Joystick;
    }


    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;

        // The current possessor is the preferred target; when nobody holds the ball, the block
        // below chooses one.
        lastDefinder_ = CoreGameManager.current.possessingBaller; //抢断拿到球权的球员


        if (lastDefinder_ == null)  //抢断-在抢到球权之前无人拿到球权
        {
            Baller ba1 = CoreGameManager.current.lastPassingBaller;
            Baller ba2 = CoreGameManager.current.lastReceivingBaller;
            if (ba1 == null || ba2 == null)
            {
                //这个时候抢的是一般是对手门将发球的时候
                lastDefinder_ = currentBaller.theOtherTeam.nearestBallerOfBall;
            }
            else
            {
                // Whichever of the last passer and last receiver is nearer the ball becomes the
                // target: a passer 2 from the ball and a receiver 5 away gives the passer, and a
                // tie goes to the receiver.
                float pdis = currentBaller.disBetweenTwoPoints(ba1.transform.position, football.transform.position);
                float rdis = currentBaller.disBetweenTwoPoints(football.transform.position, ba2.transform.position);
                if (pdis < rdis)
                {
                    lastDefinder_ = ba1;
                }
                else
                {
                    lastDefinder_ = ba2;
                }
            }
        }
        //自己人或者门将，不抢
        if (lastDefinder_ == currentBaller.theOtherTeam.GKBaller || lastDefinder_ == currentBaller || lastDefinder_ && lastDefinder_.team == currentBaller.team)
        {
            yield break;
        }

        //添加抢断声音
        if (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)

        {
            string sound = "Audio/steal";
            // Integer Range excludes its upper bound, so the sound is one of steal1 to steal4.
            int index = UnityEngine.Random.Range(1, 5);
            sound += index;
            CMM.current.playSoundEffect(sound);
        }



        Baller lastDefinder = lastDefinder_;

        //球不在对方脚下，朝球的方向空抢
        if (lastDefinder == null || lastDefinder.disBetweenTwoPoints(lastDefinder.transform.position, football.transform.position) > 1f)
        {
            currentBaller.TurnToAtOnce(football.transform.position);
            currentBaller.setTempVelocity(Vector3.zero, 0, 0);
            currentBaller.useRootMotionBySkill = true;
            string missName = currentBaller.transform.InverseTransformPoint(football.transform.position).x >= 0 ? Stealing1R : Stealing1L;
            param = AnimatorParam.Stealing1;
            currentBaller.animator.SetFloat(param.paramName, 0.1f);
            currentBaller.animator.Play(missName, 0, 0f);
            currentBaller.animator.Update(0);
            this.onAnimationExecuting(currentBaller);
            this.onBeforeRealExecute(currentBaller, null);

            // The whiff waits param.hitTime and then param.waitingTimeWhenEnding, adding
            // GM.current.deltaTime once per frame; it has no match-state check.
            float missTime = 0;
            while (missTime < param.hitTime)
            {
                missTime += GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            missTime = 0;
            while (missTime < param.waitingTimeWhenEnding)
            {
                missTime += GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            this.stopThisAi(currentBaller);
            yield break;
        }

        if (lastDefinder != null)
        {
            // Records the stealer on the target, then fires passive-skill conditions before the
            // animation: on the target when it lacks a lastCorePersionBaller or stands in its
            // other team's goal area, and on the stealer unconditionally.
            lastDefinder.lastGrabOrSlideBaller = currentBaller;
            if (lastDefinder.lastCorePersionBaller == null)
            {
                lastDefinder.tryInvokingPassiveSkill("BreakThroughM3Other1AICondition");
            }
            if (lastDefinder.theOtherTeam.isInGoalArea(lastDefinder.transform.position))
            {
                lastDefinder.tryInvokingPassiveSkill("InterceptInOtherGoalAreaAICondition");
            }
            currentBaller.tryInvokingPassiveSkill("InterceptOtherBeforeAICondition");
            Vector3 bbp_ = lastDefinder.transform.InverseTransformPoint(currentBaller.transform.position);

            // Atan2(x, z) is the angle off the target's forward axis, so this fires when the
            // stealer is within 60 degrees of where the target faces: local (1,0,1) gives 45 and
            // fires, while (2,0,1) gives about 63 and does not.
            if (Mathf.Abs(Mathf.Atan2(bbp_.x, bbp_.z)) * Mathf.Rad2Deg < 60f)
            {
                currentBaller.tryInvokingPassiveSkill("InterceptFrontOtherBeforeAICondition");
            }


            if (currentBaller.team.backestBaller == currentBaller && currentBaller != currentBaller.team.GKBaller)
            {
                currentBaller.tryInvokingPassiveSkill("InterceptLastDefinderBeforeAICondition");
            }



        }



        //动画播放前的准备工作

        //强制转向
        if (lastDefinder != null)
        {
            Vector3 t = lastDefinder.transform.position;
            currentBaller.TurnToAtOnce(t);
        }
        currentBaller.setTempVelocity(Vector3.zero, 0, 0); //将速度堪称0
        currentBaller.useRootMotionBySkill = true;
        //执行动画
        Vector3 ldp = currentBaller.transform.InverseTransformPoint(lastDefinder.transform.position);
        // Atan2(z, x) is measured from the stealer's right axis, and Abs folds in the behind side,
        // so 45 to 135 means the target is ahead or behind rather than beside: (0.5,0,2) gives
        // about 76 and Stealing2R, while (2,0,0.5) gives about 14 and Stealing1R.
        float angle = Mathf.Atan2(ldp.z, ldp.x) * Mathf.Rad2Deg;
        angle = Mathf.Abs(angle);
        string animationName;
        //从右边上铲
        if (ldp.x >= 0)
        {
            if (angle > 45 && angle < 135) //上铲
            {
                param = AnimatorParam.Stealing2;
                animationName = Stealing2R;
            }
            else
            {
                param = AnimatorParam.Stealing1;
                animationName = Stealing1R;
            }

        }
        else
        {
            if (angle > 45 && angle < 135) //上铲
            {
                param = AnimatorParam.Stealing2;
                animationName = Stealing2L;
            }
            else
            {
                param = AnimatorParam.Stealing1;
                animationName = Stealing1L;
            }
        }

        // Range(0,100) yields 0 to 99, so a forcefoulPer of 30 fouls on 30 of 100 values, and 100
        // or more always fouls; a stealer who already has a yellow card skips this roll.
        if (lastDefinder.data.forcefoulPer > 0 && !currentBaller.team.isHasYellowCard(currentBaller)
            && UnityEngine.Random.Range(0, 100) < lastDefinder.data.forcefoulPer)
        {
            // Execution ends after the foul, so the rest of the tackle does not run.
            CoreGameManager.current.foul(currentBaller, lastDefinder, false, true);
            this.stopThisAi(currentBaller);
            yield break;
        }

        bool isSuccStealking = false;
        // Integer Range(1,100) gives 1 to 99, so f runs from 0.01 to 0.99: a rate of 0.5 succeeds
        // on 49 of 99 values, a rate above 0.99 always succeeds, and a rate of 0.01 or less never
        // does.
        float f = UnityEngine.Random.Range(1, 100) / 100.0f;
        isSuccStealking = f < StealTackleSuccessRate(currentBaller, lastDefinder);
        // The overrides below run in order and the last assignment wins, so a positive
        // skillDribblingAIForbitStealTime still forces failure after the training case has forced
        // success.
        if (CoreGameManager.currentMatchType == MatchType.Guide
             || CoreGameManager.currentMatchType == MatchType.YoungCup
            )
        {
            if (currentBaller.team == CoreGameManager.current.teamB)
            {
                isSuccStealking = false;
            }


        }

        // For stealer id 90027 in this match state, the result is failure while needGuide(20006)
        // is true and success otherwise.
        if (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter && currentBaller.data.id == 90027)
        {
            if (GM.current.playerClub.needGuide(20006))
            {
                isSuccStealking = false;
            }
            else
            {
                isSuccStealking = true;
            }
        }




        if (lastDefinder.skillDribblingAIForbitStealTime > 0)
        {
            isSuccStealking = false;
        }



        //通常情况下
        if (isSuccStealking == false && lastDefinder.isSkillMessiLighting() && UnityEngine.Random.Range(1, 100) < 50)
        {

            CoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);

            CoreGameManager.current.addBuffDelay(lastDefinder, currentBaller);

            param = AnimatorParam.ByBlockedFall;
            animationName = "ByBlockedFallL";
            currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
            currentBaller.animator.Play(animationName, 0, 0f);
            currentBaller.animator.Update(0);
            float time2 = 0;
            float time3 = param.hitTime + param.waitingTimeWhenEnding;

            while (time2 <= time3)
            {

                if (CoreGameManager.current.matchState != MatchState.Normal)
                {
                    stopThisAiForFall(currentBaller);
                    yield break;
                }
                yield return new WaitForEndOfFrame();
                time2 += GM.current.deltaTime;


            }

            stopThisAiForFall(currentBaller);
            yield break;
        }

        // This check runs after the fall branch, so this skill only forces failure for the normal
        // clip and cannot lead to the fall.
        if ((lastDefinder).isSkillLvYinJingLing())
        {
            isSuccStealking = false;
        }
        currentBaller.animator.SetFloat(param.paramName, 0.1f);
        currentBaller.animator.Play(animationName, 0, 0f);
        currentBaller.animator.Update(0);
        this.onAnimationExecuting(currentBaller);
        this.onBeforeRealExecute(currentBaller, null);
        // Without contact, no energy is spent and neither outcome is applied.
        bool hasDeal = false;
        //等待抢断动作执行结果
        float time = 0;
        while (time < param.hitTime)
        {
            time += GM.current.deltaTime;

            // Because && binds tighter than ||, this holds either when the target has no
            // frontConstration and both distances are within distanseLimit, or whenever it has
            // frontConstration; one such frame is enough.
            if (!lastDefinder.frontConstration && !hasDeal && (Vector3.Distance(currentBaller.transform.position, lastDefinder.transform.position) <= distanseLimit
                && Vector3.Distance(lastDefinder.transform.position, football.transform.position) <= distanseLimit)
                || lastDefinder.frontConstration && !hasDeal)
            {
                hasDeal = true;
            }


            yield return new WaitForEndOfFrame();


        }
        if (isSuccStealking)
        {
            //对方在射门则抢断失败
            if (lastDefinder.skillShootAIForbitStealTime > 0 || lastDefinder.isShootSkillAiExe(lastDefinder) || (lastDefinder != null && lastDefinder.currentExeAI != null
               && (object)lastDefinder.currentExeAI is ShootWhileHoldingAI)
              )
            {
                isSuccStealking = false;
            }
        }


        //执行动画
        if (hasDeal && !football.shootStarting)
        {

            CoreGameManager.current.ConsumeEnergyForSteal(lastDefinder, currentBaller);

            // With this skill the energy cost is applied a second time, with the extra flag set.
            if (currentBaller.isSkillManHuangPower())
            {
                CoreGameManager.current.ConsumeEnergyForSteal(lastDefinder, currentBaller, true);
            }


            if (isSuccStealking)
            {
                //抢断成功 - 有两个反馈ai，只会执行其中一个
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    lastDefinder.tryInvokingReceiveAI<ByBreakThroughTacklingFall>(new UnionBallers(currentBaller));
                }
                else
                {
                    lastDefinder.tryInvokingReceiveAI<ByBreakThroughTacklingNotFall>(new UnionBallers(currentBaller));
                }


                currentBaller.hardTime = 0;
                CoreGameManager.current.lastHoldingBaller = currentBaller; //被抢断者就变成最后一个持球者

                football.setColliderEnabled(true);  //抢断成功后还原球碰撞器
                football.StopRigibodyMove();

                float ff = 3;
                Vector3 ff2 = currentBaller.transform.TransformPoint(Vector3.forward * ff);
                currentBaller.grabKickBall(ff2);

                if (CoreGameManager.current.teamA == currentBaller.team)
                {
                    string st = "CardName/" + currentBaller.baseData.sound;
                    CMM.current.playCommentary(st, 1);
                    CMM.current.playCommentary("_15___", 2);
                    CMM.current.playCommentary("_31tackle" + UnityEngine.Random.Range(1, 5).ToString(), 2);

                }
                else if (CoreGameManager.current.teamB == currentBaller.team)
                {
                    CMM.current.playCommentary("_27by_tackle" + UnityEngine.Random.Range(1, 3).ToString(), 1);

                }
                lastDefinder.tryInvokingPassiveSkill("BreakThroughFailAICondition");
                currentBaller.team.teamStatisticData.interceptNumber++;

                //增加断球球员的硬直
                lastDefinder.hardTime = (float)lastDefinder.HardTimerMin / 2;


                //抢断成功后，有shootStarting标识的话还原
                if (CoreGameManager.current.football.shootStarting)
                {
                    CoreGameManager.current.football.shootStarting = false;
                }



            }
            else
            {
                currentBaller.hardTime = AnimatorParam.StealFall.hitTime;

                // Multiplying z by attackForward.z gives depth along the attack direction: with
                // attackForward.z of 1, a z of -35 gives -35, which is below -30, so the line
                // plays.
                if (CoreGameManager.current.teamA == currentBaller.team && currentBaller.transform.position.z * currentBaller.team.attackForward.z < -30f)
                {
                    CMM.current.playCommentary("_33defence_bad", 2);
                }

                if (CoreGameManager.current.teamB == currentBaller.team)
                {
                    CMM.current.playCommentary("_26past" + UnityEngine.Random.Range(1, 4).ToString(), 2);
                }

                //抢断失败
                lastDefinder.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
                currentBaller.tryInvokingPassiveSkill("InterceptFailAfterAICondition");


            }





        }


        // This final wait is reached by every path that did not return earlier, and it is cut
        // short when the match leaves Normal.
        time = 0;
        while (time < param.waitingTimeWhenEnding)
        {


            if (CoreGameManager.current.matchState != MatchState.Normal)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
            time += GM.current.deltaTime;

        }



        this.stopThisAi(currentBaller);


    }




    //与防守方相关的抢断几率
    protected float StealTackleSuccessRate(Baller currentBaller, Baller lastHoldingBaller)
    {
        return CoreGameManager.current.StealTackleSuccessRate(currentBaller, lastHoldingBaller);
    }



    /// <summary>
    /// 在play动画之前停止此AI，适用于“因为抢断脚部角度原因原地摔倒的情况”
    /// </summary>
    /// <param name="currentBaller"></param>
    void stopThisAiForFall(Baller currentBaller)
    {
        // This differs from stopThisAi only in writing param.endParamValue, rather than -1, to the
        // animator float.
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);

    }

    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, -1f);//解绑param
        currentBaller.resetTempVelocity(0, 0);


        currentBaller.useRootMotionBySkill = false;
    }
}
