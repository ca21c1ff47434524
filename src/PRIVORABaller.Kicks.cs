/*
 * Launches the match football for each kind of kick, pass, header and skill shot, and works out
 * the points and timings that skill receptions need. Each kick method takes the shared ball from
 * PRIVORACoreGameManager.current, enables its collider, sets its goal check on or off, starts one
 * flight mode toward the target and records this baller as lastKickedBaller. The skill helpers
 * look for the receiver's skill AI in a fixed order: Hook, GodHands, AngryCeo, Scorpion, Fish,
 * then a default. From that they derive a world-space contact point, a hit time or a wait time.
 * The target-based variants move and turn the single PRIVORAReferenceObject in the scene, so calls
 * that use it must not overlap.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class PRIVORABaller : PRIVORACharacter
{
    /// <summary>
    /// Returns the world point just ahead of this baller where the dribbled ball should go next.
    /// The offset is the team's attack direction scaled by the minimum dribbling velocity factor,
    /// optionally rotated by angle. For example, with a factor of 4, a non-direct attack and a
    /// speed multiplier of 1, the point lies 2 units ahead.
    /// </summary>
    public Vector3 generateBallNextAttackPosition(float angle = 0)
    {
        Vector3 dir = team.attackForward;
        Vector3 ballPosition;

        // The float is compared exactly, so only an angle of exactly 0 lets a baller inside the
        // goal-area line aim straight at the opposing goalmouth centre; any rotated request keeps
        // the attack direction.
        if (angle == 0 && isEnterGoalAreaLine())
        {
            dir = (theOtherTeam.goalmouthCenterPoint - this.transform.position).normalized;
        }
        float velocityFactor = realData.dribblingBallVelocityFactor.min;

        Vector3 ballForward = dir * velocityFactor;
        if(angle!=0)
            ballForward = PRIVORAMath.RotateYByCW(ballForward, angle);
        // When the attack is not direct, the step shrinks by half; this is applied after the
        // rotation, so it changes only the length, not the direction.
        if (!isAttackDirect())
        {
            ballForward *= 0.5f;
        }

        // The global move speed multiplier scales the step last, so a faster game pushes the ball
        // target further ahead in proportion.
        ballForward *= PRIVORACoreGameManager.current.moveSpeedMultiplier;
        ballPosition = this.transform.position + ballForward;
        return ballPosition;
    }

    /// <summary>
    /// Evaluates a closed-form distance in terms of an initial speed v and an elapsed time t, using
    /// fixed constants. At t = 0 the exponential term is 1, so both parts vanish and the result is
    /// 0; at larger t the linear term subtracts more.
    /// </summary>
    public float getDistance(float v,float t)
    {
        return  (v + 5.80454f)/(-0.5065f) * (Mathf.Exp(-0.5065f * t)-1) - 5.80454f * t;
    }

    /// <summary>
    /// A line ball always closes the goal check, so this flight does not score through that check
    /// whatever the target is.
    /// </summary>
    public void kickLineBall(Vector3 target)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.closeGoalCheck();
        football.flyToLineBall(target);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// General kick: the goal check opens for a shot, or for any target that lies in the opposing
    /// goal area or counts as a goal on the field; otherwise it closes. heightOffset is accepted
    /// but not read here.
    /// </summary>
    public void kickBall(Vector3 target, float heightOffset = 0.2f, bool isShoot = false)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        bool isGoal = false;
        // Either test alone marks the target as a goal target; both are checked so that a point in
        // the goal area but outside the goal frame still opens the check.
        if (this.theOtherTeam.isInGoalArea(target) || DFCGM.current.field.isGoal(target))
        {
            isGoal = true;
        }

        // For a shot, isGoal is ignored and the check is forced open, so a shot at a wide target
        // can still be tested for a goal.
        if (!isShoot)
        {
            if (isGoal)
            {
                football.openGoalCheck();
            }
            else
            {
                football.closeGoalCheck();
            }
        }
        else
        {
            football.openGoalCheck();
        }

        football.flyTo(target);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// A high ball does not itself change the goal check, so whatever state the ball already has is
    /// kept.
    /// </summary>
    public void highKickBall(Vector3 target)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.flyTHighBall(target);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// A heading pass also leaves the goal check as it was before this call.
    /// </summary>
    public void headPassKickBall(Vector3 target)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.flyForHeadingPass(target);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// 头球射门
    /// </summary>
    /// <param name="target"></param>
    public void headShootKickBall(Vector3 target, float flytime)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();
        // shootPoint is written before the flight starts, so the ball already holds the intended
        // target when flyToHeadshoot runs.
        football.shootPoint = target;
        football.flyToHeadshoot(target, flytime);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    //射门动力快速射门
    public void kineticShootBall(Vector3 target)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        // The team's shoot factor is raised and the kick sound played before the ball launches, so
        // each kinetic shot counts once even if the flight is later interrupted.
        this.team.data.addUpShootFactor();
        playKickBallAudio();

        football.openGoalCheck();
        football.shootPoint = target;
        football.flyToKineticshoot(target);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// 鹰击长空
    /// </summary>
    /// <param name="target"></param>
    public void grabKickBall(Vector3 target)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        football.setColliderEnabled(true);
        // Uses the same goal-target rule as a non-shot kickBall: the goal area or a field goal
        // opens the check, anything else closes it.
        bool isGoal = false;
        if (this.theOtherTeam.isInGoalArea(target) || DFCGM.current.field.isGoal(target))
        {
            isGoal = true;
        }

        if (isGoal)
        {
            football.openGoalCheck();
        }
        else
        {
            football.closeGoalCheck();
        }

        football.flyToGrab(target);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// AI长传过人技能
    /// </summary>
    /// <param name="target"></param>
    public void longBallSkillAIKickBall(Vector3 target)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();

        // This AI long-ball skill always opens the goal check, whatever the target.
        football.flyToLongBallSkillAIAI(target);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// AI长传越位
    /// </summary>
    /// <param name="target"></param>
    /// <param name="actionTime"></param>
    public void LongPassGoalAreaSkillAIKickBall(Vector3 target, float actionTime)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();

        // actionTime is passed through to the flight so that the ball's arrival can match the
        // receiver's skill timing.
        football.flyToLongPassGoalAreaSkillAI(target, actionTime);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    //AI长传
    public void LongPassGroundKickBall(Vector3 target)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();
        football.flyToLongPassGound(target);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// AI长传过人
    /// </summary>
    /// <param name="target"></param>
    public void GodSeePassGroundKickBall(Vector3 target, float actionTime)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();

        // Opens the goal check and times the ground pass by actionTime.
        football.flyTGodSeePassGound(target, actionTime);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// 任意球越位长传
    /// </summary>
    /// <param name="target"></param>
    public void FreeKickPassGroundKickBall(Vector3 target, float actionTime)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();

        // The free-kick long pass uses the same flight as GodSeePassGroundKickBall; only the
        // caller's context differs.
        football.flyTGodSeePassGound(target, actionTime);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// 头球技能踢球
    /// </summary>
    /// <param name="target"></param>
    /// <param name="actionTime"></param>
    public void HeadSkillKickBall(Vector3 target, float actionTime)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();
        // Head skill flights always open the goal check and use actionTime for the contact timing.
        football.flyToSkillHead(target, actionTime);
        PRIVORACoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// 传球初始化
    /// </summary>
    /// <param name="targetPos"></param>
    private void initPassBall(Vector3 targetPos)
    {
        // The pass start is the ball's current position flattened to ground level, so a ball in
        // the air still records a tick point on the pitch.
        PRIVORACoreGameManager.current.football.tickPosition = PRIVORACoreGameManager.current.football.transform.position;
        PRIVORACoreGameManager.current.football.tickPosition.y = 0f;
        PRIVORACoreGameManager.current.football.passPosition = targetPos;
        // Clearing the possessor and setting lastPassingBaller marks the ball as loose in flight;
        // the chesting index is reset and this baller's and team's pass counts each rise by one.
        PRIVORACoreGameManager.current.possessingBaller = null;
        PRIVORACoreGameManager.current.lastPassingBaller = this;
        PRIVORACoreGameManager.current.resetChestingRandomIndex();
        statisticData.passCount++;
        team.teamStatisticData.passNumber++;
    }

    //计算技能相对于队员本身的坐标
    /// 场上正常队员
    private Vector3 getSkillLocalVector(PRIVORABaller nextBaller)
    {
        // Converts a skill-specific local offset on the receiver into a world point with the
        // receiver's full transform, so the point turns with the receiver's facing. Only the first
        // skill AI found in the chain is used.
        Vector3 skillLocalVector = Vector3.zero;
        if (nextBaller.existAI<PRIVORAHookSkillAI>())
        {
            skillLocalVector = nextBaller.transform.TransformPoint(new Vector3(-1.312f, 1.224f, 0.075f));
        }
        else if (nextBaller.existAI<PRIVORAGodHandsSkillAI>())
        {
            skillLocalVector = nextBaller.transform.TransformPoint(new Vector3(-0.136f, 2.258f, 0.56f));
        }
        else if (nextBaller.existAI<PRIVORAAngryCeoSkillAI>())
        {
            skillLocalVector = nextBaller.transform.TransformPoint(new Vector3(-0.01f, 2.41f, 0.93f));
        }
        else if (nextBaller.existAI<PRIVORAScorpionSkillAI>())
        {
            skillLocalVector = nextBaller.transform.TransformPoint(new Vector3(0.12f, 1.332f, 0.56f));
        }
        else if (nextBaller.existAI<PRIVORAFishSkillAI>())
        {
            skillLocalVector = nextBaller.transform.TransformPoint(new Vector3(0.37f, 1.4f, 1.2f));
        }
        else
        {
            skillLocalVector = nextBaller.transform.TransformPoint(new Vector3(0, 2.41f, 0));
        }

        return skillLocalVector;
    }

    //扩展技能时间，用于确定起跳时间
    private float getSkillExtActionTime(PRIVORABaller nextBaller, Vector3 targetPos)
    {
        float skillTime = 0f;
        if (nextBaller.existAI<PRIVORAHookSkillAI>())
        {
            // Hook and Scorpion use their own hit time unchanged, while GodHands, Fish and the
            // default add one second to theirs.
            skillTime = PRIVORAAnimatorParam.SkillHook.hitTime;
        }
        else if (nextBaller.existAI<PRIVORAGodHandsSkillAI>())
        {
            skillTime = PRIVORAAnimatorParam.GodHandsSkill.hitTime;
            skillTime += 1;
        }
        else if (nextBaller.existAI<PRIVORAAngryCeoSkillAI>())
        {
            skillTime = PRIVORAAnimatorParam.HeadingFace.hitTime;
        }
        else if (nextBaller.existAI<PRIVORAScorpionSkillAI>())
        {
            skillTime = PRIVORAAnimatorParam.SkillScorpion.hitTime;
        }
        else if (nextBaller.existAI<PRIVORAFishSkillAI>())
        {
            skillTime = PRIVORAAnimatorParam.SkillFish.hitTime;
            skillTime += 1;
        }
        else
        {
            skillTime = PRIVORAAnimatorParam.HeadingFace.hitTime;
            skillTime += 1;
        }

        // Beyond 16 units the time grows by one second for every 8 extra units; at 24 units, for
        // example, (24 - 16) / 8 adds 1.0.
        float distanceToTargetPos = disBetweenTwoPoints(nextBaller.transform.position, targetPos);
        if (distanceToTargetPos > 16f)
        {
            float distanceScale = (distanceToTargetPos - 16f) / 8.0f;
            skillTime += distanceScale;
        }

        return skillTime;
    }

    //技能时间
    private float getSkillTime(PRIVORABaller nextBaller, Vector3 targetPos)
    {
        // The wait starts at 2.0 seconds, or 2.3 seconds past 25 units, and adds the skill's hit
        // time less 0.2 seconds. For example, at 30 units: 2.3 + hitTime - 0.2.
        float asb_time = 2.0f;
        float hitTimeOffset = 0.2f;
        if (disBetweenTwoPoints(nextBaller.transform.position, targetPos) > 25f)
        {
            asb_time = 2.3f;
        }

        if (nextBaller.existAI<PRIVORAHookSkillAI>())
        {
            asb_time += PRIVORAAnimatorParam.SkillHook.hitTime - hitTimeOffset;
        }
        else if (nextBaller.existAI<PRIVORAGodHandsSkillAI>())
        {
            asb_time += PRIVORAAnimatorParam.GodHandsSkill.hitTime - hitTimeOffset;
        }
        else if (nextBaller.existAI<PRIVORAAngryCeoSkillAI>())
        {
            asb_time += PRIVORAAnimatorParam.HeadingFace.hitTime - hitTimeOffset;
        }
        else if (nextBaller.existAI<PRIVORAScorpionSkillAI>())
        {
            asb_time += PRIVORAAnimatorParam.SkillScorpion.hitTime - hitTimeOffset;
        }
        else if (nextBaller.existAI<PRIVORAFishSkillAI>())
        {
            asb_time += PRIVORAAnimatorParam.SkillFish.hitTime - hitTimeOffset;
        }
        else
        {
            asb_time += PRIVORAAnimatorParam.HeadingFace.hitTime - hitTimeOffset;
        }

        return asb_time;
    }

    //出球高度Y轴
    private Vector3 getSkillHeight(PRIVORABaller nextBaller)
    {
        // Unlike the other helpers, this uses one fixed offset for every receiver, whatever skill
        // AI they have.
        return nextBaller.transform.TransformPoint(new Vector3(0, 2.41f, 0.93f));
    }

    private Vector3 getNotSkillHeight(PRIVORABaller nextBaller, Vector3 targetPositon)
    {
        // This moves the shared PRIVORAReferenceObject to the target on the ground plane. Each call
        // adds to its current rotation rather than setting it.
        GameObject transferPoint =
            UnityEngine.GameObject.FindObjectOfType<PRIVORAReferenceObject>().gameObject;
        // The reference object is placed at the target on the ground so that the goal can be
        // measured from that spot.
        transferPoint.transform.position = new Vector3(targetPositon.x, 0, targetPositon.z);
        Vector3 transferPointlocalPosition =
            transferPoint.transform.InverseTransformPoint(theOtherTeam.goalmouthCenterPoint);
        // Atan2(x, z) on the goal's local position gives the yaw from the object's current forward
        // to the goal, so adding it turns the object to face the goalmouth whatever its earlier
        // rotation was.
        float yAngle = Mathf.Atan2(transferPointlocalPosition.x, transferPointlocalPosition.z);

        var functionPointZ = Mathf.Abs(transferPointlocalPosition.x);
        var functionPointX = Mathf.Abs(transferPointlocalPosition.z);

        // If the goal lies within 0.01 of the target in both local x and z, the yaw is forced to 0
        // and the object keeps its current heading.
        if (functionPointZ >= 0 && functionPointZ < 0.01f && functionPointX >= 0 && functionPointX < 0.01f)
        {
            yAngle = 0f;
        }

        float angle = yAngle * Mathf.Rad2Deg;
        transferPoint.transform.Rotate(0, angle, 0);

        Vector3 skillLocalVector = transferPoint.transform.TransformPoint(new Vector3(0, 2.41f, 0));

        //超级头球
        if (nextBaller.existAI<PRIVORAPowerHeaderSkillAI>())
        {
            // Only a PowerHeader receiver moves the point forward and slightly to the side; every
            // other receiver gets the plain 2.41-unit height above the target.
            skillLocalVector = transferPoint.transform.TransformPoint(new Vector3(-0.01f, 2.41f, 0.93f));
        }


        return skillLocalVector;
    }

    //通过目标位置计算技能相对于队员本身的坐标
    private Vector3 getSkillLocalVectorByTargetPositon(PRIVORABaller nextBaller, Vector3 targetPositon)
    {
        // This repositions and rotates the one shared PRIVORAReferenceObject in the scene. The result
        // is read back at once, and any other caller using that object will see the moved
        // transform.
        GameObject transferPoint =
            UnityEngine.GameObject.FindObjectOfType<PRIVORAReferenceObject>().gameObject;
        // The target is again flattened to ground height, so a raised target gives the same result
        // as its point on the pitch.
        transferPoint.transform.position = new Vector3(targetPositon.x, 0, targetPositon.z);
        Vector3 transferPointlocalPosition =
            transferPoint.transform.InverseTransformPoint(theOtherTeam.goalmouthCenterPoint);
        float yAngle = Mathf.Atan2(transferPointlocalPosition.x, transferPointlocalPosition.z);
        var functionPointZ = Mathf.Abs(transferPointlocalPosition.x);
        var functionPointX = Mathf.Abs(transferPointlocalPosition.z);
        if (functionPointZ >= 0 && functionPointZ < 0.01f && functionPointX >= 0 && functionPointX < 0.01f)
        {
            yAngle = 0f;
        }

        float angle = yAngle * Mathf.Rad2Deg;
        // After this turn, the object's forward points from the target toward the opposing goal,
        // and the offsets below are measured in that frame.
        transferPoint.transform.Rotate(0, angle, 0);

        // Uses the same skill order and offsets as getSkillLocalVector, but measures them from the
        // target facing the goal, not from the receiver's own transform.
        Vector3 skillLocalVector = Vector3.zero;
        if (nextBaller.existAI<PRIVORAHookSkillAI>())
        {
            skillLocalVector = transferPoint.transform.TransformPoint(new Vector3(-1.312f, 1.224f, 0.075f));
        }
        else if (nextBaller.existAI<PRIVORAGodHandsSkillAI>())
        {
            skillLocalVector = transferPoint.transform.TransformPoint(new Vector3(-0.136f, 2.258f, 0.56f));
        }
        else if (nextBaller.existAI<PRIVORAAngryCeoSkillAI>())
        {
            skillLocalVector = transferPoint.transform.TransformPoint(new Vector3(-0.01f, 2.41f, 0.93f));
        }
        else if (nextBaller.existAI<PRIVORAScorpionSkillAI>())
        {
            skillLocalVector = transferPoint.transform.TransformPoint(new Vector3(0.12f, 1.332f, 0.56f));
        }
        else if (nextBaller.existAI<PRIVORAFishSkillAI>())
        {
            skillLocalVector = transferPoint.transform.TransformPoint(new Vector3(0.37f, 1.4f, 1.2f));
        }
        else
        {
            skillLocalVector = transferPoint.transform.TransformPoint(new Vector3(0, 2.41f, 0));
        }

        return skillLocalVector;
    }
}
