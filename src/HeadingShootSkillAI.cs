using System.Collections;
using UnityEngine;

/// <summary>
/// Heading shot driven as a coroutine: run to the ball's landing point, turn, wait out the
/// remaining flight, play the move animation and strike after hitTime. think always returns false,
/// so this AI never selects itself.
/// </summary>
public class HeadingShootSkillAI : ShootWhileHoldingAI
{
    protected float playSoundTime;
    /// <summary>
    /// Sentinel for "no previous distance yet"; the first frame's distance is always below it, so
    /// the rising-distance abort cannot fire before one sample exists.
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
    /// Always false: this skill is started from outside, never chosen by the thinking pass.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        Vector3 passPosition = football.passPosition;
        Vector3 vector = passPosition;
        vector.y = 0f;
        football.needChangeVelicity = false;
        // Seconds of ball flight left; everything after is budgeted against this.
        float num = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
        this.param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
        // Latest moment the run may end and still leave hitTime for the animation before the ball
        // lands.
        float num2 = num - this.param.hitTime;
        currentBaller.resetTempVelocity(0f, 0f);
        this.currentMagnitude = 999999f;
        float num3 = 0f;
        // Run phase. Aborts when the ball starts moving away from the pass point (distance grows
        // versus last frame), when this baller gains possession or stops being the last holder, or
        // when the run eats the budget in num2.
        while (!currentBaller.IsEnterArea(vector, 0.2f))
        {
            float num4 = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            if (num4 > this.currentMagnitude || CoreGameManager.current.possessingBaller == currentBaller || currentBaller != CoreGameManager.current.lastHoldingBaller || num3 > num2)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(vector, currentBaller.getMaxVelocity(), vector);
            yield return new WaitForEndOfFrame();
            // Stored after the yield, so the next frame compares against this frame's distance.
            this.currentMagnitude = num4;
            num3 += GM.current.deltaTime;
        }
        // Face the opponents' goal so the header goes goalward.
        Vector3 vector2 = currentBaller.theOtherTeam.goalmouthCenterPoint;
        currentBaller.TurnToAtOnce(vector2);
        currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
        // Reset so the waiting loop's first frame does not compare against the run loop's last
        // distance.
        this.currentMagnitude = 999999f;
        // Body collider off while waiting, so the incoming ball is not deflected off the body;
        // stopThisAi turns it back on.
        currentBaller.setBodyColliderEnabled(false);
        // Remaining wait so the strike lands on arrival; e.g. 1.5 s left, hitTime 0.4, run 0.7
        // gives 0.4 s of waiting.
        float num5 = num - this.param.hitTime - num3;
        float num6 = 0f;
        while (num6 <= num5)
        {
            float num7 = currentBaller.disBetweenTwoPoints(football.transform.position, passPosition);
            // num3 no longer changes here, so num3 > num2 only repeats the run-phase verdict.
            if (num7 > this.currentMagnitude || CoreGameManager.current.possessingBaller == currentBaller || currentBaller != CoreGameManager.current.lastHoldingBaller || num3 > num2)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(vector, currentBaller.getMaxVelocity(), CoreGameManager.current.football.transform.position);
            yield return new WaitForEndOfFrame();
            this.currentMagnitude = num7;
            num6 += GM.current.deltaTime;
        }
        playSoundAndFXEffect(currentBaller);
        if (currentBaller.isLastHoldingBallerStealed)
        {
            this.isKickWhenExecute = false;
        }
        else
        {
            this.isKickWhenExecute = true;
        }
        SaveType headShootResult = currentBaller.getHeadShootResult();
        // The slow-motion and header camera open only for teamA shots whose result is a push, save
        // or goal.
        if (this.isKickWhenExecute && (headShootResult == SaveType.HasPushed || headShootResult == SaveType.HasSaved || headShootResult == SaveType.GoalIn) && currentBaller.team == CoreGameManager.current.teamA)
        {
            CoreGameManager.current.playAnimKeyTime = true;
            CoreGameManager.current.AnimKeyTime = this.param.hitTime + 0.5f;
            CoreGameManager.current.openHeadShootCamera(false);
        }
        currentBaller.useRootMotionBySkill = true;
        // Goal to the baller's local left picks the "L" variant of the state, otherwise "R".
        bool flag = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0f;
        string arg = this.param.stateName + (flag ? "L" : "R");
        currentBaller.animator.Play(arg, 0, 0f);
        // Update(0) applies the new state at once instead of on the next animator tick.
        currentBaller.animator.Update(0f);
        float num8 = 0f;
        while (num8 < this.param.hitTime)
        {
            num8 += GM.current.deltaTime;
            if (currentBaller != CoreGameManager.current.lastHoldingBaller || currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        // Passive skills fire at the strike moment, even when isKickWhenExecute is false.
        onBeforeRealExecute(currentBaller, null);
        if (this.isKickWhenExecute)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            currentBaller.isUseOtherSHootAudio = true;
            CoreGameManager.current.stopKinetic();
            // Snaps the ball to the head so the shot leaves from the animation's contact point,
            // after stopKinetic halts the pass flight.
            football.transform.position = currentBaller.ballHeadTranform.position;
            CoreGameManager.current.showOrHideBallFx(true, "114");
            currentBaller.team.teamStatisticData.passSuccessNumber++;
            CoreGameManager.current.lastShootBaller = currentBaller;
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            CoreGameManager.current.football.setColliderEnabled(true);
            currentBaller.headShootBall(headShootResult, -1f);
            CoreGameManager.current.football.isFx = true;
        }
        num8 = 0f;
        // Lets the animation finish before the baller's state is restored.
        while (num8 < this.param.waitingTimeWhenEnding)
        {
            num8 += GM.current.deltaTime;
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
        // Counts as a follow-up only if a teammate was the second-last kicker within the last 2
        // seconds.
        if (CoreGameManager.current.lastKickedBallerSecond != null && CoreGameManager.current.lastKickedBallerSecond.team == currentBaller.team && Time.time - CoreGameManager.current.lastKickedBallerSecondShootTime < 2f)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingFlowAICondition");
        }
        int num = 0;
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.theOtherTeam.ballers[i].transform.position))
            {
                num++;
            }
        }
        // Fires when at least five opponents stand in their own goal area.
        if (num >= 5)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOtherGreat5AICondition");
        }
    }


    /// <summary>
    /// Picks the header variant from the angle to the target in this object's local space: within
    /// 60 degrees face, within 120 side, otherwise back. Also sets playSoundTime per variant.
    /// </summary>
    protected virtual AnimatorParam getParam(Vector3 targetDirection)
    {
        AnimatorParam result = param;
        Vector3 vector = base.transform.InverseTransformPoint(targetDirection);
        float num = Mathf.Atan2(vector.x, vector.z);
        float num2 = Mathf.Abs(vector.x);
        float num3 = Mathf.Abs(vector.z);
        // A target on top of this object gives no usable direction, so it is treated as straight
        // ahead.
        if (num2 >= 0f && num2 < 0.01f && num3 >= 0f && num3 < 0.01f)
        {
            num = 0f;
        }
        // Radians to degrees; the absolute value folds left and right together.
        float num4 = num * 57.29578f;
        num4 = Mathf.Abs(num4);
        if (num4 <= 60f)
        {
            result = AnimatorParam.HeadingFace;
            playSoundTime = 0.04f;
        }
        else if (num4 <= 120f)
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

    protected virtual Vector3 getForwardPoint(Baller currentBaller, Vector3 shootPoint)
    {
        return new Vector3(shootPoint.x, 0f, shootPoint.z);
    }

    protected override bool isAgainstHolding(Baller currentBaller)
    {
        return true;
    }

    protected virtual void playSoundAndFXEffect(Baller currentBaller)
    {
        // Uses the sound of the baller's first skill; assumes skills has at least one entry.
        string skillId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + skillId);
    }

    /// <summary>
    /// Shared cleanup for every exit path: restores root motion, collider and velocity, clears the
    /// receiver and the stolen flag, and closes the header camera if shown.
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
