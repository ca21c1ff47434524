/*
 * Makes the goalkeeper come out and take the ball from a player who is dribbling it. After the
 * shared base setup, the keeper runs to a fixed point on its own goal's axis, then chases the ball
 * until it is within 2 units, and then claims it at once. On the claim the dribbler gets the
 * tackling-fall reaction, the ball moves to the keeper's left hand, and a goal throw follows if
 * the keeper holds it by hand. Either run is abandoned through stopThisAi as soon as nobody
 * possesses the ball, play stops being normal or stopAI is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对方不协助地接球
/// </summary>
public class GoalKeeperSaveDribblingBallUnionReceiveAI : GoalKeeperShootBallUnionReceiveAI
{
    public GoalKeeperSaveDribblingBallUnionReceiveAI()
    {
        // level is raised by one over the value set by the base constructor.
        level++;
        ratio = 0.712233f;
        param = AnimatorParam.SidewaysCatchGround;
        priority = AIPriority.Medium;
        paramFixTime = 0.25f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        GoalKeeper goalKeeper = currentBaller as GoalKeeper;
        reset();
        exePassive(goalKeeper);

        initData(goalKeeper);
        ballFlyTime_ = CoreGameManager.current.football.flyTime - CoreGameManager.current.getKineticElapsedtime();

        // teamMate is the sign of the own goal's z, so the target lies on the goal's axis at |z| =
        // 51.5 at this team's end; a goal at z = -52 gives (0, 0, -51.5).
        var teamMate = (int)(goalKeeper.team.goalmouthCenterPoint.z / Mathf.Abs(goalKeeper.team.goalmouthCenterPoint.z));
        var uesrTargetPosition_ = new Vector3(0, 0, 51.5f * teamMate);
        // This run has no time cap. It ends only within 1 unit of the target or on one of the
        // aborts below, which are checked after the frame's move has been issued.
        while (goalKeeper.disBetweenTwoPoints(goalKeeper.transform.position, uesrTargetPosition_) > 1f)
        {
            goalKeeper.ForwardToWithVelocity(uesrTargetPosition_, 12, uesrTargetPosition_);

            // With no possessor, the dribbler no longer has the ball and there is nobody left to
            // tackle.
            if (CoreGameManager.current.possessingBaller == null)
            {
                stopThisAi(goalKeeper);
                yield break;
            }
            if (CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI)
            {
                stopThisAi(goalKeeper);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        goalKeeper.RotateTo(football.transform.position);
        // 第二步朝敌方靠近
        while (goalKeeper.disBetweenTwoPoints(goalKeeper.transform.position, football.transform.position) > 2f)
        {
            goalKeeper.ForwardToWithVelocity(football.transform.position, 12, football.transform.position);

            if (CoreGameManager.current.possessingBaller == null)
            {
                stopThisAi(goalKeeper);
                yield break;
            }
            if (CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI)
            {
                stopThisAi(goalKeeper);
                yield break;
            }
            // Unlike the loose-ball AI, this zone test uses the keeper's own position, so the
            // chase stops once the keeper leaves the area with |z| >= 36 and |x| <= 20.
            if (Mathf.Abs(goalKeeper.transform.position.z) < 36 || 
                Mathf.Abs(goalKeeper.transform.position.x) > 20)
            {
                stopThisAi(goalKeeper);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }

        // Claimed at once once within 2 units; no catch animation or hitTime wait here. The
        // dribbler is tackled before setColliderEnabled(true) clears the possession.
        if (CoreGameManager.current.possessingBaller != null)
            CoreGameManager.current.possessingBaller.tryInvokingReceiveAI<ByBreakThroughTacklingFall>(new UnionBallers(goalKeeper));
        CoreGameManager.current.lastHoldingBaller = goalKeeper;
        football.setColliderEnabled(true);

        // The keeper is stopped and turned to the ball, the ball's motion is halted, and only then
        // is the ball placed in the left hand.
        goalKeeper.setTempVelocity(Vector3.zero, 0);
        goalKeeper.RotateTo(football.transform.position);

        CoreGameManager.current.stopKinetic();
        football.transform.position = goalKeeper.leftHandTransform.position;
        goalKeeper.animator.SetLayerWeight(1, 1.0f);
        goalKeeper.displayFootballAvatar();

        CMM.current.playCommentary("_34keeper_save1", 1);

        // Same closing rule as setMatchState in the loose-ball AI: in a stopped phase the held
        // ball model is hidden, and otherwise a goal throw begins.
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

        stopThisAi(goalKeeper);
    }
}
