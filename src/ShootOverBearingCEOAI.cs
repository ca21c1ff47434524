/*
 * Performs a special shot as a coroutine. If the ball is still in flight, the shooter runs to its
 * pass position until the remaining flight time passes. Time is then scaled, an effect is placed
 * at the shooter, kinetic flight is stopped and the ball is parked just ahead of the shooter. The
 * shot result and aim point are fixed before the left or right clip plays, and the ball is kicked
 * only after two waits of 0.17 and 0.752 seconds. The overridden stopThisAi undoes the collider,
 * velocity, root-motion and steal-timer state set here and runs on every exit path.
 */
using System.Collections;
using UnityEngine;

public class ShootOverBearingCEOAI : LongBallSkillAI
{
    private const float hitTime1 = 0.17f;
    private const float hitTime2 = 0.752f;
    private const float waitWhenEndingTime = 0.8f;
    /// <summary>
    /// Yaw step multiplier for setFootballPoint; at its default of 0 the ball is set straight
    /// ahead.
    /// </summary>
    private int k;

    public ShootOverBearingCEOAI()
    {
        this.ratio = 0.1119f;
        this.L = "KingL";
        this.R = "KingR";
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        CoreGameManager.current.football.isTapShootButton = true;
        // Held at -1 here and in stopThisAi; it becomes 1 only for an on-target result below.
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (currentBaller.isDribblingThinkShootOK)
            currentBaller.isDribblingThinkShootOK = false;
        Football mBall = CoreGameManager.current.football;
        // The body collider stays off for the whole skill; the stopThisAi override turns it back
        // on.
        currentBaller.setBodyColliderEnabled(false);
        if (CoreGameManager.current.isFlying())
        {
            Vector3 passPosition = mBall.passPosition;
            // Time left in the ball's flight: for example, flyTime 1.2 with 0.5 already elapsed
            // gives a 0.7 second wait.
            float endElapsedTime = mBall.flyTime - CoreGameManager.current.getKineticElapsedtime();
            float forwardElapsedTime = 0.0f;
            while (forwardElapsedTime < endElapsedTime)
            {
                // Abort if the shooter no longer holds the ball, play leaves the normal state or
                // the AI is stopped.
                if (!currentBaller.isHolder() || !this.isMatchNormal() || currentBaller.stopAI)
                {
                    this.stopThisAi(currentBaller);
                    yield break;
                }
                forwardElapsedTime += GM.current.deltaTime;
                // Runs to the pass position, then stands still once within 0.2 of it while the
                // flight finishes.
                if (!currentBaller.IsEnterArea(passPosition, 0.2f))
                    currentBaller.ForwardTo(passPosition, currentBaller.getMaxVelocity(), passPosition);
                else
                    currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0.0f);
                yield return new WaitForEndOfFrame();
            }
            currentBaller.resetTempVelocity(0.0f, 0.0f);
        }
        GM.current.ScaleTimeTemporarily(0.5f, 0.5f);
        // The effect is spawned under GM.current's transform, so it is moved to the player's pose
        // by hand and later shifted each frame by the animator's deltaPosition to follow the root
        // motion.
        GameObject skillEffectObj = CoreGameManager.current.showSkillEffect(GM.current.transform, 118);
        if (skillEffectObj)
        {
            skillEffectObj.transform.position = currentBaller.transform.position;
            skillEffectObj.transform.rotation = currentBaller.transform.rotation;
        }
        currentBaller.setTempVelocity(Vector3.zero, 0.0f, 0.0f);
        currentBaller.useRootMotionBySkill = true;
        yield return new WaitForEndOfFrame();
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);
        CoreGameManager.current.stopKinetic();
        // The ball is reset and moved only after the kinetic update reports stopped; each frame it
        // is still running logs an error.
        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForEndOfFrame();
        }
        mBall.resetRigidbodyVelocity();
        mBall.setRigiboadyfalse();
        mBall.transform.position = this.setFootballPoint(currentBaller);
        float cameraMinDistance = 12f;
        // Distance from the parked ball to the opposing goal centre, used only for the camera
        // check.
        float distanceToGoal = currentBaller.disBetweenTwoPoints(mBall.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        // Result and aim point are decided here, before the animation, and are reused unchanged
        // when the ball is kicked.
        SaveType shootResult = currentBaller.getShootResult();
        Vector3 shootingPoint = currentBaller.getShootingPoint(shootResult);
        // The local x is relative to the player, so its sign gives the side for either team.
        bool shotOnLeft = currentBaller.transform.InverseTransformPoint(shootingPoint).x < 0f;
        bool onTarget = false;
        // Pushed, saved and goal count as on target; only these set the forbid-steal time to 1.
        if (shootResult == SaveType.HasPushed || shootResult == SaveType.HasSaved || shootResult == SaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1f;
            onTarget = true;
        }
        // The shoot camera opens only for an on-target shot by team A taken from more than 12
        // units out.
        if (onTarget && distanceToGoal > cameraMinDistance && currentBaller.team == CoreGameManager.current.teamA)
        {
            CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            CoreGameManager.current.AnimKeyTime = this.param.hitTime;
            CoreGameManager.current.openShootCamera(0.15f, 3f);
        }
        string str = shotOnLeft ? this.L : this.R;
        currentBaller.animator.Play(str, 0, 0.0f);
        currentBaller.animator.Update(0.0f);
        // First wait of 0.17 seconds; like the two waits after it, it aborts through stopThisAi
        // when stopAI is set and keeps the effect following the root motion.
        for (float checkUsesScaleTimer = 0.0f; checkUsesScaleTimer < hitTime1; checkUsesScaleTimer += GM.current.deltaTime)
        {
            if (currentBaller.stopAI)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            if (skillEffectObj)
                skillEffectObj.transform.position += currentBaller.animator.deltaPosition;
            yield return new WaitForEndOfFrame();
        }
        // Second wait of 0.752 seconds, so the ball leaves about 0.922 seconds after the clip
        // starts, plus any frame overshoot.
        for (float checkUsesScaleTimer = 0.0f; checkUsesScaleTimer < hitTime2; checkUsesScaleTimer += GM.current.deltaTime)
        {
            if (currentBaller.stopAI)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            if (skillEffectObj)
                skillEffectObj.transform.position += currentBaller.animator.deltaPosition;
            yield return new WaitForEndOfFrame();
        }
        // lastShootBaller is set even when the ball object is inactive; the kick itself only
        // happens for an active ball.
        CoreGameManager.current.lastShootBaller = currentBaller;
        if (mBall.gameObject.activeSelf)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            mBall.setColliderEnabled(true);
            currentBaller.isUseOtherSHootAudio = true;
            this.shootBallMoveing(currentBaller);
            currentBaller.shootBallByResult(shootResult, shootingPoint);
        }
        // The ending wait length comes from param.waitingTimeWhenEnding.
        for (float checkUsesScaleTimer = 0.0f; checkUsesScaleTimer < this.param.waitingTimeWhenEnding; checkUsesScaleTimer += GM.current.deltaTime)
        {
            if (currentBaller.stopAI)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            if (skillEffectObj)
                skillEffectObj.transform.position += currentBaller.animator.deltaPosition;
            yield return new WaitForEndOfFrame();
        }
        this.stopThisAi(currentBaller);
    }

    /// <summary>
    /// Cleanup shared by every exit of execute, including the three mid-animation aborts; it leaves
    /// the spawned effect and the time scale alone.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        CoreGameManager.current.closeShootCamera();
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity(0.0f, 0.0f);
        currentBaller.skillShootAIForbitStealTime = -1f;
        currentBaller.useRootMotionBySkill = false;
        CoreGameManager.current.football.shootStarting = false;
    }

    /// <summary>
    /// The yaw offset is 32 degrees per unit of k and the point lies 0.45 units from the player,
    /// with its height forced to 0.28. For example, a player at the origin facing +z with k at 0
    /// gives (0, 0.28, 0.45).
    /// </summary>
    private Vector3 setFootballPoint(Baller currentBaller)
    {
        float xOffsetAngle = 0.0f;
        float yOffsetAngle = 32f * (float) this.k;
        Vector3 newPoint = this.generateNewPoint(currentBaller, xOffsetAngle, yOffsetAngle, 0.45f);
        newPoint.y = 0.28f;
        return newPoint;
    }

    /// <summary>
    /// Adds the pitch and yaw offsets to the player's rotation and steps distance along the rotated
    /// forward from the player's position, with y made non-negative by Mathf.Abs. Each call creates
    /// a temporary GameObject and destroys it immediately.
    /// </summary>
    protected virtual Vector3 generateNewPoint(Baller currentBaller, float xOffsetAngle, float yOffsetAngle, float distance)
    {
        GameObject tempGameObject = new GameObject();
        tempGameObject.name = "tempGameObject";
        tempGameObject.transform.rotation = currentBaller.transform.rotation;
        tempGameObject.transform.position = currentBaller.transform.position;
        Quaternion quaternion = Quaternion.Euler(tempGameObject.transform.rotation.eulerAngles.x + xOffsetAngle, tempGameObject.transform.rotation.eulerAngles.y + yOffsetAngle, tempGameObject.transform.rotation.eulerAngles.z);
        Vector3 position = tempGameObject.transform.position;
        Vector3 forwardPoint = (position + quaternion * Vector3.forward * distance);
        Vector3 newPoint = new Vector3(forwardPoint.x, Mathf.Abs(forwardPoint.y), forwardPoint.z);
        Object.DestroyImmediate(tempGameObject);
        return newPoint;
    }

    /// <summary>
    /// Moves the ball to 0.35 units in front of and 0.11 units above the player, in the player's
    /// local frame, before shootBallByResult launches it.
    /// </summary>
    protected override void shootBallMoveing(Baller currentBaller)
    {
        CoreGameManager.current.football.setCollosionEnabled(true);
        CoreGameManager.current.football.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * 0.35f + Vector3.up * 0.11f);
        CoreGameManager.current.loadGrassFX();
        CoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
    }
}
