/*
 * Runs a side-tackle skill as a coroutine. execute picks a target with getLastDefinder and chases
 * it until within 1.5 units or until 20 seconds pass. It then plays a left or right tackle
 * animation, chosen by which side of this player the target is on. Success comes from
 * SideTackleSuccessRate with a 1–99 roll, and the target's own state can then force it to false. A
 * foot effect shows during the tackle window, and a successful tackle is followed by a short chase
 * of the ball before stopThisAi.
 */
using System.Collections;
using UnityEngine;

public class PRIVORATackleSkillAI : PRIVORABreakThroughSideTackleAI {
    /// <summary>
    /// Seconds left in the current chase loop. execute sets it to 20 for the chase to the target
    /// and to 0.5 for the chase to the ball, and the subclass reuses it.
    /// </summary>
    public float followTimeLimit = 20f;
    public PRIVORATackleSkillAI() {
        this.level = 200;
        this.ratio = 0.1114f;
        this.param = PRIVORAAnimatorParam.SkillTackle;
        this.type = DFCAIType.Initiative;
        this.priority = DFCAIPriority.HighesetHigher;
    }

    protected override bool think(PRIVORABaller currentBaller) {
        return false;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        var football = PRIVORACoreGameManager.current.football;
        lastDefinder_ = getLastDefinder(currentBaller);
        // Aborts before chasing if there is no target, or it is the opposing keeper, this player,
        // or a teammate; no AI state has been changed yet, so stopThisAi is not needed here.
        if (!lastDefinder_ || lastDefinder_ == currentBaller.theOtherTeam.GKBaller || lastDefinder_ == currentBaller || (lastDefinder_ && lastDefinder_.team == currentBaller.team)) {
            yield break;
        }
        var lastDefinder = lastDefinder_;
        followTimeLimit = 20f;
        // The loop also ends on timeout, so the tackle still plays even if the target never came
        // within 1.5 units.
        while (followTimeLimit > 0f && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastDefinder.transform.position) > 1.5f) {
            // Aborts when the team has no best defender, the match is not in Normal state, the AI
            // is stopped, or this team last held the ball.
            if (currentBaller.team.myTeamBestDefender == null || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI || PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.team) {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(lastDefinder.transform.position, currentBaller.getMaxVelocity(), lastDefinder.transform.position);
            yield return mms;
            followTimeLimit -= CMM.current.deltaTime;
        }
        var leftFootTransform = currentBaller.leftFootTransform;
        var rightFootTransform = currentBaller.rightFootTransform;
        GameObject lEff = null;
        GameObject rEff = null;
        if (leftFootTransform != null) {
            // Takes the first child named "404(Clone)" under each foot as that side's effect. If
            // none is found the variable stays null, and showOrHideEffect ignores it.
            for (int i = 0, cnt = leftFootTransform.childCount; i < cnt; ++i) {
                Transform child = leftFootTransform.GetChild(i);
                if (child == null || !child.name.Equals("404(Clone)"))
                    continue;
                lEff = child.gameObject;
                break;
            }
        }
        if (rightFootTransform != null) {
            for (int i = 0, cnt = rightFootTransform.childCount; i < cnt; ++i) {
                Transform child = rightFootTransform.GetChild(i);
                if (child == null || !child.name.Equals("404(Clone)"))
                    continue;
                rEff = child.gameObject;
                break;
            }
        }
        var id = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + id);

        // Gives the target in this player's local frame, where negative x means the left side;
        // local (-0.4, 0, 1) therefore picks SkillTackleL.
        var localPosition = currentBaller.transform.InverseTransformPoint(lastDefinder.transform.position);
        var animationName = localPosition.x < 0 ? "SkillTackleL" : "SkillTackleR";
        const float mscTime = 1.0815556f;
        lastDefinder.lastGrabOrSlideBaller = currentBaller;
        doPassiveSkill(currentBaller, lastDefinder);
        var lastDefinderPos = lastDefinder.transform.position;
        // When the two movement directions are less than 120 degrees apart (dot above -0.5), the
        // aim point leads the target by 0.6 along its motion. A stationary target has a zero
        // normalized velocity, so the aim stays on it.
        if (Vector3.Dot(currentBaller.GetComponent<Rigidbody>().velocity.normalized, lastDefinder.GetComponent<Rigidbody>().velocity.normalized) > -0.5f) {
            lastDefinderPos = lastDefinder.transform.position + lastDefinder.GetComponent<Rigidbody>().velocity.normalized * 0.6f;
        }
        currentBaller.TurnToAtOnce(lastDefinderPos);
        currentBaller.setTempVelocity(Vector3.zero);
        currentBaller.useRootMotionBySkill = true;
        // Range with ints excludes the upper bound, so temp is 1 to 99 and the rate argument runs
        // from 0.01 to 0.99.
        var temp = UnityEngine.Random.Range(1, 100);
        var tackleSuccess = SideTackleSuccessRate(currentBaller, lastDefinder_, false, temp / 100f);
        if (lastDefinder.skillDribblingAIForbitStealTime > 0f) {
            tackleSuccess = false;
        }
        if (lastDefinder.isSkillKuangFeng() || lastDefinder.isSkillXiaDiKuangFeng() || lastDefinder.isSkillXingYunLiuShui()) {
            tackleSuccess = false;
        }
        if (lastDefinder.isSkillMessiLighting()) {//梅西lighting
            // Rolls 1 to 99, so values below 50 trigger on 49 of 99 outcomes.
            var dice = Random.Range(1, 100);
            if (dice < 50) {
                PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
                PRIVORACoreGameManager.current.addBuffDelay(lastDefinder, currentBaller);
            }
        }
        var shotPos = currentBaller.transform.position;
        currentBaller.animator.Play(animationName, 0, 0f);
        // Update(0) applies the new animator state at once, in this frame.
        currentBaller.animator.Update(0f);
        var isL = localPosition.x < 0;
        if (isL) {
            showOrHideEffect(lEff, true);
        } else {
            showOrHideEffect(rEff, true);
        }

        ConsumeEnergy(lastDefinder, currentBaller);
        float dis = 1f;
        // Point one unit ahead, along the direction from the captured start position to the aim
        // point.
        var point = currentBaller.transform.position + (lastDefinderPos - shotPos).normalized * dis;
        doSideTackle(currentBaller, lastDefinder, tackleSuccess, false, point, false, true);
        float timeCnt = 0f;
        // Holds for mscTime, counted with CMM.current.deltaTime, before the effect is hidden.
        while (timeCnt < mscTime) {
            timeCnt += CMM.current.deltaTime;
            yield return mms;
        }
        if (isL) {
            showOrHideEffect(lEff, false);
        } else {
            showOrHideEffect(rEff, false);
        }
        // Only a successful tackle chases the ball, for at most 0.5 seconds or until within 1
        // unit, under the same abort rules as the first chase.
        if (tackleSuccess) {
            followTimeLimit = 0.5f;
            while (followTimeLimit > 0f && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) > 1f) {
                if (currentBaller.team.myTeamBestDefender == null || PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI || PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.team) {
                    stopThisAi(currentBaller);
                    yield break;
                }
                currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(), football.transform.position);
                yield return mms;
                followTimeLimit -= CMM.current.deltaTime;
            }
        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Toggles the object's direct children, not the object itself. A null or destroyed object is
    /// skipped through Unity's bool conversion.
    /// </summary>
    protected void showOrHideEffect(GameObject gameobject, bool enable) {
        if (gameobject) {
            for (int i = 0, cnt = gameobject.transform.childCount; i < cnt; ++i) {
                gameobject.transform.GetChild(i).gameObject.SetActive(enable);
            }
        }
    }
}
