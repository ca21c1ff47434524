/*
 * Decides when a goalkeeper should rush out and runs the rush and catch as a coroutine. The
 * triggers are a ball carrier threatening the goal area, the ball in the penalty area, a pass
 * landing point he reaches before the receiver, or a ground pass he can cut off. think also stays
 * idle before a training game starts. execute moves the keeper without clamping, toward the ball
 * or toward the landing point of an airborne pass. If he is then within a unit of that point while
 * someone has the ball, he plays a sideways catch that stopAI or the pre-training state can cut
 * short. stopThisAi puts the ball back at ground height, hides the held-ball avatar and resets the
 * animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoalKeeperAttackAIForDownPassCenter : DefenseScopeAI
{
    public Baller[] allBallers;
    /// <summary>
    /// Seconds to reach the cut-off and target points, rewritten on every call to
    /// theOtherTeamPassBallOnGround.
    /// </summary>
    float GKToCrossPointTime, BallToCrossPointTime, GKToNewPointTime, BallToNewPointTime;

    public GoalKeeperAttackAIForDownPassCenter() : base()
    {
        // param provides the catch state name, hitTime and waitingTimeWhenEnding that execute
        // reads.
        level = 100;
        ratio = 0.1225f;
        param = AnimatorParam.SidewaysCatchGround;
    }

    /// <summary>
    /// True when the keeper should close down the ball carrier; a true result stores that carrier
    /// in the team's GKAttackToTheOtherTeamBaller, and a false one clears it.
    /// </summary>
    protected bool soloGK(Baller currentBaller)
    {
        // Sticky path: a recorded carrier who still holds the ball inside the goal area keeps the
        // keeper on him with no rescan and no write.
        if (currentBaller.team.GKAttackToTheOtherTeamBaller != null && currentBaller.team.GKAttackToTheOtherTeamBaller == CoreGameManager.current.possessingBaller && currentBaller.team.isInGoalArea(CoreGameManager.current.possessingBaller.transform.position))
        {
            return true;
        }

        // No player farther than 999 from the goalmouth center can be chosen.
        float minDistance = 999f;
        Baller baller = null;
        // Players of both teams count, the keeper excepted, so the nearest player in the goal area
        // may be a teammate. On equal distance the earlier one is kept, teamA first.
        if (CoreGameManager.current.possessingBaller != null)
        {
            //找到最有可能的前鋒球員
            foreach (Baller possesser in CoreGameManager.current.teamA.ballers)
            {
                if (possesser != currentBaller)
                {
                    float dis = Vector3.Distance(possesser.transform.position, currentBaller.team.goalmouthCenterPoint);
                    if (dis < minDistance && currentBaller.team.isInGoalArea(possesser.transform.position))
                    {
                        minDistance = dis;
                        baller = possesser;
                    }
                }
            }
            foreach (Baller possesser in CoreGameManager.current.teamB.ballers)
            {
                if (possesser != currentBaller)
                {
                    float dis = Vector3.Distance(possesser.transform.position, currentBaller.team.goalmouthCenterPoint);
                    if (dis < minDistance && currentBaller.team.isInGoalArea(possesser.transform.position))
                    {
                        minDistance = dis;
                        baller = possesser;
                    }
                }
            }
        }

        if (baller != null && CoreGameManager.current.possessingBaller != null)
        {
            // Example: with the keeper 4 from the goalmouth center and the carrier 3 from it, 3 <
            // 4 triggers the rush even when another player is nearest in the goal area.
            if (baller == CoreGameManager.current.possessingBaller ||/*是同一個球員，直接返回*/
            Vector3.Distance(CoreGameManager.current.possessingBaller.transform.position, currentBaller.team.goalmouthCenterPoint) < Vector3.Distance(currentBaller.transform.position, currentBaller.team.goalmouthCenterPoint))/*誰離球門中心點較近則由他踢球*/
            {
                currentBaller.team.GKAttackToTheOtherTeamBaller = CoreGameManager.current.possessingBaller;
                return true;
            }
        }

        currentBaller.team.GKAttackToTheOtherTeamBaller = null;
        return false;
    }


    protected bool ballInPenaltyArea(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;

        if (currentBaller.team.isPenaltyArea(football.transform.position))
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 當對方傳球而且足球飛行中
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected bool theOtherTeamPassBallInSky(Baller currentBaller)
    {
        // currentBaller is expected to be a GoalKeeper, since keeper's maximum speed and goal-area
        // test are used below.
        GoalKeeper keeper = currentBaller as GoalKeeper;
        Football football = CoreGameManager.current.football;

        // No receiver means no pass is in progress to read.
        if (CoreGameManager.current.receivingBaller == null)
        {
            return false;
        }

        Baller receiver = CoreGameManager.current.receivingBaller;
        Vector3 fallPoint = football.passPosition;

        Vector3 ballFallPointDir = receiver.transform.position - fallPoint;
        Vector3 keeperFallPointDir = currentBaller.transform.position - fallPoint;

        // Compares squared times (distance²/speed²), same ordering as plain times; the keeper's
        // time uses his maximum speed.
        float ballTime = ballFallPointDir.sqrMagnitude / receiver.GetComponent<Rigidbody>().velocity.sqrMagnitude;
        float keeperTime = keeperFallPointDir.sqrMagnitude / (keeper.getMaxVelocity() * keeper.getMaxVelocity());

        // Example: the receiver is 8 from the landing point at speed 4, giving 64/16 = 4, and the
        // keeper is 3 away at maximum speed 3, giving 9/9 = 1. Since 4 > 1, the result is true if
        // the landing point is in the goal area.
        if (keeper.isFallPointInGoalArea(fallPoint) && ballTime > keeperTime)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 當對方傳球而且足球在地面上
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected bool theOtherTeamPassBallOnGround(Baller currentBaller)
    {
        GoalKeeper keeper = currentBaller as GoalKeeper;
        Football football = CoreGameManager.current.football;

        //當足球初速與守門員的方向在平面上的投影相交時
        //計算交會點在球門區內，如果都不在球門區則不取此守門員
        Vector3 endPoint = getCrossPoint(football.transform.position, football.GetComponent<Rigidbody>().velocity, currentBaller.transform.position);
        Vector3 nextPoint = football.passPosition;
        // Distance divided by speed; a ball with zero velocity makes the divisor zero for both
        // ball times.
        GKToCrossPointTime = (keeper.transform.position - endPoint).magnitude / keeper.getMaxVelocity();
        BallToCrossPointTime = (football.transform.position - endPoint).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;
        GKToNewPointTime = (keeper.transform.position - nextPoint).magnitude / keeper.getMaxVelocity();
        BallToNewPointTime = (football.transform.position - nextPoint).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;

        if (keeper.isFallPointInGoalArea(endPoint))
        {
            // When the ball passes the cut-off before the pass target, the keeper needs a 0.2 s
            // lead at the cut-off; otherwise he needs that lead at the pass target. Example: ball
            // speed 5, target 10 away (2 s), cut-off 12 away (2.4 s), keeper 6 from the target at
            // speed 4 (1.5 s): 1.7 < 2, so true.
            if ((GKToCrossPointTime + 0.2f < BallToCrossPointTime && BallToCrossPointTime < BallToNewPointTime)
                ||
                (GKToNewPointTime + 0.2f < BallToNewPointTime && BallToCrossPointTime >= BallToNewPointTime))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Projects B onto the line through A along ADir. t = dot(ADir, B-A) / |ADir|², which is
    /// negative when B lies behind A. Example: A (1,0,0), ADir (0,0,3), B (4,0,6): t = 18/9 = 2,
    /// giving (1,0,6). A zero ADir gives 0/0 and a NaN result.
    /// </summary>
    protected Vector3 getCrossPoint(Vector3 A, Vector3 ADir, Vector3 B)
    {
        Vector3 direction = ADir;
        Vector3 toB = B - A;

        float t = Vector3.Dot(direction, toB);
        float dirLengthSq = Vector3.Dot(direction, direction);
        t /= dirLengthSq;

        return A + t * direction;
    }

    /// <summary>
    /// Returns false for a ball above height 0.15. Otherwise it is true when the opponents'
    /// frontmost player is more than twice the keeper's distance from the ball, e.g. keeper 4,
    /// opponent 9: 9 &gt; 8.
    /// </summary>
    protected bool isKeeperNearBall(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;


        if (football.transform.position.y > 0.15f)
        {
            return false; ;
        }

        Baller theOtherTeamFrontestBaller = currentBaller.theOtherTeam.frontestBaller;
        float BToFP = currentBaller.disBetweenTwoPoints(theOtherTeamFrontestBaller.transform.position, football.transform.position);
        float AToFP = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position);

        if (BToFP > AToFP * 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Three gates come first: keepIdle while his team defends, a pending shoot or breakthrough
    /// camera, and the pre-training-game state. The triggers then run in order with
    /// short-circuiting, so soloGK's update to the recorded carrier happens on every call that
    /// passes the gates.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        if (CoreGameManager.current.keepIdle &&
            CoreGameManager.current.currentDefensingTeam == currentBaller.team)
        {
            return false;
        }

        if (CoreGameManager.current.willShowShootCamera || CoreGameManager.current.willShowBreakthrowCamera)
        {
            return false;
        }

        if (CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart)
        {
            return false;
        }

        if (soloGK(currentBaller) ||
            ballInPenaltyArea(currentBaller) ||
             theOtherTeamPassBallInSky(currentBaller) ||
             theOtherTeamPassBallOnGround(currentBaller)
        )
        {
            return true;
        }

        return false;
    }

    protected override bool ready(Baller currentBaller)
    {
        return base.ready(currentBaller);
    }

    /// <summary>
    /// Coroutine. The keeper makes one movement call toward the target; the catch sequence starts
    /// only if he is already within one unit of it, and otherwise the coroutine simply ends.
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        currentBaller.tryInvokingPassiveSkill("InterceptFWOtherBeforeAICondition");
        GoalKeeper keeper = currentBaller as GoalKeeper;
        Football football = CoreGameManager.current.football;

        float maxVelocity = keeper.getMaxVelocity();
        keeper.lookTarget = football.transform;

        float dis = Vector3.Distance(football.transform.position, new Vector3(0, 0, -52.5f * keeper.team.attackForward.z));
        Vector3 target = football.transform.position;

        // Only the airborne-pass branch changes the target. The soloGK, ground-pass and fallback
        // branches all move toward the ball's current position, and soloGK may rewrite the
        // recorded carrier on this call.
        if (soloGK(currentBaller))
        {
            keeper.ForwardToWithVelocity(target, maxVelocity, football.transform.position);
        }
        //如果對方傳球而且足球飛行中
        else if (theOtherTeamPassBallInSky(currentBaller) && CoreGameManager.current.isFlying())
        {
            target = football.passPosition;
            keeper.ForwardToWithVelocity(target, maxVelocity, football.transform.position);
        }
        //如果對方傳球而且足球在地面上
        else if (theOtherTeamPassBallOnGround(currentBaller))
        {
            keeper.ForwardToWithVelocity(target, maxVelocity, football.transform.position);
        }
        else
        {
            keeper.ForwardToWithVelocity(football.transform.position, maxVelocity, football.transform.position);
        }

        // With no clamping, the test is against the ball's position or the pass landing point
        // itself.
        if (keeper.disBetweenTwoPoints(keeper.transform.position, target) <= 1.0f && !football.shootStarting
            && CoreGameManager.current.possessingBaller != null)
        {
            //應該執行ByBreakThroughTackling效果
            CoreGameManager.current.possessingBaller.tryInvokingReceiveAI<ByBreakThroughTacklingFall>(new UnionBallers(currentBaller));
            // After the carrier receives the tackled-fall reaction, the keeper is made the last
            // holder, the ball collider is turned on and his velocity is zeroed.
            CoreGameManager.current.lastHoldingBaller = keeper;
            football.setColliderEnabled(true);
            keeper.setTempVelocity(Vector3.zero, 0, 0);


            string FXStr = param.stateName + "L";//加左邊
            keeper.useRootMotionBySkill = true;
            keeper.animator.Play(FXStr, 0, 0);
            // Update(0) right after Play applies the start of the state in this frame.
            keeper.animator.Update(0);

            float time = param.hitTime;

            // Counts hitTime down with GM's deltaTime once per frame; stopAI or a return to the
            // pre-training state ends the catch through stopThisAi.
            while (time > 0)
            {
                if (keeper.stopAI || CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart)
                {
                    stopThisAi(keeper);
                    yield break;
                }

                yield return new WaitForEndOfFrame();
                time -= GM.current.deltaTime;
            }


            // At the hit moment ball motion stops and the ball snaps to the left hand, with layer
            // 1 at full weight and the football avatar shown.
            CoreGameManager.current.stopKinetic();
            football.transform.position = keeper.leftHandTransform.position;

            keeper.animator.SetLayerWeight(1, 1);
            keeper.displayFootballAvatar();
            CMM.current.playCommentary("_34keeper_save1", 1);

            time = param.waitingTimeWhenEnding;

            // The ending wait checks the same interruptions as the hit wait.
            while (time > 0)
            {
                if (keeper.stopAI || CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart)
                {
                    stopThisAi(keeper);
                    yield break;
                }

                yield return new WaitForEndOfFrame();
                time -= GM.current.deltaTime;
            }

            // A ball held by hand outside HalfTime, Timeout and KickOff moves the match to
            // GoalThrow; in those three states only the avatar is hidden.
            if (keeper.isHoldBallByHand)
            {
                if (CoreGameManager.current.matchState == MatchState.HalfTime
                    || CoreGameManager.current.matchState == MatchState.Timeout
                    || CoreGameManager.current.matchState == MatchState.KickOff)
                {
                    keeper.hideFootballAvatar();
                }
                else
                {
                    CoreGameManager.current.matchState = MatchState.GoalThrow;
                }

            }


            // This runs after a completed catch as well, so the avatar is hidden and the ball is
            // dropped to the ground here too.
            stopThisAi(keeper);
        }
    }


    /// <summary>
    /// Resets the keeper after a catch or an interruption: velocity zeroed, the held-ball avatar
    /// hidden, the ball set down, layer 1 weight cleared, the Waiting state applied at once, and
    /// root motion returned.
    /// </summary>
    protected void stopThisAi(GoalKeeper keeper)
    {
        keeper.setTempVelocity(Vector3.zero, 0, 0);

        keeper.hideFootballAvatar();
        Football football = CoreGameManager.current.football;
        // Keeps the ball's x and z and sets its height to 0.11, so a ball snapped to the hand is
        // put back on the ground.
        football.transform.position = new Vector3(football.transform.position.x, 0.11f, football.transform.position.z);

        keeper.animator.SetLayerWeight(1, 0);

        keeper.animator.Play("Waiting");
        keeper.animator.Update(0);
        keeper.resetTempVelocity(0, 0);
        keeper.useRootMotionBySkill = false;
    }
}
