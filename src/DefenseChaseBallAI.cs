/*
 * Defense AI that sends a baller after a loose ball and claims it on arrival. think accepts only
 * when the ball is active and unheld, no shot is starting, no pass is flying to a receiver, the
 * match is normal with a last holder, and this baller is its team's nearest to the ball. execute
 * moves the baller there at top speed and claims the ball only when it is close and ahead of the
 * opponents.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DefenseChaseBallAI : DefenseScopeAI {
    [SerializeField] Vector3 footBallTargetPosition_;

    public DefenseChaseBallAI() {
        level = 13;
        priority = AIPriority.HighesetHigher;
        ratio = 0.1f;
    }

    protected override bool think(Baller currentBaller) {
        if (!CoreGameManager.current.football.gameObject.activeSelf)
            return false;
        // A pass in flight that already has a receiver is left to that receiver.
        if (CoreGameManager.current.isFlying() && CoreGameManager.current.receivingBaller != null)
            return false;
        if (CoreGameManager.current.football.shootStarting)
            return false;
        if (CoreGameManager.current.possessingBaller == currentBaller)
            return false;
        if (CoreGameManager.current.possessingBaller != null)
            return false;
        if (!isMatchNormal() || CoreGameManager.current.lastHoldingBaller == null || CoreGameManager.current.receivingBaller != null)
            return false;
        return currentBaller.team.isBallerNearestBall(currentBaller);
    }

    protected override IEnumerator execute(Baller currentBaller) {
        // Registers this baller as the game-wide defense chaser before it moves.
        if (CoreGameManager.current.defenseChasingBaller != currentBaller)
            CoreGameManager.current.defenseChasingBaller = currentBaller;
        Football thisFootball = CoreGameManager.current.football;
        currentBaller.stopTickMoveTo = false;
        this.footBallTargetPosition_ = thisFootball.transform.position;
        if (CoreGameManager.current.isFlying()) {
            // During a flight the target is the pass destination, flattened to y = 0, so the
            // baller runs to the ground point.
            this.footBallTargetPosition_ = thisFootball.passPosition;
            this.footBallTargetPosition_.y = 0.0f;
        }
        currentBaller.ForwardTo(this.footBallTargetPosition_, currentBaller.getMaxVelocity(), this.footBallTargetPosition_);
        // While the ball flies the coroutine only steers and attempts no pickup.
        if (CoreGameManager.current.isFlying())
            yield break;
        if (thisFootball.transform.gameObject.activeSelf && currentBaller.IsEnterArea(thisFootball.transform.position, 1.0f)) {
            if (CoreGameManager.current.matchState == MatchState.Normal || CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter || CoreGameManager.current.matchState == MatchState.TrainLongPassBall) {
                // The ball is claimed only when this baller is strictly nearer to it than the
                // opponent's nearest baller, by squared distance.
                if (currentBaller.theOtherTeam.nearestBallerOfBall != null && Vector3.SqrMagnitude(currentBaller.theOtherTeam.nearestBallerOfBall.transform.position - CoreGameManager.current.football.transform.position) > Vector3.SqrMagnitude(currentBaller.transform.position - CoreGameManager.current.football.transform.position)) {
                    // A raised ball, e.g. above 0.121 with radius 0.11, is still moving unless it
                    // is kinetically still, slower than 0.1 squared, or kinematic. A moving one
                    // ends the step unclaimed, and a still one is dropped to 1.1 radii.
                    if (thisFootball.transform.position.y > thisFootball.realRadius * 1.1f) {
                        bool hasNotFlyingAndNotZeroVelocity = true;
                        if (CoreGameManager.current.isUseKinetic() == true && (CoreGameManager.current.kFootball.still == true || CoreGameManager.current.kFootball.velocity.sqrMagnitude < 0.1f))
                            hasNotFlyingAndNotZeroVelocity = false;
                        else if (CoreGameManager.current.football.GetComponent<Rigidbody>().isKinematic == true)
                            hasNotFlyingAndNotZeroVelocity = false;
                        if (hasNotFlyingAndNotZeroVelocity == true)
                            yield break;
                        thisFootball.transform.position = new Vector3(thisFootball.transform.position.x, thisFootball.realRadius * 1.1f, thisFootball.transform.position.z);
                    }
                    // The ball's physics stops before the kick and the new last holder are
                    // recorded and its collider is turned off.
                    CoreGameManager.current.stopKinetic();
                    isKickWhenExecute = true;
                    this.onBeforeRealExecute(currentBaller, null);
                    if (CoreGameManager.current.lastHoldingBaller != currentBaller)
                        CoreGameManager.current.lastHoldingBaller = currentBaller;
                    thisFootball.setColliderEnabled(false);
                }
            }
        }
        // Waits for the frame end so the step takes at least one frame.
        yield return new WaitForEndOfFrame();
    }
}
