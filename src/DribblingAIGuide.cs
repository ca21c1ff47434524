/*
 * Drives a ball carrier's dribble as a coroutine: execute first checks whether no outfield
 * opponent is ahead to fire a passive skill, then resets physics and ball state, picks zone-based
 * target points, places the ball in front of the carrier and starts the dribble animation, which
 * supplies the time limit. Each fixed step it moves the carrier toward targetPos2, may trigger
 * commentary and drains energy, until a stop condition ends the run through stopThisAi. The
 * instance fields targetPos, targetPos2, currentVelocity, dribblingTime_ and countTotal are
 * written across these calls. getTarget also caches a zone and point on the baller, so repeated
 * calls in the same zone return the same target.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class DribblingAIGuide : HoldingBallAI
{
    protected const float sqr_slow_distance = 100f;
    /// <summary>
    /// Read by getTarget as a forward distance of 20, from which the carrier switches to the second
    /// zone at z 48.
    /// </summary>
    protected const float sqr_stop_distance = 20f;
    /// <summary>
    /// getTarget sets this from the zone, each loop step overwrites it with 0.85 of max speed, and
    /// setCurrentVelecity/getCurrentVelecity expose it.
    /// </summary>
    protected float currentVelocity;
    /// <summary>
    /// Grows by one fixed step per loop iteration, is mirrored into currentBaller.dribllingTime,
    /// and is zeroed on start and stop.
    /// </summary>
    protected float dribblingTime_;
    /// <summary>
    /// Set to +45 or -45 on each execute and read only by getTempTarget.
    /// </summary>
    protected float trunAngle;
    protected int countTotal;
    /// <summary>
    /// The default of 1 is replaced by playDaiQiu's out value before the loop starts.
    /// </summary>
    protected float dribblingTimeLimit = 1f;
    protected float limitZ = 35f;

    /// <summary>
    /// resetTriggerPosition uses this point to aim the ball.
    /// </summary>
    protected Vector3 targetPos = Vector3.zero;//目标区域
    /// <summary>
    /// The loop steers toward this point and ends once within 0.4 of it.
    /// </summary>
    protected Vector3 targetPos2 = Vector3.zero;//临时目标点
    public DribblingAIGuide()
    {
        ratio = 0.132f;
        priority = AIPriority.Low;
        // Raises whatever level the base constructor set by one.
        level += 1;
        param = AnimatorParam.Dribbling;
        colorButton = 4;
    }

    protected override bool ready(Baller currentBaller)
    {
        // In three-person pass training only base readiness matters; in every other state the
        // match must also be Normal.
        if (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass)
        {
            return baseReady(currentBaller);
        }
        return CoreGameManager.current.matchState == MatchState.Normal && baseReady(currentBaller);
    }

    protected override bool think(Baller currentBaller)
    {
        if (currentBaller.scopeOfActivities.cardPosition == CardPostion.GK) return false;  //守门员不参加 
        // Runs only in a normal match and only for the baller who currently has possession.
        return isMatchNormal() && (CoreGameManager.current.possessingBaller == currentBaller);
    }

    /// <summary>
    /// True when the last defender stands 1 to 5 units away, in front, within 60 degrees of
    /// straight ahead, and the carrier is at least 3 units from the side line. Example: a defender
    /// at local (2,0,3) is about 3.6 away at about 33.7 degrees, so it returns true.
    /// </summary>
    protected bool canBlockTackle(Baller currentBaller)
    {
        Baller defenderBaller = currentBaller.lastDefenseBaller;
        float maxDistance = 5;
        float minDistance = 1;

        float maxSideDistance = 3;//如果距离边线小于3米不扣杀

        float yawAngle = 60;

        // Half the field width minus |x|; with a width of 68 and x = 32 this gives 2, so the
        // method returns false whatever the defender does.
        float distance_edge_line = ((GM)GM.current).field.Width / 2 - Mathf.Abs(currentBaller.transform.position.x);
        if (distance_edge_line < maxSideDistance)
        {
            return false;
        }
        if (defenderBaller)
        {
            float currentDistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, defenderBaller.transform.position);
            // This local holds the defender in the carrier's local space and hides the targetPos
            // field.
            Vector3 targetPos = currentBaller.transform.InverseTransformPoint(defenderBaller.transform.position);
            // atan2(x, z) gives 0 for straight ahead and grows positive toward local +x.
            float currentYawAngle = Mathf.Atan2(targetPos.x, targetPos.z) * Mathf.Rad2Deg;

            if (currentDistance >= minDistance && currentDistance <= maxDistance && Mathf.Abs(currentYawAngle) <= yawAngle && targetPos.z > 0)
            {
                return true;
            }
        }
        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        exePassive(currentBaller);
        reset(currentBaller);
        dribblingTime_ = 0f;
        currentBaller.dribllingTime = dribblingTime_;
        // A roll of 50 or more picks +45 degrees, anything lower picks -45.
        trunAngle = CCMath.Randaom1_101();
        if (trunAngle >= 50)
            trunAngle = 45;
        else
            trunAngle = -45;
        targetPos = getTarget(currentBaller);
        // The second call returns the point the first call cached unless the zone is Undefined, in
        // which case a fresh random x is drawn.
        targetPos2 = getTarget(currentBaller);
        // Must follow the target choice because the ball is placed toward targetPos.
        resetTriggerPosition(currentBaller);
        CoreGameManager.current.lastPossessingBaller = currentBaller;

        // If the previous window has already run out, a new one starts with a new random
        // heartTime; otherwise the check inside the loop would end the dribble at once.
        if (Time.time - currentBaller.lastReceiveBallTime > currentBaller.heartTime)
        {
            currentBaller.lastReceiveBallTime = Time.time;
            currentBaller.heartTime = currentBaller.getRadomHeart();
        }

        if (currentBaller.print3)
        {
            Debug.Log(currentBaller.data.name + " targetPos :" + targetPos);
            Debug.Log(currentBaller.data.name + " targetPos2 :" + targetPos2);
        }

        CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);

        // The loop stops when the state changes, the carrier gets within 0.4 (0.16 squared) of
        // targetPos2, the time limit is reached, the ball collider is re-enabled or stopAI is set.
        while ((CoreGameManager.current.matchState == MatchState.Normal || CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass)
            && (targetPos2 - currentBaller.transform.position).sqrMagnitude >= 0.16f
            && dribblingTime_ < dribblingTimeLimit
            && !CoreGameManager.current.football.GetComponent<Collider>().enabled
            && !currentBaller.stopAI)
        {
            // stopThisAi is called before yield break because the stop after the loop is skipped
            // on this path.
            if (canBlockTackle(currentBaller) || Time.time - currentBaller.lastReceiveBallTime > currentBaller.heartTime) //扣杀或者失误回传
            {
                stopThisAi(currentBaller);
                yield break;
            }

            // At zero or above, the goalmouth centre replaces the zone target on every step.
            if (currentBaller.data.isXiaoFeiXia >= 0)
            {
                if (targetPos2 != currentBaller.theOtherTeam.goalmouthCenterPoint)
                {
                    targetPos2 = currentBaller.theOtherTeam.goalmouthCenterPoint;
                }
            }

            if (currentBaller.print3)
            {
                Debug.Log("lastReceiveBallTime: " + currentBaller.lastReceiveBallTime);

                Debug.Log("heartTime: " + currentBaller.heartTime);

                Debug.Log("Time.time - currentBaller.lastReceiveBallTime: " + (Time.time - currentBaller.lastReceiveBallTime));

                Debug.Log("(Time.time - currentBaller.lastReceiveBallTime < currentBaller.heartTime): " + (Time.time - currentBaller.lastReceiveBallTime < currentBaller.heartTime).ToString());
            }

            if (CoreGameManager.current.teamA == currentBaller.team)
            {
                float posX = currentBaller.transform.position.x;
                float posZ = currentBaller.transform.position.z;
                // Commentary fires only while team A's carrier is within 0.5 of z = 0, 10, 20 or
                // 30.
                if (Mathf.Abs(posZ - 0f) <= 0.5f || Mathf.Abs(posZ - 10f) <= 0.5f
                   || Mathf.Abs(posZ - 20f) <= 0.5f
                   || Mathf.Abs(posZ - 30f) <= 0.5f)
                {
                    UnityEngine.Random.Range(0, 100);
                    if (posX < -14)
                    {
                        CMM.current.playCommentary("_17take_ball_left", 2);
                    }
                    else if (posX <= 14)
                    {
                        CMM.current.playCommentary("_18take_ball_mid", 2);
                    }
                    else if (posX > 14)
                    {
                        CMM.current.playCommentary("_19take_ball_right", 2);
                    }
                    CMM.current.playCommentary("_20___" + UnityEngine.Random.Range(1, 3), 2);
                }
            }
            // With a step of 0.02 and a limit of 1, this gives at most 50 iterations.
            dribblingTime_ += GM.current.fixedDeltaTime;

            currentBaller.dribllingTime = dribblingTime_;
            currentBaller.isNormalDribbling = true;

            float coefficientC = 0.85f;
            // This overrides the zone speed from getTarget; for example, a max of 8 gives 6.8.
            currentVelocity = currentBaller.getMaxVelocity() * coefficientC;
            currentBaller.ForwardTo(targetPos2, currentVelocity, targetPos2);

            yield return new WaitForFixedUpdate();

            // No energy is drained while the game is paused or while the last defender is
            // force-snatching.
            if (Time.timeScale != 0f)
                if (currentBaller.lastDefenseBaller == null || (currentBaller.lastDefenseBaller != null && !currentBaller.lastDefenseBaller.isForceSnatch))
                {
                    ConsumeEnergy(currentBaller);
                }
        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// 主动行为(除了带球/传球/射门/铲球/挡铲 这些以外的)
    /// </summary>
    /// <param name="currentBaller"></param>
    protected virtual void exePassive(Baller currentBaller)
    {
        // Only opponents other than their keeper count; isInOtherBallarsBack stays true only if
        // none of them is ahead of the carrier along the attack direction, and also when there are
        // none at all.
        float sqrDistanceToOtherTeamPlayer = float.MaxValue;
        bool isInOtherBallarsBack = true;
        Baller otherTeamBallar = null;
        int dir = (currentBaller.team.attackForward.z > 0) ? 1 : -1;
        for (int i = 0, count = currentBaller.theOtherTeam.ballers.Length; i < count; i++)
        {
            otherTeamBallar = currentBaller.theOtherTeam.ballers[i];
            if (otherTeamBallar == currentBaller.theOtherTeam.GKBaller || otherTeamBallar == currentBaller) continue; //GK or own self

            if (
                (dir == 1 && otherTeamBallar.transform.position.z > currentBaller.transform.position.z) ||
                (dir == -1 && otherTeamBallar.transform.position.z < currentBaller.transform.position.z)
            )
            {
                isInOtherBallarsBack = false;
            }

            float tempDistance = Vector3.Distance(currentBaller.transform.position, otherTeamBallar.transform.position);
            if (tempDistance < sqrDistanceToOtherTeamPlayer)
            {
                sqrDistanceToOtherTeamPlayer = tempDistance;
            }
        }

        if (isInOtherBallarsBack)
        {
            currentBaller.tryInvokingPassiveSkill("SinglePoleAICondition");
        }
    }

    /// <summary> 停止当前的AI </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        // Velocity is zeroed only once the match has left the Normal state.
        if (CoreGameManager.current.matchState != MatchState.Normal)
        {
            currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        }

        CoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();

        dribblingTime_ = 0f;
        currentBaller.dribllingTime = dribblingTime_;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity();

        countTotal = 0;
    }

    protected virtual void reset(Baller currentBaller)
    {
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;

        currentBaller.isHeadIKEnabled = false;

        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }

        // Locks vertical movement and all rotation so physics cannot lift or tip the carrier
        // during the dribble.
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

        // Disabling the ball collider marks the ball as held; the execute loop keeps running only
        // while it stays disabled, and lastHoldingBaller is recorded only on this change.
        if (CoreGameManager.current.football.GetComponent<Collider>().enabled)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            CoreGameManager.current.football.setColliderEnabled(false);
        }
    }

    //目标点
    public virtual Vector3 moveTarget()
    {
        return targetPos2;
    }

    protected virtual Vector3 GenerateBallNewPosition(Baller baller, Football football)
    {
        return baller.generateBallNextAttackPosition();
    }

    protected virtual void ResetFootballPos(Baller currentBaller, Vector3 target, Football footBall)
    {
        if (Time.timeScale != 0)
        {
            // Puts the ball 0.31 ahead toward the target at a height of 0.12 to 0.13; if the
            // target equals the carrier's position, the normalized vector is zero and the ball
            // sits at the feet.
            Vector3 pos = (currentBaller.transform.position + 0.31f * (target - currentBaller.transform.position).normalized);
            float y = UnityEngine.Random.Range(0.12f, 0.13f);
            pos.y = y;
            footBall.transform.position = pos;
        }
    }

    protected virtual Vector3 getTarget(Baller currentBaller)
    {
        float distanceX = 0;
        currentVelocity = currentBaller.getMaxVelocity();
        float baseVelocity = currentBaller.getMaxVelocity();
        // The sign of the attack direction's z mirrors both scope x and target z, so one set of
        // scope values serves either half.
        float dir = currentBaller.team.attackForward.z; ;
        SelectingPosition currentSelectingPosition = SelectingPosition.Undefined;

        // Teammates with the same card position, sorted by formation x; slotIndex is the first
        // match with the same x, so ties take the lowest slot.
        Baller[] ballers = currentBaller.team.ballers.Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition).OrderBy(a => a.tableFormationPosition.x).ToArray();

        int countSameTypePlayers = ballers.Length;
        int slotIndex = 0;

        for (int i = 0; i < ballers.Length; i++)
        {
            if (currentBaller.tableFormationPosition.x == ballers[i].tableFormationPosition.x)
            {
                slotIndex = i;
                break;
            }
        }

        // Splits the attack scope width evenly among teammates of the same card position, ordered
        // by formation x. slotIndex is this player's share. For example, a width of 30 with 3 players
        // gives 10 per slot, and slotIndex = 1 covers X1+10 to X1+20.
        float barrierWidth = (currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / countSameTypePlayers * dir;
        float barrierX1 = currentBaller.attackScope.X1 * dir + barrierWidth * slotIndex;
        distanceX = currentBaller.attackScope.X1 * dir + barrierWidth * (slotIndex + 1);

        float randomX = UnityEngine.Random.Range(barrierX1, distanceX);
        float currentZ = (currentBaller.attackScope.Y1 + 55.384617f) * dir;

        Vector3 targetPos = new Vector3(randomX, 0, currentZ);

        // First zone: the target lies ahead of the carrier, so speed is 0.6 of max.
        if (targetPos.z * dir > currentBaller.transform.position.z * dir)
        {
            currentVelocity = baseVelocity * 0.6f;
            currentSelectingPosition = SelectingPosition.First;
        }

        // The carrier's forward progress along the attack direction.
        float nowDis = currentBaller.transform.position.z * dir;

        // Second zone: from 20 forward, or within 1 of the first-zone z, and below 32.5, the
        // target z becomes 48.
        if ((nowDis >= sqr_stop_distance && nowDis < 32.5f) || (nowDis >= targetPos.z * dir - 1 && nowDis < 32.5f))
        {
            targetPos.z = 48f * dir;
            currentVelocity = baseVelocity * 0.7f;
            currentSelectingPosition = SelectingPosition.Second;
        }

        // Third zone overrides the second between 31.5 and 32.5 because it is checked later; for
        // example, at 32 both match and Third wins, aiming within ±3.66 of the centre at z 53.
        if (nowDis >= 31.5f)
        {
            targetPos.z = 53f * dir;
            targetPos.x = UnityEngine.Random.Range(-3.66f, 3.66f);
            currentVelocity = baseVelocity * 0.7f;
            currentSelectingPosition = SelectingPosition.Third;
        }

        // 如果目标点没有区域加速和区域收敛的位置变动 就按照上次的点走	
        if (currentBaller.lastDribblingBallSelectingPosition != SelectingPosition.Undefined)
        {
            // An Undefined zone never reuses the cache, so only defined repeated zones return the
            // stored point.
            if (currentSelectingPosition == currentBaller.lastDribblingBallSelectingPosition)
            {
                return currentBaller.lastDribblingBallTargetPosition;
            }
        }
        currentBaller.lastDribblingBallSelectingPosition = currentSelectingPosition;
        currentBaller.lastDribblingBallTargetPosition = targetPos;
        return targetPos;
    }

    protected virtual Vector3 getTempTarget(Baller currentBaller, Vector3 target)
    {
        float targetDistance = (target - currentBaller.transform.position).magnitude;
        // Distance scales both parts equally and normalization cancels it; at ±45 degrees the
        // result is local (±3.54, 0, 3.54), and a zero distance returns the carrier's own
        // position.
        float x = Mathf.Sin(trunAngle / 180f * Mathf.PI) * targetDistance;
        float z = Mathf.Cos(trunAngle / 180f * Mathf.PI) * targetDistance;

        Vector3 deltaPos = new Vector3(x, 0, z);
        return currentBaller.transform.TransformPoint(deltaPos.normalized * 5f);
    }

    protected virtual void ConsumeEnergy(Baller currentBaller)
    {
        bool isInEmergency = false;

        //先找到速度和能量消耗的图表 按速度在10.4找到点对应的能量消耗 函数将此点作为极值点 求解得到参数A B C
        //sqrRunSpeed*A+RunSpeed*B+C；

        float A = -0.84f;
        float B = 1.76f;
        float C = 0.08f;

        float step = 0.66f;
        float p = 0.14f;

        float resistance = CoreGameManager.current.getTimeDynamicFactor();
        int targetFramerRate = UnityEngine.Application.targetFrameRate;

        float currentSpeed = currentBaller.dataRevise.speed;
        // A steps value of -99 counts as 0.
        int steps = currentBaller.data.steps; if (steps == -99) steps = 0;
        // Example: speed 10400 gives s = 1.04, so -0.84·s² + 1.76·s + 0.08 ≈ 1.00; with steps 0
        // that times 0.66 is about 0.66, then it is scaled by 2700 over resistance times target
        // frame rate.
        float consumEnergyValue = ((Mathf.Pow(currentSpeed / 10000f, 2) * A + currentSpeed / 10000f * B + C) * (step + p * steps)) * (45.0f * 60.0f / (resistance * targetFramerRate));


        consumEnergyValue *= 0.33f;
        currentBaller.consumeEnergy(consumEnergyValue, isInEmergency);
    }

    protected virtual void ConsumeEnergyConflict(Baller currentBaller)
    {
        bool isInEmergency = true;
        float consumEnergyValueHolding = caculateHoldingBallerHP(currentBaller);
        // Charged at 0.08 times the compete value of the baller passed in, which here is the
        // holder.
        float consumEnergyValueDefender = caculateDefenderBallerHP(currentBaller);

        currentBaller.consumeEnergy(consumEnergyValueHolding, isInEmergency);
        if (currentBaller.lastDefenseBaller)
        {
            currentBaller.lastDefenseBaller.consumeEnergy(consumEnergyValueDefender, isInEmergency);
        }
    }

    /// <summary>
    /// Returns 0 with no defender; otherwise 0.08 times the defender's compete, so 50 gives 4.
    /// </summary>
    protected virtual float caculateHoldingBallerHP(Baller currentBaller)
    {
        Baller defenderBaller = currentBaller.lastDefenseBaller;
        if (defenderBaller == null)
        {
            return 0;
        }
        float x = defenderBaller.dataRevise.compete;
        float A = 0.08f;
        float result = x * A;
        return result;
    }

    protected virtual float caculateDefenderBallerHP(Baller currentBaller)
    {
        Baller defenderBaller = currentBaller;

        if (defenderBaller == null)
        {
            return 0;
        }
        float x = defenderBaller.dataRevise.compete;
        float A = 0.08f;
        float result = x * A;

        return result;
    }

    public virtual void setCurrentVelecity(float value)
    {
        currentVelocity = value;
    }

    public virtual float getCurrentVelecity()
    {
        return currentVelocity;
    }

    protected virtual Vector3 generateNewPoint(float xOffsetAngle, float yOffsetAngle, float distance)
    {
        // Uses the inherited transform with pitch and yaw offsets added, then places a point that
        // far along the rotated forward axis, keeping y non-negative.
        Quaternion eulerRot = Quaternion.Euler(transform.rotation.eulerAngles.x + xOffsetAngle, transform.rotation.eulerAngles.y + yOffsetAngle, transform.rotation.eulerAngles.z);

        Vector3 newPoint = transform.position + eulerRot * Vector3.forward * distance;
        newPoint = new Vector3(newPoint.x, Mathf.Abs(newPoint.y), newPoint.z);

        return newPoint;
    }

    protected virtual void exeActionAI(Baller baller, string className)
    {
        if (!baller) return;

        // Requires the baller to have at least one skill.
        CardSkill skill = baller.data.skills[0];// skill|PAS
        // Skips when the baller is already running the AI named by its first skill's current
        // behaviour and that skill's type is 4.
        if (baller.currentExeAI != null && skill.currentExeBehavior != null && skill.currentExeBehavior.behavior != null && (baller.currentExeAI.GetType().FullName).ToString().Equals(skill.currentExeBehavior.behavior.className) && skill.skillType == 4)
        {
            return;
        }
        AI<Baller> ai = baller.getPriorityAI(className);
        // Marks the named AI ready unless it is already executing.
        if (ai != null && ai.executeState != AIExecuteState.Executing)
        {
            ai.executeState = AIExecuteState.ReadyForExecuting;
        }
    }

    public virtual void resetTriggerPosition(Baller currentBaller)
    {
        Football ball = CoreGameManager.current.football;

        ResetFootballPos(currentBaller, targetPos, ball);

        // The trigger position is the ball's new position flattened to y 0; daiqiuT and countTotal
        // restart with it.
        currentBaller.triggerPosition = ball.transform.position;
        currentBaller.triggerPosition.y = 0;
        currentBaller.daiqiuT = 0;
        countTotal = 0;
    }

    //保持基类相同处理
    public bool raa(Baller P0)
    {
        // Calls HoldingBallAI's ready directly, bypassing this class's match-state checks.
        return base.ready(P0);
    }
    //保持基类相同处理
    public bool rab(Baller P0)
    {
        // Calls HoldingBallAI's think directly, bypassing the goalkeeper and possession checks.
        return base.think(P0);
    }
    //保持基类相同处理
    public void rac(Baller P0)
    {
        // Runs only the base stop, without this class's animation and velocity resets.
        base.stopThisAi(P0);
    }
}
