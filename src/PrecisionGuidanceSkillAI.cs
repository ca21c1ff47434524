/*
 * Long-pass skill aimed at the striker closest to the opposing goal. Its think always returns
 * false. execute passes only when a striker exists and the current player still possesses the
 * ball. The target lies 5 to 9 units beyond the striker along the team's attack z direction. The
 * player rotates to it and plays a left or right long-pass state with the ball set 1.23 in front.
 * After hitTime it plays a random kick sound plus the skill sound and calls passBall, then holds
 * for waitingTimeWhenEnding before stopThisAi.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrecisionGuidanceSkillAI : PassAI
{
    public PrecisionGuidanceSkillAI()
    {
        ratio = 0.2124f;
        level = 100;
        param = AnimatorParam.LongpassNew;
        L = "LongpassNewL";
        R = "LongpassNewR";
    }

    protected override bool think(Baller baller)
    {
        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // Stored in the nextBaller_ field so stopThisAi can clear it.
        nextBaller_ = findPassedBaller(currentBaller);
        if (nextBaller_ == null)
        {
            yield break;
        }
        // A player who no longer possesses the ball leaves before any state is changed.
        if (CoreGameManager.current.possessingBaller != currentBaller)
        {
            yield break;
        }
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);

        var targetPosition = GenerateBallNewPosition(currentBaller, CoreGameManager.current.football, nextBaller_);
        GM.current.ScaleTimeTemporarily(0.5f, 2f);
        currentBaller.RotateTo(targetPosition);

        var football = CoreGameManager.current.football;

        currentBaller.useRootMotionBySkill = true;

        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        // The state is chosen by which side of the player the target lies on.
        var fullPathTemp = currentBaller.isLeftOfMe(targetPosition) ? L : R;
        currentBaller.animator.Play(fullPathTemp,0,0);
        currentBaller.animator.Update(0);

        CoreGameManager.current.stopKinetic();
        football.transform.position =
            currentBaller.transform.TransformPoint(Vector3.forward * 1.23f);
        var elapseTime = 0f;
        while (elapseTime < param.hitTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            elapseTime += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        onAnimationExecuting(currentBaller);

        currentBaller.setFootIK(true);
        currentBaller.isHeadIKEnabled = false;
        isKickWhenExecute = true;

        onBeforeRealExecute(currentBaller, nextBaller_);
        // The int overload excludes the upper bound, so index is 1 or 2 and each kick sound is
        // equally likely.
        var index = Random.Range(1, 3);
        CMM.current.soundEffect.volume = 1.0f;
        if (index == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        var audioEffectID = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1($"Audio/skillAudio/{audioEffectID}");

        CoreGameManager.current.lastShootBaller = currentBaller;

        // The goal check is opened only for targets at |z| of 30 or more. For example, z = -32
        // opens it and z = 27 does not.
        if (Mathf.Abs(targetPosition.z) >= 30f)
        {
            football.openGoalCheck();
        }

        currentBaller.passBall(targetPosition, nextBaller_,PassType.LongBallSkillAI);
        var waitingTime = 0f;
        while (waitingTime < param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI)
            {
                // An abort after the pass re-enables the ball's collision before cleanup.
                CoreGameManager.current.football.setCollosionEnabled(true);
                stopThisAi(currentBaller);
                yield break;
            }

            waitingTime += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Scans teammates other than the passer that have position ST and keeps the one nearest the
    /// opposing goal-mouth centre. Starting at MaxValue makes the first striker win by default;
    /// ties keep the earlier index; with no striker the result is null.
    /// </summary>
    protected override Baller findPassedBaller(Baller currentBaller)
    {
        float highestDistance_ = float.MaxValue;
        Baller nextBaller_ = null;
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            var b = currentBaller.team.ballers[i];
            if (b == currentBaller)
            {
                continue;
            }
            if (b.positionType != CardPostionMini.ST)
            {
                continue;
            }
            var disToMidFiled = currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
            if (disToMidFiled < highestDistance_)
            {
                highestDistance_ = disToMidFiled;
                nextBaller_ = b;
            }
        }
        return nextBaller_;
    }

    protected override Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        // The int overload yields 5 to 9. For example, a striker at z = 20 with attackForward.z =
        // 1 and a roll of 7 gives a target at z = 27; attackForward.z = -1 gives z = 13.
        var manyMiLiWithZAxis = Random.RandomRange(5, 10);
        return nextBaller.transform.position + new Vector3(0, 0, manyMiLiWithZAxis * nextBaller.team.attackForward.z);
    }


    /// <summary>
    /// True only when the two players are strictly farther apart than the field's farPassDistance.
    /// </summary>
    protected bool inDistanseLinmit(Baller currentBaller, Baller b)
    {
        var limit = GM.current.field.farPassDistance;
        return currentBaller.disBetweenTwoPoints(b.transform.position, currentBaller.transform.position) > limit;
    }


    /// <summary>
    /// Restores foot and head IK, sets the end parameter value, and drops the chosen receiver.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.setFootIK(false);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity();
        nextBaller_ = null;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.useRootMotionBySkill = false;
    }

}
