/*
 * Plays a long pass to the receiver stored on the team's thinkNextBaller, which this class reads
 * and then clears in stopThisAi. think always returns false, so the skill never selects itself
 * through think. execute computes the landing point, turns the baller and plays the kick animation
 * on the matching side. It then waits for the hit time and fires the pass with sound and buffs.
 * Finally it waits out the ending time, and stopAI ends any wait through stopThisAi.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 传球到禁区
/// </summary>
public class PRIVORALongPassGoalAreaSkillAI : PRIVORAPassAI
{
    public PRIVORALongPassGoalAreaSkillAI() : base()
    {
        ratio = 0.21241f;
        level = 100;

        param = PRIVORAAnimatorParam.LongpassNew;

        L = "LongpassNewL";
        R = "LongpassNewR";
    }

    protected override bool think(PRIVORABaller baller)
    {
        return false;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        nextBaller_ = currentBaller.team.thinkNextBaller;

        // The early exits come before any state is changed, so they skip stopThisAi.
        if (nextBaller_ == null)
        {
            Debug.Log("nextBaller_ is null");
            yield break;
        }

        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            yield break;
        }

        currentBaller.setTempVelocity(Vector3.zero);

        Vector3 newBallPosition = GenerateBallNewPosition(currentBaller, PRIVORACoreGameManager.current.football, nextBaller_);

        if (DFCGM.current.showSlowCamera)
        {
            PRIVORACoreGameManager.current.ScaleTimeTemporarily(0.5f, 2);
        }

        currentBaller.RotateTo(newBallPosition);
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        // The animation side follows where the landing point lies relative to the baller.
        string pattern = currentBaller.isLeftOfMe(newBallPosition) ? L : R;
        currentBaller.animator.Play(pattern, layer: 0, normalizedTime: 0);
        currentBaller.animator.Update(0);

        PRIVORACoreGameManager.current.stopKinetic();

        // The ball is placed 1.23 m in front of the baller before the kick.
        football.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * 1.23f);


        //have to kick ball at the time of paramer.hitTime
        float startTime = 0;
        while (startTime < param.hitTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            startTime += CMM.current.deltaTime;
            yield return mms;
        }
        onAnimationExecuting(currentBaller);

        currentBaller.setFootIK(true);
        currentBaller.isHeadIKEnabled = false;
        isKickWhenExecute = true;

        onBeforeRealExecute(currentBaller, nextBaller_);

        //非射门的声音效果
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }

        var skillAudioId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + skillAudioId);

        PRIVORACoreGameManager.current.ballFlyDelayTime("1159", 0, 0.5f);
        PRIVORACoreGameManager.current.addBuffDelay(currentBaller, nextBaller_);

        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;

        //设置碰撞检测
        if (Mathf.Abs(newBallPosition.z) >= 30)
        {
            // Goal detection is armed only for landing points at |z| of 30 or more.
            football.openGoalCheck();
        }
        currentBaller.passBall(newBallPosition, nextBaller_, PRIVORAPassType.PassToGoalArea);

        startTime = 0;
        while (startTime < param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI)
            {
                // On abort, the football's collision is also turned back on before the normal
                // cleanup.
                PRIVORACoreGameManager.current.football.setCollosionEnabled(true);
                stopThisAi(currentBaller);
                yield break;
            }

            startTime += CMM.current.deltaTime;
            yield return mms;
        }

        stopThisAi(currentBaller);

        yield break;
    }

    protected override UnityEngine.Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
    {
        Vector3 c;
        // A receiver already past 36 m in the attack direction gets the ball at their feet.
        // Otherwise the target moves along the line to the goal center until it reaches 36 m.
        // Example: receiver 20 m up and 12 m wide of a goal at 52.5 gives an angle of about 20.3°,
        // cos about 0.938, so len_1 = 16 / 0.938 ≈ 17.1.
        float outLine = 36.0f;
        float len_1 = 0;
        currentBaller.disBetweenTwoPoints(nextBaller.transform.position, nextBaller.theOtherTeam.goalmouthCenterPoint);
        if (nextBaller.transform.position.z * nextBaller.team.attackForward.z > outLine)
        {
            c = nextBaller.transform.position;
        }
        else
        {
            Vector3 toGoal = nextBaller.theOtherTeam.goalmouthCenterPoint - nextBaller.transform.position;
            Vector3 straightAhead = new Vector3(nextBaller.transform.position.x, 0, nextBaller.theOtherTeam.goalmouthCenterPoint.z) - nextBaller.transform.position;
            float angle = Vector3.Angle(toGoal, straightAhead);
            len_1 = (outLine - nextBaller.transform.position.z * nextBaller.team.attackForward.z) / Mathf.Cos(angle * Mathf.Deg2Rad);
            Vector3 target = nextBaller.theOtherTeam.goalmouthCenterPoint - nextBaller.transform.position;
            c = nextBaller.transform.position + target.normalized * len_1;
        }
        return c;
    }

    /// <summary>
    /// Resets IK, the animator parameter, velocity, collider and root motion, and clears
    /// team.thinkNextBaller so the stored receiver does not outlive this pass.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.setFootIK(false);
        currentBaller.isHeadIKEnabled = true;

        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.team.thinkNextBaller = null;
        currentBaller.resetTempVelocity();
        nextBaller_ = null;
        currentBaller.setBodyColliderEnabled(true);

        currentBaller.useRootMotionBySkill = false;
    }
}
