/*
 * Runs a long-pass skill that think never selects. When executed, it aims past the ST-position
 * teammate closest to the opposing goal, landing the ball 5 to 9 units beyond that teammate along
 * the team's attack direction. It turns the baller, plays the left or right long-pass animation by
 * which side the target lies on and waits hitTime. It then plays kick sounds and passes. A closing
 * wait follows, and stopThisAi restores IK, root motion, velocity and the pass target.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAPrecisionGuidanceSkillAI : PRIVORAPassAI
{
    public PRIVORAPrecisionGuidanceSkillAI() : base()
    {
        ratio = 0.2124f;
        level = 100;
        param = PRIVORAAnimatorParam.LongpassNew;
        L = "LongpassNewL";
        R = "LongpassNewR";
    }

    protected override bool think(PRIVORABaller baller)
    {
        // Always false, so this skill is never chosen through think.
        return false;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // With no ST teammate, or when this baller does not possess the ball, execute ends without
        // running stopThisAi.
        nextBaller_ = findPassedBaller(currentBaller);
        if (nextBaller_ == null)
        {
            yield break;
        }
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            yield break;
        }

        currentBaller.setTempVelocity(Vector3.zero, 0f, 0.0f);
        Vector3 targetPosition = GenerateBallNewPosition(currentBaller, PRIVORACoreGameManager.current.football, nextBaller_);
        if (DFCGM.current.showSlowCamera) //慢动作
        {
            PRIVORACoreGameManager.current.ScaleTimeTemporarily(0.5f, 2f);
        }
        // The turn and the L/R choice both use the landing point, not the teammate's position.
        currentBaller.RotateTo(targetPosition);
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        string animationName = currentBaller.isLeftOfMe(targetPosition) ? L : R;
        currentBaller.animator.Play(animationName, 0, 0.0f);
        currentBaller.animator.Update(0.0f);

        PRIVORACoreGameManager.current.stopKinetic();
        // The ball is put 1.23 units straight ahead in the baller's local space after kinetic
        // motion stops.
        football.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * 1.23f);

        float actionTime = 0f;
        // Waits until hitTime before the kick; stopAI aborts with cleanup.
        while(actionTime < param.hitTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            actionTime += CMM.current.deltaTime;
            yield return mms;
        }
        onAnimationExecuting(currentBaller);
        currentBaller.setFootIK(true);
        currentBaller.isHeadIKEnabled = false;
        isKickWhenExecute = true;
        onBeforeRealExecute(currentBaller, nextBaller_);
        // With int arguments the upper bound is exclusive, so this returns 1 or 2 and each kick
        // sound has even odds.
        if (Random.Range(1, 3) == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }

        // The skill sound uses the first entry of skills, so the baller's data must hold at least
        // one skill.
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;

        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);

        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
        // The goal check opens only for far targets, e.g. a landing z of -32 qualifies and 25 does
        // not.
        if (Mathf.Abs(targetPosition.z) >= 30)
        {
            football.openGoalCheck();
        }
        currentBaller.passBall(targetPosition, nextBaller_,PRIVORAPassType.PRIVORALongBallSkillAI);

        float animationTime = 0f;
        while (animationTime < param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI)
            {
                // Ball collision is re-enabled only on this post-kick abort path.
                PRIVORACoreGameManager.current.football.setCollosionEnabled(true);
                stopThisAi(currentBaller);
                yield break;
            }
            animationTime += CMM.current.deltaTime;
            yield return mms;
        }

        stopThisAi(currentBaller);
        yield break;
    }


    protected override PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
    {
        // Starting at float.MaxValue lets the first ST teammate win. Strict < keeps the earlier
        // one on equal distances, and the result is null when there are none.
        float maxCost = float.MaxValue;
        PRIVORABaller targetBaller = null;
        for (int i = 0; i < currentBaller.team.ballers.Length; ++i)
        {
            PRIVORABaller b = currentBaller.team.ballers[i];
            if (b == currentBaller || b.positionType != PRIVORACardPostionMini.ST)
                continue;
            float cost = currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
            if (cost < maxCost)
            {
                maxCost = cost;
                targetBaller = b;
            }
        }
        return targetBaller;
    }

    protected override Vector3 GenerateBallNewPosition(PRIVORABaller currentBaller, PRIVORAFootball football, PRIVORABaller nextBaller)
    {
        // Int RandomRange excludes the max, giving 5 to 9; e.g. 7 with attackForward.z of -1
        // shifts the landing point 7 units along -z.
        int ralfie = UnityEngine.Random.RandomRange(5, 10);
        return nextBaller.transform.position + new Vector3(0, 0, ralfie * nextBaller.team.attackForward.z);
    }

    protected bool inDistanseLinmit(PRIVORABaller currentBaller, PRIVORABaller b)
    {
        float farpasedis = DFCGM.current.field.farPassDistance;
        return currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) > farpasedis;
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        // Besides undoing IK, velocity and root motion, this clears nextBaller_ so the next run
        // picks a fresh target.
        currentBaller.setFootIK(false);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity();
        nextBaller_ = null;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.useRootMotionBySkill = false;
    }
}
