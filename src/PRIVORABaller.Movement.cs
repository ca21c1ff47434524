/*
 * Partial PRIVORABaller code that decides whether a baller's shoot or tackle skills can fire,
 * stores steering targets, and turns them into rigidbody velocity and animator values each tick.
 * ForwardTo/ForwardBy only record a target or delta; TickMoveTo and TickMove later hand those to
 * Move, unless setTempVelocity has switched on a fixed override that resetTempVelocity clears.
 * OnAnimatorMove then converts animator output into rigidbody velocity or direct transform motion
 * and adds up distance run. TickGradeData scores shooting and holding chances for attacking
 * players, and the remaining members are timers, HP ratios and skill-band checks read by other
 * code.
 */
using UnityEngine;
using System;

public partial class PRIVORABaller : PRIVORACharacter
{
    /// <summary>
    /// Expects a non-null baller, since findSkillAI is called on it directly; true only when it has
    /// a skill AI whose full type name isHasShootSkillAi accepts.
    /// </summary>
    public bool isBallerHasShootSkillAi(PRIVORABaller lastHoldingBaller)
    {
            bool hasShootSkillAi = false;
            DFCAI<PRIVORABaller> ai = lastHoldingBaller.findSkillAI();
            string aiName = string.Empty;
            if (ai != null)
            {
                aiName = ai.GetType().FullName;
                if (aiName != string.Empty && isHasShootSkillAi(aiName))
                {
                    hasShootSkillAi = true;
                }
            }
            return hasShootSkillAi;
    }
    /// <summary>
    /// Returns true (steal allowed) unless the holder's first skill or first book skill is of type
    /// 2, its tap condition is ready and the team has enough points; either one alone is enough to
    /// block the steal.
    /// </summary>
    public bool isSkillShootWithBaller(PRIVORABaller lastHoldingBaller)
    {
            bool canSteal = true;
            // The regular skill's cost is data.activeSkillPoints while the book skill below uses
            // its own consumePoint; e.g. activeSkillPoints 3 with team points 5 passes this cost
            // test.
            if (lastHoldingBaller != null && lastHoldingBaller.data.skills[0] != null && lastHoldingBaller.data.skills[0].skillType == 2 && lastHoldingBaller.data.skills[0].tapAICondition.ready(lastHoldingBaller, lastHoldingBaller.findSkillAI(), null) && lastHoldingBaller.data.activeSkillPoints <= lastHoldingBaller.team.data.points)
            {
                canSteal = false;
            }
            if (lastHoldingBaller != null && lastHoldingBaller.data.bookSkills != null && lastHoldingBaller.data.bookSkills.Length > 0 && lastHoldingBaller.data.bookSkills[0].skillType == 2 && lastHoldingBaller.data.bookSkills[0].tapAICondition.ready(lastHoldingBaller, lastHoldingBaller.findBookSkillAI(), null) && lastHoldingBaller.data.bookSkills[0].consumePoint <= lastHoldingBaller.team.data.points)
            {
                canSteal = false;
            }
            return canSteal;
    }
    /// <summary>
    /// True when the defender is null, has no running AI, or runs any AI other than the eight
    /// listed break-through, tackle and skill types; one of those eight yields false.
    /// </summary>
    public bool isShowBlockTackleUnionReceiveAI(PRIVORABaller defenderBaller)
    {
            bool value = true;
            if (defenderBaller != null && defenderBaller.currentExeAI != null)
            {
                if (defenderBaller.currentExeAI is PRIVORABreakThroughStealAI || defenderBaller.currentExeAI is PRIVORABreakThroughAutoStealAI || defenderBaller.currentExeAI is PRIVORABreakThroughSideTackleAI || defenderBaller.currentExeAI is PRIVORATackleSkillAI || defenderBaller.currentExeAI is PRIVORATackleRepeatSkillAI || defenderBaller.currentExeAI is PRIVORAShaoLinSkillAI || defenderBaller.currentExeAI is PRIVORAKickSkillAI || defenderBaller.currentExeAI is PRIVORAToothSkillAI)
                {
                    value = false;
                }
            }
            return value;
    }
    /// <summary>
    /// True when either the first skill (type 3) or the first book skill (type 3) has a non-null
    /// trigger condition that is ready and is affordable from team points.
    /// </summary>
    public bool isHasTacleSkillAi(PRIVORABaller defenderBaller)
    {
            bool hasTacleSkillAi = false;
            bool odds = false;
            if (defenderBaller == null)
            {
                return hasTacleSkillAi;
            }
            // The odds gate compares the same randomSkillRate with the home odds for teamA and the
            // guest odds for teamB; e.g. rate 0.3 against odds 0.5 passes, and a baller on neither
            // team never passes.
            if (defenderBaller.team == PRIVORACoreGameManager.current.teamA && defenderBaller.randomSkillRate < defenderBaller.MatchSkillHomeOdds)
            {
                odds = true;
            }
            else if (defenderBaller.team == PRIVORACoreGameManager.current.teamB && defenderBaller.randomSkillRate < defenderBaller.data.skillGuestOdds)
            {
                odds = true;
            }
            if (odds && defenderBaller != null && defenderBaller.data.skills[0].skillType == 3 && defenderBaller.data.activeSkillPoints <= defenderBaller.team.data.points && defenderBaller.data.skills[0].triggerAICondition != null && defenderBaller.data.skills[0].triggerAICondition.ready(defenderBaller, defenderBaller.findSkillAI(), null))
            {
                hasTacleSkillAi = true;
            }
            // Unlike the regular skill above, the book skill check is not gated by the random
            // odds.
            if (defenderBaller != null && defenderBaller.data.bookSkills != null && defenderBaller.data.bookSkills.Length > 0 && defenderBaller.data.bookSkills[0].skillType == 3 && defenderBaller.data.bookSkills[0].consumePoint <= defenderBaller.team.data.points && defenderBaller.data.bookSkills[0].triggerAICondition != null && defenderBaller.data.bookSkills[0].triggerAICondition.ready(defenderBaller, defenderBaller.findBookSkillAI(), null))
            {
                hasTacleSkillAi = true;
            }
            return hasTacleSkillAi;
    }
    /// <summary>
    /// Compares on the ground plane only: both heights are zeroed, and the strict test on squared
    /// length avoids a square root; e.g. an offset of (0.1, 0, 0.1) gives 0.02 &lt; 0.04, so it
    /// counts as inside the default 0.2 range.
    /// </summary>
    public bool IsEnterArea(Vector3 target, float range = 0.2f)
    {
        Vector3 p = transform.position;
        p.y = 0;
        target.y = 0;
        if ((p - target).sqrMagnitude < range * range)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only records the target, speed and body-look point; nothing moves until TickMoveTo passes
    /// them to Move on a later tick.
    /// </summary>
    public void ForwardToWithVelocity(Vector3 target, float useVelocity, Vector3 bodyLookTarget)
    {
        moveTarget_ = target;
        useVelocity_ = useVelocity;
        bodyLookTarget_ = bodyLookTarget;
        if (print1)
        {
            Debug.Log("ForwardToWithVelocity useVelocity: " + useVelocity);

        }
    }
    public void ForwardTo(Vector3 target)
    {
        // The squared distance to the target is used as the velocity factor and clamped into
        // runVelecityFactorRange, so a target 3 units away gives 9 before clamping and nearer
        // targets get slower runs.
        float v = (target - transform.position).sqrMagnitude;
        v = realData.runVelecityFactorRange.clamp(v);

        ForwardTo(target, v);
    }
    public void ForwardTo(Vector3 target, float vFactor)
    {
        // Without an explicit look target the body keeps facing the football.
        ForwardTo(target, vFactor, PRIVORACoreGameManager.current.football.transform.position);
    }
    public void ForwardTo(Vector3 target, float vFactor, Vector3 bodyLookTarget)
    {
        if (print1)
        {
            Debug.Log("ForwardTo vFactor: " + vFactor);
        }
        ForwardToWithVelocity(target, vFactor, bodyLookTarget);
    }
    /// <summary>
    /// Stores a per-tick movement delta that TickMove applies, separate from the target used by
    /// TickMoveTo.
    /// </summary>
    public void ForwardBy(Vector3 delta)
    {
        moveDelta_ = delta;
    }
    /// <summary>
    /// Scales the delta already stored, so repeated calls compound: two calls with 0.5 leave a
    /// quarter of the original.
    /// </summary>
    public void ForwardScale(float scale)
    {
        ForwardBy(moveDelta_ * scale);
    }
    public float getCurrentVelocity()
    {
        return willVelocity;
    }

    /// <summary>
    /// Speed stat divided by 2000 plus 6, capped at 12, then scaled by the skill percentage; e.g.
    /// speed 4000 gives 2+6=8, and a +25 percent bonus gives 10. The cap applies before the
    /// percentage, so a bonus can push the result above 12.
    /// </summary>
    public float getPhysicsVelocity(bool isIgnorePer = false)
    {
        float length = 2000f;
        float speedRate = 6f;
        float maxSpeed = 12f;
        float retVelocity = Mathf.Min(dataRevise.speed / length + speedRate, maxSpeed) * (1 + data.skillSpeedAdditionPer / 100.0f);
        // isIgnorePer only drops a negative percentage; a positive bonus is still applied.
        if (isIgnorePer && data.skillSpeedAdditionPer < 0)
        {
            retVelocity = Mathf.Min(dataRevise.speed / length + speedRate, maxSpeed);
        }
        return retVelocity;
    }

    public float getMaxVelocity()
    {
        // Fly-man skill uses a fixed 12, while the WoShiShanDian skill keeps its speed free of any
        // slowdown percentage.
        if (isSkillFlyMan())
        {
            return 12f;
        }
        if (isSkillWoShiShanDian())
        {
            return getPhysicsVelocity(true);
        }
        return getPhysicsVelocity();
    }

    public float getMaxPasserDistance()
    {
        return realData.currentMaxPasserDistance;
    }

    public float getMaxShooterDistance()
    {
        return realData.currentMaxShooterDistance;
    }
    /// <summary>
    /// Grades are only refreshed during Normal play; players on the defending side get -1 for the
    /// shoot grade and keep their previous hold grade.
    /// </summary>
    public void TickGradeData()
    {
        if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
        {
            return;
        }
        if (PRIVORACoreGameManager.current.currentAttackingTeam == team)
        {
            TickAttackGradData();
        }
        else
        {
            gradeData.shootGrade = -1;
        }
    }


    /// <summary>
    /// 射门评分
    /// </summary>
    public void TickAttackGradData()
    {
        shootGradeCounter.clear();
        // Shooting stat as a share of the team's best shoot value, so the best shooter contributes
        // 1.
        shootGradeCounter.addSum(this.data.shoot / team.dataValueMax.shoot, "shoot");
        Vector3 playerToGoal = theOtherTeam.goalmouthCenterPoint - transform.position;
        float distance = playerToGoal.magnitude;
        // canTime marks the long band between 16.5 and shootDistance.max, where the distance
        // factor stays 0 but a rare random shot chance is allowed further down.
        bool canTime = false;//当前距离是否可以射门

        float distanceFromGoalFactor = 0;
        // Bands: beyond max gives 0, within min gives 3, between min and 16.5 gives 1; e.g. with
        // min 11, a distance of 14 gives 1 and 20 gives 0 with canTime set.
        if (distance > realData.shootDistance.max)
        {
            distanceFromGoalFactor = 0;
        }
        else if (distance <= realData.shootDistance.min)
        { //射门区
            distanceFromGoalFactor = 3;
        }
        else if (distance > realData.shootDistance.min && distance <= 16.5f)
        {
            distanceFromGoalFactor = 1;
        }
        else if (distance <= realData.shootDistance.max && distance > 16.5f)
        {
            canTime = true;
        }

        shootGradeCounter.addRatio(distanceFromGoalFactor, "distanceFromGoalFactor");



        // When the z offset from the goal centre exceeds the goal area width the factor is 1;
        // otherwise it is 1 minus the angle between attack direction and the line to goal over 90,
        // so 30 degrees gives about 0.67 and angles over 90 go negative.
        float angleToGoalPointFactor = Mathf.Abs(theOtherTeam.goalmouthCenterPoint.z - transform.position.z) > DFCGM.current.field.GoalAreaWidth ? 1 : (1 - UnityEngine.Vector3.Angle(team.attackForward, playerToGoal) / 90);
        shootGradeCounter.addRatio(angleToGoalPointFactor, "angleToGoalPointFactor");

        float r_shootRlat = shootGradeCounter.result();
        gradeData.shootGrade = r_shootRlat * 100f;

        passAndHoldgradeCounter.clear();

        // Ability as a share of the team's highest-ability baller.
        float abilityValue = data.abilityValue / team.abilityMaxBaller.data.abilityValue;
        passAndHoldgradeCounter.addSum(abilityValue, "abilityValue");

        // Nearer the goal scores higher; e.g. 20 units away on a 100-long field gives 1 - 0.2*0.75
        // = 0.85.
        float dFromGoal = 1 - (distance / DFCGM.current.field.Length) * 0.75f;
        // Forwards deep in the attacking half (z along attack direction above 25) get a 1.5 boost;
        // midfielders past -20 get 1.25.
        if (this.positionType == PRIVORACardPostionMini.ST && this.transform.position.z * team.attackForward.z > 25)
        {
            dFromGoal *= 1.5f;
        }
        if (this.positionType == PRIVORACardPostionMini.M && this.transform.position.z * team.attackForward.z > -20)
        {
            dFromGoal *= 1.25f;
        }

        // The ball holder is scored on its own angle and position, while other players are scored
        // as pass targets of the holder.
        if (PRIVORACoreGameManager.current.lastHoldingBaller == this)
        {//持球人
            passAndHoldgradeCounter.addRatio(angleToGoalPointFactor, "angleToGoalPointFactor");
            passAndHoldgradeCounter.addRatio(dFromGoal, "postionFactor");
        }
        else
        {
            float b_dis = (PRIVORACoreGameManager.current.lastHoldingBaller.transform.position - transform.position).magnitude;
            float b_distanceFactor = 0;
            // Pass-distance factor: closer than 4 gives 0, from 4 up to passDistance.min gives 1,
            // between min and max falls off linearly, beyond max stays 0; e.g. min 10, max 30,
            // distance 20 gives 0.5.
            if (b_dis <= PRIVORACoreGameManager.current.lastHoldingBaller.realData.passDistance.max)
            {
                if (b_dis <= PRIVORACoreGameManager.current.lastHoldingBaller.realData.passDistance.min)
                {
                    if (b_dis < 4f)
                    {
                        b_distanceFactor = 0f;
                    }
                    else
                    {
                        b_distanceFactor = 1;
                    }
                }
                else
                {
                    b_distanceFactor = 1 - (b_dis - PRIVORACoreGameManager.current.lastHoldingBaller.realData.passDistance.min) / (PRIVORACoreGameManager.current.lastHoldingBaller.realData.passDistance.max - PRIVORACoreGameManager.current.lastHoldingBaller.realData.passDistance.min);
                }
            }
            dFromGoal *= b_distanceFactor;

            passAndHoldgradeCounter.addRatio(dFromGoal, "postionFactor");
            // The angle term is only added for reachable receivers; angleToMe minus 90 must be
            // positive, e.g. 135 degrees gives 45 and a factor of 0.5.
            if (dFromGoal > 0)
            {
                float b_angle = PRIVORACoreGameManager.current.lastHoldingBaller.angleToMe(this.transform.position);
                b_angle -= 90;
                if (b_angle > 0)
                {
                    passAndHoldgradeCounter.addRatio(1 - b_angle / 90, "angleToDribbling");
                }
            }

        }
        gradeData.holdGrade = passAndHoldgradeCounter.result() * 100;

        // About one tick in sixty in the long band, the shoot grade is taken from the hold grade
        // instead; e.g. holdGrade 45 gives 45/90 = 0.5, so a shoot grade of 50.
        if (canTime && UnityEngine.Random.Range(0f, 60f) < 1f)
        {

            r_shootRlat = gradeData.holdGrade / 90;
            gradeData.shootGrade = r_shootRlat * 100f;
        }




    }
    /// <summary>
    /// Applies the stored delta, then clears forceTrunAround so a forced turn lasts only one move.
    /// </summary>
    public void TickMove()
    {
        Move(moveDelta_, false, lookTarget.position);
        this.forceTrunAround = false;
    }
    /// <summary>
    /// Override values that TickMoveTo writes straight to the rigidbody and animator while
    /// stopTickMoveTo is set, bypassing Move.
    /// </summary>
    public Vector3 tempVelocity { get; private set; }
    public float tempForwardAmount { get; private set; }
    public float tempLateralAmount { get; private set; }
    public void setTempVelocity(Vector3 velocity, float forward = 0, float lateral = 0)
    {
        tempVelocity = velocity;
        tempForwardAmount = forward;
        tempLateralAmount = lateral;

        // Setting the flag makes TickMoveTo use these values instead of steering toward
        // moveTarget_, and makes OnAnimatorMove skip its ordinary velocity branch.
        stopTickMoveTo = true;
    }
    public void resetTempVelocity(float forwad = 0, float lateral = 0)
    {
        // A no-op unless an override is active, so the animator values passed in are only applied
        // when an override is being cleared.
        if (!stopTickMoveTo)
        {
            return;
        }
        stopTickMoveTo = false;

        tempVelocity = Vector3.zero;
        tempForwardAmount = forwad;
        tempLateralAmount = lateral;
        // Stops the body at once and pushes the given forward and lateral amounts into the
        // animator so the next steering tick starts from them.
        rigidbody_.velocity = tempVelocity;
        forwardAmount = tempForwardAmount;
        lateralAmount = tempLateralAmount;
        animator.SetFloat("ForwardAmount", forwardAmount);
        animator.SetFloat("LateralAmount", lateralAmount);
    }

    /// <summary>
    /// Takes a pass from passer in a drill: the scripted run stops (the animator is left on forward
    /// and lateral until steering takes over again) and this baller becomes the holder of the ball.
    /// </summary>
    public void OnBallerReceived(PRIVORABaller passer, float forward, float lateral)
    {
        // Clears any scripted override first; the four manager assignments then make this baller
        // the holder and possessor and record the passer, with no one left receiving.
        resetTempVelocity(forward, lateral);
        PRIVORACoreGameManager.current.lastPassingBaller = passer;
        PRIVORACoreGameManager.current.receivingBaller = null;
        PRIVORACoreGameManager.current.lastHoldingBaller = this;
        PRIVORACoreGameManager.current.possessingBaller = this;
    }

    public void TickMoveTo()
    {
        if (print1)
        {
            Debug.Log("TickMoveTo this.useVelocity_: " + useVelocity_);
        }
        // While an override is active, the same fixed velocity and animator amounts are written
        // every tick.
        if (stopTickMoveTo)
        {
            rigidbody_.velocity = tempVelocity;
            forwardAmount = tempForwardAmount;
            lateralAmount = tempLateralAmount;
            animator.SetFloat("ForwardAmount", forwardAmount);
            animator.SetFloat("LateralAmount", lateralAmount);
        }
        else
        {
            if (print1)
            {
                Debug.Log("this.useVelocity_: " + useVelocity_);
            }

            // Steering toward the stored target uses the current max velocity, the speed factor
            // from ForwardTo, and the body-look point, with possession passed as the last
            // argument.
            Move(moveTarget_, false, lookTarget.position, realData.currentMaxVelocity, useVelocity_, realData.runValue, bodyLookTarget_, isPossessingBaller());
            this.forceTrunAround = false;
        }
        // Unless a skill drives root motion, a baller lifted above 0.3 is snapped back to the
        // ground.
        if (!useRootMotionBySkill)
        {
            if (this.transform.position.y > 0.3f)
            {
                this.transform.position = new Vector3(this.transform.position.x, 0f, this.transform.position.z);
            }
        }
    }
    public void setFootIK(bool enabled)
    {
        setFootIK(enabled, false);
    }
    /// <summary>
    /// Restarts the foot IK ramp from zero weight, rising (factor 1).
    /// </summary>
    public void setFootIK(bool enabled, bool reverseFoot)
    {
        this.isFootIKEnabled = enabled;
        this.footIKElpasedTime = 0f;
        this.footIKFactor = 1f;
        this.reverseFoot = reverseFoot;
    }
    protected override void OnAnimatorIK(int layerIndex)
    {
        base.OnAnimatorIK(layerIndex);
        // Both feet are zeroed first so only the chosen foot gets weight; the default goal is the
        // right foot, and the left foot is used only when it is in front and reverseFoot is off.
        if (this.isFootIKEnabled && this.footIKElpasedTime >= 0f)
        {
            this.animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 0f);
            this.animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 0f);
            AvatarIKGoal avatarIKGoal = AvatarIKGoal.RightFoot;
            if (this.currentFrontFoot() == this.leftFootTransform)
            {
                if (this.reverseFoot)
                {
                    avatarIKGoal = AvatarIKGoal.RightFoot;
                }
                else
                {
                    avatarIKGoal = AvatarIKGoal.LeftFoot;
                }
            }
            // The weight rises by fixedDeltaTime per call until it passes 0.25, then the factor
            // turns to -1 and it falls; e.g. at 0.02 per step that is 13 steps up, then down until
            // it drops below 0 and the else branch zeroes both feet.
            this.footIKElpasedTime += Time.fixedDeltaTime * this.footIKFactor;
            if (this.footIKFactor > 0f && this.footIKElpasedTime > 0.25f)
            {
                this.footIKFactor = -1f;
            }
            this.animator.SetIKPositionWeight(avatarIKGoal, this.footIKElpasedTime);
            // The active foot is pulled toward the football's position.
            this.animator.SetIKPosition(avatarIKGoal, PRIVORACoreGameManager.current.football.transform.position);
        }
        else
        {
            this.animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 0f);
            this.animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 0f);
        }
    }
    protected override void UpdateAnimator()
    {
        base.UpdateAnimator();
        if (this.onGround)
        {
            Transform frontFoot = this.currentFrontFoot();
            // Leg is 1 when the right foot leads and -1 otherwise; in the air JumpAmount follows
            // vertical velocity instead.
            this.animator.SetFloat("Leg", (frontFoot == this.rightFootTransform) ? 1f : -1f);
        }
        else
        {
            this.animator.SetFloat("JumpAmount", this.velocity.y);
        }
    }

    public virtual void OnAnimatorMove()
    {
        float magnitude;
        // Skill root motion moves the transform directly: x and z advance by the animator delta,
        // but height is set to the delta's y, not added, and kept at or above 0; rotation adds the
        // delta's Euler angles.
        if (this.useRootMotionBySkill)
        {
            onAnimatorMoveV1 = animator.deltaPosition;
            onAnimatorMoveV2 = animator.deltaRotation.eulerAngles;
            Vector3 v = base.transform.position + onAnimatorMoveV1;
            v.y = onAnimatorMoveV1.y;
            if (v.y < 0f)
            {
                v.y = 0f;
            }
            base.transform.position = v;
            base.transform.rotation = Quaternion.Euler(base.transform.rotation.eulerAngles.x + onAnimatorMoveV2.x, base.transform.rotation.eulerAngles.y + onAnimatorMoveV2.y, base.transform.rotation.eulerAngles.z + onAnimatorMoveV2.z);
            return;
        }
        else
        {
            // Velocity is only driven for a grounded, non-kinematic body with a positive tick
            // length; otherwise the previous onAnimatorMoveV is left and still counted in the
            // distance total.
            if (!this.rigidbody_.isKinematic && this.onGround && CMM.current.deltaTime > 0f)
            {
                // Corner takers and celebrating players follow the animation's own displacement
                // turned into a velocity; the RunHolding state moves 1.25 times faster.
                if (this.isCornerBaller() || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate)
                {
                    float multiplier = 1f;
                    if (isEnterState("RunHolding"))
                    {
                        multiplier = 1.25f;
                    }
                    this.onAnimatorMoveV = this.animator.deltaPosition * multiplier * PRIVORACoreGameManager.current.moveSpeedMultiplier / CMM.current.deltaTime;
                    // Fallback when the division gave NaN: the raw delta is scaled by 60 and each
                    // horizontal axis is kept to at most 6 in size with its sign, so a delta x of
                    // 0.2 becomes 12, then 6.
                    if (float.IsNaN(onAnimatorMoveV.x))
                    {
                        onAnimatorMoveV = this.animator.deltaPosition;
                        float x = onAnimatorMoveV.x * 60;
                        float z = onAnimatorMoveV.z * 60;
                        float xf = x / Mathf.Abs(x);
                        x = Mathf.Min(Mathf.Abs(x), 6f);
                        float zf = z / Mathf.Abs(z);
                        z = Mathf.Min(Mathf.Abs(z), 6);
                        x *= xf;
                        z *= zf;
                        onAnimatorMoveV.x = x;
                        onAnimatorMoveV.z = z;
                    }
                    this.onAnimatorMoveV.y = 0f;
                    this.rigidbody_.velocity = onAnimatorMoveV;
                }
                else
                {
                    // During a temp-velocity override the velocity set by TickMoveTo is kept, and
                    // this frame adds nothing to the distance total.
                    if (this.stopTickMoveTo)
                        return;
                    // The animator's lateral and forward amounts are treated as a local vector;
                    // TransformPoint minus position turns it into a world direction, including the
                    // transform's scale.
                    this.onAnimatorMoveV.x = this.animator.GetFloat("LateralAmount");
                    this.onAnimatorMoveV.y = 0f;
                    this.onAnimatorMoveV.z = this.animator.GetFloat("ForwardAmount");
                    this.onAnimatorMoveV = base.transform.TransformPoint(onAnimatorMoveV);
                    this.onAnimatorMoveV = this.onAnimatorMoveV - base.transform.position;
                    if (float.IsNaN(onAnimatorMoveV.x) || float.IsNaN(onAnimatorMoveV.z))
                    {
                        onAnimatorMoveV = this.animator.deltaPosition;
                        float x = onAnimatorMoveV.x * 60;
                        float z = onAnimatorMoveV.z * 60;
                        float xf = x / Mathf.Abs(x);
                        x = Mathf.Min(Mathf.Abs(x), 6f);
                        float zf = z / Mathf.Abs(z);
                        z = Mathf.Min(Mathf.Abs(z), 6);
                        x *= xf;
                        z *= zf;
                        onAnimatorMoveV.x = x;
                        onAnimatorMoveV.z = z;
                    }
                    // If the scaled fallback still yields NaN, the raw animation delta is used
                    // unscaled.
                    if (float.IsNaN(onAnimatorMoveV.x) || float.IsNaN(onAnimatorMoveV.z))
                    {
                        onAnimatorMoveV = this.animator.deltaPosition;
                    }
                    this.onAnimatorMoveV.y = 0;

                    // A stationary holder in Normal play is also moved by root motion directly,
                    // before the velocity is written.
                    if (rigidbody_.velocity == Vector3.zero && isPossessingBaller() && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
                    {
                        onAnimatorMoveV1 = animator.deltaPosition;
                        onAnimatorMoveV2 = animator.deltaRotation.eulerAngles;
                        Vector3 v = base.transform.position + onAnimatorMoveV1;
                        v.y = onAnimatorMoveV1.y;
                        if (v.y < 0f)
                        {
                            v.y = 0f;
                        }
                        base.transform.position = v;
                        base.transform.rotation = Quaternion.Euler(base.transform.rotation.eulerAngles.x + onAnimatorMoveV2.x, base.transform.rotation.eulerAngles.y + onAnimatorMoveV2.y, base.transform.rotation.eulerAngles.z + onAnimatorMoveV2.z);
                    }
                    this.rigidbody_.velocity = onAnimatorMoveV;
                }
            }
        }
        // Distance is the velocity size divided by 60, added on every path that reaches here;
        // root-motion skill frames and override frames return earlier and add nothing.
        magnitude = onAnimatorMoveV.magnitude / 60f;
        this.statisticData.totalMovingDistance += magnitude;
    }
    public void resetAI()
    {
        // Forwards to the controller on the same object; with no controller the call does nothing.
        PRIVORABallerController ballerController = base.gameObject.GetComponent<PRIVORABallerController>();
        if (ballerController)
        {
            ballerController.resetAI();
        }
    }

    public void refreshAI()
    {
        PRIVORABallerController ballerController = base.gameObject.GetComponent<PRIVORABallerController>();
        if (ballerController)
        {
            ballerController.refreshAI();
        }
    }
    /// <summary>
    /// 球员抓帽的成功
    /// </summary>
    public bool isGrabSuccess
    {
        get
        {
            return isGrabSuccess_;
        }
        set
        {
            isGrabSuccess_ = value;
        }
    }
    /// <summary>
    /// 抓帽时 放球者的HP
    /// </summary>
    public float lastHoldingBallerHP
    {
        get
        {
            return lastHoldingBallerHP_;//持球者HP
        }
        set
        {
            lastHoldingBallerHP_ = value;//持球者HP
        }
    }
    /// <summary>
    /// 抓帽时 防守者的HP
    /// </summary>
    public float defenderBallerHP
    {
        get
        {
            return defenderBallerHP_;//防守者HP
        }
        set
        {
            defenderBallerHP_ = value;//防守者HP
        }
    }
    /// <summary>
    /// 上一个拿到皮球的是谁
    /// </summary>
    public PRIVORABaller lastHoldingBaller
    {
        get
        {
            return lastHoldingBaller_;
        }
        set
        {
            lastHoldingBaller_ = value;
        }
    }

    public bool isL
    {
        get
        {
            return isL_;
        }
        set
        {
            isL_ = value;
        }
    }

    /// <summary>
    /// HP as a share of max, e.g. 30 of 120 gives 0.25.
    /// </summary>
    public float getEnergyRate()
    {
        return this.hpValue / hpMaxValue;
    }


    public float lastExitBlockTackleTimeWithLowBlood
    {
        get
        {
            return this.lastExitBlockTackleTimeWithLowBlood_;
        }
        set
        {
            this.lastExitBlockTackleTimeWithLowBlood_ = value;
        }
    }
    /// <summary>
    /// True while no more than lastExitBlockTackleTimeLimit seconds have passed since the stored
    /// time; the result is also cached in inLowBloodFlag_.
    /// </summary>
    public bool inLowBloodFlag()
    {
        this.inLowBloodFlag_ = (Time.time - this.lastExitBlockTackleTimeWithLowBlood_ <= this.lastExitBlockTackleTimeLimit);
        return this.inLowBloodFlag_;
    }
    /// <summary>
    /// Zeroing the stored time makes the flag false once the game clock passes the time limit.
    /// </summary>
    public void clearBlockTackleTimeLimit()
    {
        this.lastExitBlockTackleTimeWithLowBlood_ = 0f;
    }




    public float lastExitDribblingAITime
    {
        get
        {
            return this.lastExitDribblingAITime_;
        }
        set
        {
            this.lastExitDribblingAITime_ = value;
        }
    }
    /// <summary>
    /// Turning is only allowed once strictly more than DribblingTurnTimeLimit seconds have passed
    /// since the dribbling AI exited.
    /// </summary>
    public bool canDribblingTurn()
    {
        return (Time.time - this.lastExitDribblingAITime_ > this.DribblingTurnTimeLimit);
    }




    /// <summary>
    /// The four checks below read bands of data.isXiaoFeiXia with open bounds: (0,1.5), (1.5,3),
    /// (2.5,4) and (3.5,5); e.g. 2.8 satisfies both KuangFeng and DaShengGuiLai, while exactly 1.5
    /// satisfies none.
    /// </summary>
    public bool isSkillXiaoFeiXiao()
    {
        {
            bool retrun = false;
            if (data.isXiaoFeiXia > 0 && data.isXiaoFeiXia < 1.5f)
            {

                retrun = true;
            }
            return retrun;
        }
    }
    /// <summary>
    /// True only for isXiaoFeiXia strictly between 1.5 and 3.
    /// </summary>
    public bool isSkillKuangFeng()
    {
        {
            bool retrun = false;
            if (data.isXiaoFeiXia > 1.5f && data.isXiaoFeiXia < 3f)
            {
                retrun = true;
            }
            return retrun;
        }
    }
    /// <summary>
    /// True only for isXiaoFeiXia strictly between 2.5 and 4.
    /// </summary>
    public bool isSkillDaShengGuiLai()
    {
        {
            bool retrun = false;
            if (data.isXiaoFeiXia > 2.5f && data.isXiaoFeiXia < 4f)
            {

                retrun = true;
            }
            return retrun;
        }
    }
    /// <summary>
    /// True only for isXiaoFeiXia strictly between 3.5 and 5.
    /// </summary>
    public bool isSkillXiaDiKuangFeng()
    {
        {
            bool retrun = false;
            if (data.isXiaoFeiXia > 3.5f && data.isXiaoFeiXia < 5f)
            {

                retrun = true;
            }
            return retrun;
        }
    }
}
