/*
 * A side-tackle variant that inherits TackleSkillAI's think and showOrHideEffect but runs its own
 * sequence. It keeps the same approach and success roll. It spawns an effect and attaches it to
 * the striking foot, then makes a 2-unit tackle with target pushing enabled. Unlike the parent, it
 * has no ball chase after success, and only one of the parent's three target-skill checks can
 * block success. The effect is shown for the clip duration and hidden before stopThisAi ends the
 * skill.
 */
using System.Collections;
using UnityEngine;

public class ToothSkillAI : TackleSkillAI
{
    /// <summary>
    /// Animation state names chosen by the side the target is on.
    /// </summary>
    const string ToothL = "ToothL";
    const string ToothR = "ToothR";

    public ToothSkillAI()
    {
        level = 200;
        ratio = 0.1113f;

        param = AnimatorParam.Tooth;

        type = AIType.Initiative;
        priority = AIPriority.HighesetHigher;    // 直接高优先
    }

    /// <summary>
    /// Patch 20348 takes over when registered; otherwise this class's executeSkill runs, not the
    /// parent's private one.
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        if (IFix.WrappersManagerImpl.IsPatched(20348))
        {
            return IFix.WrappersManagerImpl.GetPatch(20348).__Gen_Wrap_95(this, currentBaller);
        }
        return executeSkill(currentBaller);
    }

    private IEnumerator executeSkill(Baller currentBaller)
    {
        var ball = CoreGameManager.current.football;
        // Same abort rule as the parent: no target, the opposing keeper, the caster itself or a
        // teammate ends the coroutine before any effect.
        lastDefinder_ = getLastDefinder(currentBaller);
        if (!lastDefinder_ || lastDefinder_ == currentBaller.theOtherTeam.GKBaller ||
            lastDefinder_ == currentBaller ||
            (lastDefinder_ && lastDefinder_.team == currentBaller.team))
            yield break;

        Baller target = lastDefinder_;
        followTimeLimit = 20f;
        while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, target.transform.position) > 1.5f && followTimeLimit > 0)
        {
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

        // Created on the right foot up front and moved to the striking foot once the side is
        // known; a null result skips every effect step.
        var rightFx = CoreGameManager.current.showSkillEffect(rightTransform, 117);

        //播放音效
        var soundEffectId2 = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId2);
        //动画逻辑
        var inverseVelocity = currentBaller.transform.InverseTransformPoint(target.transform.position);
        var animalStatus = inverseVelocity.x < 0 ? ToothL : ToothR;

        //动画长度
        float clipLength = 1.1999999f;

        target.lastGrabOrSlideBaller = currentBaller;

        //计算初始动能 mv1^2/AM+dt 被动技能生效
        doPassiveSkill(currentBaller, target);

        //推开计算
        Vector3 targetTackling = target.transform.position;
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
        // Same 1 to 99 roll against SideTackleSuccessRate as the parent.
        bool isBreakThrough = random / 100.0f < SideTackleSuccessRate(currentBaller, lastDefinder_, false) ? true : false;

        //判断特殊情况
        bool isBreakWhileHolding = CoreGameManager.current.possessingBaller != target;
        if (target.skillDribblingAIForbitStealTime > 0) isBreakThrough = false;

        if (target.isSkillXiaoFeiXiao()) isBreakThrough = false;

        if (target.isSkillMessiLighting() && Random.Range(1, 100) < 50)
        {
            CoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
            CoreGameManager.current.addBuffDelay(target, currentBaller);
        }

        var canPushTarget = true;
        Vector3 currentBallerPosition = currentBaller.transform.position;

        currentBaller.animator.Play(animalStatus, 0, 0);
        currentBaller.animator.Update(0);

        //显示爵士特效在 在target
        bool isLeft = inverseVelocity.x < 0;

        if (rightFx)
        {
            if (isLeft)
            {
                // Reparents the effect to the striking foot and centers it there by zeroing
                // localPosition.
                rightFx.transform.SetParent(leftTransform);
            }
            else
            {
                rightFx.transform.SetParent(rightTransform);
            }
            rightFx.transform.localPosition = Vector3.zero;
        }

        if (rightFx) showOrHideEffect(rightFx, true);

        //消耗技能能量
        ConsumeEnergy(target, currentBaller);

        //参与防守
        float tacklingDistance = 2;
        Vector3 currentTargetPosition = currentBaller.transform.position + (targetTackling - currentBallerPosition).normalized * tacklingDistance;

        // Unlike the parent, this passes canPushTarget and the sixth argument as true and uses a
        // 2-unit push instead of 1.5.
        doSideTackle(currentBaller, target, isBreakThrough, canPushTarget, currentTargetPosition, true, true);

        float currentElapsedTime = 0;

        // Waits the 1.2-second clip in frame time; afterwards the effect's children are
        // deactivated, but the object is kept.
        while (currentElapsedTime < clipLength)
        {
            currentElapsedTime += GM.current.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        //隐藏爵士
        if (rightFx) showOrHideEffect(rightFx, false);

        stopThisAi(currentBaller);
        yield break;
    }

	/// <summary>
	/// Calls TackleSkillAI.execute directly, which runs the parent's tackle sequence instead of
	/// this one.
	/// </summary>
	public System.Collections.IEnumerator smn(Baller P0)
    {
        return base.execute( P0);
    }
}
