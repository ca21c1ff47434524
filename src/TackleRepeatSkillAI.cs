/*
 * Runs a side tackle skill as a coroutine. It chases the player returned by getLastDefinder for up
 * to 20 seconds, stopping once within 1.5 units. It then turns toward them, rolls the steal and
 * hands the result to doSideTackle. After waiting out a 1.0668 second clip it chases the ball for
 * up to 0.5 seconds, but only on success. Its foot effect is spawned on each use and moved onto
 * the foot on the defender's side, and every path past the first check ends in stopThisAi.
 */
using System.Collections;
using UnityEngine;

public class TackleRepeatSkillAI : TackleSkillAI
{
    private const string TackleRepeatL = "TackleRepeatL";
    private const string TackleRepeatR = "TackleRepeatR";

    public TackleRepeatSkillAI()
    {
        this.level = 200;
        this.ratio = 0.1116f;
        this.param = AnimatorParam.SkillTackleRepeat;
        this.type = AIType.Initiative;
        this.priority = AIPriority.HighesetHigher;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football mBall = CoreGameManager.current.football;
        this.lastDefinder_ = this.getLastDefinder(currentBaller);
        // Never tackle without a defender, nor the opposing keeper, oneself or a teammate.
        if (!this.lastDefinder_ || this.lastDefinder_ == currentBaller.theOtherTeam.GKBaller || this.lastDefinder_ == currentBaller || (this.lastDefinder_ && this.lastDefinder_.team == currentBaller.team))
            yield break;
        // Copy held across the yields below; the success roll still reads the lastDefinder_ field.
        Baller lastDefinderLocal = this.lastDefinder_;
        // The chase ends within 1.5 units or when this countdown, cut by GM.current.deltaTime each
        // frame, runs out; on timeout the tackle still goes ahead.
        this.followTimeLimit = 20f;
        while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastDefinderLocal.transform.position) > 1.5f && this.followTimeLimit > 0f)
        {
            // Abort with cleanup if the team has no best defender, play is not normal, the AI was
            // stopped, or the last ball holder is on this player's team.
            if (currentBaller.team.myTeamBestDefender == null || CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI || CoreGameManager.current.lastHoldingBaller.team == currentBaller.team)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(lastDefinderLocal.transform.position, currentBaller.getMaxVelocity(), lastDefinderLocal.transform.position);
            yield return new WaitForEndOfFrame();
            this.followTimeLimit -= GM.current.deltaTime;
        }
        Transform leftFootTransform = currentBaller.leftFootTransform;
        Transform rightFootTransform = currentBaller.rightFootTransform;
        // Effect 107 is spawned on the right foot first and reparented once the side is known.
        GameObject tackleFx = CoreGameManager.current.showSkillEffect(rightFootTransform, 107);
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);
        // A negative local x, meaning the defender is to the left, plays TackleRepeatL; anything
        // else, including 0, plays TackleRepeatR.
        Vector3 localTarget = currentBaller.transform.InverseTransformPoint(lastDefinderLocal.transform.position);
        string animationName = localTarget.x < 0f ? TackleRepeatSkillAI.TackleRepeatL : TackleRepeatSkillAI.TackleRepeatR;
        float clipLength = 1.0668f;
        lastDefinderLocal.lastGrabOrSlideBaller = currentBaller;
        this.doPassiveSkill(currentBaller, lastDefinderLocal);
        // The aim leads 0.6 units along the defender's motion unless the two unit velocities are
        // nearly opposite (dot at or below -0.5); a standing defender's zero velocity leaves the
        // aim on its position.
        Vector3 lookTarget = lastDefinderLocal.transform.position;
        if (Vector3.Dot(currentBaller.GetComponent<Rigidbody>().velocity.normalized, lastDefinderLocal.GetComponent<Rigidbody>().velocity.normalized) > -0.5f)
            lookTarget = lastDefinderLocal.transform.position + lastDefinderLocal.GetComponent<Rigidbody>().velocity.normalized * 0.6f;
        currentBaller.TurnToAtOnce(lookTarget);
        currentBaller.setTempVelocity(Vector3.zero, 0.0f, 0.0f);
        currentBaller.useRootMotionBySkill = true;
        // The roll of 1 to 99 is divided by 100, and the steal wins when the rate exceeds it; for
        // example, a rate of 0.5 wins on rolls 1 to 49.
        int roll = Random.Range(1, 100);
        bool slideStealSuccess = roll / 100f < this.SideTackleSuccessRate(currentBaller, this.lastDefinder_, false);
        // These overrides can only cancel a success: an active forbid-steal timer or any of the
        // three listed defender skills.
        if (lastDefinderLocal.skillDribblingAIForbitStealTime > 0f)
            slideStealSuccess = false;
        if (lastDefinderLocal.isSkillXiaoFeiXiao() || lastDefinderLocal.isSkillKuangFeng() || lastDefinderLocal.isSkillLvYinJingLing())
            slideStealSuccess = false;
        // This is independent of the tackle: a second roll below 50 (49 of 99 values) against this
        // skill triggers effect 2241 and addBuffDelay.
        if (lastDefinderLocal.isSkillMessiLighting() && Random.Range(1, 100) < 50)
        {
            CoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
            CoreGameManager.current.addBuffDelay(lastDefinderLocal, currentBaller);
        }
        Vector3 position = currentBaller.transform.position;
        currentBaller.animator.Play(animationName, 0, 0.0f);
        currentBaller.animator.Update(0.0f);
        bool isLeft = localTarget.x < 0f;
        // Reparents the effect to the foot on the defender's side and zeroes its local offset so
        // it sits on that foot's origin.
        if (tackleFx)
        {
            if (isLeft)
                tackleFx.transform.SetParent(leftFootTransform);
            else
                tackleFx.transform.SetParent(rightFootTransform);
            tackleFx.transform.localPosition = Vector3.zero;
        }
        if (tackleFx)
            this.showOrHideEffect(tackleFx, true);
        // Energy is charged on every attempt; the defender's extra energy is consumed only on
        // success.
        this.ConsumeEnergy(lastDefinderLocal, currentBaller);
        if (slideStealSuccess)
            CoreGameManager.current.consumeExtEnergy(lastDefinderLocal);
        // Target 1.5 units from the current position along the direction from the recorded
        // position to lookTarget.
        float tackleDistance = 1.5f;
        Vector3 v_target = currentBaller.transform.position + (lookTarget - position).normalized * tackleDistance;
        this.doSideTackle(currentBaller, lastDefinderLocal, slideStealSuccess, false, v_target, false, true);
        // The wait runs the full clip length regardless of stopAI or match state.
        float checkUsesScaleTimer = 0.0f;
        while (checkUsesScaleTimer < clipLength)
        {
            checkUsesScaleTimer += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        if (tackleFx)
            this.showOrHideEffect(tackleFx, false);
        // On success, the player runs at the ball for at most 0.5 seconds or until within 1 unit;
        // a failed abort check breaks out to stopThisAi.
        if (slideStealSuccess)
        {
            this.followTimeLimit = 0.5f;
            while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, mBall.transform.position) > 1f && this.followTimeLimit > 0f)
            {
                if (currentBaller.team.myTeamBestDefender == null || CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI || CoreGameManager.current.lastHoldingBaller.team == currentBaller.team)
                    break;
                currentBaller.ForwardTo(mBall.transform.position, currentBaller.getMaxVelocity(), mBall.transform.position);
                yield return new WaitForEndOfFrame();
                this.followTimeLimit -= GM.current.deltaTime;
            }
        }
        this.stopThisAi(currentBaller);
    }
}
