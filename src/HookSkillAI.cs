/*
 * Hook variant of the header. It runs the same run, wait, swing and hit sequence but always uses
 * the SkillHook animation. While waiting, it turns the baller toward their own goal, with the back
 * to the opponents' goal. The animation side comes from where the ball is, with the suffix
 * mirrored compared with the base class. Its getForwardPoint returns a point past the shoot point,
 * away from goal, and stopThisAi plays a running state before the base cleanup.
 */
using System.Collections;
using UnityEngine;

public class HookSkillAI : HeadingShootSkillAI
{
    public HookSkillAI()
    {
        // The base constructor runs first, so ratio ends at 1.302 and param and landPointY replace
        // the base values.
        ratio += 0.302f;
        param = AnimatorParam.SkillHook;
        landPointY = 1.5f;
    }

    /// <summary>
    /// Ignores direction, so hitTime and stateName always come from SkillHook.
    /// </summary>
    protected override AnimatorParam getParam(Vector3 targetDirection)
    {
        return this.param;
    }

    /// <summary>
    /// Returns the shoot point on the ground, moved 1 unit directly away from the goal and 0.6
    /// units toward the baller. For example, with the goal at (0,0,50) and the shoot point at
    /// (0,2,40), the away direction is (0,0,-1), giving (0,0,39) plus 0.6 along the ball-to-baller
    /// direction.
    /// </summary>
    protected override Vector3 getForwardPoint(Baller currentBaller, Vector3 shootPoint)
    {
        Vector3 goalmouthCenterPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
        Vector3 goalFlat = new Vector3(goalmouthCenterPoint.x, 0f, goalmouthCenterPoint.z);
        Vector3 shootFlat = new Vector3(shootPoint.x, 0f, shootPoint.z);
        Vector3 awayFromGoal = (shootFlat - goalFlat).normalized;
        Football football = CoreGameManager.current.football;
        // Unlike the two flattened vectors above, this keeps the height difference between the
        // baller and the ball's tickPosition.
        Vector3 ballToBaller = currentBaller.transform.position - football.tickPosition;
        Vector3 towardBaller = ballToBaller.normalized;
        float pastDistance = 1f;
        float towardBallerDistance = 0.6f;
        return shootFlat + awayFromGoal * pastDistance + towardBaller * towardBallerDistance;
    }

    /// <summary>
    /// Same phases, budgets and abort rules as the base coroutine. Only the wait-phase facing and
    /// the left/right state choice differ.
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        Vector3 passPosition = football.passPosition;
        Vector3 landSpot = passPosition;
        landSpot.y = 0f;
        football.needChangeVelicity = false;
        float timeToLand = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
        this.param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
        // Same budget as the base: remaining flight minus SkillHook's hitTime.
        float moveBudget = timeToLand - this.param.hitTime;
        currentBaller.resetTempVelocity(0f, 0f);
        this.currentMagnitude = 999999f;
        float moveTime = 0f;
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
            this.currentMagnitude = ballToTarget;
            moveTime += GM.current.deltaTime;
        }
        // Faces the baller's own goal, not the opponents' goal as in the base header.
        Vector3 ownGoalCenter = currentBaller.team.goalmouthCenterPoint;
        currentBaller.TurnToAtOnce(ownGoalCenter);
        currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
        this.currentMagnitude = 999999f;
        currentBaller.setBodyColliderEnabled(false);
        // A negative value skips the standing phase entirely.
        float waitBudget = timeToLand - this.param.hitTime - moveTime;
        float waitedTime = 0f;
        while (waitedTime <= waitBudget)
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
            currentBaller.ForwardTo(landSpot, currentBaller.getMaxVelocity(), CoreGameManager.current.football.transform.position);
            yield return new WaitForEndOfFrame();
            this.currentMagnitude = ballToTarget;
            waitedTime += GM.current.deltaTime;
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
        if (this.isKickWhenExecute && (headShootResult == SaveType.HasPushed || headShootResult == SaveType.HasSaved || headShootResult == SaveType.GoalIn) && currentBaller.team == CoreGameManager.current.teamA)
        {
            CoreGameManager.current.playAnimKeyTime = true;
            CoreGameManager.current.AnimKeyTime = this.param.hitTime + 0.5f;
            CoreGameManager.current.openHeadShootCamera(false);
        }
        currentBaller.useRootMotionBySkill = true;
        // The side is taken from the ball's local x, not the goal's. The suffix is reversed: a
        // ball on the left plays the "R" state.
        bool ballOnLeft = currentBaller.transform.InverseTransformPoint(football.transform.position).x < 0f;
        string sideStateName = this.param.stateName + (ballOnLeft ? "R" : "L");
        currentBaller.animator.Play(sideStateName, 0, 0f);
        currentBaller.animator.Update(0f);
        float elapsed = 0f;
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
        // Passive shooting triggers fire even when the ball was stolen and no kick follows.
        onBeforeRealExecute(currentBaller, null);
        if (this.isKickWhenExecute)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            currentBaller.isUseOtherSHootAudio = true;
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
        // Same tail wait as the base class, so the animation can play out before cleanup.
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
    /// Plays Run6ForWaiting and applies it at once before the shared reset, so the baller leaves
    /// the hook pose on every exit path.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0f);
        base.stopThisAi(currentBaller);
        if (CoreGameManager.current.needShowShootCamera)
        {
            CoreGameManager.current.closeHeadShootCamera();
        }
    }
}
