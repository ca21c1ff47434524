/*
 * Decides when a goalkeeper should rush out, then runs the rush and catch as a coroutine. think
 * checks match flags first. It then tries four triggers in order: a ball carrier threatening the
 * goal area, the ball in the penalty area, a pass landing point the keeper reaches before the
 * receiver, and a ground pass he can cut off. execute picks a target from the same triggers,
 * clamps it to the keeper's zone and moves him once. If he is then within one unit of the target
 * while someone has the ball, he plays a sideways catch that puts the ball in his left hand.
 * soloGK keeps its choice in the team's GKAttackToTheOtherTeamBaller across calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoalKeeperAttackAI : DefenseScopeAI
{

    public Baller[] allBallers;
    /// <summary>
    /// Travel times in seconds, set on every call to theOtherTeamPassBallOnGround; each is a
    /// distance divided by a speed.
    /// </summary>
    float GKToCrossPointTime, BallToCrossPointTime, GKToNewPointTime, BallToNewPointTime;

    public GoalKeeperAttackAI() : base()
    {
        // param supplies the catch animation's state name, hit time and ending wait that execute
        // reads.
        level = 100;
        ratio = 0.1225f;
        param = AnimatorParam.SidewaysCatchGround;
    }

    /// <summary>
    /// Returns true when the keeper should go for the ball carrier and records that carrier in the
    /// team's GKAttackToTheOtherTeamBaller; every false result clears that record.
    /// </summary>
    protected bool soloGK(Baller currentBaller)
    {
        // Once a carrier is recorded, the keeper keeps going for him without a rescan for as long
        // as he still holds the ball inside the goal area.
        if (currentBaller.team.GKAttackToTheOtherTeamBaller != null && currentBaller.team.GKAttackToTheOtherTeamBaller == CoreGameManager.current.possessingBaller && currentBaller.team.isInGoalArea(CoreGameManager.current.possessingBaller.transform.position))
        {
            return true;
        }

        // 999 acts as a search cap: a player farther than that from the goalmouth center is never
        // picked.
        float minDistance = 999f;
        Baller baller = null;
        // Both teams are scanned, so the nearest player in the goal area can be a teammate; only
        // the keeper himself is skipped. On a tie the first one found wins, teamA before teamB.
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
            // Example: keeper 3 from the goalmouth center, carrier 2 from it. Since 2 < 3, the
            // keeper goes for the carrier even when the nearest player in the goal area is someone
            // else.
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
        // The as-cast expects currentBaller to be a GoalKeeper, because keeper is used directly
        // below.
        GoalKeeper keeper = currentBaller as GoalKeeper;
        Football football = CoreGameManager.current.football;

        // With no receiver there is no pass to judge.
        if (CoreGameManager.current.receivingBaller == null)
        {
            return false;
        }

        Baller receiver = CoreGameManager.current.receivingBaller;
        // passPosition serves as the point where the pass comes down.
        Vector3 fallPoint = football.passPosition;

        Vector3 ballFallPointDir = receiver.transform.position - fallPoint;
        Vector3 keeperFallPointDir = currentBaller.transform.position - fallPoint;

        // Squared distance over squared speed compares as the square of the time, so the ordering
        // matches distance/speed without a square root. The keeper's time uses his maximum speed;
        // a receiver standing still gives zero speed and an infinite time.
        float ballTime = ballFallPointDir.sqrMagnitude / receiver.GetComponent<Rigidbody>().velocity.sqrMagnitude;
        float keeperTime = keeperFallPointDir.sqrMagnitude / (keeper.getMaxVelocity() * keeper.getMaxVelocity());

        // Example: a receiver 6 from the landing point at speed 3 gives 36/9 = 4. A keeper 4 away
        // with maximum speed 4 gives 16/16 = 1. Since 4 > 1 the keeper arrives first, and the
        // result is true if that point lies in his goal area.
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
        // Each time is distance over speed; a ball at rest divides by a zero speed here.
        GKToCrossPointTime = (keeper.transform.position - endPoint).magnitude / keeper.getMaxVelocity();
        BallToCrossPointTime = (football.transform.position - endPoint).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;
        GKToNewPointTime = (keeper.transform.position - nextPoint).magnitude / keeper.getMaxVelocity();
        BallToNewPointTime = (football.transform.position - nextPoint).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;

        if (keeper.isFallPointInGoalArea(endPoint))
        {
            // If the ball reaches the cut-off point before the pass target, the keeper must reach
            // that point at least 0.2 s ahead of it; otherwise he must beat it to the pass target
            // by 0.2 s. Example: ball speed 10, cut-off 8 away (0.8 s), target 15 away (1.5 s),
            // keeper 2 from the cut-off at speed 5 (0.4 s): 0.4 + 0.2 < 0.8, so true.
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
    /// Returns the foot of the perpendicular from B to the line through A along ADir. t is the
    /// signed length along ADir, negative when B lies behind A. Example: A (0,0,0), ADir (2,0,0), B
    /// (3,0,4): t = 6/4 = 1.5, giving (3,0,0). A zero ADir makes t 0/0, so the result is NaN.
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
    /// True only for a ball at or below height 0.15 when the opponents' frontmost player is more
    /// than twice as far from it as the keeper. Example: keeper 5 away, opponent 11 away: 11 &gt;
    /// 10 gives true.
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
    /// Order matters here. soloGK runs first and rewrites the team's recorded carrier on its
    /// non-sticky paths, and each later check runs only when the earlier ones are false.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        // The keeper stays put while keepIdle is set and his own team is defending, and while a
        // shoot or breakthrough camera is about to show.
        if (CoreGameManager.current.keepIdle &&
            CoreGameManager.current.currentDefensingTeam == currentBaller.team)
        {
            return false;
        }

        if (CoreGameManager.current.willShowShootCamera || CoreGameManager.current.willShowBreakthrowCamera)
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
    /// Runs as a coroutine. Without a catch it moves the keeper one step toward the target and
    /// ends; the catch sequence runs only when he is already within one unit of that target.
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

        // soloGK is evaluated again here and may update the team's recorded carrier. The target
        // stays at the ball's position in every case except an airborne pass, the empty
        // ground-pass branch included.
        if (!soloGK(currentBaller))
        {
            //如果對方傳球而且足球飛行中
            if (theOtherTeamPassBallInSky(currentBaller) && CoreGameManager.current.isFlying())
            {
                target = football.passPosition;
            }
            //如果對方傳球而且足球在地面上
            else if (theOtherTeamPassBallOnGround(currentBaller))
            {
            }
        }

        //防止守門員過度往外(只針對足球在外面的情況)
        if (Mathf.Abs(target.x) > 20f)//如果守門員動太外面
        {
            // The target is clamped to |x| <= 20 and |z| >= 36. x keeps its sign, and z takes its
            // sign from the goalmouth center, whose z must be nonzero. Example: (-25, 0, -30) with
            // the goalmouth at negative z becomes (-20, 0, -36).
            var sign = Mathf.Abs(target.x) / target.x;
            target.x = sign * 20f;
        }
        if (Mathf.Abs(target.z) < 36f)//如果守門員跑太前面
        {
            float sign = Mathf.Abs(keeper.team.goalmouthCenterPoint.z) / keeper.team.goalmouthCenterPoint.z;
            target.z = sign * 36f;
        }

        keeper.ForwardToWithVelocity(target, maxVelocity, football.transform.position);

        // The distance test uses the clamped target, so after clamping the keeper must reach that
        // point, not the ball itself.
        if (keeper.disBetweenTwoPoints(keeper.transform.position, target) <= 1.0f && !football.shootStarting
            && CoreGameManager.current.possessingBaller != null)
        {
            //應該執行ByBreakThroughTackling效果
            CoreGameManager.current.possessingBaller.tryInvokingReceiveAI<ByBreakThroughTacklingFall>(new UnionBallers(currentBaller));
            // The carrier has just received the tackled-fall reaction with the keeper as its
            // source. The keeper then becomes the last holder, the ball collider is turned on and
            // his velocity is zeroed before the animation starts.
            CoreGameManager.current.lastHoldingBaller = keeper;
            football.setColliderEnabled(true);
            keeper.setTempVelocity(Vector3.zero, 0, 0);


            string FXStr = param.stateName + "L";//加左邊
            keeper.useRootMotionBySkill = true;
            keeper.animator.Play(FXStr, 0, 0);
            // Update(0) right after Play applies the first frame at once, so the pose and root
            // motion take effect this frame.
            keeper.animator.Update(0);

            float time = param.hitTime;

            // Counts hitTime down by the game clock's deltaTime, yielding once per frame at the
            // end of the frame.
            while (time > 0)
            {
                // On interruption the animation is reset and the catch is abandoned.
                if (keeper.stopAI || CoreGameManager.current.notNormalGame())
                {
                    stopThisAi(keeper);
                    yield break;
                }

                yield return new WaitForEndOfFrame();
                time -= GM.current.deltaTime;
            }


            // At the hit moment the ball's motion is stopped and the ball is snapped to the left
            // hand; setting layer 1 to weight 1 and showing the football avatar present it as
            // held.
            CoreGameManager.current.stopKinetic();
            football.transform.position = keeper.leftHandTransform.position;

            keeper.animator.SetLayerWeight(1, 1);
            keeper.displayFootballAvatar();
            CMM.current.playCommentary("_34keeper_save1", 1);

            time = param.waitingTimeWhenEnding;
            // This wait has no interruption check, so once started it runs to the end.
            while (time > 0)
            {
                yield return new WaitForEndOfFrame();
                time -= GM.current.deltaTime;
            }

            // Only a ball held by hand changes the match. In the listed stoppage states the avatar
            // is hidden and the state is left alone; in any other state the match switches to
            // GoalThrow.
            if (keeper.isHoldBallByHand)
            {
                if (CoreGameManager.current.matchState == MatchState.HalfTime
                    || CoreGameManager.current.matchState == MatchState.Timeout
                    || CoreGameManager.current.matchState == MatchState.KickOff
                    || CoreGameManager.current.matchState == MatchState.Fouls
                    || CoreGameManager.current.matchState == MatchState.Fouling)
                {
                    keeper.hideFootballAvatar();
                }
                else
                {
                    CoreGameManager.current.matchState = MatchState.GoalThrow;
                }

            }


            stopThisAi(keeper);
        }
    }

    /// <summary>
    /// Returns the keeper to the Waiting state at once and gives movement back from root motion;
    /// layer weights and the football avatar are left as they are.
    /// </summary>
    protected void stopThisAi(GoalKeeper keeper)
    {
        keeper.animator.Play("Waiting");
        keeper.animator.Update(0);
        keeper.resetTempVelocity(0, 0);
        keeper.useRootMotionBySkill = false;
    }
}
