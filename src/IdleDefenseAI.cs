/*
 * Moves an off-ball defender to a shifting cover position while its team is defending. think
 * leaves out the team's best and second defender, and execute runs the movement as a coroutine.
 * The coroutine gives the player a lane of its activity rectangle, shared equally among teammates
 * with the same card position, and slides x inside that lane as the ball moves across. Each frame
 * it chooses a z band from the ball's depth and the player's role, and the FrontCourt or Bus
 * tactic can replace that band. The loop stops after a random 0.5–1 s, on arrival, on a possession
 * change, or when the team stops defending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class IdleDefenseAI : BreakThroughForwardAI
{
    private bool hasOtherBaller_;

    /// <summary>
    /// Adjusts ratio relative to whatever the base constructor set, lowering it by 0.03.
    /// </summary>
    public IdleDefenseAI()
    {
        ratio -= 0.03f;
        twoballers_min_distance = 0.2f;
    }

    /// <summary>
    /// Returns false for the team's best and second defender, so this AI only drives the other
    /// players.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        if (currentBaller.team.myTeamBestDefender == currentBaller) {
            return false;
        }
        if (currentBaller.team.myTeamSecondDefender == currentBaller) {
            return false;
        }
        return true;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // nearestBaller is only an alias of currentBaller; every later read goes through it.
        Baller nearestBaller = currentBaller;
        Football football = CoreGameManager.current.football;
        // Multiplying a z by z_direction measures it along the team's attackForward axis, so one
        // set of thresholds serves both halves.
        float z_direction = nearestBaller.team.attackForward.z;

        //获取同一排的其他队友，简单使用位置进行排序
        Vector3 targetPosition = football.transform.position;
        float velocity = nearestBaller.getMaxVelocity();
        // Teammates with the same card position are ordered left to right by
        // tableFormationPosition.x; the index of this player in that order picks its lane.
        var sameCardPositionBallers =
        nearestBaller.team.ballers.Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition).OrderBy(a => a.tableFormationPosition.x).ToArray();
        int sameCount = sameCardPositionBallers.Length;
        int sortNumber = 0;
        // sortNumber stays 0 when no entry has the same x, so the player then takes the first
        // lane.
        for (int i = 0; i < sameCardPositionBallers.Length; i++) {
            if (currentBaller.tableFormationPosition.x == sameCardPositionBallers[i].tableFormationPosition.x) {
                sortNumber = i;
                break;
            }
        }

        // 计算跑位基于区域计算
        //根据球场测量 宽度为68 端线为34
        var x1 = 0f; var x2 = 0f;
        var z = football.transform.position.z;
        float scopeofactivitiy_z = nearestBaller.scopeOfActivities.Y2;
        var x = 0f;
        var newPosZ = 0f;
        // Splits the scope width into sameCount equal lanes, e.g. X1 -30, X2 30 and three players
        // give sum 20, and sortNumber 1 gets x1 -10, x2 10.
        var sum = (nearestBaller.scopeOfActivities.X2 - nearestBaller.scopeOfActivities.X1) / sameCount;
        x1 = nearestBaller.scopeOfActivities.X1 + sum * sortNumber;
        x2 = nearestBaller.scopeOfActivities.X1 + sum * (sortNumber + 1);
        // Both jitters are drawn once per run, so the target does not wobble from frame to frame.
        float randomPos = UnityEngine.Random.Range(-0.5f, 0.5f);
        float randomZPos = UnityEngine.Random.Range(-0.5f, 0.5f);
        var executeTime = 0f;
        // The run lasts at most this random 0.5–1 s, counted with executeTime below.
        var executeMaxTime = UnityEngine.Random.Range(0.5f, 1f);
        // The holder is captured so the loop ends as soon as lastHoldingBaller changes.
        var backBaller = CoreGameManager.current.lastHoldingBaller;
        // Each z / |z| gives ±1: the half that holds the team's goal, the half the ball is in, and
        // the half of the kickoff spot.
        var logic_faceScale = (int)(nearestBaller.team.goalmouthCenterPoint.z / Mathf.Abs(nearestBaller.team.goalmouthCenterPoint.z));
        var faceScale = (int)(football.transform.position.z / Mathf.Abs(football.transform.position.z));
        var formationMateScale = (int)(nearestBaller.kickOffPostion.z / Mathf.Abs(nearestBaller.kickOffPostion.z));

        float minZ = 0f, maxZ = 0f;

        // Exits on arrival within 0.2, timeout, grab or slide, stopAI, a new holder, becoming best
        // defender, or the team no longer defending.
        while (isMatchNormal() && !nearestBaller.IsEnterArea(targetPosition, 0.2f)
        && executeTime < executeMaxTime
        && !nearestBaller.isGrabOrSlide && !nearestBaller.stopAI
        && backBaller == CoreGameManager.current.lastHoldingBaller
        && nearestBaller.team.myTeamBestDefender != nearestBaller && CoreGameManager.current.currentDefensingTeam == nearestBaller.team) {
            // When nobody holds or is receiving the ball and this player is the team's nearest to
            // it, the run ends at once.
            if (CoreGameManager.current.possessingBaller == null && CoreGameManager.current.receivingBaller == null
                && nearestBaller.team.nearestBallerOfBall == nearestBaller) {
                yield break;
            }
            z = football.transform.position.z;
            // Maps ball x from -34..34 into the lane; with z_direction 1 and ball x 0 the factor
            // is |0+34|/68 = 0.5, so x sits midway between x1 and x2.
            x = x1 + (x2 - x1) * Mathf.Abs(CoreGameManager.current.football.transform.position.x + 34f * z_direction) / 68f;
            if (nearestBaller.debugPrint) {
                Debug.LogFormat("{0}: x1:{1} :x2:{2}:sameCount:{3} sortNumber:{4} sum:{5} x:{6}"
                , nearestBaller.data.name, x1, x2, sameCount, sortNumber, sum, x);
            }
            #region 变量数值计算
            // The cast card position's ranges (2–4, 5–9, above 9) also choose the x narrowing
            // applied below.
            int ballerCardPosition = (int)nearestBaller.formationPosInfo.cardPosition;
            if (ballerCardPosition > 1 && ballerCardPosition <= 4) {
                //足球后卫线为优先判定点
                if (z * z_direction > 0) {
                    newPosZ = z - 30 * z_direction;
                    if (newPosZ * z_direction > -10) {
                        newPosZ = -10 * z_direction;
                    }
                }
                else if (z * z_direction <= 0 && z * z_direction > -30) {
                    newPosZ = -30 * z_direction;
                }
                else if (z * z_direction <= -20 && z * z_direction > -30) {
                    newPosZ = z - 10 * z_direction;
                }
                else if (z * z_direction <= -30 && z * z_direction > -39) {
                    newPosZ = (z * z_direction + 30) / 3f - 40 * z_direction;
                }
                else {
                    newPosZ = z - 6 * z_direction;
                }
                //防止新点和足球点重叠
                if (ballerCardPosition == 2 || ballerCardPosition == 4) {
                    newPosZ += 1 * z_direction;
                }
            }
            else if (ballerCardPosition > 4 && ballerCardPosition <= 9) {
                if (z * z_direction < scopeofactivitiy_z * z_direction) {
                    newPosZ = scopeofactivitiy_z + (z - scopeofactivitiy_z) / 1.2f;
                }
                else {
                    newPosZ = scopeofactivitiy_z + (z - scopeofactivitiy_z) / 2f;
                }
            }
            else if (ballerCardPosition > 9) {
                if (z * z_direction < scopeofactivitiy_z * z_direction) {
                    newPosZ = scopeofactivitiy_z + (z - scopeofactivitiy_z) / 3f;
                }
                else {
                    newPosZ = scopeofactivitiy_z + (z - scopeofactivitiy_z) / 1.3f;
                }
            }

            // For positions 2–4 with the ball more than 15 back, x shrinks toward 0: z·dir -20
            // gives factor 20/25 = 0.8, and -35 or deeper hits the 0.2 floor.
            if (z * z_direction < -15 && (ballerCardPosition > 1 && ballerCardPosition <= 4)) {
                x = Mathf.Max((40 + z * z_direction) / 25, 0.2f) * x;
            }

            //不同区域球员横向位置差异参数
            x += randomPos;
            x = Mathf.Max(x, -34);
            x = Mathf.Min(x, 34);
            #endregion 变量数值计算

            #region 防线距离获取
            // Default band. Once the ball is more than constFloat deep in the team's own half,
            // LB/CB/RB hold 2 beyond the ball's depth. For example, a ball at z -30 gives -32.
            if (faceScale == logic_faceScale && Mathf.Abs(football.transform.position.z) > constFloat) {
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.LB ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.CB ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.RB) {
                    minZ = (Mathf.Abs(football.transform.position.z) + 2) * faceScale;
                    maxZ = minZ;
                }
                else {
                    // Other roles shift from kickoff depth by how far the ball is past constFloat:
                    // kickoff -10 and ball -30 give (10+30-25)·-1 = -15, band -18..-12.
                    var assignZ = (Mathf.Abs(nearestBaller.kickOffPostion.z) + Mathf.Abs(football.transform.position.z) - constFloat) * formationMateScale;
                    minZ = assignZ - 3f;
                    maxZ = assignZ + 3f;
                }
            }
            else {
                // Otherwise defenders hold ±3 around constFloat on their own kickoff side, and
                // everyone else holds ±3 around their kickoff z.
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.LB ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.CB ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.RB) {
                    minZ = constFloat * formationMateScale - 3f;
                    maxZ = constFloat * formationMateScale + 3f;
                }
                else {
                    minZ = nearestBaller.kickOffPostion.z - 3f;
                    maxZ = nearestBaller.kickOffPostion.z + 3f;
                }

            }

            //新自动战术 前线防守
            if (nearestBaller.team.data.lineup.newTacticsDefendId == TacticsDefenseType.FrontCourt) {
                // FrontCourt references the LB/CB/RB teammate with the smallest attackDistance;
                // defensePosition stays 0 if there is none.
                float d = float.MaxValue;
                float defensePosition = 0f;
                // The search starts at index 1, so element 0 of ballers is never considered.
                for (int i = 1; i < nearestBaller.team.ballers.Length; i++) {
                    Baller ballerTemp = nearestBaller.team.ballers[i];
                    if (ballerTemp.attackDistance < d) {
                        if (ballerTemp.formationPosInfo.cardPosition == CardPostion.LB ||
                            ballerTemp.formationPosInfo.cardPosition == CardPostion.CB ||
                            ballerTemp.formationPosInfo.cardPosition == CardPostion.RB) {
                            d = ballerTemp.attackDistance;
                            defensePosition = ballerTemp.transform.position.z;
                        }
                    }
                }
                float otherZ = defensePosition;
                // distance is the gap between that defender and the opponent's defenseLine, and
                // the roles below are spread across it.
                float distance = Mathf.Abs(nearestBaller.theOtherTeam.defenseLine.z - otherZ);
                //后防
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.LB ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.CB ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.RB) {
                    // Compares the absolute ball z with the absolute otherZ, so both halves are
                    // treated alike.
                    if (Mathf.Abs(football.transform.position.z) > Mathf.Abs(otherZ)) {
                        //用足球的绝对position
                        minZ = (Mathf.Abs(football.transform.position.z) + 2) * faceScale;
                        maxZ = minZ;
                    }
                    else {
                        minZ = nearestBaller.transform.position.z - 2;
                        maxZ = nearestBaller.transform.position.z + 2;
                    }
                    // Defenders are held at most 15 from centre along the attack axis, and both
                    // bounds collapse to ±15 when either one passes it.
                    if (z_direction > 0) {
                        if (maxZ > 15 || minZ > 15) {
                            minZ = 15f;
                            maxZ = minZ;
                        }
                    }
                    else {
                        if (maxZ < -15 || minZ < -15) {
                            minZ = -15f;
                            maxZ = minZ;
                        }
                    }
                }
                //深线对方距离区域分别计算
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.CM ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.LM ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.RM) {
                    minZ = otherZ + distance * (0.5f) * z_direction - 2;
                    maxZ = otherZ + distance * (0.5f) * z_direction + 2;
                }
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.CAM) {
                    minZ = otherZ + distance * (0.75f) * z_direction - 2;
                    maxZ = otherZ + distance * (0.75f) * z_direction + 2;
                }
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.CDM) {
                    minZ = otherZ + distance * (0.25f) * z_direction - 2;
                    maxZ = otherZ + distance * (0.25f) * z_direction + 2;
                }
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.LW ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.RW ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.ST) {
                    // Forwards stay 0.5 to 2 short of the full distance. In the example above this
                    // gives 18..19.5.
                    minZ = otherZ + distance * (z_direction) - 2 * z_direction;
                    maxZ = otherZ + distance * (z_direction) - 0.5f * z_direction;
                }
            }
            //新自动战术 巴士防守
            if (nearestBaller.team.data.lineup.newTacticsDefendId == TacticsDefenseType.Bus) {
                // Bus sets bands from getOutLineZ measured on the goal's side: CDM 10 in, CM/LM/RM
                // 15, CAM 20, LW/RW/ST 25, each ±3. Defenders keep the default band.
                float otherZ = Mathf.Abs(CoreGameManager.current.getOutLineZ());
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.CDM) {
                    // E.g. otherZ 50 with logic_faceScale -1 gives -40, band -43..-37.
                    minZ = (otherZ - 10) * logic_faceScale - 3f;
                    maxZ = (otherZ - 10) * logic_faceScale + 3f;
                }
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.CM ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.LM ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.RM) {
                    minZ = (otherZ - 15) * logic_faceScale - 3f;
                    maxZ = (otherZ - 15) * logic_faceScale + 3f;
                }
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.CAM) {
                    minZ = (otherZ - 20) * logic_faceScale - 3f;
                    maxZ = (otherZ - 20) * logic_faceScale + 3f;
                }
                if (nearestBaller.formationPosInfo.cardPosition == CardPostion.LW ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.RW ||
                    nearestBaller.formationPosInfo.cardPosition == CardPostion.ST) {
                    minZ = (otherZ - 25) * logic_faceScale - 3f;
                    maxZ = (otherZ - 25) * logic_faceScale + 3f;
                }
            }
            #endregion
            // The final z is a random draw inside the band, clamped to ±51.5. The jitter is added
            // after the clamp, so the result can land up to 0.5 past it.
            newPosZ = UnityEngine.Random.Range(minZ, maxZ);
            newPosZ = Mathf.Max(newPosZ, -51.5f);
            newPosZ = Mathf.Min(newPosZ, 51.5f);
            newPosZ += randomZPos;

            // After half time, x takes the sign of the side the player already stands on, whatever
            // lane it came from.
            if (CoreGameManager.current.hasEnterHalfTime) {
                if (nearestBaller.transform.position.x > 0) {
                    x = Mathf.Abs(x);
                }
                else {
                    x = -Mathf.Abs(x);
                }
            }

            targetPosition = new Vector3(x, 0f, newPosZ);

            velocity = nearestBaller.getMaxVelocity();
            executeTime += GM.current.deltaTime;

            Debug.DrawLine(nearestBaller.transform.position, targetPosition, Color.red, 0.1f);
            // Within 4 units the player moves with the ball position as ForwardTo's third
            // argument. Farther away, ForwardToWithVelocity gets the target itself.
            if (nearestBaller.disBetweenTwoPoints(nearestBaller.transform.position, targetPosition) < 4f) {
                nearestBaller.ForwardTo(targetPosition, velocity, football.transform.position);
            }
            else {
                nearestBaller.ForwardToWithVelocity(targetPosition, nearestBaller.getMaxVelocity(), targetPosition);
            }
            // The target is recomputed on every pass, once per frame.
            yield return new WaitForEndOfFrame();

            // A cleared isCanCatchUp ends the run and is set back to true for the next one.
            if (!nearestBaller.isCanCatchUp) {
                nearestBaller.isCanCatchUp = true;
                yield break;
            }
        }

        // Clears a grab or slide flag the loop may have stopped on.
        if (nearestBaller.isGrabOrSlide) {
            nearestBaller.isGrabOrSlide = false;
        }

        hasOtherBaller_ = false;
    }
    /// <summary>
    /// Used both as the depth past which ball position reshapes the default bands and as the
    /// defenders' default depth.
    /// </summary>
    private float constFloat = 25f;
}
