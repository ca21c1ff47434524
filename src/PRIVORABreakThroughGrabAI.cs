/*
 * Runs one grab tackle by a defender on the ball holder as a coroutine. It fires the pre-tackle
 * passive skills, turns the defender toward the holder and plays a left or right animation, then
 * waits out the animation's hit time. It then decides whether the holder beats the tackle, suffers
 * a foul or loses the ball, using SideTackleSuccessRate and FaultRate. Last, it waits out the
 * ending time and restores the movement, head IK and root-motion state through stopThisAi. State
 * set on both ballers (hardTime, lastHoldingBaller, passive-skill triggers) is how the outcome
 * reaches the rest of the match.
 */
using System.Collections;
using UnityEngine;
using IFix;

public class PRIVORABreakThroughGrabAI : PRIVORABreakThroughForwardAI
{
    //左滑铲动作名
    protected string L;
    //右滑铲动作名
    protected string R;

    //定义动作进行时的方向
    protected float kickDir_;
    public PRIVORABreakThroughGrabAI()
    {
        // The base constructor runs first, so this adds 0.03 to whatever ratio it set rather than
        // replacing it.
        ratio += 0.03f;
        param = PRIVORAAnimatorParam.BreakThrough;
        type = DFCAIType.ActivateExe;
        twoballers_max_distance = 3;
        L = "GrabL";
        R = "GrabR";
    }

    /// <summary>
    /// Always returns false, so this AI never selects itself through think.
    /// </summary>
    protected override bool think(PRIVORABaller currentBaller)
    {
        return false;
    }

    /// <summary>
    /// One instance is reused for every yield in execute rather than allocating a new one per
    /// frame.
    /// </summary>
    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        // Despite its name, lastDefinder_ is set to the possessing baller, the one being tackled;
        // a match with no possessor ends the AI before any state is changed.
        lastDefinder_ = PRIVORACoreGameManager.current.possessingBaller;
        if (lastDefinder_ == null)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        // Records on the holder which baller last tried to grab or slide against it.
        lastDefinder_.lastGrabOrSlideBaller = currentBaller;
        PRIVORABaller holder = lastDefinder_;
        if (holder.lastCorePersionBaller == null)
        {
            holder.tryInvokingPassiveSkill("BreakThroughM3Other1AICondition");
        }
        if (holder.theOtherTeam.isInGoalArea(holder.transform.position))
        {
            holder.tryInvokingPassiveSkill("InterceptInOtherGoalAreaAICondition");
        }
        currentBaller.tryInvokingPassiveSkill("PRIVORAInterceptOtherBeforeAICondition");
        Vector3 localpos = holder.transform.InverseTransformPoint(currentBaller.transform.position);
        // Atan2(x, z) is the bearing of the interceptor in the holder's local frame, measured from
        // the holder's forward axis; under 60 degrees either side, a 120 degree cone, counts as a
        // frontal challenge.
        if (Mathf.Abs(Mathf.Atan2(localpos.x, localpos.z) * Mathf.Rad2Deg) < 60f)//判断拦截者是否正面拦截
        {
            currentBaller.tryInvokingPassiveSkill("InterceptFrontOtherBeforeAICondition");
        }

        // Only the team's rearmost player triggers this, and a goalkeeper who is rearmost is
        // excluded.
        if (currentBaller.team.backestBaller == currentBaller && currentBaller != currentBaller.team.GKBaller)//最后一名防守球员
        {
            currentBaller.tryInvokingPassiveSkill("InterceptLastDefinderBeforeAICondition");
        }
        isKickWhenExecute = true;
        // This line and the next two change state that stopThisAi restores, so every exit path
        // must go through stopThisAi.
        currentBaller.isHeadIKEnabled = false;
        //攻防方向
        Vector3 animTarget = lastDefinder_.transform.position;
        //防守球员在左边还是右边
        float defenderPos = currentBaller.transform.position.x < holder.transform.position.x ? 1 : -1;
        currentBaller.TurnToAtOnce(animTarget);
        //清空位移
        currentBaller.setTempVelocity(Vector3.zero);
        currentBaller.useRootMotionBySkill = true;
        // -1 (defender at equal or larger x) plays the L animation, 1 plays R.
        string animName = defenderPos == -1 ? L : R;
        currentBaller.animator.Play(animName, 0, 0);
        // Update(0) applies the Play call at once, so the new state is active before the first
        // yield.
        currentBaller.animator.Update(0);
        float time = 0;
        // Uses <= so the loop yields at least once even when hitTime is 0; stopAI is checked each
        // frame so an interrupted tackle ends without resolving.
        while (time <= param.hitTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            time += CMM.current.deltaTime;
            yield return waitForEndOfFrame;
        }
        // While the ball is on a trajectory or a shot is starting, no outcome is resolved and the
        // code falls straight through to the ending wait.
        if (!football.trajectory.enable && !football.shootStarting)
        {
            // A holder using a high-ball skill with the ball at or above its highAltitudeStandards
            // beats the tackle with no roll at all.
            if (holder.isUsingHighBallSkill && football.transform.position.y >= holder.highAltitudeStandards)
            {
                if (PRIVORACoreGameManager.current.teamA == currentBaller.team && currentBaller.transform.position.z < -30f)
                {
                    CMM.current.playCommentary("_33defence_bad", 2);
                }
                if (PRIVORACoreGameManager.current.teamB == currentBaller.team)
                {
                    CMM.current.playCommentary("_26past" + UnityEngine.Random.Range(1, 4).ToString(), 2);
                }
                holder.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
                currentBaller.tryInvokingPassiveSkill("InterceptFailAfterAICondition");
                onAnimationExecuting(currentBaller);
            }
            else
            {
                // Outside both ranges (2.5 to the holder, 3.5 to the ball) nothing is resolved: no
                // passive skills, no foul, no ball change.
                if (Vector3.Distance(currentBaller.transform.position, holder.transform.position) < 2.5f || Vector3.Distance(currentBaller.transform.position, football.transform.position) < 3.5f)
                {
                    int rand1 = PRIVORAMath.Randaom1_101();
                    // The roll is scaled by 1/100 before it is passed on, so a roll of 50 becomes
                    // 0.5.
                    bool isFault = SideTackleSuccessRate(currentBaller, lastDefinder_, true, rand1 / 100f);
                    // In Guide and YoungCup matches a teamB tackle is forced false, which sends it
                    // to the branch where the holder gets past.
                    if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Guide || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
                    {
                        if (currentBaller.team == PRIVORACoreGameManager.current.teamB)
                        {
                            isFault = false;
                        }
                    }
                    if (isFault)
                    {
                        //犯规概率
                        if (PRIVORAMath.Randaom1_101() / 100f < FaultRate(currentBaller, lastDefinder_, animTarget))
                        {
                            int r = PRIVORAMath.Randaom1_101();
                            // Rolls up to 20 pick the falling reaction, 21 to 50 the
                            // tackled-not-fall reaction, and anything higher the blocked-not-fall
                            // reaction.
                            if (r <= 20)
                            {
                                holder.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedFall>(new PRIVORAUnionBallers(currentBaller));
                            }
                            else if (r <= 50)
                            {
                                holder.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingNotFall>(new PRIVORAUnionBallers(currentBaller));
                            }
                            else
                            {
                                holder.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedNotFall>(new PRIVORAUnionBallers(currentBaller));
                            }
                            PRIVORACoreGameManager.current.foul(currentBaller, holder, true);
                        }
                        else if (holder.isUsingHighBallSkill && football.transform.position.y >= holder.highAltitudeStandards)
                        {
                            int chance = PRIVORAMath.Randaom1_101();
                            int r = PRIVORAMath.Randaom1_101();
                            if (r <= 20)
                            {
                                holder.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedFall>(new PRIVORAUnionBallers(currentBaller));
                            }
                            else if (r <= 50)
                            {
                                holder.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingNotFall>(new PRIVORAUnionBallers(currentBaller));
                            }
                            else
                            {
                                holder.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedNotFall>(new PRIVORAUnionBallers(currentBaller));
                            }
                            PRIVORACoreGameManager.current.foul(currentBaller, holder, true);
                        }
                        else
                        {
                            bool canGrab = true;
                            //铲球后的球员拿球出现问题
                            if (!(holder.currentExeAI != null && holder.data.skills[0].currentExeBehavior != null &&
                                holder.data.skills[0].currentExeBehavior.behavior != null && holder.currentExeAI.GetType().FullName.Equals(
                                    holder.data.skills[0].currentExeBehavior.behavior.className)
                                    && holder.data.skills[0].skillType == 4))
                            {
                                // With the collider disabled canGrab stays true; with it enabled
                                // the grab needs the ball below 0.5 high, moving under 3, and
                                // within 1 of both the holder and the defender.
                                if (football.GetComponent<Collider>().enabled)
                                {
                                    canGrab = false;
                                    if (football.GetComponent<Collider>().enabled)
                                    {
                                        if(football.transform.position.y < 0.5f)
                                        {
                                            Vector3 velocity = football.GetComponent<Rigidbody>().velocity;
                                            if (velocity.magnitude < 3f && currentBaller.disBetweenTwoPoints(football.transform.position, holder.transform.position) < 1f
                                                && currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.transform.position) < 1f)
                                            {
                                                canGrab = true;
                                            }
                                        }
                                    }
                                }
                            }
                            if (canGrab)
                            {
                                int rand2 = PRIVORAMath.Randaom1_101();
                                if (rand2 <= 20)
                                {
                                    holder.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedFall>(new PRIVORAUnionBallers(currentBaller));
                                    // Each reaction locks the holder for its own animation's hit
                                    // time plus ending wait, so the stun length follows the
                                    // reaction chosen.
                                    holder.hardTime = PRIVORAAnimatorParam.ByBlockedFall.hitTime + PRIVORAAnimatorParam.ByBlockedFall.waitingTimeWhenEnding;
                                }                    
                                else if (rand2 <= 50)
                                {
                                    holder.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingNotFall>(new PRIVORAUnionBallers(currentBaller));
                                    holder.hardTime = PRIVORAAnimatorParam.ByTacklingNotFall.hitTime + PRIVORAAnimatorParam.ByTacklingNotFall.waitingTimeWhenEnding;
                                }
                                else
                                {
                                    holder.tryInvokingReceiveAI<PRIVORAByBreakThroughBlockedNotFall>(new PRIVORAUnionBallers(currentBaller));
                                    holder.hardTime = PRIVORAAnimatorParam.ByBlockedNotFall.hitTime + PRIVORAAnimatorParam.ByBlockedNotFall.waitingTimeWhenEnding;
                                }
                                // The defender gets no lock and becomes lastHoldingBaller before
                                // the ball is re-enabled and its animator stopped.
                                currentBaller.hardTime = 0;
                                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                                football.setColliderEnabled(true);
                                if (PRIVORACoreGameManager.current.isUseFootBallAnimator)
                                {
                                    PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
                                }
                                if (PRIVORACoreGameManager.current.teamA == currentBaller.team)
                                {
                                    CMM.current.playCommentary("_31tackle" + UnityEngine.Random.Range(1, 5).ToString(), 1);
                                }
                                else if (PRIVORACoreGameManager.current.teamB == currentBaller.team)
                                {
                                    CMM.current.playCommentary("_27by_tackle" + UnityEngine.Random.Range(1, 3).ToString(), 1);
                                }
                                // The ball's rigidbody motion is stopped before grabKickBall sends
                                // it, so no earlier velocity carries into the new kick.
                                football.StopRigibodyMove();
                                //把足球铲起来
                                float d_z = 3;
                                // Forward times 3 in the defender's local space gives a point 3
                                // units in front of it, converted to world space and scaled by the
                                // transform.
                                Vector3 worldPos = currentBaller.transform.TransformPoint(Vector3.forward * d_z);
                                currentBaller.grabKickBall(worldPos);
                                holder.tryInvokingPassiveSkill("BreakThroughFailAICondition");
                                currentBaller.team.teamStatisticData.interceptNumber++;
                            }
                        }
                    }
                    else
                    {
                        if (PRIVORACoreGameManager.current.teamA == currentBaller.team && currentBaller.transform.position.z < -30f)
                        {
                            CMM.current.playCommentary("_33defence_bad", 2);
                        }
                        if (PRIVORACoreGameManager.current.teamB == currentBaller.team)
                        {
                            CMM.current.playCommentary("_26past" + UnityEngine.Random.Range(1, 4).ToString(), 2);
                        }
                        holder.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
                        currentBaller.tryInvokingPassiveSkill("InterceptFailAfterAICondition");
                        onAnimationExecuting(currentBaller);
                        // Losing the challenge leaves the defender locked for HardTimerMin.
                        currentBaller.hardTime = currentBaller.HardTimerMin;
                    }
                }
            }
        }
        time = 0;
        // The ending wait also aborts when the match leaves the Normal state, skipping the
        // onAnimationExecuting call and the aiBreakThrough flag below.
        while (time <= param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            time += CMM.current.deltaTime;
            yield return waitForEndOfFrame;
        }
        onAnimationExecuting(currentBaller);
        stopThisAi(currentBaller);
        // Only a tackle that runs to the end sets aiBreakThrough; every early exit returns before
        // this line.
        currentBaller.aiBreakThrough = true;
    }

    /// <summary>
    /// Undoes the velocity, head IK and root-motion changes made at the start of execute.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.resetTempVelocity();
        currentBaller.isHeadIKEnabled = true;
        currentBaller.useRootMotionBySkill = false;
    }

    protected bool SideTackleSuccessRate(PRIVORABaller currentBaller, PRIVORABaller lastHoldingBaller, bool isUseAng, float rand)
    {
        // Passes straight through to the match manager; execute calls it with isUseAng true and
        // the roll already divided by 100.
        return PRIVORACoreGameManager.current.SideTackleSuccessRate(currentBaller, lastHoldingBaller, isUseAng, rand);
    }

    /// <summary>
    /// 铲中对方的推断
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <param name="lastHoldingBaller"></param>
    /// <param name="animTarget"></param>
    /// <returns></returns>
    protected float FaultRate(PRIVORABaller currentBaller, PRIVORABaller lastHoldingBaller, Vector3 animTarget)
    {
        // Bands on the angle between two vectors toward animTarget, the holder's position when the
        // tackle began: one from the holder's current position, one from the defender's. Angles
        // above 160 give 0.65, above 120 give 0.2, above 30 give 0.15, above 5 give 0.1, otherwise
        // 0.05; the defender's foulPer / 100 is added. Example: 90 degrees with foulPer 10 gives
        // 0.15 + 0.1 = 0.25. Because Vector3.Angle lies in 0 to 180, every angle falls in one
        // band, and the sum can exceed 1.
        float result = 0f;
        float a = 5,
        b = 30,
        c = 120,
        d = 160,
        f = 180;
        float g = 0.05f, h = 0.1f, i = 0.15f, j = 0.2f, k = 0.65f;
        Vector3 holderDir = animTarget - lastHoldingBaller.transform.position;
        Vector3 definderDir = animTarget - currentBaller.transform.position;
        // If the holder has not moved, holderDir is zero and Vector3.Angle returns 0, which lands
        // in the lowest band.
        float angle = Vector3.Angle(holderDir, definderDir);
        if (angle > d && angle <= f)
        {
            result = k;
        }
        else if (angle > c && angle <= d)
        {
            result = j;
        }
        else if (angle > b && angle <= c)
        {
            result = i;
        }
        else if (angle > a && angle <= b)
        {
            result = h;
        }
        else if (angle <= a)
        {
            result = g;
        }
        result += currentBaller.data.foulPer / 100f;
        return result;
    }

    protected void ConsumeEnergy(PRIVORABaller lastHoldingBaller, PRIVORABaller currentBaller)
    {
        // The holder is drained by currentBaller's lastHoldingBallerHP and the defender by its
        // defenderBallerHP, the pair of values setHP stores.
        lastHoldingBaller.consumeEnergy(currentBaller.lastHoldingBallerHP, true);
        currentBaller.consumeEnergy(currentBaller.defenderBallerHP, true);
    }

    public void setHP(float holdingBallerHP, float defenderBallerHP)
    {
        // Values are stored on the PRIVORABaller of this same GameObject, where ConsumeEnergy reads
        // them.
        PRIVORABaller ballr = gameObject.GetComponent<PRIVORABaller>();
        ballr.lastHoldingBallerHP = holdingBallerHP;
        ballr.defenderBallerHP = defenderBallerHP;
    }

    public void setLastHoldingBaller(PRIVORABaller lastHoldingBaller)
    {
        // Stored on the PRIVORABaller of this GameObject, looked up with GetComponent on each
        // call.
        gameObject.GetComponent<PRIVORABaller>().lastHoldingBaller = lastHoldingBaller;
    }

    public void setGrabAnimastion(bool isLeft)
    {
        // Stores the flag on this GameObject's PRIVORABaller; execute chooses L or R from the two
        // players' positions instead.
        gameObject.GetComponent<PRIVORABaller>().isL = isLeft;
    }
}
