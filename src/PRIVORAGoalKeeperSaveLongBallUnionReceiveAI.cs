/*
 * Coroutine that sends a goalkeeper to claim a long pass aimed near its end of the field, then
 * takes the ball into the keeper's hands. The landing point, flattened to the ground, picks the
 * path. Beyond 38 on z, the keeper runs straight to it and waits there. Between 25 and 38, it
 * first takes a spot on the line from its goal centre toward the landing point, waits for the ball
 * to pass 38 on z at an end other than the opponents', and then chases it. Every loop yields once
 * per frame and ends the AI if anyone gains possession, play leaves the Normal state or the
 * baller's stopAI is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAGoalKeeperSaveLongBallUnionReceiveAI : PRIVORAGoalKeeperShootBallUnionReceiveAI
{
    /// <summary>
    /// Cached once per instance and yielded by every loop below, so no new wait object is created
    /// each frame.
    /// </summary>
    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    public PRIVORAGoalKeeperSaveLongBallUnionReceiveAI() : base()
    {
        // Raises the level set by the base constructor by one; the other fields set the weighting,
        // the sideways ground-catch animation, the priority and the animation fix time.
        ++level;
        ratio = 0.71223f;
        param = PRIVORAAnimatorParam.SidewaysCatchGround;
        priority = DFCAIPriority.Medium;
        paramFixTime = 0.25f;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;

        reset();
        exePassive(keeper);
        initData(keeper);
        Vector3 ballPos = PRIVORACoreGameManager.current.football.passPosition;
        ballPos.y = 0f;
        // Time the ball still has in the air: its total flight time minus the time already spent
        // in the current kinetic flight.
        this.ballFlyTime_ = PRIVORACoreGameManager.current.football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();

        // Only passes landing beyond 25 on z and within 20 of the centre line on x are handled;
        // any other pass falls straight through to stopThisAi at the end.
        if (Mathf.Abs(ballPos.z) > 25f && Mathf.Abs(ballPos.x) < 20f)
        {
            if (Mathf.Abs(ballPos.z) >= 38f)
            {
                // Deep landing spot: the keeper runs at speed 8 toward it while facing the ball,
                // until within 1 unit. It must stay inside the box of |z| at least 38 and |x| at
                // most 20, or the AI ends.
                while (keeper.disBetweenTwoPoints(keeper.transform.position, ballPos) > 1f)
                {
                    if (Mathf.Abs(keeper.transform.position.z) < 38f || Mathf.Abs(keeper.transform.position.x) > 20f)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }
                    keeper.ForwardToWithVelocity(ballPos, 8f, football.transform.position);
                    if (PRIVORACoreGameManager.current.possessingBaller)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }
                    if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }
                    yield return waitForEndOfFrame;
                }

                // Once standing at the landing spot, the keeper only waits for the ball to come
                // within 1 unit.
                while (keeper.disBetweenTwoPoints(keeper.transform.position, football.transform.position) > 1f)
                {
                    if (PRIVORACoreGameManager.current.possessingBaller)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }
                    if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }
                    yield return waitForEndOfFrame;
                }
            }
            else
            {
                Vector3 ballFlyTragetPoint = football.passPosition;
                ballFlyTragetPoint.y = 0f;
                // r grows with the square root of the distance R from goal centre to landing
                // point. For R = 16, r = 4 / 2 - 0.6 = 1.4, so the keeper stands a quarter of the
                // goalmouth length plus 1.4 along that line.
                float r = Mathf.Pow(Mathf.Pow((ballFlyTragetPoint.x - currentBaller.team.goalmouthCenterPoint.x), 2f) + Mathf.Pow((ballFlyTragetPoint.z - currentBaller.team.goalmouthCenterPoint.z), 2f), 0.25f) / 2f - 0.6f;
                float R = Mathf.Sqrt(Mathf.Pow((ballFlyTragetPoint.x - currentBaller.team.goalmouthCenterPoint.x), 2f) + Mathf.Pow((ballFlyTragetPoint.z - currentBaller.team.goalmouthCenterPoint.z), 2f));

                Vector3 keeperPosition;
                // Dividing by R turns the offset into a unit direction, so the spot lies on the
                // straight line from goal centre toward the landing point.
                keeperPosition.x = currentBaller.team.goalmouthCenterPoint.x + (DFCGM.current.field.GoalmouthLength/4f + r) * (ballFlyTragetPoint.x - currentBaller.team.goalmouthCenterPoint.x) / R;
                keeperPosition.z = currentBaller.team.goalmouthCenterPoint.z + (DFCGM.current.field.GoalmouthLength / 4f + r) * (ballFlyTragetPoint.z - currentBaller.team.goalmouthCenterPoint.z) / R;
                keeperPosition.y = 0f;

                if (Mathf.Abs(keeperPosition.x) > 19f)
                {
                    // Clamp x to 19 in size, keeping the sign of the computed value.
                    int xS = (int)(Mathf.Abs(keeperPosition.x) / keeperPosition.x);
                    keeperPosition.x = (float)xS * 19f;
                }
                // The spot may not lie inside 38 on z; it is pushed out to 38 on the side of the
                // keeper's own goal.
                if (Mathf.Abs(keeperPosition.z) < 38)
                {
                    int zS = (int)(Mathf.Abs(keeper.team.goalmouthCenterPoint.z) / keeper.team.goalmouthCenterPoint.z);
                    keeperPosition.z = (float)zS * 38;
                }

                // Move at speed 6 toward the spot, facing it. Once the ball itself is beyond 38 on
                // z, the approach is cut short and the keeper stops where it is.
                while (keeper.disBetweenTwoPoints(keeper.transform.position, keeperPosition) > 1f )
                {
                    keeper.ForwardToWithVelocity(keeperPosition, 6f, keeperPosition);
                    if (Mathf.Abs(football.transform.position.z) > 38f)
                    {
                        break;
                    }
                        

                    if (PRIVORACoreGameManager.current.possessingBaller)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }
                    if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }
                    yield return waitForEndOfFrame;
                }

                keeper.setTempVelocity(Vector3.zero, 0f, 0f);
                keeper.RotateTo(football.transform.position);


                // Signs, +1 or -1, of the opponent goal's z and of the ball's z, used to tell
                // which end the ball is in.
                int oppoGoalZ = (int)(keeper.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(keeper.theOtherTeam.goalmouthCenterPoint.z));
                int ballZ = (int)(football.transform.position.z / Mathf.Abs(football.transform.position.z));

                // Hold position until the ball is beyond 38 on z at an end other than the
                // opponents'; ballZ is refreshed each frame before yielding.
                while ( Mathf.Abs(football.transform.position.z) < 38 || oppoGoalZ == ballZ)
                {
                    if (PRIVORACoreGameManager.current.possessingBaller)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }
                    if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }
                    ballZ = (int)(football.transform.position.z / Mathf.Abs(football.transform.position.z));
                    yield return waitForEndOfFrame;
                }

                keeper.resetTempVelocity(0.0f, 0.0f);

                int catchBallSpeed = 8;
 


                // Chase the ball at speed 8 until within 1 unit, leaving the AI if the keeper
                // steps out of the deep box.
                while (keeper.disBetweenTwoPoints(keeper.transform.position, football.transform.position) > 1f)
                {
                    keeper.ForwardToWithVelocity(football.transform.position, catchBallSpeed, football.transform.position);

                    if (PRIVORACoreGameManager.current.possessingBaller )
                    {
                        stopThisAi(keeper);
                        yield break;
                    }

                    if (Mathf.Abs(keeper.transform.position.z) < 38f || Mathf.Abs(keeper.transform.position.x) > 20f)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }

                    if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI)
                    {
                        stopThisAi(keeper);
                        yield break;
                    }
                    yield return waitForEndOfFrame;
                }
            }


            // Both paths meet here with the ball in reach. The keeper becomes the last holder, the
            // ball's collider is turned on, the ball's flight is stopped, and the ball is moved to
            // the left hand with animator layer 1 fully weighted.
            PRIVORACoreGameManager.current.lastHoldingBaller = keeper;
            football.setColliderEnabled(true);

            keeper.setTempVelocity(Vector3.zero, 0f, 0f);
            keeper.RotateTo(football.transform.position);
            keeper.checkMiaoShouHuiQun();
            //collect football
            PRIVORACoreGameManager.current.stopKinetic();
            football.transform.position = keeper.leftHandTransform.position;
            keeper.animator.SetLayerWeight(1, 1f);
            keeper.displayFootballAvatar();

            CMM.current.playCommentary("_34keeper_save1", 1);

            if (keeper.isHoldBallByHand)
            {
                // In these states the ball model in the hand is hidden; in any other state the
                // catch starts a goal throw.
                if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.HalfTime ||
                    PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Timeout ||
                    PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickOff ||
                    PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls ||
                   PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
                {
                    keeper.hideFootballAvatar();
                }
                else
                {
                    PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.GoalThrow;
                }
            }
        }


        // Also reached when the landing point lies outside the handled area, in which case the
        // keeper did nothing.
        stopThisAi(keeper);
    }
}
