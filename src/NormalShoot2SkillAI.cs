/*
 * Runs a shooting skill with the same outline as the other hold-and-shoot skills. It follows a
 * flying ball to its landing point, turns to goal, picks the shot result, places the ball beside
 * the chosen foot and plays the side's animation. It then waits until the foot slot meets the ball
 * or hitTime passes, shoots and waits out the ending time. Compared with the flight-following
 * variant above, it has no arrival check after the flight and disables the body collider during
 * the shot. It also adds a fixed 0.1-second pause after placing the ball, and a guide step that
 * can force a goal. Helper methods turn a temporary object toward the goal to find points at
 * angles around the baller.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class NormalShoot2SkillAI : ShootWhileHoldingAI
{
    public NormalShoot2SkillAI()
    {
        // Both values are added to what the base constructor set, not assigned outright.
        this.level += 100;
        this.ratio += 0.3622f;
        this.type = AIType.Initiative;
        this.param = AnimatorParam.SkillNormalShoot2;
        this.rqy = "SkillNormalShoot2L";
        this.rqz = "SkillNormalShoot2R";
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
        {
            CoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
        }
        CoreGameManager.current.football.isTapShootButton = true;
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }
        Football tempFootball = CoreGameManager.current.football;
        if (CoreGameManager.current.isFlying())
        {
            Vector3 pos = tempFootball.passPosition;
            float waitedTime = tempFootball.flyTime - CoreGameManager.current.getKineticElapsedtime();
            float f = 0f;
            bool stayed = false;
            while (f < waitedTime)
            {
                if (!currentBaller.isHolder() || !this.isMatchNormal() || currentBaller.stopAI)
                {
                    this.stopThisAi(currentBaller);
                    yield break;
                }
                f += GM.current.deltaTime;
                if (!currentBaller.IsEnterArea(pos, 0.2f))
                {
                    currentBaller.ForwardTo(pos, currentBaller.getMaxVelocity(), pos);
                }
                else if (!stayed)
                {
                    currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
                }
                yield return new WaitForEndOfFrame();
            }
            // Unlike the flight wait above, there is no distance check here, so the shot goes
            // ahead wherever the baller ended up.
            currentBaller.resetTempVelocity(0f, 0f);
            pos = default(Vector3);
        }
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        Baller lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;
        // The body collider stays off for the whole shot; stopThisAi turns it back on.
        currentBaller.setBodyColliderEnabled(false);
        var soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId.ToString());
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        float standDist = 12f;
        float distance = currentBaller.disBetweenTwoPoints(tempFootball.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        SaveType saveType = currentBaller.getShootResult();
        Vector3 shootingPoint = currentBaller.getShootingPoint(saveType);
        bool useFootBalltimer = false;
        if (saveType == SaveType.HasPushed || saveType == SaveType.HasSaved || saveType == SaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1f;
            useFootBalltimer = true;
        }
        CoreGameManager.current.stopKinetic();
        Vector3 relativePoint = currentBaller.transform.InverseTransformPoint(shootingPoint);
        bool isLeft = relativePoint.x < 0f;
        tempFootball.resetRigidbodyVelocity();
        tempFootball.setRigiboadyfalse();

        // The ball is mirrored across the baller's forward axis: x 0.4 to the right or -0.4 to the
        // left, always 0.659 ahead and 0.11 up.
        Vector3 relativeFootballPos = new Vector3(0.4f, 0.11f, 0.659f);
        if (isLeft)
        {
            relativeFootballPos = new Vector3(-0.4f, 0.11f, 0.659f);
        }
        currentBaller.useRootMotionBySkill = true;
        string stateName = isLeft ? this.rqy : this.rqz;
        currentBaller.animator.Play(stateName, 0, 0f);
        currentBaller.animator.Update(0f);
        tempFootball.transform.position = currentBaller.transform.TransformPoint(relativeFootballPos);
        // WaitForSeconds uses Unity's scaled time, and no stop request or match state is checked
        // during this pause.
        yield return new WaitForSeconds(0.1f);

        if (useFootBalltimer && distance > standDist && currentBaller.team == CoreGameManager.current.teamA)
        {
            CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            CoreGameManager.current.AnimKeyTime = this.param.hitTime;
            CoreGameManager.current.openShootCamera(0.15f, 3);
        }
        this.loadFx(currentBaller);
        float hitElapsed = 0f;
        Transform ballSlot = isLeft? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
        while (currentBaller.disBetweenTwoPoints(ballSlot.position, tempFootball.transform.position) > 0.3f)
        {
            if (currentBaller.stopAI || CoreGameManager.current.matchState == MatchState.Fouls || CoreGameManager.current.matchState == MatchState.Fouling || CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            if (hitElapsed >= this.param.hitTime)
            {
                break;
            }
            hitElapsed += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        CoreGameManager.current.lastShootBaller = currentBaller;
        if (tempFootball.gameObject.activeSelf)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            tempFootball.setColliderEnabled(true);
            this.shootBallMoveing(currentBaller);
            // During the cup guide, when guide 602 is still needed and 603 is not, 603 is closed
            // and the shot is forced to GoalIn with a fresh target. The steal guard and camera
            // were already chosen from the original result.
            if (CoreGameManager.current.yongCupGuideState && GM.current.playerClub.needGuide(602) && !GM.current.playerClub.needGuide(603))
            {
                GM.current.playerClub.closeGuide(603);
                saveType = SaveType.GoalIn;
                shootingPoint = currentBaller.getShootingPoint(saveType);
            }
            currentBaller.shootBallByResult(saveType, shootingPoint);
        }
        float endElapsed = 0f;
        while (endElapsed < this.param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            // Here the time is added after the yield, so the first frame's wait is counted on the
            // next pass.
            endElapsed += GM.current.deltaTime;
        }
        this.stopThisAi(currentBaller);
        yield break;
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillShootAIForbitStealTime = -1f;
        // The shoot camera is closed whether or not it was opened.
        CoreGameManager.current.closeShootCamera();
        CoreGameManager.current.football.shootStarting = false;
    }

    protected Vector3 getFacePoint(Baller currentBaller)
    {
        // side is 1 when the baller's x and the team's attack z have the same sign, and -1
        // otherwise, including when either is 0. For example, x 5 with attack z 1 gives side 1 and
        // a +60 degree yaw.
        int side = currentBaller.transform.position.x * currentBaller.team.attackForward.z > 0f ? 1 : -1;
        float distance = 1.4f;
        float xOffsetAngle = 0f;
        float yOffsetAngle = 60f * side;
        return generateNewPoint(currentBaller, xOffsetAngle, yOffsetAngle, distance);
    }

    protected virtual Vector3 generateNewPoint(Baller currentBaller, float xOffsetAngle, float yOffsetAngle, float distance)
    {
        GameObject tempGameObject = new GameObject();
        tempGameObject.name = "tempGameObject";
        tempGameObject.transform.rotation = currentBaller.transform.rotation;
        tempGameObject.transform.position = currentBaller.transform.position;
        rotateTo(currentBaller, tempGameObject);
        // The offsets are added to the Euler angles of the goal-facing rotation. The point is then
        // distance along that rotated forward from the baller's position.
        Quaternion quaternion = Quaternion.Euler(tempGameObject.transform.rotation.eulerAngles.x + xOffsetAngle, tempGameObject.transform.rotation.eulerAngles.y + yOffsetAngle, tempGameObject.transform.rotation.eulerAngles.z);
        Vector3 newPoint = tempGameObject.transform.position + quaternion * Vector3.forward * distance;
        // The height is made non-negative, so a downward angle cannot put the point below y 0.
        newPoint = new Vector3(newPoint.x, Mathf.Abs(newPoint.y), newPoint.z);
        // The temporary object is destroyed at once, so each call leaves nothing in the scene.
        UnityEngine.Object.DestroyImmediate(tempGameObject);
        return newPoint;
    }

    protected virtual void setFootballPosition(Baller currentBaller, Football football, Vector3 face)
    {
        Vector3 toGoal = currentBaller.theOtherTeam.goalmouthCenterPoint - face;
        // Puts the ball 0.75 units from the face point along the line toward the goal centre.
        football.transform.position = face + toGoal.normalized * 0.75f;
    }

    protected void rotateTo(Baller currentBaller, GameObject tempObj)
    {
        Vector3 goalCenter = currentBaller.theOtherTeam.goalmouthCenterPoint;
        Vector3 localGoal = tempObj.transform.InverseTransformPoint(goalCenter);
        // Atan2 of the goal's local x and z gives the yaw to face it. For example, local (1, 0, 1)
        // gives 45 degrees.
        float angle = Mathf.Atan2(localGoal.x, localGoal.z);
        float absX = Mathf.Abs(localGoal.x);
        float absZ = Mathf.Abs(localGoal.z);
        // When the goal is within 0.01 of the object on both axes, the direction is undefined, so
        // no turn is applied.
        if (absX >= 0f && absX < 0.01f && absZ >= 0f && absZ < 0.01f)
        {
            angle = 0f;
        }
        float angleDegrees = angle * Mathf.Rad2Deg;
        tempObj.transform.Rotate(0f, angleDegrees, 0f);
    }

    protected override void shootBallMoveing(Baller currentBaller)
    {
        currentBaller.isUseOtherSHootAudio = true;
        CoreGameManager.current.loadGrassFX();
        // A baller with the MoDi buff gets the 1159 effect in addition to the 320 effect, which
        // always plays after 0.1.
        if (currentBaller.isMoDiBuff())
        {
            CoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
        }
        CoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
    }

    protected virtual GameObject loadFx(Baller currentBaller)
    {
        // Shows effect 101 on the baller's transform and returns the spawned object.
        return CoreGameManager.current.showSkillEffect(currentBaller.transform, 101);
    }
}
