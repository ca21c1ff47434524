/*
 * Sends one attacking player to the ball and, when the ball lies at its feet, makes that player
 * the holder. think picks the team's nearest player to the ball, or the second nearest when the
 * nearest is the goalkeeper. It refuses while a shot is starting, while a pass is flying to a
 * receiver, or while anyone possesses the ball. execute moves the player toward the ball, or
 * toward the flattened landing point while it flies, and stops there if it is flying. Otherwise,
 * in the listed match states, within 1 unit and closer than the opponents' nearest player, it
 * settles the ball and takes possession.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PRIVORAAttackChaseBallAI : PRIVORAAttackScopeAI
{
    [SerializeField]
    private Vector3 footBallTargetPosition_;
	
    public PRIVORAAttackChaseBallAI()
    {
        level++;

        ratio = 0.15f;
    }

	/// <summary>
	/// Always true, so the base holder test drops out and the last holder may chase too.
	/// </summary>
	protected override bool isAgainstHolding(PRIVORABaller currentBaller)
	{
		return true;
	}

    protected override bool think(PRIVORABaller baller)
    {	
        if (!PRIVORACoreGameManager.current.football.gameObject.activeSelf)
        {
            return false;
        }

		//不能抢截点球点，不能抢发球点的球
		if(PRIVORACoreGameManager.current.football.shootStarting 
			|| PRIVORACoreGameManager.current.football.realShootStarting
			|| (PRIVORACoreGameManager.current.isFlying() && PRIVORACoreGameManager.current.receivingBaller != null)
			|| PRIVORACoreGameManager.current.possessingBaller == baller
			|| PRIVORACoreGameManager.current.possessingBaller != null)
		{
			return false;
		}

        // Also requires a last holder and no player currently set as receiver.
        if (!isMatchNormal()
            || PRIVORACoreGameManager.current.lastHoldingBaller == null
            || PRIVORACoreGameManager.current.receivingBaller != null)
            return false;

        if (baller.team.nearestBallerOfBall != null
            && baller.team.nearestBallerOfBall.formationPosInfo.cardPosition == PRIVORACardPostion.GK)
        {
            return baller.team.isBallerSecondNearestBall(baller);
        }
        else
        {
            return baller.team.isBallerNearestBall(baller);
        }
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        if (PRIVORACoreGameManager.current.attackChasingBaller != currentBaller)
        {
            PRIVORACoreGameManager.current.attackChasingBaller = currentBaller;
        }

        currentBaller.stopTickMoveTo = false;

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        footBallTargetPosition_ = football.transform.position;
        if (PRIVORACoreGameManager.current.isFlying())
        {
            footBallTargetPosition_ = football.passPosition;
            footBallTargetPosition_.y = 0f;
        }

        // Chases at the player's maximum velocity.
        float ratio = currentBaller.getMaxVelocity();

        currentBaller.ForwardTo(footBallTargetPosition_, ratio, footBallTargetPosition_);
    
        // When the ball is in the Baller's kickup process, don't execute the code below
        if (PRIVORACoreGameManager.current.isFlying())
        {
            yield break;
        }

        // When football is under Baller's foot, take possession of it.
        if (football.transform.gameObject.activeSelf
            && currentBaller.IsEnterArea(football.transform.position, 1f))
        {
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal ||
               PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter ||
                PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall)
            {
                // Takes the ball only when strictly closer to it than the opponents' nearest
                // player; squared distances keep the same order without square roots. If the other
                // team has no nearest player, nothing is taken.
                if (currentBaller.theOtherTeam.nearestBallerOfBall != null
                    && Vector3.SqrMagnitude(currentBaller.theOtherTeam.nearestBallerOfBall.transform.position - PRIVORACoreGameManager.current.football.transform.position)
                    > Vector3.SqrMagnitude(currentBaller.transform.position - PRIVORACoreGameManager.current.football.transform.position))
                {
                    // A ball above 1.1 radii counts as airborne. It is pulled down to resting
                    // height only when the kinetic ball is still or slower than about 0.32 per
                    // second (squared speed under 0.1), or when its rigidbody is kinematic.
                    // Otherwise this run ends without taking it.
                    if (football.transform.position.y > football.realRadius * 1.1f)
                    {
                        bool isCanStop = true;
                        if (PRIVORACoreGameManager.current.isUseKinetic())
                        {
                            if (PRIVORACoreGameManager.current.kFootball.still || PRIVORACoreGameManager.current.kFootball.velocity.sqrMagnitude < 0.1f)
                            {
                                isCanStop = false;
                            }
                        }
                        if (PRIVORACoreGameManager.current.football.GetComponent<Rigidbody>().isKinematic)
                        {
                            isCanStop = false;
                        }
                        if (isCanStop)
                        {
                            yield break;
                        }

                        football.transform.position = new Vector3(football.transform.position.x, football.realRadius * 1.1f, football.transform.position.z);
                    }
                    // Stops kinetic flight before the player takes over as holder.
                    PRIVORACoreGameManager.current.stopKinetic();

                    isKickWhenExecute = true;
                    onBeforeRealExecute(currentBaller);
                    if (PRIVORACoreGameManager.current.lastHoldingBaller != currentBaller)
                    {
                        PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                    }
                    // Counts a successful pass when the last passer was a teammate.
                    if (PRIVORACoreGameManager.current.lastPassingBaller.team == currentBaller.team)
                    {
                        currentBaller.team.teamStatisticData.passSuccessNumber++;
                    }

                    // The ball's collider is switched off while this player holds it.
                    football.setColliderEnabled(false);
                }
            }
        }
        // Each run that gets this far ends with one end-of-frame wait.
        yield return new WaitForEndOfFrame ();
    }
}
