/*
 * Runs a side-tackle skill as a coroutine. The caster chases the chosen opponent, plays a left- or
 * right-foot tackle animation with a foot effect, and rolls success against SideTackleSuccessRate.
 * It then hands the outcome to doSideTackle. execute uses a registered patch if there is one;
 * otherwise it runs executeSkill, and every exit of executeSkill after the chase starts goes
 * through stopThisAi. followTimeLimit bounds two chases, the approach and the ball chase after a
 * success, and each loop counts it down by GM.current.deltaTime once per frame.
 */
using System.Collections;
using UnityEngine;


public class TackleSkillAI : BreakThroughSideTackleAI
{
    /// <summary>
    /// Reset to 20 before the approach and to 0.5 before the ball chase, so this initializer does
    /// not bound either loop.
    /// </summary>
    public float followTimeLimit = 20f;

    public TackleSkillAI()
    {
        level = 200;
        ratio = 0.1114f;

        param = AnimatorParam.SkillTackle;

        type = AIType.Initiative;
        priority = AIPriority.HighesetHigher;    // 直接高优先

    }

    /// <summary>
    /// Returns true only when patch 20331 is registered and its wrapper returns true; without a
    /// patch the &amp;&amp; short-circuit never calls GetPatch.
    /// </summary>
    protected override bool think(Baller currentBaller) { return IFix.WrappersManagerImpl.IsPatched(20331) && IFix.WrappersManagerImpl.GetPatch(20331).__Gen_Wrap_30(this, currentBaller); }
    /// <summary>
    /// Without a registered patch this returns the executeSkill iterator, whose body starts only
    /// when the caller first advances it.
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        if (IFix.WrappersManagerImpl.IsPatched(20332))
        {
            return IFix.WrappersManagerImpl.GetPatch(20332).__Gen_Wrap_95(this, currentBaller);
        }
        return executeSkill(currentBaller);
    }

    private IEnumerator executeSkill(Baller currentBaller)
    {
        var ball = CoreGameManager.current.football;
        // Kept on the instance so the success roll below reads the same opponent through
        // lastDefinder_.
        lastDefinder_ = getLastDefinder(currentBaller);
        // The skill aborts before any effect when there is no target, or it is the opposing
        // goalkeeper, the caster itself, or a teammate.
        if (!lastDefinder_ || lastDefinder_ == currentBaller.theOtherTeam.GKBaller ||
            lastDefinder_ == currentBaller ||
            (lastDefinder_ && lastDefinder_.team == currentBaller.team))
            yield break;

        var target = lastDefinder_;
        followTimeLimit = 20f;
        // Approach phase: chase until within 1.5 units or until 20 seconds of frame time pass;
        // hitting the time limit still falls through to the tackle.
        while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, target.transform.position) > 1.5f && followTimeLimit > 0)
        {
            // Abort if myTeamBestDefender is unset, play is not Normal, the AI was stopped, or the
            // caster's own team last held the ball.
            if (!currentBaller.team.myTeamBestDefender || CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI || CoreGameManager.current.lastHoldingBaller.team == currentBaller.team)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            currentBaller.ForwardTo(target.transform.position, currentBaller.getMaxVelocity(), target.transform.position);
            yield return new WaitForEndOfFrame();
            followTimeLimit -= GM.current.deltaTime;
        }

        var leftTransform = currentBaller.leftFootTransform;//左脚
        var rightTransform = currentBaller.rightFootTransform;//右脚
        GameObject leftFx = null, rightFx = null;

        if (leftTransform != null)
        {
            // Takes the first direct child named 404(Clone) as the foot effect; if there is none,
            // leftFx stays null, which showOrHideEffect ignores.
            for (int i = 0; i < leftTransform.childCount; i++)
            {
                Transform child = leftTransform.GetChild(i);

                if (child != null && child.name.Equals("404(Clone)"))
                {
                    leftFx = child.gameObject;
                    break;
                }
            }
        }

        if (rightTransform != null)
        {
            for (int i = 0; i < rightTransform.childCount; i++)
            {
                Transform child = rightTransform.GetChild(i);

                if (child != null && child.name.Equals("404(Clone)"))
                {
                    rightFx = child.gameObject;
                    break;
                }
            }
        }

        //播放音效
        var soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);

        //动画逻辑
        var inverseVelocity = currentBaller.transform.InverseTransformPoint(target.transform.position);
        // A negative local x means the target is on the caster's left, e.g. local point (-0.8, 0,
        // 1.2) picks SkillTackleL; isLeft repeats this test to pick the foot effect.
        var animalStatus = inverseVelocity.x < 0 ? "SkillTackleL" : "SkillTackleR";

        //动画长度
        float clipLength = 1.0815556f;

        target.lastGrabOrSlideBaller = currentBaller;

        //计算初始动能 mv1^2/AM+dt 被动技能生效
        doPassiveSkill(currentBaller, target);

        //推开计算
        Vector3 targetTackling = target.transform.position;
        // When the two velocities are less than 120 degrees apart (dot above -0.5), aim 0.6 units
        // ahead of the target along its motion; a stationary target normalizes to zero, so the aim
        // stays on it.
        if (Vector3.Dot(currentBaller.GetComponent<Rigidbody>().velocity.normalized, target.GetComponent<Rigidbody>().velocity.normalized) > -0.5f)
        {
            targetTackling = target.transform.position + target.GetComponent<Rigidbody>().velocity.normalized * 0.6f;
        }

        //转向目标，添加速度归零
        currentBaller.TurnToAtOnce(targetTackling);
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);

        currentBaller.useRootMotionBySkill = true;

        //是否成功
        int random = Random.Range(1, 100);
        // Random.Range on ints excludes the upper bound, so the roll is 0.01 to 0.99; e.g. 37
        // gives 0.37, which succeeds against a rate of 0.4 and fails against 0.3.
        bool isBreakThrough = random / 100.0f < SideTackleSuccessRate(currentBaller, lastDefinder_, false) ? true : false;

        //判断特殊情况
        bool isBreakWhileHolding = CoreGameManager.current.possessingBaller != target;
        // The checks that follow can only force failure, never success.
        if (target.skillDribblingAIForbitStealTime > 0) isBreakThrough = false;

        if (target.isSkillXiaoFeiXiao() || target.isSkillKuangFeng() || target.isSkillLvYinJingLing()) isBreakThrough = false;

        // Passes for 49 of the 99 possible values, and it adds the effect and buff whatever
        // isBreakThrough is.
        if (target.isSkillMessiLighting() && Random.Range(1, 100) < 50)
        {
            CoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
            CoreGameManager.current.addBuffDelay(target, currentBaller);
        }

        Vector3 currentBallerPosition = currentBaller.transform.position;

        currentBaller.animator.Play(animalStatus, 0, 0);
        // Update(0) applies the new state at once, so the pose changes before the next frame.
        currentBaller.animator.Update(0);

        //显示电弧在 target 上
        bool isLeft = inverseVelocity.x < 0;
        if (isLeft) showOrHideEffect(leftFx, true);
        else showOrHideEffect(rightFx, true);

        //消耗技能能量
        ConsumeEnergy(target, currentBaller);

        //参与防守
        var tacklingDistance = 1.5f;
        // Destination lies 1.5 units from the caster along the direction from its position before
        // the turn to the aim point.
        var currentTargetPosition = currentBaller.transform.position + (targetTackling - currentBallerPosition).normalized * tacklingDistance;

        doSideTackle(currentBaller, target, isBreakThrough, false, currentTargetPosition, false, true);

        float currentElapsedTime = 0;

        // Waits out the fixed clip length in frame time, yielding once per frame while the effect
        // stays visible.
        while (currentElapsedTime < clipLength)
        {
            currentElapsedTime += GM.current.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        //隐藏电弧
        if (isLeft) showOrHideEffect(leftFx, false);
        else showOrHideEffect(rightFx, false);

        //突破逻辑,(skillDribblingAIForbitStealTime > 0：目标盘带技能预备时间)
        if (isBreakThrough)
        {
            followTimeLimit = 0.5f;
            // After a success, chase the ball for at most 0.5 seconds or until within 1 unit, with
            // the same abort conditions as the approach.
            while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, ball.transform.position) > 1f && followTimeLimit > 0)
            {
                if (!currentBaller.team.myTeamBestDefender || CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI || CoreGameManager.current.lastHoldingBaller.team == currentBaller.team)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }

                currentBaller.ForwardTo(ball.transform.position, currentBaller.getMaxVelocity(), ball.transform.position);
                yield return new WaitForEndOfFrame();
                followTimeLimit -= GM.current.deltaTime;
            }
        }

        stopThisAi(currentBaller);
        yield break;
    }

    /// <summary>
    /// Toggles the effect's direct children rather than the object itself; a null or destroyed
    /// object fails the Unity bool check and is skipped.
    /// </summary>
    protected void showOrHideEffect(GameObject gameobject, bool enable)//显示or隐藏特效
    {
        if (IFix.WrappersManagerImpl.IsPatched(20107))
        {
            IFix.WrappersManagerImpl.GetPatch(20107).__Gen_Wrap_222(this, gameobject, enable);
            return;
        }
        if (gameobject)
        {
            for (int i = 0, count = gameobject.transform.childCount; i < count; i++)
            {
                gameobject.transform.GetChild(i).gameObject.SetActive(enable);
            }
        }
    }

    #region 兼容旧IFix

	/// <summary>
	/// Calls the base class think directly, bypassing this class's override.
	/// </summary>
	public bool slg(Baller P0)
    {
        return base.think( P0);
    }

    /// <summary>
    /// Calls the base class execute directly, bypassing this class's override.
    /// </summary>
    public System.Collections.IEnumerator slh(Baller P0)
    {
        return base.execute( P0);
    }

    #endregion
}
