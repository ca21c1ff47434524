/*
 * Makes a team's second defender shadow one opponent near the ball, keeping a set offset from that
 * opponent that points toward the middle of the pitch in x. think takes the job when an opponent
 * holds the ball, and execute picks the opponent to mark. Each frame, execute rebuilds a target
 * from that opponent's position, run direction and an offset chosen by getDefenseScopeID, clamps
 * the target to the field and to this baller's lane, and moves there. lastDefinder_ and the
 * opponent's lastCorePersionBaller link marker and marked player until stopThisAi clears both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PRIVORACorePersonDefenseAI : PRIVORABreakThroughForwardAI {
    /// <summary>
    /// Tunes inherited settings: ratio ends 0.01 below whatever the base constructor set, and both
    /// distance fields are overwritten.
    /// </summary>
    public PRIVORACorePersonDefenseAI() {
        this.ratio = this.ratio - 0.01f;
        this.twoballers_min_distance = 2.5f;
        this.sqr_min_distance = 50;
    }

    /// <summary>
    /// Accepts only when someone holds the ball, that holder is on the other team, and this baller
    /// is its own team's myTeamSecondDefender; accepting records the pairing on both sides.
    /// </summary>
    protected override bool think(PRIVORABaller currentBaller) {
        PRIVORABaller possessBaller = PRIVORACoreGameManager.current.possessingBaller;
        if (possessBaller && possessBaller.team == currentBaller.theOtherTeam && currentBaller == currentBaller.team.myTeamSecondDefender) {
            possessBaller.lastCorePersionBaller = currentBaller;
            this.lastDefinder_ = possessBaller;
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Returns 0 when the holder stands more in front of the goal than the line from goal centre to
    /// the near corner at attckBackLen, else 1. With width 68, length 105 and GoalAreaWidth 5.5,
    /// the corner vector is (-34,0,5.5), giving a ratio of about 0.16. A holder at (-10,0,-30)
    /// gives 22.5/10 = 2.25, so the result is 0; a holder at (-30,0,-50) gives 2.5/30, about 0.08,
    /// so the result is 1.
    /// </summary>
    protected int getDefenseScopeID(PRIVORABaller currentBaller, PRIVORABaller lastHoldingBaller, PRIVORATeam otherTeam) {
        int result = 0;
        float halfWidth = DFCGM.current.field.Width * 0.5f;
        float attckBackLen = DFCGM.current.field.Length * 0.5f - DFCGM.current.field.GoalAreaWidth;
        float halfLen = DFCGM.current.field.Length * 0.5f;
        Vector3 p1 = Vector3.zero;
        Vector3 p2 = Vector3.zero;
        Vector3 goalCenterPos = Vector3.zero;
        Vector3 atckVec = Vector3.zero;
        Vector3 bbbVec = Vector3.zero;
        float bbbRatio = 0;
        Vector3 lastPos = lastHoldingBaller.transform.position;

        // The goal and corner points are set only when the holder is in the z<0 half for
        // FromRightToLeft, or in the z>0 half otherwise; the corner used is the one on the
        // holder's side of x=0.
        if (otherTeam.directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft) {
            if (lastPos.z < 0) {
                p1 = new Vector3(-halfWidth, 0, -attckBackLen);
                p2 = new Vector3(halfWidth, 0, -attckBackLen);
                goalCenterPos = new Vector3(0, 0, -halfLen);
                if (lastPos.x < 0) {
                    atckVec = p1 - goalCenterPos;
                } else {
                    atckVec = p2 - goalCenterPos;
                }
            }
        } else {
            if (lastPos.z > 0) {
                p1 = new Vector3(halfWidth, 0, attckBackLen);
                p2 = new Vector3(-halfWidth, 0, attckBackLen);
                goalCenterPos = new Vector3(0, 0, halfLen);
                if (lastPos.x > 0) {
                    atckVec = p1 - goalCenterPos;
                } else {
                    atckVec = p2 - goalCenterPos;
                }
            }
        }
        bbbRatio = Mathf.Abs(atckVec.z / atckVec.x);
        bbbVec = lastPos - goalCenterPos;
        // Both ratios compare how far along z the point lies against how far across x it lies, so
        // a steeper angle from the goal centre means a more central position.
        if (Mathf.Abs(bbbVec.z / bbbVec.x) > bbbRatio) {
            result = 0;
        } else {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Turns off this baller's body collider while marking; stopThisAi turns it back on.
    /// </summary>
    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        currentBaller.setBodyColliderEnabled(false);
        this.lastDefinder_ = PRIVORACoreGameManager.current.possessingBaller;
        if (this.lastDefinder_ == null) {
            // With no holder, the mark is the opponent nearest the ball, or whichever of the last
            // passer and receiver is closer to the ball.
            PRIVORABaller passBaller = PRIVORACoreGameManager.current.lastPassingBaller;
            PRIVORABaller recBaller = PRIVORACoreGameManager.current.lastReceivingBaller;
            if (passBaller == null || recBaller == null) {
                this.lastDefinder_ = currentBaller.theOtherTeam.nearestBallerOfBall;
            } else {
                float dis1 = currentBaller.disBetweenTwoPoints(passBaller.transform.position, football.transform.position);
                float dis2 = currentBaller.disBetweenTwoPoints(football.transform.position, recBaller.transform.position);
                // On equal distances, the receiver is chosen.
                if (dis1 < dis2) {
                    this.lastDefinder_ = passBaller;
                } else {
                    this.lastDefinder_ = recBaller;
                }
            }
        }
        // Never mark without an opponent, nor the opposing keeper, oneself or a teammate.
        if (!this.lastDefinder_ || this.lastDefinder_ == currentBaller.theOtherTeam.GKBaller || this.lastDefinder_ == currentBaller || (this.lastDefinder_ && this.lastDefinder_.team == currentBaller.team)) {
            this.stopThisAi(currentBaller);
            yield break;
        }
        PRIVORABaller lastHoldingBaller = this.lastDefinder_;
        // A holder standing still gives a zero direction, so the first target is the holder's own
        // position.
        Vector3 lastHoldingRunningDir = lastHoldingBaller.GetComponent<Rigidbody>().velocity.normalized;
        Vector3 ballerVelocity = lastHoldingRunningDir;
        Vector3 finalTargetPos = lastHoldingBaller.transform.position + ballerVelocity * 2;
        Vector3 finalTargetPos2 = Vector3.zero;
        float maxVelocity = currentBaller.getMaxVelocity();
        float timed = 0f;
        float maxTime = 3f;
        // Snapshot used by the loop to stop as soon as a different player becomes the last holder.
        PRIVORABaller lastDefenseBaller_ = PRIVORACoreGameManager.current.lastHoldingBaller;
        do {
            // Each of these ends the marking: the match leaves its normal state, the target is
            // reached within 0.2, 3 seconds pass, the last holder changes, this baller loses its
            // second-defender role or becomes best defender, it is grabbing or sliding, or its AI
            // is stopped.
            if ((!(this.isMatchNormal())) || (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, finalTargetPos) <= 0.2f) || (timed >= maxTime) || (lastDefenseBaller_ != PRIVORACoreGameManager.current.lastHoldingBaller) || (currentBaller != currentBaller.team.myTeamSecondDefender) || (currentBaller == currentBaller.team.myTeamBestDefender) || (currentBaller.isGrabOrSlide) || (currentBaller.stopAI)) {
                this.stopThisAi(currentBaller);
                yield break;
            }

            // A loose ball with no receiver, where this baller is its team's nearest to the ball,
            // is also a case PRIVORADefenseChaseBallAI.think tests for, so marking ends here.
            if (!PRIVORACoreGameManager.current.possessingBaller && !PRIVORACoreGameManager.current.receivingBaller && currentBaller.team.nearestBallerOfBall == currentBaller) {
                this.stopThisAi(currentBaller);
                yield break;
            }

            // Scope 0 gives an offset of 2 across and 6 along z; scope 1 gives 6 across and 2
            // along z. The x sign is always opposite the holder's x, and the z signs flip with the
            // attack direction.
            if (lastHoldingBaller.team.directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft) {
                if (this.getDefenseScopeID(currentBaller, lastHoldingBaller, lastHoldingBaller.team) == 0) {
                    if (lastHoldingBaller.transform.position.x > 0) {
                        finalTargetPos2 = new Vector3(-2, 0, -6);
                    } else {
                        finalTargetPos2 = new Vector3(2, 0, -6);
                    }
                } else {
                    if (lastHoldingBaller.transform.position.x > 0) {
                        finalTargetPos2 = new Vector3(-6, 0, 2);
                    } else {
                        finalTargetPos2 = new Vector3(6, 0, 2);
                    }
                }
            } else {
                if (this.getDefenseScopeID(currentBaller, lastHoldingBaller, lastHoldingBaller.team) == 0) {
                    if (lastHoldingBaller.transform.position.x > 0) {
                        finalTargetPos2 = new Vector3(-2, 0, 6);
                    } else {
                        finalTargetPos2 = new Vector3(2, 0, 6);
                    }
                } else {
                    if (lastHoldingBaller.transform.position.x > 0) {
                        finalTargetPos2 = new Vector3(-6, 0, -2);
                    } else {
                        finalTargetPos2 = new Vector3(6, 0, -2);
                    }
                }
            }

            finalTargetPos += finalTargetPos2;

            maxVelocity = currentBaller.getMaxVelocity();

            // The 3-second limit accumulates CMM.current.deltaTime once per loop pass.
            timed += CMM.current.deltaTime;
            ballerVelocity = lastHoldingBaller.GetComponent<Rigidbody>().velocity.normalized;
            // The target is rebuilt from scratch every frame, so it follows the holder's current
            // position and direction.
            finalTargetPos = lastHoldingBaller.transform.position + ballerVelocity * 2 + finalTargetPos2;

            // Deep in the attack the offset is halved: with attackForward.z of -1 and the holder
            // at z=-40, 40 > 35, so (-2,0,-6) becomes (-1,0,-3).
            if (lastHoldingBaller.transform.position.z * this.lastDefinder_.team.attackForward.z > 35) {
                finalTargetPos = lastHoldingBaller.transform.position + ballerVelocity * 2 + finalTargetPos2 * 0.5f;
            }

            // Keeps the target z within ±52.
            finalTargetPos.z = Mathf.Min(finalTargetPos.z, 52f);
            finalTargetPos.z = Mathf.Max(finalTargetPos.z, -52f);

            // The value -99 means the lane has not been computed yet. Teammates sharing this card
            // position are sorted by table x; their count and this baller's index are cached on
            // the baller, so this runs once.
            if (currentBaller.AttackScopeAISameCount == -99) {
                PRIVORABaller[] ba1 = currentBaller.team.ballers.Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition).OrderBy(a => a.tableFormationPosition.x).ToArray();
                currentBaller.AttackScopeAISameCount = ba1.Length;
                for (int i = 0; i < ba1.Length; i++) {
                    if (currentBaller.tableFormationPosition.x == ba1[i].tableFormationPosition.x) {
                        currentBaller.AttackScopeAISortNumber = i;
                        break;
                    }
                }
            }
            float AttackScopeStart = 0;
            float AttackScopeEnd = 0;
            // The activity range X1..X2 is split into equal lanes. For example, with X1=-30, X2=30
            // and 3 teammates, index 1 gives a lane from -10 to 10.
            float devideNum = (currentBaller.scopeOfActivities.X2 - currentBaller.scopeOfActivities.X1) / currentBaller.AttackScopeAISameCount;
            AttackScopeStart = currentBaller.scopeOfActivities.X1 + devideNum * currentBaller.AttackScopeAISortNumber;
            AttackScopeEnd = currentBaller.scopeOfActivities.X1 + devideNum * (currentBaller.AttackScopeAISortNumber + 1);

            // The point moves across the lane with the ball's x: for attackForward.z>0 the
            // fraction is (x+34)/68, otherwise |x-34|/68. With the ball at x=0 the fraction is
            // 0.5, giving 0 in the -10..10 lane.
            float thisAttackScopeStart = AttackScopeStart + (AttackScopeEnd - AttackScopeStart) * Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.x+(currentBaller.team.attackForward.z > 0 ? 34f:-34f)) / 68f;
            thisAttackScopeStart = Mathf.Max(thisAttackScopeStart, -34);
            thisAttackScopeStart = Mathf.Min(thisAttackScopeStart, 34);

            float thisRunScope = 5f;
            // The target x may stray at most 5 either side of that lane point.
            if (finalTargetPos.x > thisAttackScopeStart + thisRunScope) {
                finalTargetPos.x = thisAttackScopeStart + thisRunScope;
            } else if (finalTargetPos.x < thisAttackScopeStart - thisRunScope) {
                finalTargetPos.x = thisAttackScopeStart - thisRunScope;
            }

            // Runs toward the target at full speed, passing the ball's position as the third
            // argument.
            currentBaller.ForwardTo(finalTargetPos, maxVelocity, football.transform.position);
            yield return new WaitForEndOfFrame();
                
            } while (currentBaller.isCanCatchUp);
        // The loop also ends once isCanCatchUp turns false, and the same cleanup applies.
        this.stopThisAi(currentBaller);
        }

    /// <summary>
    /// Clears both sides of the marking link, which is why lastDefinder_ is read before being
    /// nulled. It also restores isCanCatchUp and the body collider, and clears any grab or slide.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller) {
        lastDefinder_.lastCorePersionBaller = null;
        lastDefinder_ = null;
        currentBaller.isCanCatchUp = true;
        currentBaller.setBodyColliderEnabled(true);
        if (currentBaller.isGrabOrSlide) {
            currentBaller.isGrabOrSlide = false;
        }
    }
    }
