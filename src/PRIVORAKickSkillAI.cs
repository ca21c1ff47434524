/*
 * Runs a tackling kick against the opponent that this skill's lookup returns as its target. The
 * player chases the target for up to 20 seconds until within 1.5 units. It then faces a lead point
 * and rolls a random tackle chance, which the target's own skills can cancel. It plays a left or
 * right kick with a foot effect, spends energy and hands the outcome to doSideTackle. After a
 * fixed 1.72 s animation window the effect is hidden and stopThisAi ends the skill.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;
public class PRIVORAKickSkillAI : PRIVORATackleSkillAI
{
    private const string KickL = "KickL";
    private const string KickR = "KickR";
    public PRIVORAKickSkillAI()
    {
        level = 200;
        ratio = 0.1112f;
        param = PRIVORAAnimatorParam.Kick;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;
    }
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        lastDefinder_ = getLastDefinder(currentBaller);
        // No kick without a target, against the opposing goalkeeper, against itself, or against a
        // teammate.
        if (lastDefinder_ == null || lastDefinder_ == currentBaller.theOtherTeam.GKBaller ||
			lastDefinder_ == currentBaller ||
            (lastDefinder_ != null && lastDefinder_.team == currentBaller.team))
        {
            yield break;
        }

        // The field is copied to a local, so the chase and tackle keep one target even if the
        // field changes during yields.
        PRIVORABaller lastDefinder = lastDefinder_;
        // Caps the chase at 20 seconds of frame time, so an unreachable target cannot keep the
        // coroutine alive.
        followTimeLimit = 20f;
        while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastDefinder.transform.position) > 1.5f &&
               followTimeLimit > 0)
        {
            // Gives up when the match leaves normal play, the AI is stopped, the team has no best
            // defender, or a teammate was last to hold the ball.
            if (currentBaller.team.myTeamBestDefender == null ||
                PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal ||
                currentBaller.stopAI ||
                PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.team)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(lastDefinder.transform.position,
                currentBaller.getMaxVelocity(), lastDefinder.transform.position);
            yield return mms;
            followTimeLimit -= CMM.current.deltaTime;
        }
        var leftFootTransform = currentBaller.leftFootTransform;
        var rightFootTransform = currentBaller.rightFootTransform;
        GameObject skillEffectInstance = PRIVORACoreGameManager.current.showSkillEffect(rightFootTransform, 106);
        string clothsId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + clothsId);

        Vector3 targetLocalPosition =
            currentBaller.transform.InverseTransformPoint(lastDefinder.transform.position);
        // Kicks with the left variant when the target is on the player's local left (negative x).
        string stateName = targetLocalPosition.x < 0 ? KickL : KickR;
        float offTime = 1.7199999f;
        float playedTime = 0;
        lastDefinder.lastGrabOrSlideBaller = currentBaller;
        doPassiveSkill(currentBaller,lastDefinder);
        Vector3 lookAtPos = lastDefinder.transform.position;
        // Unless the two players move nearly head-on (dot product of -0.5 or less, about 120°
        // apart or more), the player aims 0.6 units ahead along the target's heading. Example:
        // both running the same way gives a dot of 1, so the lead point is used.
        if (Vector3.Dot(currentBaller.GetComponent<Rigidbody>().velocity.normalized,
                lastDefinder.GetComponent<Rigidbody>().velocity.normalized) > -0.5)
        {
            lookAtPos = lastDefinder.transform.position + lastDefinder.GetComponent<Rigidbody>().velocity.normalized *0.6f;
        }
        currentBaller.TurnToAtOnce(lookAtPos);
        currentBaller.setTempVelocity(Vector3.zero);
        currentBaller.useRootMotionBySkill = true;
        // Unity's integer Range excludes the upper bound, so randNumber is 1–99 and the rate
        // passed on is 0.01–0.99.
        int randNumber = Random.Range(1, 100);
        float sideTackleSuccessRate = randNumber / 100.0f;
        bool tackleSuccess = SideTackleSuccessRate(currentBaller, lastDefinder_, false, sideTackleSuccessRate);
        bool canStealSuccess = PRIVORACoreGameManager.current.possessingBaller != lastDefinder;

        // These target states override the roll and force the tackle to fail.
        if (lastDefinder.skillDribblingAIForbitStealTime > 0)
        {
            tackleSuccess = false;
        }
        if (lastDefinder.isSkillKuangFeng()|| lastDefinder.isSkillXiaDiKuangFeng() || lastDefinder.isSkillXingYunLiuShui())
        {
            tackleSuccess = false;
        }

        // Integer draw of 1–99, so 49 of the 99 values trigger this effect.
        if (lastDefinder.isSkillMessiLighting() && Random.Range(1,100) < 50)
        {
            PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
            PRIVORACoreGameManager.current.addBuffDelay(lastDefinder, currentBaller);
        }

        bool canSkillSuccess = true;
        Vector3 currentPosition = currentBaller.transform.position;
        currentBaller.animator.Play(stateName, 0, 0.0f);
        currentBaller.animator.Update(0);
        bool isNegatve = targetLocalPosition.x < 0;
        if (skillEffectInstance)
        {
            // Attaches the effect to the foot on the same side as the kick animation. A zero local
            // position then pins it to that foot.
            if (isNegatve)
            {
                skillEffectInstance.transform.SetParent(leftFootTransform);
            }
            else
            {
                skillEffectInstance.transform.SetParent(rightFootTransform);
            }
            skillEffectInstance.transform.localPosition = Vector3.zero;
        }
        if (skillEffectInstance)
        {
            showOrHideEffect(skillEffectInstance,true);
        }
        ConsumeEnergyForKick(lastDefinder, currentBaller);
        // The target loses extra energy only when the tackle succeeds. The kicker always pays.
        if(tackleSuccess){
            PRIVORACoreGameManager.current.consumeExtEnergy(lastDefinder);
        }

        float vacancyDistance = 1.0f;
        Vector3 moveToDire = (lookAtPos - currentPosition) .normalized;
        // The point 1 unit from the kicker's position, toward the aim point, is passed to
        // doSideTackle.
        var vacancyPosition = currentBaller.transform.position + moveToDire * vacancyDistance;
        doSideTackle(currentBaller, lastDefinder, tackleSuccess, canSkillSuccess, vacancyPosition, true, true);
        // This wait has no abort checks, so the full 1.72 s always elapses before cleanup.
        while (playedTime < offTime)
        {
            playedTime += CMM.current.deltaTime;
            yield return mms;
        }
        if (skillEffectInstance)
        {
            showOrHideEffect(skillEffectInstance,false);
        }
        stopThisAi(currentBaller);
    }
    public void ConsumeEnergyForKick(PRIVORABaller lastHoldingBaller, PRIVORABaller currentBaller)
    {
        float consumeMpPercent = 0.5f; //消耗fp扣除百分比
        // Costs half of the kicker's maximum value. Example: hpMaxValue 200 consumes 100.
        float energyValue =  currentBaller.hpMaxValue * consumeMpPercent;
        currentBaller.consumeEnergy(energyValue,true);
    }
}
