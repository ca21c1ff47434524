/*
 * Runs a sliding side tackle as a coroutine. It takes the player returned by getLastDefinder and
 * chases them for up to 20 seconds of GM.current.deltaTime, stopping once within 1.5 units. It
 * then turns toward them, freezes its own velocity and plays a left or right clip with the
 * matching foot effect. It rolls whether the steal succeeds, hands the outcome to doSideTackle,
 * waits out the clip and, on success, briefly runs at the ball. The followTimeLimit field is the
 * countdown for both chases, and every path past the first check ends in stopThisAi.
 */
using System.Collections;
using UnityEngine;

public class ShaoLinSkillAI : TackleSkillAI
{
    private const string ShaoLinL = "ShaoLinL";
    private const string ShaoLinR = "ShaoLinR";

    public ShaoLinSkillAI()
    {
        this.level = 16;
        this.ratio = 0.1111f;
        this.param = AnimatorParam.ShaoLin;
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
        // Copy held across the yields below; the success roll further down still reads the
        // lastDefinder_ field.
        Baller lastDefinderLocal = this.lastDefinder_;
        // The chase ends once within 1.5 units or when this countdown runs out; on timeout the
        // tackle still goes ahead from wherever the player stands.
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
        GameObject leftEffect = null;
        GameObject rightEffect = null;
        // Each foot's effect is the first child named "105(Clone)"; a foot with no such child
        // leaves its effect null.
        if (leftFootTransform != null)
        {
            for (int index = 0; index < leftFootTransform.childCount; ++index)
            {
                Transform child = leftFootTransform.GetChild(index);
                if (child != null && child.name.Equals("105(Clone)"))
                {
                    leftEffect = child.gameObject;
                    break;
                }
            }
        }
        if (rightFootTransform != null)
        {
            for (int index = 0; index < rightFootTransform.childCount; ++index)
            {
                Transform child = rightFootTransform.GetChild(index);
                if (child != null && child.name.Equals("105(Clone)"))
                {
                    rightEffect = child.gameObject;
                    break;
                }
            }
        }
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);
        // The sign of the defender's local x picks the clip: negative, meaning the defender is to
        // the left, plays ShaoLinL, and anything else, including exactly 0, plays ShaoLinR.
        Vector3 localTarget = currentBaller.transform.InverseTransformPoint(lastDefinderLocal.transform.position);
        string animationName = localTarget.x < 0f ? ShaoLinSkillAI.ShaoLinL : ShaoLinSkillAI.ShaoLinR;
        float clipLength = 0.6556667f;
        lastDefinderLocal.lastGrabOrSlideBaller = currentBaller;
        this.doPassiveSkill(currentBaller, lastDefinderLocal);
        // Unless the two unit velocities point nearly opposite (dot at or below -0.5, about 120
        // degrees or more apart), the aim leads 0.6 units along the defender's motion. A standing
        // defender's velocity normalizes to zero, so the aim stays on its position.
        Vector3 lookTarget = lastDefinderLocal.transform.position;
        if (Vector3.Dot(currentBaller.GetComponent<Rigidbody>().velocity.normalized, lastDefinderLocal.GetComponent<Rigidbody>().velocity.normalized) > -0.5f)
            lookTarget = lastDefinderLocal.transform.position + lastDefinderLocal.GetComponent<Rigidbody>().velocity.normalized * 0.6f;
        currentBaller.TurnToAtOnce(lookTarget);
        // Velocity is frozen and useRootMotionBySkill set for the tackle; the success branch below
        // clears both before chasing the ball.
        currentBaller.setTempVelocity(Vector3.zero, 0.0f, 0.0f);
        currentBaller.useRootMotionBySkill = true;
        // Random.Range with ints excludes the top value, so roll is 1 to 99 and the roll ranges
        // over 0.01 to 0.99. A success rate of 1.0 therefore always wins, and 0.01 or less never
        // does.
        int roll = Random.Range(1, 100);
        bool slideStealSuccess = roll / 100f < this.SideTackleSuccessRate(currentBaller, this.lastDefinder_, false);
        // These checks run after the roll and can only turn a success into a failure: an active
        // forbid-steal timer on the defender, or any of the three listed defender skills.
        if (lastDefinderLocal.skillDribblingAIForbitStealTime > 0f)
            slideStealSuccess = false;
        if (lastDefinderLocal.isSkillXiaoFeiXiao() || lastDefinderLocal.isSkillKuangFeng() || lastDefinderLocal.isSkillLvYinJingLing())
            slideStealSuccess = false;
        // This happens whatever the tackle result: a defender with this skill triggers effect 2241
        // and addBuffDelay when a second roll of 1 to 99 is below 50, which is 49 of the 99
        // values.
        if (lastDefinderLocal.isSkillMessiLighting() && Random.Range(1, 100) < 50)
        {
            CoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
            CoreGameManager.current.addBuffDelay(lastDefinderLocal, currentBaller);
        }
        // Position recorded before the clip starts, used below as the origin of the tackle
        // direction.
        Vector3 position = currentBaller.transform.position;
        currentBaller.animator.Play(animationName, 0, 0.0f);
        currentBaller.animator.Update(0.0f);
        bool isLeft = localTarget.x < 0f;
        if (isLeft)
            this.showOrHideEffect(leftEffect, true);
        else
            this.showOrHideEffect(rightEffect, true);
        // Energy is charged on every attempt; consumeExtEnergy on the defender runs only when the
        // steal still succeeds after the overrides above.
        this.ConsumeEnergy(lastDefinderLocal, currentBaller);
        if (slideStealSuccess)
            CoreGameManager.current.consumeExtEnergy(lastDefinderLocal);
        // The target lies 1.5 units toward lookTarget. For example, from (0,0,0) toward (3,0,4)
        // the direction is (0.6,0,0.8), giving a target of (0.9,0,1.2).
        float tackleDistance = 1.5f;
        Vector3 v_target = currentBaller.transform.position + (lookTarget - position).normalized * tackleDistance;
        this.doSideTackle(currentBaller, lastDefinderLocal, slideStealSuccess, false, v_target, false, true);
        // Holds for clipLength seconds summed from GM.current.deltaTime before hiding the effect;
        // this wait checks neither stopAI nor the match state.
        float checkUsesScaleTimer = 0.0f;
        while (checkUsesScaleTimer < clipLength)
        {
            checkUsesScaleTimer += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        if (isLeft)
            this.showOrHideEffect(leftEffect, false);
        else
            this.showOrHideEffect(rightEffect, false);
        // After a success, control leaves the animation and the player runs at the ball for at
        // most 0.5 seconds or until within 1 unit. The same conditions as the first chase end this
        // early, but here they fall through to stopThisAi instead of returning.
        if (slideStealSuccess)
        {
            currentBaller.resetTempVelocity(0.0f, 0.0f);
            currentBaller.useRootMotionBySkill = false;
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
