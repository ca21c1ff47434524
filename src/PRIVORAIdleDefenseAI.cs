/*
 * Places an outfield player of the defending team, other than its best and second defenders, by
 * recomputing a target point each frame for a short random time and moving toward it. The x target
 * splits the player's activity width into equal lanes, one per teammate with the same card
 * position, then slides within that lane as the ball moves across. The z target is a random value
 * inside a band chosen from the player's position group, whether the ball is deep in the team's
 * own half, and the lineup's FrontCourt or Bus defence tactic. The run ends as soon as possession
 * changes, the team stops defending, the player enters the area around his target, or the time
 * runs out.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using static CMM;
using static PRIVORACoreGameManager;

public class PRIVORAIdleDefenseAI : PRIVORABreakThroughForwardAI
{
    private bool hasOtherBaller_;
    /// <summary>
    /// Depth threshold in z measured from the centre line: the ball counts as deep once its |z|
    /// exceeds it, and the back line holds near this depth when the ball is not deep.
    /// </summary>
    private float constFloat = 25;

    /// <summary>
    /// Adjusts fields inherited from the forward AI base, lowering ratio by 0.03 from whatever
    /// value the base constructor leaves.
    /// </summary>
    public PRIVORAIdleDefenseAI()
    {
        ratio -= 0.03f;
        twoballers_min_distance = 0.2f;
    }

    /// <summary>
    /// The best and second defenders get false here; the best defender is also excluded by the loop
    /// condition in execute.
    /// </summary>
    protected override bool think(PRIVORABaller currentBaller)
    {
        if (currentBaller.team.myTeamBestDefender == currentBaller) return false;
        if (currentBaller.team.myTeamSecondDefender == currentBaller) return false;

        return true;
    }


    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        float direct = currentBaller.team.attackForward.z;
        var footballPos = football.transform.position;


        var maxVelocity = currentBaller.getMaxVelocity();

        // -99 marks a lane not yet computed; the count and sort index are cached on the baller, so
        // the query runs only while the sentinel is still there.
        if (currentBaller.IdleDefenseAISameCount == -99)
        {
            // Teammates sharing this card position, ordered by formation-table x, so the width is
            // shared out in formation order.
            PRIVORABaller[] ballerOutLists = currentBaller.team.ballers
                .Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition)
                .OrderBy(a => a.tableFormationPosition.x)
                .ToArray();
            currentBaller.IdleDefenseAISameCount = ballerOutLists.Length;
            for (var i = 0; i < ballerOutLists.Length; i++)
            {
                // The index is found by matching table x, so two such teammates with equal x both
                // get the first matching index.
                if (currentBaller.tableFormationPosition.x == ballerOutLists[i].tableFormationPosition.x)
                {
                    currentBaller.IdleDefenseAISortNumber = i;
                    break;
                }
            }
        }

        float X1 = 0;
        float X2 = 0;
        float Z = football.transform.position.z;
        float ballerPositionZ = currentBaller.scopeOfActivities.Y2;

        float x;
        float z = 0;

        // Equal lane width per same-position teammate. Example: X1 -30, X2 30, three players and
        // sort index 1 give sum 20 and a lane from -10 to 10.
        float sum = (currentBaller.scopeOfActivities.X2 - currentBaller.scopeOfActivities.X1) /
                    currentBaller.IdleDefenseAISameCount;

        X1 = currentBaller.scopeOfActivities.X1 + sum * currentBaller.IdleDefenseAISortNumber;
        X2 = currentBaller.scopeOfActivities.X1 + sum * (currentBaller.IdleDefenseAISortNumber + 1);
        // a1 and a2 are drawn once per run, so the per-frame target carries a constant offset
        // rather than a new jitter each frame.
        var a1 = Random.Range(-0.5f, 0.5f);
        var a2 = Random.Range(-0.5f, 0.5f);
        float times = 0;
        // Time budget in seconds, between 0.5 and 1, after which the loop ends.
        var addTimes = Random.Range(0.5f, 1.0f);
        // Captured once; any change of the last holder during the run ends the loop.
        var lastHoldingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;
        // These three hold the sign, 1 or -1, of the own goal centre z, the ball z and the
        // kick-off z, used to put distances on the correct half.
        var goalmouthCenterPoint_ = (int)(currentBaller.team.goalmouthCenterPoint.z /
                                          Mathf.Abs(currentBaller.team.goalmouthCenterPoint.z));
        var footballPos_ = (int)(football.transform.position.z / Mathf.Abs(football.transform.position.z));
        var kickOffPostions_ = (int)(currentBaller.kickOffPostion.z / Mathf.Abs(currentBaller.kickOffPostion.z));
        float zUpLimit = 0;
        float zDownLimit = 0;

        // One target per frame; the loop also ends once the player enters the area around the
        // target set on the previous frame.
        while (isMatchNormal() &&
               !currentBaller.IsEnterArea(currentBaller.newPosition) && times < addTimes &&
               !currentBaller.isGrabOrSlide && !currentBaller.stopAI &&
               lastHoldingBaller == PRIVORACoreGameManager.current.lastHoldingBaller &&
               currentBaller.team.myTeamBestDefender != currentBaller &&
               PRIVORACoreGameManager.current.currentDefensingTeam == currentBaller.team)
        {
            // With the ball loose and this player nearest to it, the coroutine ends at once; yield
            // break also skips the cleanup after the loop.
            if (PRIVORACoreGameManager.current.possessingBaller == null &&
                PRIVORACoreGameManager.current.receivingBaller == null &&
                currentBaller.team.nearestBallerOfBall == currentBaller)
            {
                yield break;
            }

            Z = football.transform.position.z;

            // Maps the ball's x across the 68-wide pitch onto this player's lane. With direct 1,
            // ball x -34 gives X1, x 0 the lane middle and x 34 gives X2; with direct -1 the
            // mapping is mirrored.
            x = X1 + (X2 - X1) * Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.x + 34 * direct) /
                68;
            if (currentBaller.debugPrint)
            {
                Debug.Log($"{currentBaller.data.name}: x1:{X1} :x2:{X2}:sameCount:{currentBaller.IdleDefenseAISameCount} sortNumber:{currentBaller.IdleDefenseAISortNumber} sum:{sum} x:{x}");
            }

            var cardPosition = (int)currentBaller.formationPosInfo.cardPosition;
            if (cardPosition > 1 && cardPosition <= 4)
            {
                if (Z * direct > 0)
                {
                    z = Z - 30 * direct;
                    if (z * direct > -10)
                    {
                        z = -10 * direct;
                    }
                }
                else if (Z * direct <= 0 && Z * direct > -30)
                {
                    z = -30 * direct;
                }
                else if (Z * direct <= -20 && Z * direct > -30)
                {
                    z = Z - 10 * direct;
                }
                else if (Z * direct <= -30 && Z * direct > -39)
                {
                    z = (Z * direct + 30) / 3 - 40 * direct;
                }
                else
                {
                    z = Z - 6 * direct;
                }

                if (cardPosition == 2 || cardPosition == 4)
                {
                    z += 1 * direct;
                }
            }
            else if (cardPosition > 4 && cardPosition <= 9)
            {
                if (Z * direct < ballerPositionZ * direct)
                {
                    z = ballerPositionZ + (Z - ballerPositionZ) / 1.2f;
                }
                else
                {
                    z = ballerPositionZ + (Z - ballerPositionZ) / 2f;
                }
            }
            else if (cardPosition > 9)
            {
                if (Z * direct < ballerPositionZ * direct)
                {
                    z = ballerPositionZ + (Z - ballerPositionZ) / 3f;
                }
                else
                {
                    z = ballerPositionZ + (Z - ballerPositionZ) / 1.3f;
                }
            }


            // With the ball more than 15 into the team's own half, card positions 2 to 4 are
            // pulled toward x 0. Example: Z*direct -25 gives factor 0.6; -37 would give 0.12,
            // raised to the 0.2 floor.
            if (Z * direct < -15 && cardPosition > 1 && cardPosition <= 4)
            {
                x = Mathf.Max(((40 + Z * direct) / 25f), 0.2f) * x;
            }

            // The fixed jitter is added before clamping x to the touchlines at -34 and 34.
            x += a1;
            x = Mathf.Max(x, -34);
            x = Mathf.Min(x, 34);

            // Default z band for a deep ball in the own goal's half: LB, CB and RB sit 2 beyond
            // the ball, e.g. ball z -30 gives both limits -32; others centre on kick-off depth
            // plus the ball's depth past 25, e.g. kick-off z -10 and ball z -30 give -15, band -18
            // to -12.
            if (goalmouthCenterPoint_ == footballPos_ &&
                Mathf.Abs(football.transform.position.z) > constFloat)
            {
                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB)
                {
                    zUpLimit = (Mathf.Abs(football.transform.position.z) + 2) * footballPos_;
                    zDownLimit = (Mathf.Abs(football.transform.position.z) + 2) * footballPos_;
                }
                else
                {
                    var zDownLimitTemp = (Mathf.Abs(currentBaller.kickOffPostion.z) +
                                          Mathf.Abs(football.transform.position.z) - constFloat) * kickOffPostions_;
                    zUpLimit = zDownLimitTemp - 3;
                    zDownLimit = zDownLimitTemp + 3;
                }
            }
            else
            {
                // Otherwise the back line holds ±3 around depth 25 on its kick-off side, and the
                // rest ±3 around their kick-off z.
                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB)
                {
                    zUpLimit = constFloat * kickOffPostions_ - 3;
                    zDownLimit = constFloat * kickOffPostions_ + 3;
                }
                else
                {
                    zUpLimit = currentBaller.kickOffPostion.z - 3;
                    zDownLimit = currentBaller.kickOffPostion.z + 3;
                }
            }

            if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.FrontCourt)
            {
                // Picks the LB, CB or RB with the smallest attackDistance; the scan starts at
                // index 1, so ballers[0] is never considered, and maxZ stays 0 if none is found.
                float min = float.MaxValue;
                float maxZ = 0;
                for (int i = 1; i < currentBaller.team.ballers.Length; i++)
                {
                    PRIVORABaller temp = currentBaller.team.ballers[i];
                    if (temp.attackDistance < min)
                    {
                        if (temp.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                            temp.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
                            temp.formationPosInfo.cardPosition == PRIVORACardPostion.RB)
                        {
                            min = temp.attackDistance;
                            maxZ = temp.transform.position.z;
                        }
                    }
                }

                float minZ = maxZ;

                // Gap along z between that back-liner and the other team's defence line; the other
                // position groups are placed at fractions of it.
                float deepErea = Mathf.Abs(currentBaller.theOtherTeam.defenseLine.z - minZ);

                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB)
                {
                    // The back line follows a ball further from centre than the reference
                    // defender, otherwise holds ±2 around its own current z.
                    if (Mathf.Abs(football.transform.position.z) > Mathf.Abs(minZ))
                    {
                        zUpLimit = (Mathf.Abs(football.transform.position.z) + 2) * footballPos_;
                        zDownLimit = (Mathf.Abs(football.transform.position.z) + 2) * footballPos_;
                    }
                    else
                    {
                        zUpLimit = currentBaller.transform.position.z - 2;
                        zDownLimit = currentBaller.transform.position.z + 2;
                    }

                    //高位后四保持在15米线上
                    if (direct > 0)
                    {
                        // If either limit passes the 15 line in the attacking direction, both
                        // limits are set to exactly 15, or -15 when attacking toward negative z.
                        if (zDownLimit > 15 || zUpLimit > 15)
                        {
                            zUpLimit = 15;
                            zDownLimit = zUpLimit;
                        }
                    }
                    else
                    {
                        if (zDownLimit < -15 || zUpLimit < -15)
                        {
                            zUpLimit = -15;
                            zDownLimit = zUpLimit;
                        }
                    }
                }

                // Example: minZ -10, opponent defence line z 20 and direct 1 give a gap of 30: CM,
                // LM and RM centre on 5 (band 3 to 7), CAM 12.5, CDM -2.5, and LW, RW and ST 18 to
                // 19.5, just short of the opponent line.
                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CM ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
                {
                    zUpLimit = minZ + deepErea * 0.5f * direct - 2;
                    zDownLimit = minZ + deepErea * 0.5f * direct + 2;
                }

                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CAM)
                {
                    zUpLimit = minZ + deepErea * 0.75f * direct - 2;
                    zDownLimit = minZ + deepErea * 0.75f * direct + 2;
                }

                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CDM)
                {
                    zUpLimit = minZ + deepErea * 0.25f * direct - 2;
                    zDownLimit = minZ + deepErea * 0.25f * direct + 2;
                }

                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
                {
                    zUpLimit = minZ + deepErea * 1f * direct - 2f * direct;
                    zDownLimit = minZ + deepErea * 1f * direct - 0.5f * direct;
                }
            }

            // Bus tactic sets each group at a fixed distance inside |getOutLineZ| on the own
            // goal's side: CDM 10, midfield 15, CAM 20, forwards 25, each ±3. Example: 50 with the
            // own goal on negative z gives CDM -43 to -37; the back line keeps its earlier band.
            if (currentBaller.team.data.lineup.newTacticsDefendId == PRIVORATacticsDefenseType.Bus)
            {
                var tempY = Mathf.Abs(PRIVORACoreGameManager.current.getOutLineZ());
                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CDM)
                {
                    zUpLimit = (tempY - 10) * goalmouthCenterPoint_ - 3;
                    zDownLimit = (tempY - 10) * goalmouthCenterPoint_ + 3;
                }

                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CM
                    || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
                {
                    zUpLimit = (tempY - 15) * goalmouthCenterPoint_ - 3;
                    zDownLimit = (tempY - 15) * goalmouthCenterPoint_ + 3;
                }

                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CAM)
                {
                    zUpLimit = (tempY - 20) * goalmouthCenterPoint_ - 3;
                    zDownLimit = (tempY - 20) * goalmouthCenterPoint_ + 3;
                }

                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
                {
                    zUpLimit = (tempY - 25) * goalmouthCenterPoint_ - 3;
                    zDownLimit = (tempY - 25) * goalmouthCenterPoint_ + 3;
                }
            }

            // A fresh random z in the band each frame; a2 is added after the ±51.5 clamp, so z can
            // end up to 0.5 beyond it.
            z = Random.Range(zUpLimit, zDownLimit);
            z = Mathf.Max(z, -51.5f);
            z = Mathf.Min(z, 51.5f);


            z += a2;

            // After half time x takes the sign of the player's current x, so he stays on the side
            // of the width he already occupies.
            if (PRIVORACoreGameManager.current.hasEnterHalfTime)
            {
                if (currentBaller.transform.position.x > 0)
                {
                    x = Mathf.Abs(x);
                }
                else
                {
                    x = -Mathf.Abs(x);
                }
            }


            currentBaller.newPosition = new Vector3(x, 0, z);

            maxVelocity = currentBaller.getMaxVelocity();

            times += CMM.current.deltaTime;
            // Within 4 of the target the ball position is passed as the third argument; further
            // away the target itself is passed.
            if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.newPosition) < 4)
            {
                currentBaller.ForwardTo(currentBaller.newPosition,
                    maxVelocity,
                    football.transform.position);
            }
            else
            {
                currentBaller.ForwardToWithVelocity(currentBaller.newPosition, currentBaller.getMaxVelocity(),
                    currentBaller.newPosition);
            }

            yield return null;

            // When isCanCatchUp has been cleared, it is set back to true and the run ends after
            // this frame, skipping the cleanup below.
            if (!currentBaller.isCanCatchUp)
            {
                currentBaller.isCanCatchUp = true;
                yield break;
            }
        }

        // The flag can be set during the loop, which ends it; it is cleared here only on the
        // normal exit path.
        if (currentBaller.isGrabOrSlide)
        {
            currentBaller.isGrabOrSlide = false;
        }

        hasOtherBaller_ = false;
    }
}
