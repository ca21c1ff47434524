/*
 * Runs a long-pass skill as a coroutine. It takes the receiver the game manager picked for this
 * skill, aims at a point computed ahead of that receiver, plays one of two kick animations under a
 * temporary time scale, and releases the pass once param.hitTime has passed. nextBaller_ and
 * targetPos carry that choice from the set-up through to the pass, and stopThisAi clears
 * nextBaller_ again. Once the body collider is switched off, every exit path (stopAI or normal
 * end) goes through stopThisAi, which turns the collider back on and resets the temporary
 * velocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORALongPassLMAndRMSkillAI : PRIVORAShootWhileHoldingAI
{
    protected PRIVORABaller nextBaller_;
    protected PRIVORABaller otherTeamNextBaller_;
    protected Vector3 targetPos;
    public float followTimeLimit = 20f;

    public string L = "LongBallL";
    public string R = "LongBallR";

    public PRIVORALongPassLMAndRMSkillAI()
    {
        level = 200;
        ratio = 0.11171f;
        param = PRIVORAAnimatorParam.SkillLongBall;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        return base.ready(currentBaller);
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        nextBaller_ = PRIVORACoreGameManager.current.thinkNextBallerForLongPassLMAndRMSkill;
        // Both early exits happen before the collider is disabled, so neither needs cleanup.
        if (null == nextBaller_)
        {
            Debug.Log("nextBaller_ is null");
            yield break;
        }

        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
            yield break;

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        currentBaller.setBodyColliderEnabled(false);
        targetPos = GenerateBallNewPosition(currentBaller, PRIVORACoreGameManager.current.football, nextBaller_);
        currentBaller.TurnToAtOnce(targetPos);
        currentBaller.setTempVelocity(Vector3.zero);

        string soundEffect = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffect);

        PRIVORACoreGameManager.current.stopKinetic();
        setFootballPosition(currentBaller, football);

        GameObject gg1 = PRIVORACoreGameManager.current.showSkillEffect(DFCGM.current.transform, 116);
        gg1.transform.position = currentBaller.transform.position + new Vector3(0, 4.08f, 0);
        gg1.transform.rotation = currentBaller.transform.rotation;

        // Integer Random.Range excludes the upper bound, so 0–49 out of 0–99 picks L: an even
        // split between the two animations.
        string animName = Random.Range(0, 100) < 50 ? L : R;

        currentBaller.animator.Play(animName, 0, 0f);
        currentBaller.animator.Update(0f);

        //慢动作
        PRIVORACoreGameManager.current.ScaleTimeTemporarily(0.5f, 2f);

		float time = 0;
        while (time < param.hitTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            time += CMM.current.deltaTime;

            yield return mms;
        }

        PRIVORACoreGameManager.current.addBuffDelay(currentBaller, nextBaller_);
        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
        // Targets with an absolute z of 30 or more enable the ball's goal check before the kick: z
        // = -34 does, z = 25 does not.
        if (Mathf.Abs(targetPos.z) >= 30f)
            football.openGoalCheck();

        currentBaller.passBall(targetPos, nextBaller_, PRIVORAPassType.PassTo10M);

        time = 0;
        // The post-kick wait totals param.waitingTimeWhenEnding, split into a fixed 0.5 s and the
        // remainder. If that total is 0.5 or less, the second loop never runs.
        while (time < 0.5f)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            time += CMM.current.deltaTime;

            yield return mms;
        }


        time = 0;
        while (time < param.waitingTimeWhenEnding - 0.5f)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            time += CMM.current.deltaTime;

            yield return mms;
        }

        stopThisAi(currentBaller);
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity(0, 0);
        nextBaller_ = null;
    }

    // 调整足球位置
    protected void setFootballPosition(PRIVORABaller currentBaller, PRIVORAFootball football)
    {
        //足球的偏移变为相对位置
        Vector3 offset = Vector3.forward * 0.35f + Vector3.up * 0.11f;
        // TransformPoint applies the baller's rotation and scale, so the ball lands 0.35 ahead of
        // and 0.11 above the baller's origin in its facing direction. That is why this runs after
        // TurnToAtOnce.
        football.transform.position = currentBaller.transform.TransformPoint(offset);
    }

    /// <summary>
    /// Projects a point 10 units from the receiver toward the opposing goal's z at the receiver's
    /// own x. It then returns the point on the line from the passer to that spot, at
    /// disBetweenTwoPoints minus 5 from the passer. Example: receiver at (10,0,10) and goal z 50
    /// give TargetPos (10,0,20), and the result lies on the passer's line to it. If that distance
    /// is under 5, the result flips behind the passer.
    /// </summary>
    protected Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
    {
        Vector3 goTodir = new Vector3(nextBaller.transform.position.x, 0, nextBaller.theOtherTeam.goalmouthCenterPoint.z) - nextBaller.transform.position;
        Vector3 TargetPos = nextBaller.transform.position + goTodir.normalized * 10f;
        float DisToGo = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, TargetPos) - 5f;
        Vector3 dir = TargetPos - currentBaller.transform.position;
        return currentBaller.transform.position + dir.normalized * DisToGo;
    }
}
