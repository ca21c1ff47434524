/*
 * Decides when the goalkeeper should leave the line and then carries out the catch. think first
 * checks game-manager flags, then returns true if any of four checks holds: a ball carrier near
 * the goal (soloGK), the ball in the penalty area, an air pass the keeper can reach first, or a
 * ground pass he can cut off. execute runs soloGK and the pass checks again to choose a target,
 * clamps that target, moves the keeper toward it and, once he is close enough, knocks the carrier
 * down, plays the catch and puts the ball in his left hand. soloGK stores the ball carrier it is
 * chasing in the team's GKAttackToTheOtherTeamBaller, so the keeper stays committed while that
 * carrier remains in the goal area.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAGoalKeeperAttackAI : PRIVORADefenseScopeAI {
    public PRIVORABaller[] allBallers;
    /// <summary>
    /// These four times are written by theOtherTeamPassBallOnGround and read only within that call.
    /// As fields, they keep the last call's values between frames.
    /// </summary>
    float GKToCrossPointTime = 0;
    float BallToCrossPointTime = 0;
    float GKToNewPointTime = 0;
    float BallToNewPointTime = 0;

    /// <summary>
    /// param selects the animator state for the catch. execute plays its name with "L" appended,
    /// and uses its hitTime and waitingTimeWhenEnding as timers.
    /// </summary>
    public PRIVORAGoalKeeperAttackAI() {
        level = 100;
        ratio = 0.1225f;
        param = PRIVORAAnimatorParam.SidewaysCatchGround;
    }

    /// <summary>
    /// If the stored carrier still has the ball and is inside the goal area, this returns true
    /// without scanning. Otherwise it finds the baller of either team, other than the keeper, who
    /// is inside the goal area and nearest the goalmouth center. It commits when that baller is the
    /// carrier, or when the carrier is closer to the goalmouth center than the keeper is. For
    /// example, keeper 5 units away and carrier 4 units away gives true.
    /// </summary>
    protected bool soloGK(PRIVORABaller currentBaller) {
        if (currentBaller.team.GKAttackToTheOtherTeamBaller != null && currentBaller.team.GKAttackToTheOtherTeamBaller == PRIVORACoreGameManager.current.possessingBaller && currentBaller.team.isInGoalArea(PRIVORACoreGameManager.current.possessingBaller.transform.position)) {
            return true;
        }
        // 999 acts as a starting maximum, so the first baller found in the goal area within that
        // range replaces it.
        float disToPoint = 999;
        PRIVORABaller baller = null;
        if (PRIVORACoreGameManager.current.possessingBaller != null) {//拥有球权时
            foreach (PRIVORABaller temp in PRIVORACoreGameManager.current.teamA.ballers) {
                if (temp != currentBaller) {
                    float realDisToPoint = Vector3.Distance(temp.transform.position, currentBaller.team.goalmouthCenterPoint);
                    if (realDisToPoint < disToPoint && currentBaller.team.isInGoalArea(temp.transform.position)) {
                        disToPoint = realDisToPoint;
                        baller = temp;
                    }
                }
            }
            foreach (PRIVORABaller temp in PRIVORACoreGameManager.current.teamB.ballers) {
                if (temp != currentBaller) {
                    float realDisToPoint = Vector3.Distance(temp.transform.position, currentBaller.team.goalmouthCenterPoint);
                    if (realDisToPoint < disToPoint && currentBaller.team.isInGoalArea(temp.transform.position)) {
                        disToPoint = realDisToPoint;
                        baller = temp;
                    }
                }
            }
        }
        if (baller != null && PRIVORACoreGameManager.current.possessingBaller != null) {
            if (baller == PRIVORACoreGameManager.current.possessingBaller || Vector3.Distance(PRIVORACoreGameManager.current.possessingBaller.transform.position, currentBaller.team.goalmouthCenterPoint) < Vector3.Distance(currentBaller.transform.position, currentBaller.team.goalmouthCenterPoint)) {
                currentBaller.team.GKAttackToTheOtherTeamBaller = PRIVORACoreGameManager.current.possessingBaller;
                return true;
            }
        }
        // Clearing the stored carrier here stops the early return above from holding on to a
        // carrier who is no longer threatening.
        currentBaller.team.GKAttackToTheOtherTeamBaller = null;
        return false;
    }

    protected bool ballInPenaltyArea(PRIVORABaller currentBaller) {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        if (currentBaller.team.isPenaltyArea(football.transform.position)) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The pass is worth chasing when its landing point lies in the goal area and the receiver
    /// needs longer to get there than the keeper. The receiver is timed at his current speed and
    /// the keeper at his top speed.
    /// </summary>
    protected bool theOtherTeamPassBallInSky(PRIVORABaller currentBaller) {
        PRIVORAGoalKeeper goalKeeper = currentBaller as PRIVORAGoalKeeper;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        if (PRIVORACoreGameManager.current.receivingBaller == null) { //恶搞当拉到球门前面传球时在有对方抢断球员时门将会报错
            return false;
        }
        PRIVORABaller recevingBaller = PRIVORACoreGameManager.current.receivingBaller;
        Vector3 passPosition = football.passPosition;
        Vector3 passerToPassPosition = recevingBaller.transform.position - passPosition;
        Vector3 GKToPassPosition = currentBaller.transform.position - passPosition;
        // Compares squared distance over squared speed, which keeps the same order as distance
        // over speed without square roots. The passer's time comes from its current Rigidbody
        // speed; the keeper's time uses the keeper's maximum speed.
        float passerTime = passerToPassPosition.sqrMagnitude / recevingBaller.GetComponent<Rigidbody>().velocity.sqrMagnitude;
        float GKTime = GKToPassPosition.sqrMagnitude / (goalKeeper.getMaxVelocity() * goalKeeper.getMaxVelocity());
        // Worked example: receiver 10 units away at speed 5 gives 100/25 = 4; keeper 6 units away
        // with top speed 6 gives 36/36 = 1. Since 4 > 1, the check returns true.
        if (goalKeeper.isFallPointInGoalArea(passPosition) && passerTime > GKTime) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// crossPoint is the keeper's position projected onto the ball's line of travel, and newPoint
    /// is the pass target. Only crossPoint is tested against the goal area.
    /// </summary>
    protected bool theOtherTeamPassBallOnGround(PRIVORABaller currentBaller) {
        PRIVORAGoalKeeper goalKeeper = currentBaller as PRIVORAGoalKeeper;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        Vector3 crossPoint = getCrossPoint(football.transform.position, football.GetComponent<Rigidbody>().velocity, currentBaller.transform.position);
        Vector3 newPoint = football.passPosition;
        // Times are distance over speed: the keeper's top speed, as he would run there, and the
        // ball's current speed.
        GKToCrossPointTime = (goalKeeper.transform.position - crossPoint).magnitude / goalKeeper.getMaxVelocity();
        BallToCrossPointTime = (football.transform.position - crossPoint).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;
        GKToNewPointTime = (goalKeeper.transform.position - newPoint).magnitude / goalKeeper.getMaxVelocity();
        BallToNewPointTime = (football.transform.position - newPoint).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;

        if (goalKeeper.isFallPointInGoalArea(crossPoint)) {
            // The keeper must be more than 0.2 s ahead of the ball at whichever point the ball
            // reaches first. Example: ball speed 10, crossPoint 5 away (0.5 s), newPoint 15 away
            // (1.5 s); keeper 2 away at top speed 8 takes 0.25 s, and 0.45 < 0.5 gives true.
            if ((GKToCrossPointTime + 0.2f < BallToCrossPointTime && BallToCrossPointTime < BallToNewPointTime) || (GKToNewPointTime + 0.2f < BallToNewPointTime && BallToCrossPointTime >= BallToNewPointTime)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Projects B onto the line through A along ADir. w is the signed step along ADir, so a
    /// negative w puts the point behind A. Example: A = origin, ADir = (0,0,2), B = (3,0,4) gives w
    /// = 8/4 = 2, so the result is (0,0,4).
    /// </summary>
    protected Vector3 getCrossPoint(Vector3 A, Vector3 ADir, Vector3 B) {
        Vector3 u = ADir;
        Vector3 v = B - A;
        float w = Vector3.Dot(u, v);
        float d = Vector3.Dot(u, u);
        w /= d;
        return A + w * u;
    }

    /// <summary>
    /// This returns false while the ball is above 0.15 in height. Otherwise it returns true when
    /// the other team's frontestBaller is more than twice as far from the ball as the keeper is.
    /// Example: 9 against 4 gives true, since 9 &gt; 8.
    /// </summary>
    protected bool isKeeperNearBall(PRIVORABaller currentBaller) {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        if (football.transform.position.y > 0.15f) {
            return false;
        }
        PRIVORABaller backestOtherBaller = currentBaller.theOtherTeam.frontestBaller;
        float dis1 = currentBaller.disBetweenTwoPoints(backestOtherBaller.transform.position, football.transform.position);
        float dis2 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position);
        if (dis1 > dis2 * 2.0f) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The checks short-circuit in order, so soloGK runs on every think that gets past the flags
    /// and refreshes the stored carrier. The ground-pass timings are updated only when the three
    /// earlier checks all fail.
    /// </summary>
    protected override bool think(PRIVORABaller currentBaller) {
        if (PRIVORACoreGameManager.current.keepIdle && PRIVORACoreGameManager.current.currentDefensingTeam == currentBaller.team) {
            return false;
        }
        if (PRIVORACoreGameManager.current.willShowShootCamera || PRIVORACoreGameManager.current.willShowBreakthrowCamera) {
            return false;
        }
        
        if (soloGK(currentBaller) || ballInPenaltyArea(currentBaller) || theOtherTeamPassBallInSky(currentBaller) || theOtherTeamPassBallOnGround(currentBaller)) {
            return true;
        }
        return false;
    }

    protected override bool ready(PRIVORABaller currentBaller) {
        return base.ready(currentBaller);
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        currentBaller.tryInvokingPassiveSkill("InterceptFWOtherBeforeAICondition");
        PRIVORAGoalKeeper goalKeeper = currentBaller as PRIVORAGoalKeeper;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        float velocity = goalKeeper.getMaxVelocity();
        goalKeeper.lookTarget = football.transform;
        float disToGKArc = Vector3.Distance(football.transform.position, new Vector3(0, 0, -52.5f * goalKeeper.team.attackForward.z));

        // The default target is the ball's current position. Only an air pass that is still flying
        // replaces it with the landing point.
        Vector3 passPosition = football.transform.position;

        if (!soloGK(currentBaller)) {

            if (theOtherTeamPassBallInSky(currentBaller) && PRIVORACoreGameManager.current.isFlying()) {
                passPosition = football.passPosition;
            }
            else if (theOtherTeamPassBallOnGround(currentBaller)) {
            }
        }
        // Clamps x to the range -20 to 20 while keeping its sign; for example, -27 becomes -20.
        if (Mathf.Abs(passPosition.x) > 20) {
            float ratio = Mathf.Abs(passPosition.x) / passPosition.x;
            passPosition.x = ratio * 20;
        }
        // A target with |z| under 36 is pushed out to 36 on the side of the keeper's own
        // goalmouth. For example, with a goalmouth at negative z, z = 10 becomes -36.
        if (Mathf.Abs(passPosition.z) < 36) {
            float ratio = Mathf.Abs(goalKeeper.team.goalmouthCenterPoint.z) / goalKeeper.team.goalmouthCenterPoint.z;
            passPosition.z = ratio * 36;
        }
        goalKeeper.ForwardToWithVelocity(passPosition, velocity, football.transform.position);
        // The catch starts only when the keeper is within one unit of the target, no shot is
        // starting and someone has the ball. Otherwise the coroutine ends after this single move,
        // without calling stopThisAi.
        if (goalKeeper.disBetweenTwoPoints(goalKeeper.transform.position, passPosition) <= 1 && !football.shootStarting && PRIVORACoreGameManager.current.possessingBaller != null) {
            // The carrier is knocked down with the keeper as the source, and the keeper becomes
            // the last holder.
            PRIVORACoreGameManager.current.possessingBaller.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingFall>(new PRIVORAUnionBallers(currentBaller));
            PRIVORACoreGameManager.current.lastHoldingBaller = goalKeeper;
            football.setColliderEnabled(true);

            // 守门员还是需要设置速度的
            goalKeeper.setTempVelocity(Vector3.zero, 0, 0);//这个设置速度的时机要有点早,此处可与控门的ai相关连

            string animationName = param.stateName + "L";
            goalKeeper.useRootMotionBySkill = true;
            goalKeeper.animator.Play(animationName, 0, 0);
            // Update(0) applies the new state at once, so root motion acts from this frame onward.
            goalKeeper.animator.Update(0);
            // The countdown advances by CMM's deltaTime once per frame until the hit moment of the
            // animation is reached.
            float hitTimer = param.hitTime;
            while (hitTimer > 0) {
                // On interruption the animation is reset and the catch is abandoned.
                if (goalKeeper.stopAI || PRIVORACoreGameManager.current.notNormalGame()) {
                    stopThisAi(goalKeeper);
                    yield break;
                }
                yield return new WaitForEndOfFrame();
                hitTimer -= CMM.current.deltaTime;
            }
            // At the hit moment the ball is stopped and placed on the left hand, which matches the
            // "L" variant of the animation.
            PRIVORACoreGameManager.current.stopKinetic();
            football.transform.position = goalKeeper.leftHandTransform.position;
            goalKeeper.animator.SetLayerWeight(1, 1.0f);
            goalKeeper.displayFootballAvatar();
            PRIVORACoreGameManager.current.football.realShootStarting = false;
            CMM.current.playCommentary("_34keeper_save1", 1);
            float waitingTimer = param.waitingTimeWhenEnding;
            while (waitingTimer > 0) {
                yield return new WaitForEndOfFrame();
                waitingTimer -= CMM.current.deltaTime;
            }
            // In a stoppage state the ball avatar is hidden. Otherwise a held ball starts a goal
            // throw.
            if (goalKeeper.isHoldBallByHand) {
                if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.HalfTime || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Timeout || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickOff
                    || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling) {
                    goalKeeper.hideFootballAvatar();
                }
                else {
                    PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.GoalThrow;
                }
            }
            stopThisAi(goalKeeper);
        }
    }

    /// <summary>
    /// Undoes the catch setup: returns the animator to Waiting, resets the temporary velocity set
    /// before the animation and turns off skill root motion.
    /// </summary>
    protected void stopThisAi(PRIVORAGoalKeeper keeper) {
        keeper.animator.Play("Waiting");
        keeper.animator.Update(0);
        keeper.resetTempVelocity(0, 0);
        keeper.useRootMotionBySkill = false;
    }
}
