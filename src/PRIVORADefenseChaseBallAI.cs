/*
 * Sends the player on its team nearest a loose ball to run at the ball, or at the landing point of
 * a pass. When it arrives first, it claims the ball: think filters out every case where someone
 * holds, receives or shoots the ball, and execute moves and then takes control once the ball is
 * within reach.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORADefenseChaseBallAI : PRIVORADefenseScopeAI {
    [SerializeField]
    private Vector3 footBallTargetPosition_;
    public PRIVORADefenseChaseBallAI() {
        this.level = 13;
        this.priority = DFCAIPriority.HighesetHigher;
        this.ratio = 0.1f;
    }

    /// <summary>
    /// True only when the ball is active, no shot is starting, nobody possesses or is receiving it,
    /// the match is normal, a last holder exists, and this baller is its team's nearest to the
    /// ball.
    /// </summary>
    protected override bool think(PRIVORABaller currentBaller) {
        if (!PRIVORACoreGameManager.current.football.gameObject.activeSelf) {
            return false;
        }
        if (PRIVORACoreGameManager.current.isFlying() && PRIVORACoreGameManager.current.receivingBaller != null) {
            return false;
        }
        if (PRIVORACoreGameManager.current.football.shootStarting) {
            return false;
        }


	    if (PRIVORACoreGameManager.current.possessingBaller == currentBaller) {
		    return false;
	    }

	    if (PRIVORACoreGameManager.current.possessingBaller != null) {
            return false;
        }

        if (!isMatchNormal() || PRIVORACoreGameManager.current.lastHoldingBaller == null || PRIVORACoreGameManager.current.receivingBaller != null) {
            return false;
        }
        return currentBaller.team.isBallerNearestBall(currentBaller);
    }

    /// <summary>
    /// Registers as the chasing defender, then runs toward the ball once per call. While a pass is
    /// in flight it only moves and returns.
    /// </summary>
    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        if (PRIVORACoreGameManager.current.defenseChasingBaller != currentBaller) {
            PRIVORACoreGameManager.current.defenseChasingBaller = currentBaller;
        }
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        currentBaller.stopTickMoveTo = false;
        footBallTargetPosition_ = football.transform.position;
		if (PRIVORACoreGameManager.current.isFlying()) {
            ///如果是传球，就把足球的落点作为移动目标点
            footBallTargetPosition_ = football.passPosition;
            footBallTargetPosition_.y = 0;
		}
        currentBaller.ForwardTo(footBallTargetPosition_, currentBaller.getMaxVelocity(), footBallTargetPosition_);
		if (PRIVORACoreGameManager.current.isFlying()) {
			yield break;
		}
		if (football.transform.gameObject.activeSelf && currentBaller.IsEnterArea(football.transform.position, 1f)) {
			if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall) {
				// The ball is claimed only if the opponents' nearest player is farther from the
				// ball than this baller; with no opponent nearest, nothing is claimed.
				if (currentBaller.theOtherTeam.nearestBallerOfBall != null && Vector3.SqrMagnitude(currentBaller.theOtherTeam.nearestBallerOfBall.transform.position - PRIVORACoreGameManager.current.football.transform.position) > Vector3.SqrMagnitude(currentBaller.transform.position - PRIVORACoreGameManager.current.football.transform.position)) {
					// A ball above 1.1 radii counts as still flying unless the kinetic ball is
					// still or slower than about 0.32 (squared speed 0.1), or its rigidbody is
					// kinematic. A ball that has stopped in the air is dropped to that height
					// instead.
					if (football.transform.position.y > football.realRadius * 1.1f) {
						bool isStillFlying = true;
						if (PRIVORACoreGameManager.current.isUseKinetic()) {
							if (PRIVORACoreGameManager.current.kFootball.still || PRIVORACoreGameManager.current.kFootball.velocity.sqrMagnitude < 0.1f) {
								isStillFlying = false;
							}
						}
						if (PRIVORACoreGameManager.current.football.GetComponent<Rigidbody>().isKinematic) {
							isStillFlying = false;
						}
						if (isStillFlying) {
							yield break;
						} else {
							football.transform.position = new Vector3(football.transform.position.x, football.realRadius * 1.1f, football.transform.position.z);
						}
					}
					// Takes the ball: kinetic motion stops, this baller becomes the last holder,
					// and the ball's collider is turned off.
					PRIVORACoreGameManager.current.stopKinetic();
					isKickWhenExecute = true;
					onBeforeRealExecute(currentBaller, null);
					if (PRIVORACoreGameManager.current.lastHoldingBaller != currentBaller) {
						PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
					}
					football.setColliderEnabled(false);
				}
			}
		}
		yield return new WaitForEndOfFrame();
    }
}
