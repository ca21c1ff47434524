/*
 * Runs a pass skill. think returns false. The execute coroutine takes its receiver from the team's
 * thinkScalpelNextBaller and acts only while the current baller still possesses the ball. It pulls
 * the ball down toward the ground and walks the baller onto it, then plays a left or right kick
 * animation. After hitTime it passes to a point beyond the receiver toward the opposing goal,
 * waits again, and restores the baller through stopThisAi. nextBaller_ and param are fields shared
 * across these steps; stopThisAi reads param and clears nextBaller_. findNextBaller is a separate
 * receiver search that writes the same nextBaller_ field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using DG.Tweening;

public class PRIVORAScalpelSkillAI : PRIVORAPassAI
{
    /// <summary>
    /// Sets the skill's defaults; param starts as the plain Pass parameter and is replaced by
    /// getParam during execute.
    /// </summary>
    public PRIVORAScalpelSkillAI() : base()
    {
        ratio = 0.21111f;
        level = 100;
        param = PRIVORAAnimatorParam.Pass;
        priority = DFCAIPriority.HighesetHigher;
        colorButton = 3;
        type = DFCAIType.Initiative;
    }

    /// <summary>
    /// Returning false unconditionally means this class's own think never selects the skill.
    /// </summary>
    protected override bool think(PRIVORABaller baller)
    {
        return false;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // A null receiver ends the coroutine before any baller or ball state is changed.
        nextBaller_ = currentBaller.team.thinkScalpelNextBaller;

        if (this.nextBaller_ == null)
        {
            yield break;
        }

        // Only the baller who currently possesses the ball may run the pass; this check also comes
        // before the collider is disabled.
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            yield break;
        }

        // The body collider stays off for the whole pass; every exit after this point calls
        // stopThisAi, which turns it back on.
        currentBaller.setBodyColliderEnabled(false);

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        // The ball approach runs only while the ball's collider is enabled; otherwise the kick
        // starts at once from wherever the baller stands.
        if (football.GetComponent<Collider>().enabled)
        {
            //开始追踪足球
            currentBaller.resetTempVelocity(0f, 0f);

            float followTimeLimit = 6;
            float foorfollow = 0f;

            // followPoint is the ball's starting x/z at height 0.05 and is fixed for the loop, so
            // the ball is eased toward the ground at its original spot.
            Vector3 followPoint = Vector3.zero;
            followPoint.x = football.transform.position.x;
            followPoint.y = 0.05f;
            followPoint.z = football.transform.position.z;

            // Each fixed step moves the ball a sixth of the remaining gap, for at most 6 steps
            // (foorfollow counts steps, not seconds), stopping once within 0.05 units. Example: a
            // ball 0.6 above followPoint is still about 0.6 × (5/6)^6 ≈ 0.2 away after 6 steps, so
            // the step cap ends the loop.
            while (foorfollow < followTimeLimit && (followPoint - football.transform.position).sqrMagnitude > 0.0025f && PRIVORACoreGameManager.current.possessingBaller != null)
            {
                // Losing possession only breaks out of the easing loop; the walk loop below then
                // aborts because the baller is no longer the holder.
                if (currentBaller != PRIVORACoreGameManager.current.possessingBaller)
                {
                    break;
                }
                football.transform.position += (followPoint - PRIVORACoreGameManager.current.football.transform.position) / 6f;
                foorfollow++;
                yield return new WaitForFixedUpdate();
            }

            // Walks the baller to the ball. It aborts, clearing nextBaller_ and restoring state,
            // if the baller stops being the holder, if the match state leaves the four allowed
            // states, or if stopAI is set.
            while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) > sqrDitanceOfExecutingAnimation)
            {
                if (!currentBaller.isHolder()
                    || (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.KickStart && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.TrainGame2PersonPass && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.TrainGame3PersonPass)
                    || currentBaller.stopAI)
                {
                    this.nextBaller_ = null;
                    this.stopThisAi(currentBaller);
                    yield break;
                }
                currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(), football.transform.position);
                yield return new WaitForFixedUpdate();
            }
        }

        //推进球位置
        Vector3 newPositionForBall;

        // Zeroes the baller's own movement so the kick animation drives it.
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);

        //生成传球目标位置
        newPositionForBall = GenerateBallNewPosition(currentBaller, football, nextBaller_);
        currentBaller.isHeadIKEnabled = true;

        //预测球的落脚点
        newPositionForBall = GenerateBallNewPosition(currentBaller, football, nextBaller_);
        currentBaller.useRootMotionBySkill = true;

        //获得参数
        param = getParam(currentBaller, newPositionForBall);

        L = param.stateName + "L";
        R = param.stateName + "R";

        //准备动画
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);

        // The animation is picked by side: when the target is left of the baller, the state ending
        // in R is played, otherwise the one ending in L.
        string targetState = currentBaller.isLeftOfMe(newPositionForBall) ? R : L;

        // Playing at normalized time 0 and then Update(0) applies the first pose in this frame
        // rather than the next.
        currentBaller.animator.Play(targetState, 0, 0);
        currentBaller.animator.Update(0.0f);

        //记下接球的人 记下来 防止万一 ui推送没推送成功
        PRIVORACoreGameManager.current.nextBaller = this.nextBaller_;

        float currentTime = 0f;

        // Waits param.hitTime in fixed-step seconds before the ball is kicked; stopAI here aborts
        // with no pass made.
        while (currentTime < param.hitTime)
        {
            if (currentBaller.stopAI)
            {
                //中途被打断
                stopThisAi(currentBaller);
                yield break;
            }

            currentTime += Time.fixedDeltaTime;

            yield return new WaitForFixedUpdate();
        }

        //这时候执行动画内容
        int targetSoundIndex = UnityEngine.Random.Range(1, 4);
        string targetSoundEffectId = "Audio/_21KickBall" + targetSoundIndex;
        CMM.current.playSoundEffect(targetSoundEffectId);

        onAnimationExecuting(currentBaller);

        currentBaller.setFootIK(true);
        isKickWhenExecute = true;
        onBeforeRealExecute(currentBaller, nextBaller_);
        currentBaller.team.lastPassBaller = currentBaller;

        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }

        // Possession is cleared before passBall so that no baller holds the ball while it travels.
        PRIVORACoreGameManager.current.possessingBaller = null;
        executeTarget(currentBaller, newPositionForBall);

        currentTime = 0f;

        // Holds for waitingTimeWhenEnding after the kick; isPassedBall is set on both the
        // interrupted and the normal exit.
        while (currentTime < param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI)
            {
                //中途被打断
                PRIVORACoreGameManager.current.isPassedBall = true;
                stopThisAi(currentBaller);
                yield break;
            }

            currentTime += Time.fixedDeltaTime;

            yield return new WaitForFixedUpdate();
        }

        PRIVORACoreGameManager.current.isPassedBall = true;
        stopThisAi(currentBaller);

        yield break;
    }

    /// <summary>
    /// Returns true and stores nextBaller_ only when the current baller is outside the opposing
    /// keeper's scope and a receiver qualifies. Candidates must be non-offline teammates outside
    /// that scope, no farther from the opposing goal centre than the passer, and within
    /// farPassDistance. Strikers are tried first, then any non-keeper.
    /// </summary>
    bool findNextBaller(PRIVORABaller currentBaller)
    {
        if (isOutScope(currentBaller.theOtherTeam.GKBaller, currentBaller))
        {
            bool hasFind = false;

            PRIVORABaller[] ballers = PRIVORACoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller);

            PRIVORABaller GKBaller = currentBaller.theOtherTeam.GKBaller;

            //对方的球门中心点
            Vector3 goalmouthCenterPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;

            //自己与对方球门之间的距离
            float currentdistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, goalmouthCenterPoint);

            //1.查找己方范围内的前锋
            PRIVORABaller[] frontballers = ballers.Where(a => a.positionType == PRIVORACardPostionMini.ST && a != currentBaller && isOutScope(GKBaller, a)).OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();

            // Candidates are sorted nearest to the passer first, so the first one passing both
            // checks wins. Example: a passer 30 from goal with farPassDistance 25 takes a striker
            // 25 from goal and 20 away, and never reaches a farther one.
            int frontballerCount = frontballers.Length;

            if (frontballerCount > 0)
            {
                //有前锋， 找前锋
                for (int z = 0; z < frontballerCount; z++)
                {
                    PRIVORABaller tmpBaller = frontballers[z];
                    //小于他本人  就只要小于等于就可以
                    if (currentBaller.disBetweenTwoPoints(tmpBaller.transform.position, goalmouthCenterPoint) <= currentdistance)
                    {
                        if (inDistanseLinmit(currentBaller, tmpBaller))
                        {
                            nextBaller_ = tmpBaller;
                            hasFind = true;
                            break;
                        }
                    }
                }
            }

            //2.查找己方范围内的非守门员球员
            if (!hasFind)
            {
                PRIVORABaller[] targetballers = ballers.Where(a => a.positionType != PRIVORACardPostionMini.GK && a != currentBaller && isOutScope(GKBaller, a)).OrderBy(a => currentBaller.disBetweenTwoPoints(a.transform.position, currentBaller.transform.position)).ToArray();

                int targetballerCount = targetballers.Length;

                if (targetballerCount > 0)
                {
                    for (int z = 0; z < targetballerCount; z++)
                    {
                        PRIVORABaller tmpBaller = targetballers[z];
                        //小于他本人  就只要小于等于就可以
                        if (currentBaller.disBetweenTwoPoints(tmpBaller.transform.position, goalmouthCenterPoint) <= currentdistance)
                        {
                            if (inDistanseLinmit(currentBaller, tmpBaller))
                            {
                                nextBaller_ = tmpBaller;
                                hasFind = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (hasFind)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A baller counts as out of scope when the keeper's scopeOfActivities does not contain its
    /// position.
    /// </summary>
    private bool isOutScope(PRIVORABaller GKBaller, PRIVORABaller baller)
    {
        return !GKBaller.scopeOfActivities.Contain(baller.transform.position, 0f);
    }

    private bool inDistanseLinmit(PRIVORABaller currentBaller, PRIVORABaller b)
    {
        float targetDistanseLimit = DFCGM.current.field.farPassDistance;

        return currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) <= targetDistanseLimit;
    }

    /// <summary>
    /// The target is the receiver's position plus 7 units along the unit direction toward the
    /// opposing goal centre. Example: receiver at (0,0,10) with goal centre (0,0,40) gives
    /// (0,0,17). A receiver exactly at the goal centre normalizes to a zero vector and gets its own
    /// position.
    /// </summary>
    protected override Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
    {
        //生成传球目标位置
        Vector3 direction = currentBaller.theOtherTeam.goalmouthCenterPoint - nextBaller.transform.position;

        Vector3 directionNormalized = direction.normalized;

        return nextBaller.transform.position + directionNormalized * 7f;
    }

    /// <summary>
    /// The buff is queued before the pass. Commentary plays only in the Normal match state: the
    /// pass line when the receiver is a teammate, otherwise the miss line.
    /// </summary>
    protected void executeTarget(PRIVORABaller currentBaller, Vector3 newPositionForBall)
    {
        PRIVORACoreGameManager.current.addBuffDelay(currentBaller, nextBaller_);

        currentBaller.passBall(newPositionForBall, nextBaller_, PRIVORAPassType.PRIVORAScalpelSkillAI);

        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
        {
            if (nextBaller_ != null && currentBaller.team == nextBaller_.team)
            {
                CMM.current.playCommentary("_21pass", 2);
            }
            else
            {
                CMM.current.playCommentary("_22pass_miss", 2);
            }
        }
    }

    /// <summary>
    /// Undoes what execute set up: foot IK off, head IK on, the animator parameter at param's end
    /// value, zero temp velocity, the receiver cleared and the body collider back on. If getParam
    /// was never reached, param still holds its earlier value.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.setFootIK(false);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);

        currentBaller.resetTempVelocity(0f, 0f);

        nextBaller_ = null;

        //传球结束后 再打开
        currentBaller.setBodyColliderEnabled(true);
    }
}
