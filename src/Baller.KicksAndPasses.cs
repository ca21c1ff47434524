/*
 * Handles kicks and passes for a Baller. Each kick method enables the shared football's collider,
 * may open or close its goal check, starts a flight call and records this baller as the last
 * kicker. passBall is the main entry point. It first calls initPassBall to reset possession and
 * count the pass. It then prepares the receiver, which may move the aim point and
 * football.passPosition and start a receive AI, and finally picks a kick method by pass type,
 * which may also start a goalkeeper reaction. checkSpot and checkRestrictedAreaSpot roll
 * interceptions and store the winner in the other team's stealGroundBallBaller, which passBall
 * then reads to show the interception text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

public partial class Baller : Character
{
    /// <summary>
    /// Returns the point one dribble step ahead of this baller. The step length is the minimum
    /// dribblingBallVelocityFactor times the match-wide moveSpeedMultiplier. The step aims at the
    /// opponents' goalmouth center only when angle is exactly zero and the baller is past the
    /// goal-area line. Otherwise it follows the team's attack direction, turned with
    /// CCMath.RotateYByCW when angle is nonzero.
    /// </summary>
    public Vector3 generateBallNextAttackPosition(float angle = 0f)
    {
        Vector3 attackForward = team.attackForward;
        if (angle == 0f && isEnterGoalAreaLine())
        {
            attackForward = (theOtherTeam.goalmouthCenterPoint - base.transform.position).normalized;
        }
        float min = realData.dribblingBallVelocityFactor.min;
        Vector3 step = attackForward * min;
        if (angle != 0f)
        {
            step = CCMath.RotateYByCW(step, angle);
        }
        // A non-direct attack halves the step. For example, a min of 2 with a multiplier of 1
        // gives a step of 1 instead of 2.
        if (!isAttackDirect())
        {
            step *= 0.5f;
        }
        step *= CoreGameManager.current.moveSpeedMultiplier;
        return base.transform.position + step;
    }

    /// <summary>
    /// Closed-form distance after time t from start speed v, written as (v + c) / k * (e^(k t) - 1)
    /// - c t with k = -0.5065 and c = 5.80454. This is the integral of a speed that decays
    /// exponentially toward -c. It returns 0 at t = 0, and for large t the linear term dominates,
    /// so the value falls again.
    /// </summary>
    public float getDistance(float v, float t)
    {
        return (v + 5.80454f) / -0.5065f * (Mathf.Exp(-0.5065f * t) - 1f) - 5.80454f * t;
    }

    /// <summary>
    /// Always closes the goal check before the line-ball flight; highKickBall and headPassKickBall
    /// leave the goal check untouched.
    /// </summary>
    public void kickLineBall(Vector3 target)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.closeGoalCheck();
        football.flyToLineBall(target);
        // lastKickedBaller is set after the flight starts, the same way as in every other kick
        // method here.
        CoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// For shots the goal check is opened whatever the target is. For other kicks it is opened only
    /// when the target lies in the opponents' goal area or inside the goal as reported by the
    /// field; otherwise it is closed.
    /// </summary>
    public void kickBall(Vector3 target, float heightOffset = 0.2f, bool isShoot = false)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        bool targetsGoal = false;
        if (theOtherTeam.isInGoalArea(target) || GM.current.field.isGoal(target))
        {
            targetsGoal = true;
        }
        if (!isShoot)
        {
            if (targetsGoal)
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
        CoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// Does not change the goal check, so its state carries over from the previous kick.
    /// </summary>
    public void highKickBall(Vector3 target)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.flyTHighBall(target);
        CoreGameManager.current.lastKickedBaller = this;
    }

    public void headPassKickBall(Vector3 target)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.flyForHeadingPass(target);
        CoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// Stores the target as football.shootPoint before launch and passes flytime straight through
    /// to the header flight.
    /// </summary>
    public void headShootKickBall(Vector3 target, float flytime)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();
        football.shootPoint = target;
        football.flyToHeadshoot(target, flytime);
        CoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// Counts toward the team's shoot factor and plays the kick sound before opening the goal check
    /// and launching.
    /// </summary>
    public void kineticShootBall(Vector3 target)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        team.data.addUpShootFactor();
        playKickBallAudio();
        football.openGoalCheck();
        football.shootPoint = target;
        football.flyToKineticshoot(target);
        CoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// Uses the same goal-area test as a non-shot kickBall, then launches with the grab flight.
    /// </summary>
    public void grabKickBall(Vector3 target)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        bool targetsGoal = false;
        if (theOtherTeam.isInGoalArea(target) || GM.current.field.isGoal(target))
        {
            targetsGoal = true;
        }
        if (targetsGoal)
        {
            football.openGoalCheck();
        }
        else
        {
            football.closeGoalCheck();
        }
        football.flyToGrab(target);
        CoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// Opens the goal check whatever the target is.
    /// </summary>
    public void longBallSkillAIKickBall(Vector3 target)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();
        football.flyToLongBallSkillAIAI(target);
        CoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// passBall gives actionTime from getSkillExtActionTime for goal-area passes, or 0 when there
    /// is no receiver.
    /// </summary>
    public void LongPassGoalAreaSkillAIKickBall(Vector3 target, float actionTime)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();
        football.flyToLongPassGoalAreaSkillAI(target, actionTime);
        CoreGameManager.current.lastKickedBaller = this;
    }

    public void LongPassGroundKickBall(Vector3 target)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();
        football.flyToLongPassGound(target);
        CoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// actionTime here is passBall's flight time: distance times 0.05, capped at 2.
    /// </summary>
    public void GodSeePassGroundKickBall(Vector3 target, float actionTime)
    {
        Football football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.openGoalCheck();
        football.flyTGodSeePassGound(target, actionTime);
        CoreGameManager.current.lastKickedBaller = this;
    }

    /// <summary>
    /// Resets possession before any receiver logic runs. It stores the ball's position flattened to
    /// y = 0 as tickPosition and the target as passPosition, clears the possessing baller, marks
    /// this baller as the last passer, and raises both the player's and the team's pass counts. The
    /// receive logic in passBall may overwrite passPosition afterwards. The lofted goalkeeper check
    /// later measures its angles from tickPosition.
    /// </summary>
    private void initPassBall(Vector3 targetPos)
    {
        CoreGameManager.current.football.tickPosition = CoreGameManager.current.football.transform.position;
        CoreGameManager.current.football.tickPosition.y = 0f;
        CoreGameManager.current.football.passPosition = targetPos;
        CoreGameManager.current.possessingBaller = null;
        CoreGameManager.current.lastPassingBaller = this;
        CoreGameManager.current.resetChestingRandomIndex();
        statisticData.passCount++;
        team.teamStatisticData.passNumber++;
    }

    /// <summary>
    /// Turns a per-skill local offset into a world aim point in the receiver's own frame, so the
    /// result depends on the receiver's current rotation as well as its position. The first
    /// matching skill AI wins, checked in the order Hook, GodHands, AngryCeo, Scorpion, Fish. Any
    /// other receiver gets the point 2.41 straight up from its origin.
    /// </summary>
    private Vector3 getSkillLocalVector(Baller nextBaller)
    {
        Vector3 result = Vector3.zero;
        if (nextBaller.existAI<HookSkillAI>())
        {
            result = nextBaller.transform.TransformPoint(new Vector3(-1.312f, 1.224f, 0.075f));
        }
        else if (nextBaller.existAI<GodHandsSkillAI>())
        {
            result = nextBaller.transform.TransformPoint(new Vector3(0.23f, 2.733f, 0.62f));
        }
        else if (nextBaller.existAI<AngryCeoSkillAI>())
        {
            result = nextBaller.transform.TransformPoint(new Vector3(-0.01f, 2.41f, 0.93f));
        }
        else if (nextBaller.existAI<ScorpionSkillAI>())
        {
            result = nextBaller.transform.TransformPoint(new Vector3(0.12f, 1.332f, 0.56f));
        }
        else if (nextBaller.existAI<FishSkillAI>())
        {
            result = nextBaller.transform.TransformPoint(new Vector3(0.37f, 1.4f, 1.2f));
        }
        else
        {
            result = nextBaller.transform.TransformPoint(new Vector3(0f, 2.41f, 0f));
        }
        return result;
    }

    private float getSkillExtActionTime(Baller nextBaller, Vector3 targetPos)
    {
        // The base time is the skill animation's hit time. GodHands, Fish and the default case
        // each add 1 second, and the default case reuses the HeadingFace hit time that AngryCeo
        // also uses.
        float actionTime = 0f;
        if (nextBaller.existAI<HookSkillAI>())
        {
            actionTime = AnimatorParam.SkillHook.hitTime;
        }
        else if (nextBaller.existAI<GodHandsSkillAI>())
        {
            actionTime = AnimatorParam.GodHandsSkill.hitTime;
            actionTime += 1f;
        }
        else if (nextBaller.existAI<AngryCeoSkillAI>())
        {
            actionTime = AnimatorParam.HeadingFace.hitTime;
        }
        else if (nextBaller.existAI<ScorpionSkillAI>())
        {
            actionTime = AnimatorParam.SkillScorpion.hitTime;
        }
        else if (nextBaller.existAI<FishSkillAI>())
        {
            actionTime = AnimatorParam.SkillFish.hitTime;
            actionTime += 1f;
        }
        else
        {
            actionTime = AnimatorParam.HeadingFace.hitTime;
            actionTime += 1f;
        }
        // Each 8 units beyond 16 from the receiver adds 1 second. For example, a target 32 away
        // adds (32 - 16) / 8 = 2.
        float targetDistance = disBetweenTwoPoints(nextBaller.transform.position, targetPos);
        if (targetDistance > 16f)
        {
            float extraTime = (targetDistance - 16f) / 8f;
            actionTime += extraTime;
        }
        return actionTime;
    }

    /// <summary>
    /// Gives the point 2.41 up and 0.93 forward in the receiver's frame; passBall uses it for
    /// headers when the receiver is deep in attack.
    /// </summary>
    private Vector3 getSkillHeight(Baller nextBaller)
    {
        return nextBaller.transform.TransformPoint(new Vector3(0f, 2.41f, 0.93f));
    }

    private Vector3 getNotSkillHeight(Baller nextBaller, Vector3 targetPositon)
    {
        // Moves the scene's shared ReferenceObject onto the landing spot on the ground and turns
        // it toward the opponents' goalmouth center. The aim offset is then taken in that frame
        // rather than the receiver's. The yaw is measured in the object's current frame and Rotate
        // is relative, so the object ends up facing the goal whatever its earlier rotation was.
        GameObject referenceObject = UnityEngine.Object.FindObjectOfType<ReferenceObject>().gameObject;
        referenceObject.transform.position = new Vector3(targetPositon.x, 0f, targetPositon.z);
        Vector3 localGoal = referenceObject.transform.InverseTransformPoint(theOtherTeam.goalmouthCenterPoint);
        float turnRadians = Mathf.Atan2(localGoal.x, localGoal.z);
        float goalOffsetX = Mathf.Abs(localGoal.x);
        float goalOffsetZ = Mathf.Abs(localGoal.z);
        // When the goal is within 0.01 of the spot on both axes, Atan2 gives no useful direction,
        // so no turn is applied.
        if (goalOffsetX >= 0f && goalOffsetX < 0.01f && goalOffsetZ >= 0f && goalOffsetZ < 0.01f)
        {
            turnRadians = 0f;
        }
        float angle = turnRadians * Mathf.Rad2Deg;
        referenceObject.transform.Rotate(0f, angle, 0f);
        Vector3 result = referenceObject.transform.TransformPoint(new Vector3(0f, 2.41f, 0f));
        // PowerHeader receivers get the forward-shifted point; every other receiver gets the point
        // straight above the spot.
        if (nextBaller.existAI<PowerHeaderSkillAI>())
        {
            result = referenceObject.transform.TransformPoint(new Vector3(-0.01f, 2.41f, 0.93f));
        }
        return result;
    }

    /// <summary>
    /// Uses the same goal-facing frame at the landing spot as getNotSkillHeight, but with
    /// getSkillLocalVector's per-skill offsets. A skill header on a pass to the goal area therefore
    /// aims relative to the spot, not the receiver's body.
    /// </summary>
    private Vector3 getSkillLocalVectorByTargetPositon(Baller nextBaller, Vector3 targetPositon)
    {
        GameObject referenceObject = UnityEngine.Object.FindObjectOfType<ReferenceObject>().gameObject;
        referenceObject.transform.position = new Vector3(targetPositon.x, 0f, targetPositon.z);
        Vector3 localGoal = referenceObject.transform.InverseTransformPoint(theOtherTeam.goalmouthCenterPoint);
        float turnRadians = Mathf.Atan2(localGoal.x, localGoal.z);
        float goalOffsetX = Mathf.Abs(localGoal.x);
        float goalOffsetZ = Mathf.Abs(localGoal.z);
        if (goalOffsetX >= 0f && goalOffsetX < 0.01f && goalOffsetZ >= 0f && goalOffsetZ < 0.01f)
        {
            turnRadians = 0f;
        }
        float angle = turnRadians * Mathf.Rad2Deg;
        referenceObject.transform.Rotate(0f, angle, 0f);
        Vector3 result = Vector3.zero;
        if (nextBaller.existAI<HookSkillAI>())
        {
            result = referenceObject.transform.TransformPoint(new Vector3(-1.312f, 1.224f, 0.075f));
        }
        else if (nextBaller.existAI<GodHandsSkillAI>())
        {
            result = referenceObject.transform.TransformPoint(new Vector3(0.23f, 2.733f, 0.62f));
        }
        else if (nextBaller.existAI<AngryCeoSkillAI>())
        {
            result = referenceObject.transform.TransformPoint(new Vector3(-0.01f, 2.41f, 0.93f));
        }
        else if (nextBaller.existAI<ScorpionSkillAI>())
        {
            result = referenceObject.transform.TransformPoint(new Vector3(0.12f, 1.332f, 0.56f));
        }
        else if (nextBaller.existAI<FishSkillAI>())
        {
            result = referenceObject.transform.TransformPoint(new Vector3(0.37f, 1.4f, 1.2f));
        }
        else
        {
            result = referenceObject.transform.TransformPoint(new Vector3(0f, 2.41f, 0f));
        }
        return result;
    }

    /// <summary>
    /// Runs in three stages. First initPassBall, then receiver setup that may rewrite targetPos and
    /// football.passPosition and start a receive AI, then a kick chosen by passType. Receive AIs
    /// and interception rolls happen before the ball is launched.
    /// </summary>
    public void passBall(Vector3 targetPos, Baller nextBaller, PassType passType)
    {
        initPassBall(targetPos);
        Football football = CoreGameManager.current.football;
        float passDistance = Vector3.Distance(targetPos, football.transform.position);
        bool isLofted = false;
        bool isIntercepted = false;
        // A pass counts as lofted if it is 20 or more long, or if it is shorter but aimed at a
        // height of 1 or more. A 15-unit pass to y = 1.5 is lofted; the same pass to y = 0 is not.
        if (targetPos.y >= 1f && passDistance < 20f)
        {
            isLofted = true;
        }
        else if (passDistance >= 20f)
        {
            isLofted = true;
        }
        if (nextBaller != null)
        {
            CoreGameManager.current.lastHoldingBaller = nextBaller;
            CoreGameManager.current.receivingBaller = nextBaller;
            nextBaller.lockAntiChestingReceiveAI = false;
            // Only autoplay or team B passes go through the skill-header branch; otherwise the
            // simpler heading setup below is used.
            if (CoreGameManager.current.playMode == PlayMode.AutoPlay || team == CoreGameManager.current.teamB)
            {
                // Corner and goal-area passes always qualify. High balls and lofted passes qualify
                // only when the landing spot is in the receiver team's head-receive area. The
                // ground-pass types are excluded afterwards even if they qualified.
                bool headReceive = passType == PassType.Corner || passType == PassType.PassToGoalArea || ((passType == PassType.HighBall || isLofted) && nextBaller.team.isInGoalHeadReceiveArea(targetPos));
                if (headReceive && passType != PassType.RestrictedArea && passType != PassType.GodSeeGroundPass && passType != PassType.GodSeeGroundPassInGoalArea)
                {
                    AI<Baller> skillAI = nextBaller.findSkillAI();
                    // A skill header needs a non-null skill AI whose type is one of the listed
                    // header skills, or whose first skill has skillType 5. The team must also hold
                    // at least the skill's activeSkillPoints.
                    if (skillAI != null && (skillAI.GetType().FullName.Equals("FishSkillAI") || skillAI.GetType().FullName.Equals("ScorpionSkillAI") || skillAI.GetType().FullName.Equals("HookSkillAI") || skillAI.GetType().FullName.Equals("GodHandsSkillAI") || skillAI.GetType().FullName.Equals("PowerHeaderSkillAI") || skillAI.GetType().FullName.Equals("ViolentHeaderSkillAI") || skillAI.GetType().FullName.Equals("MountTaiShanSkillAI") || skillAI.GetType().FullName.Equals("AngryCeoSkillAI") || skillAI.GetType().FullName.Equals("AirBombSkillAI") || nextBaller.data.skills[0].skillType == 5) && nextBaller.data.activeSkillPoints <= nextBaller.team.data.points)
                    {
                        Vector3 targetPositon = new Vector3(targetPos.x, 0f, targetPos.z);
                        // Scorpion, Hook and GodHands aim at their skill offset. For passes that
                        // are not to the goal area, passPosition becomes that same aim point.
                        if (skillAI.GetType().FullName.Equals("ScorpionSkillAI") || skillAI.GetType().FullName.Equals("HookSkillAI") || skillAI.GetType().FullName.Equals("GodHandsSkillAI"))
                        {
                            if (passType == PassType.PassToGoalArea)
                            {
                                CoreGameManager.current.football.passPosition = targetPos;
                                targetPos = getSkillLocalVectorByTargetPositon(nextBaller, targetPos);
                            }
                            else
                            {
                                targetPos = getSkillLocalVector(nextBaller);
                                CoreGameManager.current.football.passPosition = targetPos;
                            }
                        }
                        else if (skillAI.GetType().FullName.Equals("FishSkillAI") || skillAI.GetType().FullName.Equals("AngryCeoSkillAI"))
                        {
                            // Fish and AngryCeo use the same aim points, but outside goal-area
                            // passes the recorded passPosition is the receiver's feet, not the aim
                            // point.
                            if (passType == PassType.PassToGoalArea)
                            {
                                CoreGameManager.current.football.passPosition = targetPos;
                                targetPos = getSkillLocalVectorByTargetPositon(nextBaller, targetPos);
                            }
                            else
                            {
                                targetPos = getSkillLocalVector(nextBaller);
                                CoreGameManager.current.football.passPosition = nextBaller.transform.position;
                            }
                        }
                        else
                        {
                            // The remaining header skills aim at getNotSkillHeight, with
                            // passPosition on the ground at the target.
                            CoreGameManager.current.football.passPosition = targetPositon;
                            targetPos = getNotSkillHeight(nextBaller, targetPositon);
                        }
                        nextBaller.lockAntiHeadShootAI = false;
                        // The home side rolls randomSkillRate against MatchSkillHomeOdds, and team
                        // B against data.skillGuestOdds. A won roll keeps the skill aim point and
                        // starts no HeadShootAI here.
                        bool skillRollWon = false;
                        if (nextBaller.team == CoreGameManager.current.teamA && nextBaller.randomSkillRate < nextBaller.MatchSkillHomeOdds)
                        {
                            skillRollWon = true;
                        }
                        else if (nextBaller.team == CoreGameManager.current.teamB && (float)nextBaller.randomSkillRate < nextBaller.data.skillGuestOdds)
                        {
                            skillRollWon = true;
                        }
                        // A lost roll falls back to a plain header. Goal-area passes are re-aimed
                        // above the landing spot. Other passes are re-aimed only when the receiver
                        // is more than 36 along its attack direction; otherwise the skill aim
                        // point stays and no header AI starts.
                        if (!skillRollWon)
                        {
                            if (passType == PassType.PassToGoalArea)
                            {
                                CoreGameManager.current.football.passPosition = targetPositon;
                                targetPos = getNotSkillHeight(nextBaller, targetPositon);
                                nextBaller.tryInvokingReceiveAI<HeadShootAI>();
                            }
                            else if (nextBaller.transform.position.z * nextBaller.team.attackForward.z > 36f)
                            {
                                targetPos = getSkillHeight(nextBaller);
                                CoreGameManager.current.football.passPosition = nextBaller.transform.position;
                                nextBaller.tryInvokingReceiveAI<HeadShootAI>();
                            }
                        }
                    }
                    else if (passType == PassType.PassToGoalArea)
                    {
                        // Without an eligible skill, a goal-area pass becomes a plain header aimed
                        // above the landing spot.
                        CoreGameManager.current.football.passPosition = targetPos;
                        targetPos = getNotSkillHeight(nextBaller, targetPos);
                        nextBaller.lockAntiHeadShootAI = false;
                        nextBaller.tryInvokingReceiveAI<HeadShootAI>();
                    }
                    else if (nextBaller.transform.position.z * nextBaller.team.attackForward.z > 36f)
                    {
                        // z times attackForward.z is the position along the attack direction. For
                        // example, z = -40 with attackForward.z = -1 gives 40, which is past 36.
                        targetPos = getSkillHeight(nextBaller);
                        CoreGameManager.current.football.passPosition = nextBaller.transform.position;
                        nextBaller.lockAntiHeadShootAI = false;
                        nextBaller.tryInvokingReceiveAI<HeadShootAI>();
                    }
                }
            }
            else
            {
                // On the other side, corners and high balls aim at the receiver's skill offset and
                // goal-area passes aim from the landing spot; both start HeadingReceiveAI.
                if (passType == PassType.Corner || passType == PassType.HighBall)
                {
                    targetPos = getSkillLocalVector(nextBaller);
                    CoreGameManager.current.football.passPosition = nextBaller.transform.position;
                    nextBaller.tryInvokingReceiveAI<HeadingReceiveAI>();
                }
                if (passType == PassType.PassToGoalArea)
                {
                    CoreGameManager.current.football.passPosition = targetPos;
                    targetPos = getSkillLocalVectorByTargetPositon(nextBaller, targetPos);
                    nextBaller.tryInvokingReceiveAI<HeadingReceiveAI>();
                }
            }
            // These pass-type checks run after the header setup whichever branch was taken.
            if (passType == PassType.GoalKick)
            {
                nextBaller.tryInvokingReceiveAI<HeadingPassSkillAI>();
            }
            if (passType == PassType.LineHand)
            {
                nextBaller.tryInvokingReceiveAI<TakeLinePassAI>();
            }
            if (passType == PassType.HeadPass)
            {
                nextBaller.tryInvokingReceiveAI<ChestingReceiveAI>();
            }
            else if (passType == PassType.HeadDuel)
            {
                // A header duel has no intended receiver, so the holding and receiving ballers are
                // cleared.
                CoreGameManager.current.lastHoldingBaller = null;
                CoreGameManager.current.receivingBaller = null;
            }
            else if (passType == PassType.LongBallSkillAI)
            {
                nextBaller.tryInvokingReceiveAI<ChestingReceiveAI>();
            }
            else if (passType == PassType.PassTo10M)
            {
                nextBaller.tryInvokingReceiveAI<LongPassLMAndRMReceiveAI>();
            }
            else if (passType == PassType.RestrictedArea)
            {
                // isIntercepted is kept for the kick stage, where it decides whether the
                // goalkeeper reacts.
                isIntercepted = checkRestrictedAreaSpot();
                if (isIntercepted)
                {
                    // On an interception the receiver is cleared, the other team's spot count
                    // rises, and the interceptor stored by the check shows a flying text.
                    CoreGameManager.current.lastHoldingBaller = null;
                    CoreGameManager.current.receivingBaller = null;
                    theOtherTeam.teamStatisticData.spotBallNumber++;
                    theOtherTeam.stealGroundBallBaller.showSpotFlyingText("拦截成功");
                }
                else
                {
                    nextBaller.tryInvokingReceiveAI<FootingReceiveAI>();
                }
            }
            else if (passType == PassType.GodSeeGroundPass || passType == PassType.GodSeeGroundPassInGoalArea)
            {
                // checkSpot reads receivingBaller, so it has to run after receivingBaller is set
                // above.
                if (checkSpot())
                {
                    CoreGameManager.current.lastHoldingBaller = null;
                    CoreGameManager.current.receivingBaller = null;
                    theOtherTeam.teamStatisticData.spotBallNumber++;
                    theOtherTeam.stealGroundBallBaller.showSpotFlyingText("拦截成功");
                }
                else if (passType == PassType.GodSeeGroundPass)
                {
                    nextBaller.tryInvokingReceiveAI<FootingReceiveAIGodSee>();
                }
                else if (passType == PassType.GodSeeGroundPassInGoalArea)
                {
                    nextBaller.tryInvokingReceiveAI<FootingReceiveAI>();
                }
            }
            if (passType == PassType.Normal)
            {
                // Training pass drills use the guide receive AI with no interception roll. Lofted
                // normal passes are chested and also skip the roll. Only ground-level normal
                // passes can be spotted.
                if (CoreGameManager.current.matchState == MatchState.TrainGame2PersonPass || CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass)
                {
                    nextBaller.tryInvokingReceiveAI<FootingReceiveAIGuide>();
                }
                else if (isLofted)
                {
                    nextBaller.tryInvokingReceiveAI<ChestingReceiveAI>();
                }
                else if (checkSpot())
                {
                    CoreGameManager.current.lastHoldingBaller = null;
                    CoreGameManager.current.receivingBaller = null;
                    theOtherTeam.teamStatisticData.spotBallNumber++;
                    theOtherTeam.stealGroundBallBaller.showSpotFlyingText("拦截成功");
                }
                else
                {
                    nextBaller.tryInvokingReceiveAI<FootingReceiveAI>();
                }
            }
        }
        else
        {
            // With no receiver, the ball is still launched toward targetPos, but nobody is set to
            // receive it.
            CoreGameManager.current.receivingBaller = null;
        }
        // The kick stage launches toward targetPos as possibly rewritten above, while
        // football.passPosition may hold a different ground point.
        if (passType == PassType.HeadPass)
        {
            headPassKickBall(targetPos);
        }
        else if (passType == PassType.HeadDuel)
        {
            headPassKickBall(targetPos);
        }
        else if (passType == PassType.LineHand)
        {
            kickLineBall(targetPos);
        }
        else if (passType == PassType.Corner || passType == PassType.HighBall)
        {
            highKickBall(targetPos);
        }
        else if (passType == PassType.PassToGoalArea)
        {
            float actionTime = 0f;
            if (nextBaller != null)
            {
                actionTime = getSkillExtActionTime(nextBaller, targetPos);
            }
            LongPassGoalAreaSkillAIKickBall(targetPos, actionTime);
            // GKWaitBallAction reads kFootball.velocity, so it must come after the kick call that
            // starts the flight.
            GKWaitBallAction(CoreGameManager.current.kFootball.velocity, base.transform.position, targetPos);
        }
        else if (passType == PassType.RestrictedArea)
        {
            LongPassGroundKickBall(targetPos);
            if (!isIntercepted)
            {
                GKWaitBallAction(CoreGameManager.current.kFootball.velocity, base.transform.position, targetPos);
            }
        }
        else if (passType == PassType.GodSeeGroundPass || passType == PassType.GodSeeGroundPassInGoalArea)
        {
            // Flight time grows by 0.05 per unit of distance and is capped at 2. A 30-unit pass
            // flies for 1.5; a 50-unit pass flies for 2.
            float flightTime = disBetweenTwoPoints(base.transform.position, targetPos) * 0.05f;
            if (flightTime > 2f)
            {
                flightTime = 2f;
            }
            GodSeePassGroundKickBall(targetPos, flightTime);
        }
        else if (passType == PassType.LongBallSkillAI)
        {
            longBallSkillAIKickBall(targetPos);
            // The goalkeeper reacts only when the target is more than 25 along the attack
            // direction and within 20 of the center in x.
            if (!(targetPos.z * team.attackForward.z > 25f) || !(Mathf.Abs(targetPos.x) < 20f))
            {
                return;
            }
            GKSaveLongBallAction(CoreGameManager.current.kFootball.velocity, base.transform.position, targetPos);
        }
        else
        {
            kickBall(targetPos);
            // Uses the same zone test as the long-ball skill, and also requires the pass to be
            // lofted.
            if (!isLofted || !(targetPos.z * team.attackForward.z > 25f) || !(Mathf.Abs(targetPos.x) < 20f))
            {
                return;
            }
            // goalSide is the sign of the goal's z, +1 or -1, so the posts sit at x = ±4 on the
            // goal line z = ±52.5 on that side.
            float goalSide = Mathf.Abs(theOtherTeam.goalmouthCenterPoint.z) / theOtherTeam.goalmouthCenterPoint.z;
            Vector3 leftPost = new Vector3(-4f, 0f, 52.5f * goalSide);
            Vector3 rightPost = new Vector3(4f, 0f, 52.5f * goalSide);
            Vector3 tickPosition = CoreGameManager.current.football.tickPosition;
            Vector3 passPosition = CoreGameManager.current.football.passPosition;
            Vector3 toLeftPost = leftPost - tickPosition;
            Vector3 toRightPost = rightPost - tickPosition;
            // The pass counts as on target when the angles from the kick point to the pass point
            // and to each post add up to the angle between the posts, within 1 degree. A pass
            // outside the posts makes that sum larger.
            float angleBetweenPosts = Vector3.Angle(toLeftPost.normalized, toRightPost.normalized);
            Vector3 toPass = passPosition - tickPosition;
            Vector3 toLeftPostAgain = leftPost - tickPosition;
            float angleToLeftPost = Vector3.Angle(toPass.normalized, toLeftPostAgain.normalized);
            Vector3 toPassAgain = passPosition - tickPosition;
            Vector3 toRightPostAgain = rightPost - tickPosition;
            float angleToRightPost = Vector3.Angle(toPassAgain.normalized, toRightPostAgain.normalized);
            if (angleToLeftPost + angleToRightPost - 1f < angleBetweenPosts)
            {
                Debug.Log("IS OK!");
                GKSaveLongBallAction(CoreGameManager.current.kFootball.velocity, base.transform.position, targetPos);
            }
        }
    }

    /// <summary>
    /// Collects opponents within 2 units and no more than 90 degrees to either side of
    /// currentBaller's facing, skipping goalkeepers and anyone waiting or still in hard time. The
    /// shared spotOtherTeamBallers list is cleared first and returned as a new array.
    /// </summary>
    private Baller[] getSpotOtherTeamBallers(Baller currentBaller)
    {
        spotOtherTeamBallers.Clear();
        float maxAngle = 90f;
        float maxDistance = 2f;
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            Baller baller = currentBaller.theOtherTeam.ballers[i];
            if (baller.positionType == CardPostionMini.GK)
            {
                continue;
            }
            if (baller.needWait || baller.needWaitAnimationFinish || baller.hardTime > 0f)
            {
                continue;
            }
            Vector3 localPos = currentBaller.transform.InverseTransformPoint(baller.transform.position);
            float distance = Vector3.Distance(currentBaller.transform.position, baller.transform.position);
            // Atan2(x, z) of the local position is the yaw offset from forward. For example, an
            // opponent directly to the side gives 90 degrees and still counts.
            if (Mathf.Abs(Mathf.Atan2(localPos.x, localPos.z)) * Mathf.Rad2Deg <= maxAngle && distance <= maxDistance)
            {
                spotOtherTeamBallers.Add(baller);
            }
        }
        return spotOtherTeamBallers.ToArray();
    }

    /// <summary>
    /// Rolls an interception by lastDefenseBaller and returns false unless both it and
    /// receivingBaller are set. The spot radius is 30% of the pass length, widened by spotScope
    /// percent, with a floor of 2. For example, a 20-unit pass with spotScope 50 gives 20 * 0.3 *
    /// 1.5 = 9. The defender's distance is measured from the passer.
    /// </summary>
    public bool checkSpot()
    {
        bool result = false;
        if (CoreGameManager.current.receivingBaller != null && lastDefenseBaller != null)
        {
            float passLength = disBetweenTwoPoints(base.transform.position, CoreGameManager.current.receivingBaller.transform.position);
            float defenderDistance = disBetweenTwoPoints(base.transform.position, lastDefenseBaller.transform.position);
            float spotRadius = passLength * 0.3f * (1f + lastDefenseBaller.data.spotScope / 100f);
            if (spotRadius < 2f)
            {
                spotRadius = 2f;
            }
            if (defenderDistance <= spotRadius)
            {
                // Integer Random.Range excludes the max, so roll runs from 0.01 to 1.00 in steps
                // of 0.01. A successRate of 0.3 wins on 30 of the 100 values.
                float roll = UnityEngine.Random.Range(1, 101) / 100f;
                float successRate = CoreGameManager.current.SpotSuccessRate(this, lastDefenseBaller, lastCorePersionBaller);
                if (roll <= successRate)
                {
                    result = true;
                    // The successful defender is stored so passBall can show its flying text.
                    theOtherTeam.stealGroundBallBaller = lastDefenseBaller;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Unlike checkSpot, the radius is half the pass length with a floor of 2, and candidates are
    /// measured around the receiver rather than the passer.
    /// </summary>
    public bool checkRestrictedAreaSpot()
    {
        bool result = false;
        if (CoreGameManager.current.receivingBaller != null && lastDefenseBaller != null)
        {
            float spotRadius = disBetweenTwoPoints(base.transform.position, CoreGameManager.current.receivingBaller.transform.position) * 0.5f * (1f + lastDefenseBaller.data.spotScope / 100f);
            if (spotRadius < 2f)
            {
                spotRadius = 2f;
            }
            List<Baller> list = new List<Baller>();
            // The loop starts at index 1, so theOtherTeam.ballers[0] is never a candidate.
            for (int i = 1; i < theOtherTeam.ballers.Length; i++)
            {
                Baller baller = theOtherTeam.ballers[i];
                if (disBetweenTwoPoints(CoreGameManager.current.receivingBaller.transform.position, baller.transform.position) <= spotRadius)
                {
                    list.Add(baller);
                }
            }
            if (list.Count > 0)
            {
                // The candidate with the highest dataRevise.spot intercepts; ties keep list order
                // because LINQ orderby is stable.
                Baller interceptor = (from o in list
                                  orderby o.dataRevise.spot descending
                                  select o).ToArray()[0];
                float roll = UnityEngine.Random.Range(1, 101) / 100f;
                // No third baller is passed to SpotSuccessRate here, unlike in checkSpot.
                float successRate = CoreGameManager.current.SpotSuccessRate(this, interceptor, null);
                if (roll <= successRate)
                {
                    result = true;
                    theOtherTeam.stealGroundBallBaller = interceptor;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Both bounds are inclusive; if mMin is greater than mMax, the result is false for every
    /// value.
    /// </summary>
    private bool inRange(float value, float mMin, float mMax)
    {
        if (value >= mMin && value <= mMax)
        {
            return true;
        }
        return false;
    }
}
