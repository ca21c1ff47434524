/*
 * Lets the goalkeeper go and claim a loose ball near its own goal when nobody holds it. think
 * accepts the keeper only when all of these hold: play is normal, there is no possessor, it is its
 * team's nearest player to the ball, it did not make the last pass, and the ball lies in its own
 * half with |z| above 36 and |x| below 20. execute waits out any flight still in the air, runs to
 * the ball and plays a left-side ground catch. afterGetBall then moves the ball into the keeper's
 * hand, and setMatchState hands play to a goal throw. Every exit of execute goes through the
 * GoalKeeper overload of stopThisAi, which undoes the velocity and animation flags set along the
 * way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 在对方身边，被射门/传球AI
/// </summary>
public class GoalKeeperSaveBallWithoutHoldingBallerAI : GoalKeeperScopeAI
{
    /// <summary>
    /// Holder recorded when execute starts; if lastHoldingBaller changes afterwards, someone else
    /// has taken the ball and the run is dropped.
    /// </summary>
    protected Baller lastShootBaller;

    public GoalKeeperSaveBallWithoutHoldingBallerAI()
    {
        level = 17;
        ratio = 0.1224f;
        param = AnimatorParam.SidewaysCatchGround;
        priority = AIPriority.Medium;

        // ratio is assigned twice, and this later value, 0.31, is the one that stays.
        ratio = 0.31f;
    }

    protected override bool think(Baller currentBaller)
    {
        GoalKeeper goalKeeper = currentBaller as GoalKeeper;
        Football football = CoreGameManager.current.football;
        // teamMate is the sign of the own goal's z, so +1 or -1, and afterTeamMate is the sign of
        // the ball's z. They match only when the ball is in this team's half; for example, a goal
        // at z = -52 and a ball at z = -40 both give -1.
        var teamMate = (int)(currentBaller.team.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.team.goalmouthCenterPoint.z));
        var afterTeamMate = (int)(football.transform.position.z / Mathf.Abs(football.transform.position.z));
        // 限定条件：常规比赛状态下无人持球，守门员离球最近，最近传球的不是自己，球在己方半场，z轴 > 36 且 x轴 < 20
        if (CoreGameManager.current.matchState == MatchState.Normal &&
           CoreGameManager.current.possessingBaller == null &&
           CoreGameManager.current.possessingBaller == null &&
           currentBaller.team.isBallerNearestBall(currentBaller) &&
           CoreGameManager.current.lastPassingBaller != currentBaller &&
           teamMate == afterTeamMate &&
           Mathf.Abs(football.transform.position.z) > 36 &&
           Mathf.Abs(football.transform.position.x) < 20)
        {
            // The keeper is recorded as the team's last defender only when think accepts it, which
            // is before execute runs.
            goalKeeper.team.lastDefinder = goalKeeper;
            return true;
        }
        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        GoalKeeper goalKeeper = currentBaller as GoalKeeper;
        Football football = CoreGameManager.current.football;
        var currentBallerVelocity = goalKeeper.getMaxVelocity();
        lastShootBaller = CoreGameManager.current.lastHoldingBaller;
        var waitTime = 0f;
        // A ball still above 0.5 in flight is not chased yet: the coroutine first waits out the
        // remaining flight, flyTime minus the kinetic time already elapsed.
        if (football.transform.position.y > 0.5f && CoreGameManager.current.isFlying())
        {
            waitTime = 0f;
            var delayTime = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
            while (waitTime < delayTime)
            {
                waitTime += GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }
        // This value is both the 10-second cap on the run and the value passed to ForwardTo.
        float moveTime2RotateTime = 10;
        // 1.往目标移动
        waitTime = moveTime2RotateTime;
        goalKeeper.RotateTo(football.transform.position);
        // The run ends at 2 units from the ball or when the cap runs out; either way the catch
        // animation follows.
        while (waitTime > 0 &&
               goalKeeper.disBetweenTwoPoints(goalKeeper.transform.position, football.transform.position) > 2f)
        {
            if (CoreGameManager.current.matchState != MatchState.Normal || lastShootBaller != CoreGameManager.current.lastHoldingBaller ||
                currentBaller.stopAI)
            {
                stopThisAi(goalKeeper);
                yield break;
            }

            // Same z bound as think, which accepts |z| > 36: the run stops once the ball leaves
            // that area.
            if (Mathf.Abs(football.transform.position.z) <= 36 || Mathf.Abs(football.transform.position.x) > 20)
            { 
                stopThisAi(goalKeeper);
                yield break;
            }
            // The ball's position is read again every frame, so the keeper follows a ball that is
            // still moving.
            goalKeeper.ForwardTo(football.transform.position, moveTime2RotateTime, football.transform.position);
            yield return new WaitForEndOfFrame();
            waitTime -= GM.current.deltaTime;
        }
        // 2.表现动画
        goalKeeper.setTempVelocity(Vector3.zero, 0);
        var faceTo = football.transform.position;
        goalKeeper.TurnToAtOnce(faceTo);
        // Only the left-hand variant of the state is used. Play from time 0 followed by Update(0)
        // applies the first pose in this frame rather than the next.
        var stateName = param.stateName + "L";
        goalKeeper.isHeadIKEnabled = true;
        goalKeeper.useRootMotionBySkill = true;
        goalKeeper.animator.SetFloat(param.paramName, 0f);
        goalKeeper.animator.Play(stateName, 0, 0);
        goalKeeper.animator.Update(0);
        waitTime = param.hitTime;
        while (waitTime > 0)
        {
            // && binds tighter than ||, so this aborts when play is not normal, when the last
            // holder changed to someone other than the keeper, or when stopAI is set. Unlike the
            // run, the keeper itself becoming holder is tolerated.
            if (CoreGameManager.current.matchState != MatchState.Normal ||
                lastShootBaller != CoreGameManager.current.lastHoldingBaller && CoreGameManager.current.lastHoldingBaller != goalKeeper || currentBaller.stopAI)
            {
                stopThisAi(goalKeeper);
                yield break;
            }
            yield return new WaitForEndOfFrame();
            waitTime -= GM.current.deltaTime;
        }

        // Reached only after hitTime has fully elapsed, so the ball is taken at the animation's
        // hit frame.
        afterGetBall(goalKeeper, football);
        waitTime = param.waitingTimeWhenEnding;
        while (waitTime > 0)
        {
            yield return new WaitForEndOfFrame();
            waitTime -= GM.current.deltaTime;
        }
        // The match state changes only after the ending pause, so the catch pose plays out first.
        setMatchState(goalKeeper);
        stopThisAi(goalKeeper);
    }

    // 捡球
    protected virtual void afterGetBall(GoalKeeper keeper, Football football)
    {
        // Clears the ball effects and the shooting flag, moves the ball to the left hand and then
        // halts its motion so it stays there.
        CoreGameManager.current.hideBallAllFx();
        football.shootStarting = false;
        football.transform.position = keeper.leftHandTransform.position;
        // 守门员拿球，需展现骨架的近端显示角度；
        keeper.animator.SetLayerWeight(1, 1.0f);
        // 靠手接，球不会动
        CoreGameManager.current.stopKinetic();
        // Anyone still registered as possessing the ball is sent the tackling-fall reaction, with
        // the keeper as the other baller.
        if (CoreGameManager.current.possessingBaller != null)
            CoreGameManager.current.possessingBaller.tryInvokingReceiveAI<ByBreakThroughTacklingFall>(new UnionBallers(keeper));

        keeper.displayFootballAvatar();
        CMM.current.playCommentary("_34keeper_save1", 1);
        CoreGameManager.current.lastHoldingBaller = keeper;

        football.setColliderEnabled(true);
    }

    protected virtual void setMatchState(GoalKeeper goalKeeper)
    {
        // Nothing changes unless the keeper holds the ball by hand. In half time, timeout,
        // kick-off or a foul state, only the held ball model is hidden; in any other state play
        // moves to a goal throw.
        if (goalKeeper.isHoldBallByHand)
        {
            if (CoreGameManager.current.matchState == MatchState.HalfTime ||
                CoreGameManager.current.matchState == MatchState.Timeout ||
                CoreGameManager.current.matchState == MatchState.KickOff || 
                CoreGameManager.current.matchState == MatchState.Fouls ||
                CoreGameManager.current.matchState == MatchState.Fouling)
            {
                goalKeeper.hideFootballAvatar();
            }
            else
            {
                CoreGameManager.current.matchState = MatchState.GoalThrow;
            }
        }
    }

    [IFix.Core.IDTag(0)]
    protected virtual void stopThisAi(GoalKeeper keeper)
    {
        // Runs the base stop first, then clears the temporary velocity, head IK and root-motion
        // flags set in execute, and sets the animator float to the parameter's end value.
        base.stopThisAi(keeper);
        keeper.resetTempVelocity(0, 0);
        keeper.isHeadIKEnabled = false;
        keeper.useRootMotionBySkill = false;
        keeper.animator.SetFloat(param.paramName, param.endParamValue);
    }
    [IFix.Core.IDTag(1)]
    protected override void stopThisAi(Baller currentBaller)
    {
        base.stopThisAi(currentBaller);
    }
}
