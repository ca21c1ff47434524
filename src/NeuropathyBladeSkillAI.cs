/*
 * Runs a shooting skill as a coroutine. If the ball is still in flight, the baller first runs to
 * the pass landing point until the rest of the flight time has passed, and the skill aborts unless
 * the baller is then within 1 unit of that point. The baller is then frozen in place and the shot
 * result and target are chosen. The side the target lies on selects the left or right animation
 * and the ball offset. The coroutine waits until the foot slot reaches the ball or hitTime passes,
 * shoots by the result, then waits out the ending time. Each exit goes through stopThisAi, which
 * restores the baller, camera and ball state.
 */
using System.Collections;
using UnityEngine;

public class NeuropathyBladeSkillAI : ShootWhileHoldingAI
{
    public NeuropathyBladeSkillAI()
    {
        // Sets level to an absolute 200 instead of adjusting the base value.
        this.level = 200;
        this.ratio = 0.1118f;
        this.param = AnimatorParam.OuterFlying;
        this.type = AIType.Initiative;
        // rqy is played when the shooting target lies to the baller's left, and rqz when it lies
        // to the right.
        this.rqy = this.param.stateName + "L";
        this.rqz = this.param.stateName + "R";
    }

    protected override void beginAnimation(Baller currentBaller)
    {

    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
        {
            // Calls addBuffToBFromA with the opposing goalkeeper first and the shooter second.
            CoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
        }
        CoreGameManager.current.football.isTapShootButton = true;
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
        Football tempFootball = CoreGameManager.current.football;
        if (CoreGameManager.current.isFlying())
        {
            Vector3 pos = tempFootball.passPosition;
            // This is the flight time still left. For example, flyTime 1.2 with 0.5 already
            // elapsed gives 0.7 seconds. If the result is zero or less, the loop is skipped.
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
                // Outside 0.2 units the baller runs at full speed toward the landing point. Inside
                // it, the velocity is zeroed.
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
            // After the wait, the looser 1-unit tolerance decides whether the baller reached the
            // ball in time.
            if (!currentBaller.IsEnterArea(pos, 1f))
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.resetTempVelocity(0f, 0f);
            pos = default(Vector3);
        }
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        var soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId.ToString());
        // FreezeAll holds the body still during the shot; stopThisAi sets the constraints back to
        // FreezeRotation.
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        SaveType saveType = currentBaller.getShootResult();
        Vector3 shootingPoint = currentBaller.getShootingPoint(saveType);
        // The local x is relative to the player, so it gives the same side for both attacking
        // directions.
        bool isleft = currentBaller.transform.InverseTransformPoint(shootingPoint).x < 0f;
        // The shoot camera and the show-receive call need a shot farther than 12 units from the
        // goal centre, one of the three results below, and team A as the shooter.
        float standDist = 12f;
        float distance = currentBaller.disBetweenTwoPoints(tempFootball.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        bool useFootBalltimer = false;
        // Only pushed, saved or goal results get the 1-second steal guard and may open the shoot
        // camera.
        if (saveType == SaveType.HasPushed || saveType == SaveType.HasSaved || saveType == SaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1f;
            useFootBalltimer = true;
        }
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(this.param.paramName, this.param.startParamValue);
        string stateName = isleft ? this.rqy : this.rqz;
        currentBaller.animator.Play(stateName, 0, 0f);
        currentBaller.animator.Update(0f);
        CoreGameManager.current.stopKinetic();
        tempFootball.resetRigidbodyVelocity();
        tempFootball.setRigiboadyfalse();
        // The offsets are in the baller's local space. The left-side ball sits at x -0.425 and
        // 0.643 ahead, and the right-side ball at x 0.425 and 1.598 ahead.
        var relativeFootballPos = isleft
            ? new Vector3(-0.4250002f, 0.11f, 0.6430014f)
            : new Vector3(0.4250002f, 0.11f, 1.598f);
        tempFootball.transform.position = currentBaller.transform.TransformPoint(relativeFootballPos);
        if (useFootBalltimer && distance > standDist && currentBaller.team == CoreGameManager.current.teamA)
        {
            CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            CoreGameManager.current.AnimKeyTime = this.param.hitTime;
            CoreGameManager.current.openShootCamera(0.15f, 3);
        }
        this.onAnimationExecuting(currentBaller);
        float elapsed = 0f;
        Transform ballSlot = isleft ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
        // The loop exits when the side's ball slot is within 0.3 of the ball or when elapsed
        // reaches hitTime, whichever comes first. A foul state, a pre-start training state or a
        // stop request aborts the skill instead.
        while (currentBaller.disBetweenTwoPoints(ballSlot.position, tempFootball.transform.position) > 0.3f)
        {
            if (currentBaller.stopAI || CoreGameManager.current.matchState == MatchState.Fouls || CoreGameManager.current.matchState == MatchState.Fouling || CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            if (elapsed >= this.param.hitTime)
            {
                break;
            }
            elapsed += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        this.onBeforeRealExecute(currentBaller, null);
        CoreGameManager.current.lastShootBaller = currentBaller;
        // The ball is shot only if its game object is still active. The ending wait runs either
        // way.
        if (tempFootball.gameObject.activeSelf)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            tempFootball.setColliderEnabled(true);
            this.shootBallMoveing(currentBaller);
            currentBaller.shootBallByResult(saveType, shootingPoint);
        }
        float remaining = this.param.waitingTimeWhenEnding;
        while (remaining > 0f)
        {
            if (currentBaller.stopAI)
            {
                this.stopThisAi(currentBaller);
                yield break;
            }
            remaining -= GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        this.stopThisAi(currentBaller);
        yield break;
    }

    protected override void shootBallMoveing(Baller currentBaller)
    {
        CoreGameManager.current.loadGrassFX();
        // A baller with the ShenJingDao skill gets extra sound and the 1159 flight effect with no
        // delay. Any other baller gets 221_01 after 0.2.
        if (currentBaller.isSkillShenJingDao())
        {
            string str = "s34";
            CMM.current.playSoundEffectBackup2("Audio/skillAudio/" + str);
            CoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
        }
        else
        {
            CoreGameManager.current.ballFlyDelayTime("221_01", 0.2f, 0.5f);
        }
    }

    protected override Vector3 getFootballPos(Baller currentBaller)
    {
        // A positive dir from genDirData puts the ball on the baller's left. For example, dir 1
        // gives the local point (-0.4, 0.11, 0.3).
        Vector3 sideDirection = (base.genDirData(currentBaller, CoreGameManager.current.football).dir > 0f) ? Vector3.left : Vector3.right;
        return currentBaller.transform.TransformPoint(Vector3.forward * 0.3f + Vector3.up * 0.11f + sideDirection * 0.4f);
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        base.endAnimation(currentBaller);
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.skillShootAIForbitStealTime = -1f;
        // The shoot camera is closed only when needShowShootCamera reports it is showing.
        if (CoreGameManager.current.needShowShootCamera)
        {
            CoreGameManager.current.closeShootCamera();
        }
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

        CoreGameManager.current.football.shootStarting = false;
    }
}
