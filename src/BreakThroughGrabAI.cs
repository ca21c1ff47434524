/*
 * Performs a grab or side tackle on the current possessor. think always returns false, so the base
 * think path never selects this action. execute fires passive-skill triggers, faces the holder and
 * plays GrabL or GrabR with root motion, then waits until param.hitTime. After that it settles the
 * outcome: against a high-ball skill the holder gets past; when in reach, a success roll against
 * SideTackleSuccessRate is followed by a foul roll against FaultRate, or else a clean tackle that
 * sends the holder into one of three reaction AIs and kicks the ball ahead. It then waits out
 * param.waitingTimeWhenEnding and restores the baller through stopThisAi. The setters at the end
 * write onto the Baller component of this GameObject.
 */
using UnityEngine;
using System.Collections;

public class BreakThroughGrabAI : BreakThroughForwardAI
{
    /// <summary>
    /// Animator state names; execute plays L when the defender's x is equal to or greater than the
    /// holder's x, and R otherwise.
    /// </summary>
    protected string L;
    protected string R;

    protected float kickDir_;

    /// <summary>
    /// The base constructor runs first, so its values are then overridden: ratio becomes 0.6 + 0.03
    /// = 0.63, and the maximum gap is set to 3.
    /// </summary>
    public BreakThroughGrabAI()
        : base()
    {
        ratio += 0.03f;
        param = AnimatorParam.BreakThrough;
        type = AIType.ActivateExe;
        twoballers_max_distance = 3f;
        L = "GrabL";
        R = "GrabR";

    }
    protected override bool think(Baller currentBaller)
    {
        return false;
    }
    protected override IEnumerator execute(Baller currentBaller)
    {
        var football = CoreGameManager.current.football;
        // Targets the current possessor, where the base think uses lastHoldingBaller. With no
        // possessor the action ends at once.
        lastDefinder_ = CoreGameManager.current.possessingBaller;
        if (lastDefinder_ == null)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        lastDefinder_.lastGrabOrSlideBaller = currentBaller;

        var possessBall = lastDefinder_;
        // These passive-skill triggers fire before the animation starts, whatever the later
        // outcome.
        if (possessBall.lastCorePersionBaller == null)
        {
            possessBall.tryInvokingPassiveSkill("BreakThroughM3Other1AICondition");
        }
        if (possessBall.theOtherTeam.isInGoalArea(possessBall.transform.position))
        {
            possessBall.tryInvokingPassiveSkill("InterceptInOtherGoalAreaAICondition");
        }
        //防守队员处于断球的边缘
        currentBaller.tryInvokingPassiveSkill("InterceptOtherBeforeAICondition");
        // Puts the defender in the holder's local space; atan2(x, z) is the angle from the
        // holder's forward. Example: local (1, 0, 1) gives 45°, which is inside the ±60° front
        // cone, so the front trigger fires.
        Vector3 pos = possessBall.transform.InverseTransformPoint(currentBaller.transform.position);
        if (Mathf.Abs(Mathf.Atan2(pos.x, pos.z) * Mathf.Rad2Deg) < 60)
        {
            currentBaller.tryInvokingPassiveSkill("InterceptFrontOtherBeforeAICondition");
        }
        if (currentBaller.team.backestBaller == currentBaller &&
            currentBaller != currentBaller.team.GKBaller)
        {
            currentBaller.tryInvokingPassiveSkill("InterceptLastDefinderBeforeAICondition");
        }

        isKickWhenExecute = true;
        currentBaller.isHeadIKEnabled = false;
        // The holder's position at this moment. FaultRate later uses it as the fixed reference
        // point.
        Vector3 playDir = lastDefinder_.transform.position;
        // sign is 1 when the defender is left of the holder on x; equal x gives -1.
        var sign = currentBaller.transform.position.x < lastDefinder_.transform.position.x ? 1f : -1f;
        currentBaller.TurnToAtOnce(playDir);
        currentBaller.setTempVelocity(Vector3.zero);
        currentBaller.useRootMotionBySkill = true;
        string animatorState = sign == -1f ? L : R;
        // Plays from normalized time 0, and Update(0) applies the new state in the same frame.
        currentBaller.animator.Play(animatorState, 0, 0);
        currentBaller.animator.Update(0);

        float time = 0;
        // Waits for the contact moment; if stopAI is set, the action ends early.
        while (time <= param.hitTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            time += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // The tackle is settled only when the ball is not on a trajectory and no shot is starting;
        // otherwise execute goes straight to the ending wait.
        if (!football.trajectory.enable && !football.shootStarting)
        {
            // A holder using a high-ball skill with the ball at or above its height standard gets
            // past. The commentary depends on the defender's team and, for team A, on the defender
            // being past z = -30.
            if (possessBall.isUsingHighBallSkill && football.transform.position.y >= possessBall.highAltitudeStandards)
            {
                if (CoreGameManager.current.teamA == currentBaller.team && currentBaller.transform.position.z < -30f)
                {
                    CMM.current.playCommentary("_33defence_bad", 2);
                }
                if (CoreGameManager.current.teamB == currentBaller.team)
                {
                    CMM.current.playCommentary("_26past" + UnityEngine.Random.Range(1, 4), 2);
                }
                possessBall.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
                currentBaller.tryInvokingPassiveSkill("InterceptFailAfterAICondition");
                onAnimationExecuting(currentBaller);
            }
            else if (
                 Vector3.Distance(currentBaller.transform.position, possessBall.transform.position) < 2.5f
                || Vector3.Distance(currentBaller.transform.position, football.transform.position) < 3.5f
                )
            {
                // A random draw divided by 100 is compared with the side-tackle rate; a draw below
                // the rate is a success.
                bool isSuccess = ((CCMath.Randaom1_101() / 100f) < SideTackleSuccessRate(currentBaller, lastDefinder_));
                // In Guide and YoungCup matches, team B tackles always fail.
                if (CoreGameManager.currentMatchType == MatchType.Guide || CoreGameManager.currentMatchType == MatchType.YoungCup)
                {

                    if (CoreGameManager.current.teamB == currentBaller.team)
                    {
                        isSuccess = false;
                    }
                }
                if (isSuccess)
                {
                    // A successful tackle can still be a foul when a second draw falls below
                    // FaultRate.
                    if ((CCMath.Randaom1_101() / 100f) < FaultRate(currentBaller, lastDefinder_, playDir))
                    {
                        // Draws up to 20 make the holder fall; up to 50 give a tackle without a
                        // fall; anything higher gives a block without a fall.
                        int random = CCMath.Randaom1_101();

                        if (random <= 20)
                        {
                            possessBall.tryInvokingReceiveAI<ByBreakThroughBlockedFall>(new UnionBallers(currentBaller));
                        }
                        else if (random <= 50)
                        {
                            possessBall.tryInvokingReceiveAI<ByBreakThroughTacklingNotFall>(new UnionBallers(currentBaller));
                        }
                        else
                        {
                            possessBall.tryInvokingReceiveAI<ByBreakThroughBlockedNotFall>(new UnionBallers(currentBaller));
                        }
                        CoreGameManager.current.foul(currentBaller, possessBall, true);
                    }
                    else
                    {
                        // Repeats the high-ball test; in that case a tackle that was not a foul is
                        // also called as one. One draw is consumed before the one used.
                        if (possessBall.isUsingHighBallSkill && football.transform.position.y >= possessBall.highAltitudeStandards)
                        {
                            CCMath.Randaom1_101();
                            int random = CCMath.Randaom1_101();
                            if (random <= 20)
                            {
                                possessBall.tryInvokingReceiveAI<ByBreakThroughBlockedFall>(new UnionBallers(currentBaller));
                            }
                            else if (random <= 50)
                            {
                                possessBall.tryInvokingReceiveAI<ByBreakThroughTacklingNotFall>(new UnionBallers(currentBaller));
                            }
                            else
                            {
                                possessBall.tryInvokingReceiveAI<ByBreakThroughBlockedNotFall>(new UnionBallers(currentBaller));
                            }
                            CoreGameManager.current.foul(currentBaller, possessBall, true);
                        }
                        else
                        {
                            // The skip happens when the holder's running AI class matches the
                            // class named by its first skill's current behavior, and that skill's
                            // type is 4.
                            if (possessBall.currentExeAI != null && possessBall.data.skills[0].currentExeBehavior != null && possessBall.data.skills[0].currentExeBehavior.behavior != null && possessBall.currentExeAI.GetType().FullName.Equals(possessBall.data.skills[0].currentExeBehavior.behavior.className) && possessBall.data.skills[0].skillType == 4)
                            {
                                //像球员用技能等防守过程，不发生撞击断球
                            }
                            else if (football.GetComponent<Collider>().enabled
                                    && football.GetComponent<Collider>().enabled && football.transform.position.y < 0.5f)
                            {
                                Vector3 foodDir = football.GetComponent<Rigidbody>().velocity;
                                // A ball moving slower than 3 and within 1 of both players leads
                                // to no action.
                                if (foodDir.magnitude < 3f && currentBaller.disBetweenTwoPoints(football.transform.position, possessBall.transform.position) < 1f && currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.transform.position) < 1f)
                                {
                                    //防止断球的时候后面还挂着球，现象是约束后面带球，而防守方动画仍为:防守动作，并持续。
                                }
                                else
                                {
                                    // Same three-way split as above. Each branch also gives the
                                    // holder a hard time equal to that reaction's hit time plus
                                    // its ending wait.
                                    int random1 = CCMath.Randaom1_101();
                                    if (random1 <= 20)
                                    {
                                        possessBall.tryInvokingReceiveAI<ByBreakThroughBlockedFall>(new UnionBallers(currentBaller));

                                        possessBall.hardTime = AnimatorParam.ByBlockedFall.hitTime + AnimatorParam.ByBlockedFall.waitingTimeWhenEnding;
                                    }
                                    else if (random1 <= 50)
                                    {
                                        possessBall.tryInvokingReceiveAI<ByBreakThroughTacklingNotFall>(new UnionBallers(currentBaller));

                                        possessBall.hardTime = AnimatorParam.ByTacklingNotFall.hitTime + AnimatorParam.ByTacklingNotFall.waitingTimeWhenEnding;
                                    }
                                    else
                                    {
                                        possessBall.tryInvokingReceiveAI<ByBreakThroughBlockedNotFall>(new UnionBallers(currentBaller));

                                        possessBall.hardTime = AnimatorParam.ByBlockedNotFall.hitTime + AnimatorParam.ByBlockedNotFall.waitingTimeWhenEnding;
                                    }
                                    // The defender becomes the last holder, and its hard time is
                                    // cleared so it can act on the ball at once.
                                    currentBaller.hardTime = 0f;
                                    CoreGameManager.current.lastHoldingBaller = currentBaller;

                                    // Turns the ball collider back on and stops any ball animator
                                    // before the kick, so the ball moves by physics.
                                    football.setColliderEnabled(true);
                                    if (CoreGameManager.current.isUseFootBallAnimator)
                                    {
                                        CoreGameManager.current.footBallAnimatorController.stopAnimator();
                                    }

                                    if (CoreGameManager.current.teamA == currentBaller.team)
                                    {
                                        CMM.current.playCommentary("_31tackle" + UnityEngine.Random.Range(1, 5), 1);
                                    }
                                    else if (CoreGameManager.current.teamB == currentBaller.team)
                                    {
                                        CMM.current.playCommentary("_27by_tackle" + UnityEngine.Random.Range(1, 3), 1);
                                    }

                                    // Stops the ball, then kicks it toward a point 3 units ahead
                                    // along the defender's facing.
                                    football.StopRigibodyMove();
                                    float force = 3;
                                    Vector3 p = currentBaller.transform.TransformPoint(Vector3.forward * force);
                                    currentBaller.grabKickBall(p);
                                    possessBall.tryInvokingPassiveSkill("BreakThroughFailAICondition");
                                    currentBaller.team.teamStatisticData.interceptNumber++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Failed roll: the holder gets past, and the defender gets the minimum hard
                    // time.
                    if (CoreGameManager.current.teamA == currentBaller.team && currentBaller.transform.position.z < -30f)
                    {
                        CMM.current.playCommentary("_33defence_bad", 2);
                    }
                    if (CoreGameManager.current.teamB == currentBaller.team)
                    {
                        CMM.current.playCommentary("_26past" + UnityEngine.Random.Range(1, 4), 2);
                    }
                    possessBall.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
                    currentBaller.tryInvokingPassiveSkill("InterceptFailAfterAICondition");
                    onAnimationExecuting(currentBaller);
                    currentBaller.hardTime = currentBaller.HardTimerMin;
                }
            }

        }
        // The ending wait restarts from 0, and it aborts if the match leaves the Normal state.
        time = 0;
        while (time <= param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI || CoreGameManager.current.matchState != MatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            time += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // aiBreakThrough is set only when the run completes normally.
        onAnimationExecuting(currentBaller);
        stopThisAi(currentBaller);
        currentBaller.aiBreakThrough = true;
    }
    /// <summary>
    /// Does not call the base version, so the body collider and isFollowDefense are left unchanged.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.useRootMotionBySkill = false;
    }
    /// <summary>
    /// Passes true as the third argument to the match manager's rate.
    /// </summary>
    protected float SideTackleSuccessRate(Baller currentBaller, Baller lastHoldingBaller)
    {
        return CoreGameManager.current.SideTackleSuccessRate(currentBaller, lastHoldingBaller, true);
    }
    /// <summary>
    /// Takes the angle between holder→target and defender→target, where the target is the holder's
    /// earlier position. Bands: ≤5° gives 0.05, 5–30° gives 0.1, 30–120° gives 0.15, 120–160° gives
    /// 0.2, and 160–180° gives 0.65, plus foulPer / 100. Example: 90° with foulPer 10 gives 0.25. A
    /// holder that has not moved gives a zero vector; Vector3.Angle returns 0 for it, so the rate
    /// is 0.05.
    /// </summary>
    protected float FaultRate(Baller currentBaller, Baller lastHoldingBaller, Vector3 animTarget)
    {
        float ratio = 0;
        float distance1 = 5;
        float distance2 = 30;
        float distance3 = 120;
        float distance4 = 160;
        float distance5 = 180;

        float ratio1 = 0.05f;
        float ratio2 = 0.1f;
        float ratio3 = 0.15f;
        float ratio4 = 0.2f;
        float ratio5 = 0.65f;
        Vector3 holderToTarget = animTarget - lastHoldingBaller.transform.position;
        Vector3 currentToTarget = animTarget - currentBaller.transform.position;
        float angle = Vector3.Angle(holderToTarget, currentToTarget);

        if (angle > distance4 && angle <= distance5)
        {
            ratio = ratio5;
        }
        else if (angle > distance3 && angle <= distance4)
        {
            ratio = ratio4;
        }
        else if (angle > distance2 && angle <= distance3)
        {
            ratio = ratio3;
        }
        else if (angle > distance1 && angle <= distance2)
        {
            ratio = ratio2;
        }
        else if (angle <= distance1)
        {
            ratio = ratio1;
        }
        ratio += (float)(currentBaller.data.foulPer)/100f;
        return ratio;
    }
    /// <summary>
    /// Hides the base formula. It drains both players by HP amounts stored on currentBaller, which
    /// setHP writes.
    /// </summary>
    protected void ConsumeEnergy(Baller lastHoldingBaller, Baller currentBaller)
    {
        lastHoldingBaller.consumeEnergy(currentBaller.lastHoldingBallerHP, true);
        currentBaller.consumeEnergy(currentBaller.defenderBallerHP, true);
    }

    /// <summary>
    /// Writes onto this GameObject's Baller, which ConsumeEnergy reads when that Baller is passed
    /// as currentBaller.
    /// </summary>
    public void setHP(float holdingBallerHP, float defenderBallerHP)
    {
        Baller baller = gameObject.GetComponent<Baller>();
        baller.lastHoldingBallerHP = holdingBallerHP;
        baller.defenderBallerHP = defenderBallerHP;
    }
    public void setLastHoldingBaller(Baller lastHoldingBaller)
    {
        Baller baller = gameObject.GetComponent<Baller>();
        baller.lastHoldingBaller = lastHoldingBaller;
    }
    /// <summary>
    /// Stores the left/right choice on the Baller; execute picks its state from positions, not from
    /// this flag.
    /// </summary>
    public void setGrabAnimastion(bool isLeft)
    {
        Baller baller = gameObject.GetComponent<Baller>();
        baller.isL = isLeft;
    }
}
