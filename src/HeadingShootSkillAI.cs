/*
 * Runs a header at goal as a coroutine. The baller runs to the ground point under the pass and
 * holds there until only the animation's hitTime is left before the ball lands. It then plays a
 * left or right heading animation, chosen by which side the opponents' goal is on, and heads the
 * ball using the result from getHeadShootResult. getParam chooses the face, side or back animation
 * from the goal's angle before any timing is worked out, because hitTime feeds both time budgets.
 * Every abort and the normal end go through stopThisAi, which restores colliders, root motion,
 * velocity and shared game-manager fields.
 */
using System.Collections;
using UnityEngine;

public class HeadingShootSkillAI : ShootWhileHoldingAI
{
    /// <summary>
    /// Set by getParam for the chosen animation: 0.04 for face, 0.32 for side, 0.26 for back.
    /// </summary>
    protected float playSoundTime;
    /// <summary>
    /// Ball-to-pass-point distance seen on the previous frame. The 999999 sentinel stops the first
    /// frame of each loop from aborting, which is why it is reset before each loop.
    /// </summary>
    protected float currentMagnitude = 999999f;
    protected Vector3 lastFootBallPos = Vector3.zero;
    protected float landPointY = 2.4f;


    public HeadingShootSkillAI()
    {
        ratio = 1f;
        level = 100;
        type = AIType.Initiative;
        param = AnimatorParam.HeadingFace;
        priority = AIPriority.Immediately;
        landPointY = 2.4f;
    }

    /// <summary>
    /// Always returns false, so this AI never selects itself here.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        Vector3 passPosition = football.passPosition;
        Vector3 landSpot = passPosition;
        landSpot.y = 0f;
        football.needChangeVelicity = false;
        // Flight time still left before the ball lands, e.g. flyTime 1.2 with 0.5 elapsed leaves
        // 0.7 s.
        float timeToLand = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
        // Must run before the budgets below, because they subtract the chosen animation's hitTime.
        this.param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
        // Time allowed for running, e.g. 0.7 - hitTime 0.3 = 0.4 s; going over it aborts the
        // skill.
        float moveBudget = timeToLand - this.param.hitTime;
        currentBaller.resetTempVelocity(0f, 0f);
        this.currentMagnitude = 999999f;
        float moveTime = 0f;
        // Run phase. Aborts when the ball starts moving away from the pass point (distance grows
        // versus last frame), when this baller gains possession or stops being the last holder, or
        // when the run eats the budget in moveBudget.
        while (!currentBaller.IsEnterArea(landSpot, 0.2f))
        {
            float ballToTarget = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            if (ballToTarget > this.currentMagnitude || CoreGameManager.current.possessingBaller == currentBaller || currentBaller != CoreGameManager.current.lastHoldingBaller || moveTime > moveBudget)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(landSpot, currentBaller.getMaxVelocity(), landSpot);
            yield return new WaitForEndOfFrame();
            // Stored only after the yield, so the next frame compares against this frame's
            // distance.
            this.currentMagnitude = ballToTarget;
            moveTime += GM.current.deltaTime;
        }
        Vector3 goalCenter = currentBaller.theOtherTeam.goalmouthCenterPoint;
        currentBaller.TurnToAtOnce(goalCenter);
        currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
        this.currentMagnitude = 999999f;
        // Stays off through the wait and the animation; stopThisAi turns it back on for every exit
        // path.
        currentBaller.setBodyColliderEnabled(false);
        // Time left to stand after the run, e.g. 0.7 - 0.3 - 0.25 = 0.15 s. If it is negative, the
        // loop body never runs and the animation starts at once.
        float waitBudget = timeToLand - this.param.hitTime - moveTime;
        float waitedTime = 0f;
        while (waitedTime <= waitBudget)
        {
            float ballToTarget = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            // moveTime no longer changes here, so moveTime > moveBudget only repeats the run-phase verdict.
            if (ballToTarget > this.currentMagnitude || CoreGameManager.current.possessingBaller == currentBaller || currentBaller != CoreGameManager.current.lastHoldingBaller || moveTime > moveBudget)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            // Same destination as the run, but the third argument is now the ball's live position
            // instead of landSpot.
            currentBaller.ForwardTo(landSpot, currentBaller.getMaxVelocity(), CoreGameManager.current.football.transform.position);
            yield return new WaitForEndOfFrame();
            this.currentMagnitude = ballToTarget;
            waitedTime += GM.current.deltaTime;
        }
        playSoundAndFXEffect(currentBaller);
        // A stolen ball still plays the animation and sound, but with isKickWhenExecute false the
        // ball is never touched.
        if (currentBaller.isLastHoldingBallerStealed)
        {
            this.isKickWhenExecute = false;
        }
        else
        {
            this.isKickWhenExecute = true;
        }
        SaveType headShootResult = currentBaller.getHeadShootResult();
        // The head-shot camera and key-time playback open only for teamA and only for these three
        // results. The key time covers hitTime plus 0.5 s.
        if (this.isKickWhenExecute && (headShootResult == SaveType.HasPushed || headShootResult == SaveType.HasSaved || headShootResult == SaveType.GoalIn) && currentBaller.team == CoreGameManager.current.teamA)
        {
            CoreGameManager.current.playAnimKeyTime = true;
            CoreGameManager.current.AnimKeyTime = this.param.hitTime + 0.5f;
            CoreGameManager.current.openHeadShootCamera(false);
        }
        currentBaller.useRootMotionBySkill = true;
        // A negative local x puts the goal on the baller's left, so the state name gets the suffix
        // "L", e.g. stateName + "L".
        bool goalOnLeft = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0f;
        string sideStateName = this.param.stateName + (goalOnLeft ? "L" : "R");
        currentBaller.animator.Play(sideStateName, 0, 0f);
        // Update(0) applies the new state in this same frame instead of the next one.
        currentBaller.animator.Update(0f);
        float elapsed = 0f;
        // During the swing only losing last-holder status, stopAI or an abnormal game stop the
        // skill; distance and possession are no longer checked.
        while (elapsed < this.param.hitTime)
        {
            elapsed += GM.current.deltaTime;
            if (currentBaller != CoreGameManager.current.lastHoldingBaller || currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        // Passive shooting skills fire whether or not the kick happens.
        onBeforeRealExecute(currentBaller, null);
        if (this.isKickWhenExecute)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            currentBaller.isUseOtherSHootAudio = true;
            // Kinetic flight is stopped before the ball is placed at the head transform.
            // headShootBall runs last, using the result fixed before the animation.
            CoreGameManager.current.stopKinetic();
            football.transform.position = currentBaller.ballHeadTranform.position;
            CoreGameManager.current.showOrHideBallFx(true, "114");
            currentBaller.team.teamStatisticData.passSuccessNumber++;
            CoreGameManager.current.lastShootBaller = currentBaller;
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            CoreGameManager.current.football.setColliderEnabled(true);
            currentBaller.headShootBall(headShootResult, -1f);
            CoreGameManager.current.football.isFx = true;
        }
        elapsed = 0f;
        // Tail wait so the animation can finish; only stopAI or an abnormal game cut it short.
        while (elapsed < this.param.waitingTimeWhenEnding)
        {
            elapsed += GM.current.deltaTime;
            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        stopThisAi(currentBaller);
        yield break;
    }

    /// <summary>
    /// Fires passive-skill triggers before the hit: the general shooting one, exactly one of the
    /// in-area or out-of-area ones, a flow trigger when a teammate's last second kick was under 2 s
    /// ago by Time.time, and one more when five or more opponents stand in their own goal area.
    /// </summary>
    protected override void onBeforeRealExecute(Baller currentBaller, Baller nextBaller)
    {
        currentBaller.tryInvokingPassiveSkill("ShootingAICondition");
        if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
        {
            currentBaller.tryInvokingPassiveSkill("ShootingInGoalAreaAICondition");
        }
        if (!currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOutGoalAreaAICondition");
        }
        if (CoreGameManager.current.lastKickedBallerSecond != null && CoreGameManager.current.lastKickedBallerSecond.team == currentBaller.team && Time.time - CoreGameManager.current.lastKickedBallerSecondShootTime < 2f)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingFlowAICondition");
        }
        // Counts opposing players inside their own goal area.
        int defendersInGoalArea = 0;
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.theOtherTeam.ballers[i].transform.position))
            {
                defendersInGoalArea++;
            }
        }
        if (defendersInGoalArea >= 5)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOtherGreat5AICondition");
        }
    }


    /// <summary>
    /// Measures the target's angle from the AI's own forward axis with Atan2(x, z): 0° is straight
    /// ahead and ±180° is behind. For example, a goal at local (1, 0, 1) gives 45°, which is within
    /// 60°, so HeadingFace is chosen. Side covers 60° to 120°, and anything beyond that is back.
    /// </summary>
    protected virtual AnimatorParam getParam(Vector3 targetDirection)
    {
        AnimatorParam result = param;
        Vector3 localTarget = base.transform.InverseTransformPoint(targetDirection);
        float angle = Mathf.Atan2(localTarget.x, localTarget.z);
        float absX = Mathf.Abs(localTarget.x);
        float absZ = Mathf.Abs(localTarget.z);
        // A target almost on top of the transform counts as straight ahead.
        if (absX >= 0f && absX < 0.01f && absZ >= 0f && absZ < 0.01f)
        {
            angle = 0f;
        }
        float angleDegrees = angle * Mathf.Rad2Deg;
        angleDegrees = Mathf.Abs(angleDegrees);
        if (angleDegrees <= 60f)
        {
            result = AnimatorParam.HeadingFace;
            playSoundTime = 0.04f;
        }
        else if (angleDegrees <= 120f)
        {
            result = AnimatorParam.HeadingSide;
            playSoundTime = 0.32f;
        }
        else
        {
            result = AnimatorParam.HeadingBack;
            playSoundTime = 0.26f;
        }
        return result;
    }

    /// <summary>
    /// Drops the shoot point's height and keeps only its ground position.
    /// </summary>
    protected virtual Vector3 getForwardPoint(Baller currentBaller, Vector3 shootPoint)
    {
        return new Vector3(shootPoint.x, 0f, shootPoint.z);
    }

    protected override bool isAgainstHolding(Baller currentBaller)
    {
        return true;
    }

    /// <summary>
    /// Uses the sound id of the baller's first skill, so skills must not be empty.
    /// </summary>
    protected virtual void playSoundAndFXEffect(Baller currentBaller)
    {
        string skillId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + skillId);
    }

    /// <summary>
    /// Shared cleanup for every exit: clears shootStarting and receivingBaller, turns off root
    /// motion, turns body colliders back on, zeroes the temporary velocity and clears the stolen
    /// flag. The camera is closed only if needShowShootCamera is set.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        CoreGameManager.current.football.shootStarting = false;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity(0f, 0f);
        CoreGameManager.current.receivingBaller = null;
        currentBaller.isLastHoldingBallerStealed = false;
        if (CoreGameManager.current.needShowShootCamera)
        {
            CoreGameManager.current.closeHeadShootCamera();
        }
    }
}
