/*
 * Decides whether the goalkeeper should come out for the ball, and if so runs the pickup. think
 * runs a few match-state guards. It then tries these checks in order, and the first true one wins:
 * soloGK, a ball in the penalty area, a lofted pass whose landing point the keeper reaches first,
 * a ground pass he can cut off, and a near-ball fallback. execute turns the keeper to the ball
 * and, only when it is close and no shot is starting, plays a save animation with the ball held at
 * his left hand until stopThisAi restores everything.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class PRIVORAGoalKeeperAttackAIForLongPassCenter : PRIVORADefenseScopeAI
{
    public PRIVORABaller[] allBallers;
    public PRIVORAGoalKeeperAttackAIForLongPassCenter()
    {
        level = 100;
        ratio = 0.1225f;
        param = PRIVORAAnimatorParam.SidewaysCatchGround;
    }

    //单守门员的时候好用，只receive攻击队员给对方最后传的球
    protected bool soloGK(PRIVORABaller currentBaller)
    {
        // Fast path: if the player remembered on the team still holds the ball inside its goal
        // area, the answer stays true without a rescan. With no holder the equality fails, so
        // isInGoalArea never gets a null player.
        if (currentBaller.team.GKAttackToTheOtherTeamBaller != null &&
            currentBaller.team.GKAttackToTheOtherTeamBaller == PRIVORACoreGameManager.current.possessingBaller &&
            currentBaller.team.isInGoalArea(PRIVORACoreGameManager.current.possessingBaller.transform.position))
        {
            return true;
        }

        // Starting at 999 means nobody farther than 999 from the goalmouth center is picked, and
        // if nobody qualifies nearestCnterAtam stays null.
        float jlMinDis = 999;
        PRIVORABaller nearestCnterAtam = null;

        if (PRIVORACoreGameManager.current.possessingBaller != null)
        {
            //为守门员寻找传球对象，最近的进攻队员，且必须同时满足在球队的禁区的条件
            foreach (PRIVORABaller cnter in PRIVORACoreGameManager.current.teamA.ballers)
            {
                if (cnter == currentBaller) continue;

                float dis = Vector3.Distance(cnter.transform.position, currentBaller.team.goalmouthCenterPoint);

                if (dis < jlMinDis && currentBaller.team.isInGoalArea(cnter.transform.position))
                {
                    jlMinDis = dis;
                    nearestCnterAtam = cnter;
                }
            }

            // Both squads are scanned the same way, skipping only the keeper. The second loop
            // continues from the minimum left by the first, and the test is a strict <, so a tie
            // keeps the teamA player.
            foreach (PRIVORABaller cnter in PRIVORACoreGameManager.current.teamB.ballers)
            {
                if (cnter == currentBaller) continue;

                float dis = Vector3.Distance(cnter.transform.position, currentBaller.team.goalmouthCenterPoint);

                if (dis < jlMinDis && currentBaller.team.isInGoalArea(cnter.transform.position))
                {
                    jlMinDis = dis;
                    nearestCnterAtam = cnter;
                }
            }
        }

        if (nearestCnterAtam != null && PRIVORACoreGameManager.current.possessingBaller != null)
        {
            // True when the nearest goal-area player is the holder himself, or when the holder,
            // wherever he stands, is closer to the goalmouth center than the keeper; e.g. holder 8
            // away and keeper 10 away gives true. The holder is then stored for the fast path.
            if (nearestCnterAtam == PRIVORACoreGameManager.current.possessingBaller ||
                Vector3.Distance(PRIVORACoreGameManager.current.possessingBaller.transform.position, currentBaller.team.goalmouthCenterPoint) <
                Vector3.Distance(                                      currentBaller.transform.position, currentBaller.team.goalmouthCenterPoint))
            {
                currentBaller.team.GKAttackToTheOtherTeamBaller = PRIVORACoreGameManager.current.possessingBaller;
                return true;
            }
        }

        // Every false result clears the remembered target, so the fast path only fires for a
        // holder confirmed on an earlier call.
        currentBaller.team.GKAttackToTheOtherTeamBaller = null;

        return false;
    }


    protected bool ballInPenaltyArea(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        if (currentBaller.team.isPenaltyArea(football.transform.position))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// With no pass receiver this returns false before any distance is taken; otherwise
    /// passPosition must be in the goal area and the keeper must beat the receiver there.
    /// </summary>
    protected bool theOtherTeamPassBallInSky(PRIVORABaller currentBaller)
    {
        PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        if (PRIVORACoreGameManager.current.receivingBaller == null)
        {
            return false;
        }

        PRIVORABaller receiver = PRIVORACoreGameManager.current.receivingBaller;
        Vector3 passPosition = football.passPosition;

        Vector3 diranceVector = receiver.transform.position - passPosition;
        Vector3 diranceVector2 = currentBaller.transform.position - passPosition;
        // Ratios of squared distance to squared speed, compared only against each other; the
        // square keeps the same order as the real times. The keeper's time uses his maximum
        // speed; a receiver's zero speed gives infinity, or NaN when he stands on the pass point.
        float time1 = (diranceVector).sqrMagnitude / receiver.GetComponent<Rigidbody>().velocity.sqrMagnitude;
        float time2 = (diranceVector2).sqrMagnitude / (keeper.getMaxVelocity() * keeper.getMaxVelocity());
        // time1 > time2 means the keeper arrives first; e.g. receiver 10 from the point at speed 5
        // gives 100/25 = 4, keeper 6 away at top speed 6 gives 36/36 = 1, so true.
        if (keeper.isFallPointInGoalArea(passPosition) && (time1 > time2))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Written by each theOtherTeamPassBallOnGround call and read only there, so between calls they
    /// hold the last call's values.
    /// </summary>
    float GKToCrossPointTime;
    float BallToCrossPointTime;
    float GKToNewPointTime;
    float BallToNewPointTime;
    protected bool theOtherTeamPassBallOnGround(PRIVORABaller currentBaller)
    {
        PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        Vector3 footballCrossPoint = getCrossPoint(football.transform.position, football.GetComponent<Rigidbody>().velocity, currentBaller.transform.position);
        Vector3 targetPoint = football.passPosition;

        // Times are distance over speed: the keeper's top speed, as he would run there, and the
        // ball's current speed.
        GKToCrossPointTime = (keeper.transform.position - footballCrossPoint).magnitude / keeper.getMaxVelocity();
        BallToCrossPointTime = (football.transform.position - footballCrossPoint).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;

        GKToNewPointTime = (keeper.transform.position - targetPoint).magnitude / keeper.getMaxVelocity();
        BallToNewPointTime = (football.transform.position - targetPoint).magnitude / football.GetComponent<Rigidbody>().velocity.magnitude;

        if (keeper.isFallPointInGoalArea(footballCrossPoint))
        {
            // Because && binds tighter than ||, these are two cases. If the ball reaches the
            // keeper's closest point before its target, he must get there with 0.2 s to spare;
            // otherwise he must reach the target with 0.2 s to spare. Example: keeper 0.5 s from
            // the cross point, ball 1.0 s from it and 2.0 s from the target gives 0.7 < 1.0 and
            // 1.0 < 2.0, so true.
            if ((GKToCrossPointTime + 0.2f) < BallToCrossPointTime && BallToCrossPointTime < BallToNewPointTime
                || (GKToNewPointTime + 0.2f) < BallToNewPointTime && BallToCrossPointTime >= BallToNewPointTime)
            {

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Projects B onto the line through A along ADir, scaling ADir by dot(ADir, B−A) / dot(ADir,
    /// ADir); e.g. A=(0,0,0), ADir=(2,0,0), B=(3,0,4) gives 6/4 = 1.5 and the point (3,0,0). A
    /// negative scale lands behind A, and a zero ADir gives NaN components.
    /// </summary>
    protected Vector3 getCrossPoint(Vector3 A, Vector3 ADir, Vector3 B)
    {
        Vector3 AP2 = ADir;
        Vector3 AP1=B-A;

        float cblb = Vector3.Dot(AP2, AP1);
        float cclc = Vector3.Dot(AP2, AP2);

        cblb /= cclc;

        return A + cblb * AP2;
    }

    /// <summary>
    /// True only for a ball at most 0.15 high that is more than twice as far from the other team's
    /// frontest player as from the keeper; e.g. keeper 3, that player 7 gives 7 &gt; 6.
    /// </summary>
    protected bool isKeeperNearBall(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        if (football.transform.position.y > 0.15f)
        {
            return false;
        }
        PRIVORABaller enemy=currentBaller.theOtherTeam.frontestBaller;

        float distanceEnemy= currentBaller.disBetweenTwoPoints(enemy.transform.position, football.transform.position);
        float distanceGk = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position);
        if (distanceEnemy>distanceGk*2)
        {
            return true;
        }

        return false;
    }

    protected override bool think(PRIVORABaller currentBaller)
    {
        // These guards come first, so while they hold no check below runs and soloGK writes no
        // team state.
        if (PRIVORACoreGameManager.current.keepIdle && PRIVORACoreGameManager.current.currentDefensingTeam == currentBaller.team)
        {
            return false;
        }

        if (PRIVORACoreGameManager.current.willShowShootCamera || PRIVORACoreGameManager.current.willShowBreakthrowCamera)
        {
            return false;
        }

        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)
        {
            return false;
        }
        // Short-circuit order means soloGK, which updates the remembered target, runs on every
        // call that passes the guards.
        if (
            soloGK(currentBaller)
            || ballInPenaltyArea(currentBaller)
            || theOtherTeamPassBallInSky(currentBaller)
            || theOtherTeamPassBallOnGround(currentBaller)
            )
        {
            return true;
        }

        // Fallback: keeper within 16 of the ball, ball beyond 36 in |z|, and the other team's
        // player nearest the ball farther from it than the keeper, compared as squared distances.
        // If that team has no nearest player the test is false.
        if ((currentBaller.disBetweenTwoPoints(currentBaller.transform.position, PRIVORACoreGameManager.current.football.transform.position) < 16f
            && Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.z) > 36f)
            && currentBaller.theOtherTeam.nearestBallerOfBall != null && Vector3.SqrMagnitude(currentBaller.theOtherTeam.nearestBallerOfBall.transform.position - PRIVORACoreGameManager.current.football.transform.position) > Vector3.SqrMagnitude(currentBaller.transform.position - PRIVORACoreGameManager.current.football.transform.position))
        {
            return true;
        }

        return false;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        return base.ready(currentBaller);
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        currentBaller.tryInvokingPassiveSkill("InterceptFWOtherBeforeAICondition");

        PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        keeper.resetTempVelocity(0, 0);
        currentBaller.ForwardTo(football.transform.position, 7, football.transform.position);

        // Outside 1.2 of the ball, or once a shot is starting, the coroutine ends here with no
        // animation or ball state changed.
        if (keeper.disBetweenTwoPoints(keeper.transform.position, football.transform.position) <= 1.2f && !football.shootStarting)
        {

            PRIVORACoreGameManager.current.lastHoldingBaller = keeper;


            football.setColliderEnabled(true);
            keeper.setTempVelocity(Vector3.zero, 0, 0);

            // When someone holds the ball, that player is sent into the tackled-fall reaction and
            // param is set to the sideways ground catch. Otherwise the save animation is picked by ball height:
            // below 0.5, below 1.2, or higher.
            if (PRIVORACoreGameManager.current.possessingBaller != null)
            {
                PRIVORACoreGameManager.current.possessingBaller.tryInvokingReceiveAI<PRIVORAByBreakThroughTacklingFall>(new PRIVORAUnionBallers(currentBaller));
                param = PRIVORAAnimatorParam.SidewaysCatchGround;
            }
            else if (football.transform.position.y < 0.5f)
            {
                param = PRIVORAAnimatorParam.SaveKineticShootBallMidFarSaveBallBottomSpeed;
            }
            else if (football.transform.position.y < 1.2f)
            {
                param = PRIVORAAnimatorParam.SaveKineticShootBallMidFarSaveBallMiddleSpeed;
            }
            else
            {
                param = PRIVORAAnimatorParam.SaveKineticShootBallMidFarSaveBallTopSpeed;
            }

            string stateName = param.stateName + "L";
            keeper.useRootMotionBySkill = true;
            // Playing from normalized time 0 and then calling Update(0) applies the first pose
            // before the ball is placed at the hand.
            keeper.animator.Play(stateName, 0, 0);
            keeper.animator.Update(0);
            PRIVORACoreGameManager.current.stopKinetic();
            football.transform.position = keeper.leftHandTransform.position;
            // Each loop counts down by CMM.current.deltaTime once per frame end; e.g. hitTime 0.3
            // at deltaTime 0.1 lasts three frames. A stopAI flag aborts through stopThisAi.
            float elapsedtime = param.hitTime;
            while (elapsedtime > 0)
            {
                if (keeper.stopAI)
                {
                    stopThisAi(keeper);
                    yield break;
                }

                yield return new WaitForEndOfFrame();
                elapsedtime -= CMM.current.deltaTime;
            }

            keeper.animator.SetLayerWeight(1, 1);
            keeper.displayFootballAvatar();

            CMM.current.playCommentary("_34keeper_save1", 1);

            elapsedtime = param.waitingTimeWhenEnding;
            while (elapsedtime > 0)
            {
                if (keeper.stopAI)
                {
                    stopThisAi(keeper);
                    yield break;
                }

                yield return new WaitForEndOfFrame();
                elapsedtime -= CMM.current.deltaTime;
            }

            stopThisAi(keeper);
        }
    }

    /// <summary>
    /// Undoes what execute set: hides the avatar, drops the ball to height 0.11 at its current x
    /// and z, zeroes layer 1, snaps to Waiting, resets velocity and ends skill root motion.
    /// </summary>
    protected void stopThisAi(PRIVORAGoalKeeper keeper)
    {
        keeper.hideFootballAvatar();
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.transform.position = new Vector3(football.transform.position.x, 0.11f, football.transform.position.z);
        keeper.animator.SetLayerWeight(1, 0);
        keeper.animator.Play("Waiting");
        keeper.animator.Update(0);
        keeper.resetTempVelocity(0, 0);
        keeper.useRootMotionBySkill = false;
    }
}
