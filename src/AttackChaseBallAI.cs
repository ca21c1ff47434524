/*
 * Sends a player to a loose ball and takes it. think accepts only in a normal match with a last
 * holder and no receiver, an active ball, no shot started and nobody possessing the ball. It also
 * needs the baller to be the team's nearest to the ball, or second nearest when that nearest is
 * the goalkeeper. Each execute call steers toward the ball or its landing point. It claims the
 * ball once within 1 m, provided the opponents' nearest player is farther away.
 */
using UnityEngine;
using System.Collections;

public class AttackChaseBallAI : AttackScopeAI
{
    [SerializeField]
    private Vector3 footBallTargetPosition_ = new Vector3(0f, 0f, 0f);
    public AttackChaseBallAI() : base()
    {
        level++;
        ratio = 0.15f;
    }
    /// <summary>
    /// Never excludes a baller, whether or not they were the last holder.
    /// </summary>
    protected override bool isAgainstHolding(Baller currentBaller)
    {
        return true;
    }

    protected override bool think(Baller baller)
    {
        if (!CoreGameManager.current.football.gameObject.activeSelf)
        {
            return false;
        }
        if (CoreGameManager.current.football.shootStarting)
        {
            return false;
        }
        else
        {
            if (CoreGameManager.current.isFlying() && CoreGameManager.current.receivingBaller != null) //如果是飞行状态，并且已有接球球员
            {
                return false;
            }


            //如果自己在控制发球，则不能追球
            if (CoreGameManager.current.possessingBaller == baller)
            {
                return false;
            }

            if (CoreGameManager.current.possessingBaller != null)//如果有人已经开始射门
            {
                return false;
            }
            if (isMatchNormal() && CoreGameManager.current.lastHoldingBaller != null&& CoreGameManager.current.receivingBaller == null)
            {
                // When the team's nearest player is the goalkeeper, the second-nearest player
                // chases instead.
                if (baller.team.nearestBallerOfBall != null && baller.team.nearestBallerOfBall.formationPosInfo.cardPosition == CardPostion.GK)
                {
                    return baller.team.isBallerSecondNearestBall(baller);
                }
                else
                    return baller.team.isBallerNearestBall(baller);

            }


        }
        return false;
    }

    override protected IEnumerator execute(Baller currentBaller)
    {
        
        // Registers this baller as the current attack chaser.
        if(CoreGameManager.current.attackChasingBaller != currentBaller)
        {
            CoreGameManager.current.attackChasingBaller = currentBaller;
        }

        currentBaller.stopTickMoveTo = false;

        Football football = CoreGameManager.current.football;

        footBallTargetPosition_ = football.transform.position;
        // While the ball flies, steer to its landing point at ground level, then end the call; the
        // claim below runs only once the ball is no longer flying.
        if(CoreGameManager.current.isFlying())
        {
            footBallTargetPosition_ = football.passPosition;
            footBallTargetPosition_.y = 0.0f;
        }
        
        currentBaller.ForwardTo(footBallTargetPosition_, currentBaller.getMaxVelocity(), footBallTargetPosition_);

        if (CoreGameManager.current.isFlying())
        {
            yield break;
        }

        if (football.transform.gameObject.activeSelf && currentBaller.IsEnterArea(football.transform.position, 1.0f))
        {
            if(CoreGameManager.current.matchState == MatchState.Normal || 
                CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter||
                CoreGameManager.current.matchState == MatchState.TrainLongPassBall
                )
            {
                // Claims only if the opponents' nearest player is farther from the ball than this
                // baller. Squared distances compare the same way, and the claim is skipped when
                // there is no opposing nearest player.
                if (currentBaller.theOtherTeam.nearestBallerOfBall != null && Vector3.SqrMagnitude(currentBaller.theOtherTeam.nearestBallerOfBall.transform.position - CoreGameManager.current.football.transform.position) > Vector3.SqrMagnitude(currentBaller.transform.position - CoreGameManager.current.football.transform.position))
                {
                    // A ball above 1.1 × radius is taken only if the kinetic ball is still or has
                    // a squared speed under 0.1, or if its Rigidbody is kinematic. It is then
                    // snapped down to 1.1 × radius.
                    if (football.transform.position.y > football.realRadius * 1.1f)
                    {
                        bool mustWait = true;
                        if (CoreGameManager.current.isUseKinetic())
                        {
                            if (CoreGameManager.current.kFootball.still || CoreGameManager.current.kFootball.velocity.sqrMagnitude < 0.1f)
                            {
                                mustWait = false;
                            }
                        }
                        if(CoreGameManager.current.football.GetComponent<Rigidbody>().isKinematic)
                        {
                            mustWait = false;
                        }
                        if (mustWait)
                        {
                            yield break;
                        }
                        football.transform.position = new Vector3(football.transform.position.x, football.realRadius * 1.1f, football.transform.position.z);
                    }
                    CoreGameManager.current.stopKinetic();//流程上讲，此时停止，是在传球（解抢）抢到之后
                    isKickWhenExecute =  true;
                    onBeforeRealExecute(currentBaller);

                    if (CoreGameManager.current.lastHoldingBaller != currentBaller)
                    {
                        CoreGameManager.current.lastHoldingBaller = currentBaller;
                    }

                    // A pass counts as successful when the last passer is on this baller's team.
                    if(CoreGameManager.current.lastPassingBaller.team == currentBaller.team)
                    {
                        currentBaller.team.teamStatisticData.passSuccessNumber++;
                    }

                    football.setColliderEnabled(false);
                    
                }
            }
        }

        // Waits one frame before ending the call.
        yield return new WaitForEndOfFrame();

        yield break;
    }


}
