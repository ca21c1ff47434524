/*
 * Sets up and resolves stoppages in a match: it arranges both sides for a free kick, records a
 * foul, chooses a throw-in, goal kick or corner when the ball leaves the pitch, credits a goal
 * with commentary and effects, and restarts play after a goal or the first half. These methods
 * share the match fields matchState, preHoldingBaller, lastHoldingBaller, lastShootBaller,
 * lastGoalTeam, foulBaller, invadedBaller and foulPlace. doFoul, outSide and outBottom stop early
 * while matchState shows a break, and doFoul also stops during a foul or goal. After a goal,
 * control runs from goal into kickOffAfterGoal and kickOff, and the side that conceded kicks off.
 * The half-time break runs through realHalfTime and ends in doWhenFirstHalfEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PRIVORACoreGameManager : MonoBehaviour, IDFCFixedUpdateDispatcher
{
    /// <returns>All ballers in wall</returns>
    public PRIVORABaller[] displayFreeKickAllBallersFormation(PRIVORABaller currentBaller)
    {
        // field supplies the pitch Length, used for the near-goal and end-line tests, and
        // CerterRadius, the distance from the ball at which the wall line starts.
        PRIVORAFootballField field = DFCGM.current.field;

        // Unit vector on the ground plane from the goalmouth centre of currentBaller.theOtherTeam
        // to the ball; y is zeroed before normalising so ball height does not tilt it.
        Vector3 otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir = (football.transform.position - currentBaller.theOtherTeam.goalmouthCenterPoint);
        otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir.y = 0;
        otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir = otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir.normalized;

        // Vector from that goalmouth centre to a point level with it but at the ball's x, so after
        // flattening and normalising it points purely along x. When the ball's x equals the
        // goalmouth centre's x this vector is zero, normalising keeps it zero, and the angle below
        // then comes out 0.
        Vector3 otherTeam_Goalmouth_Center_Point_To_Foul_Point_Line_Left_Or_Right_Point = new Vector3(football.transform.position.x, currentBaller.theOtherTeam.goalmouthCenterPoint.y, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - currentBaller.theOtherTeam.goalmouthCenterPoint;
        otherTeam_Goalmouth_Center_Point_To_Foul_Point_Line_Left_Or_Right_Point.y = 0;
        otherTeam_Goalmouth_Center_Point_To_Foul_Point_Line_Left_Or_Right_Point = otherTeam_Goalmouth_Center_Point_To_Foul_Point_Line_Left_Or_Right_Point.normalized;
        // Angle in degrees between the goal-to-ball direction and the sideways axis: near 90 when
        // the ball is straight out in front of the goal, near 0 when it is wide and level with the
        // goal line.
        float angle = Vector3.Angle(otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir, otherTeam_Goalmouth_Center_Point_To_Foul_Point_Line_Left_Or_Right_Point);

        // fold scales the sine into a wall size and fdivier trims it before the +0.5 rounding
        // below.
        float fold = 3f;
        float fdivier = 0.35f;

        // Wall size is max(floor(sin(angle) * 3 - 0.35 + 0.5), 0), with angle / Rad2Deg turning
        // degrees into radians, so it lies in 0..3. Traces: 90 degrees gives 3.15, so 3; 30
        // degrees gives 1.5 + 0.15 = 1.65, so 1; 10 degrees gives 0.52 + 0.15 = 0.67, so 0.
        int other_team_ballerCount = Mathf.FloorToInt(0 + (Mathf.Max(Mathf.Floor(Mathf.Sin(angle / Mathf.Rad2Deg) * fold - fdivier + 0.5f), 0)));

        // Adds two wall members when the ball lies within 30 of either end line, since |z| is
        // measured from the centre; the count then reaches at most 5.
        if (field.Length * 0.5f - Mathf.Abs(football.transform.position.z) <= 30)
        {
            other_team_ballerCount += 2;
        }
        // currentBaller's own team joins the wall only when the defending wall has 4 or 5 members,
        // giving 1 or 2 places; otherwise this is 0.
        int my_team_ballerCount = Mathf.Max(other_team_ballerCount - 3, 0);
        // Unit vector from the ball toward the goalmouth centre, flattened to the ground.
        Vector3 otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir_NormalDirY = (currentBaller.theOtherTeam.goalmouthCenterPoint - football.transform.position);
        otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir_NormalDirY.y = 0;
        otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir_NormalDirY = otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir_NormalDirY.normalized;

        // First wall point: CerterRadius along the ball-to-goal line from the ball, on the ground.
        Vector3 closestBallerBeginPlace = football.transform.position + (otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir_NormalDirY * (field.CerterRadius));
        closestBallerBeginPlace.y = 0;
        // The variable is reused: PRIVORAMath.RotateYByCW turns it 90 degrees about Y, and from
        // here on it is the axis along which wall members are spaced, not the ball-to-goal
        // direction.
        otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir_NormalDirY = PRIVORAMath.RotateYByCW(otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir_NormalDirY, 90f).normalized;
        // Shifts the start 3 back along that axis, so member k stands at 0.65 * k - 3 from the
        // ball-to-goal line: five members sit at -3, -2.35, -1.7, -1.05 and -0.4.
        closestBallerBeginPlace = closestBallerBeginPlace - otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir_NormalDirY * 3;
        //===================调位置
        float football_point_x = football.transform.position.x;

        // Both lists are fields reused between calls, so they are emptied first; they still hold
        // this call's ballers after it returns.
        displayFreeKickAllBallersFormationDefenceTeamOtherBallers.Clear();
        displayFreeKickAllBallersFormationDefenceWalls.Clear();

        PRIVORABaller[] displayFreeKickAllBallersFormationDefenceTeamOtherBallerArray;
        float ST_M_B_position_z_correctSign;
        {
            float baller_with_GK_X_DiffDistanceAsOneX = 0.65f;
            // Counts non-goalkeeper, non-B defenders seen so far; the first other_team_ballerCount
            // of them form the wall.
            int wallBallerIndex = 0;
            // Walks the defending side in array order. Every baller's rigidbody motion is stopped,
            // but the goalkeeper is then left where it stands and B ballers go straight to the
            // other-ballers list, skipping the turn toward the ball and the freeze at the end of
            // this loop.
            for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
            {
                PRIVORABaller ballerTmp = currentBaller.theOtherTeam.ballers[i];
                ballerTmp.StopRigibodyMove();
                if (ballerTmp == currentBaller.theOtherTeam.GKBaller)
                {
                    continue;
                }
                if (ballerTmp.positionType == PRIVORACardPostionMini.B)
                {
                    displayFreeKickAllBallersFormationDefenceTeamOtherBallers.Add(ballerTmp);
                    continue;
                }

                if (wallBallerIndex < other_team_ballerCount)
                {
                    // Wall member k is placed at closestBallerBeginPlace plus k * 0.65 along the
                    // wall axis, and its body collider is switched off while it stands there.
                    ballerTmp.transform.position = (closestBallerBeginPlace) + otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir_NormalDirY * (baller_with_GK_X_DiffDistanceAsOneX * wallBallerIndex);
                    ballerTmp.setBodyColliderEnabled(false);

                    displayFreeKickAllBallersFormationDefenceWalls.Add(ballerTmp);
                }
                else
                {
                    // Defenders beyond the wall size join the B ballers in the other-ballers list,
                    // which the near-end branch uses as markers.
                    displayFreeKickAllBallersFormationDefenceTeamOtherBallers.Add(ballerTmp);
                }
                wallBallerIndex++;

                // Only wall members and overflow defenders reach here: they face the ball and are
                // frozen through their team.
                ballerTmp.TurnToAtOnce(football.transform.position);
                ballerTmp.team.freezeOrUnfreezeBaller(ballerTmp, true);
            }

            displayFreeKickAllBallersFormationDefenceWalls.ToArray();
            // Array snapshot of the other-ballers list in the order added; only the branch for a
            // ball near the attacked end line moves these ballers, one per attacking baller
            // processed.
            displayFreeKickAllBallersFormationDefenceTeamOtherBallerArray = displayFreeKickAllBallersFormationDefenceTeamOtherBallers.ToArray();

            // s is +1 when the defending goalmouth lies at positive z and -1 otherwise, including
            // z of exactly 0. The depth formulas below multiply ball z by s, clamp in that frame,
            // then multiply by s again, so one set of numbers serves both ends.
            ST_M_B_position_z_correctSign = -1;
            if (currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0)
                ST_M_B_position_z_correctSign = 1;

            //点<=50说明点在中线位置
            if (Mathf.Abs(football.transform.position.z - field.Length * 0.5f * currentBaller.team.attackForward.z) <= 50)
            {
                //ST M B
                float ST_M_B_position_x_fixed = 0;
                // This branch runs when |ball z - Length / 2 * attackForward.z| is at most 50;
                // with attackForward.z of 1 and, say, Length 100, a ball at z 10 is 40 from z = 50
                // and lands here.
                float ST_M_B_position_z = 0;
                // Next unused entry of the defenders' snapshot; each attacking baller processed
                // below claims one.
                int current_displayFreeKickAllBallersFormationDefenceTeamOtherBallerArray_index = 0;
                int displayFreeKickAllBallersFormationDefenceTeamOtherBallerArrayLength = currentBaller.team.ballers.Length;
                // Walks the attacking side from the last index down, so the highest-indexed
                // ballers claim the first defenders in the snapshot. Index 0 and currentBaller are
                // only turned to face the ball.
                for (int i = currentBaller.team.ballers.Length - 1; i >= 0; i--)
                {
                    PRIVORABaller ballerTmp = currentBaller.team.ballers[i];
                    //过人的人不要排序
                    if (i == 0 || ballerTmp == currentBaller)
                    {
                        ballerTmp.TurnToAtOnce(football.transform.position);
                        continue;
                    }

                    //======调整球员位置==========
                    if (ballerTmp.formationPosition.x > 0)
                    {
                        // Squeezes formation x 20% toward the nearest touchline, taking the
                        // half-width as 34: x = 10 becomes (-24 * 0.8) + 34 = 14.8.
                        ST_M_B_position_x_fixed = (ballerTmp.formationPosition.x - 34f) * 0.8f;
                        ST_M_B_position_x_fixed += 34f;
                    }
                    else
                    {
                        // Mirror of the squeeze for x of 0 or less: x = -10 becomes (24 * 0.8) -
                        // 34 = -14.8, and x = 0 also lands here, becoming 27.2 - 34 = -6.8.
                        ST_M_B_position_x_fixed = (ballerTmp.formationPosition.x + 34f) * 0.8f;
                        ST_M_B_position_x_fixed -= 34f;
                    }

                    // Sign of the baller's z before it is moved; the marker placed for it below is
                    // offset 0.5 along this sign.
                    float position_z_correctSign = ballerTmp.transform.position.z / Mathf.Abs(ballerTmp.transform.position.z);
                    if (ballerTmp.positionType == PRIVORACardPostionMini.ST)
                    {
                        // Attacking ST depth is clamp(ball z * s + 25, 7.5, 41) * s, where 7.5 is
                        // 16 - 8.5. With s = 1: ball z 10 gives 35, ball z 30 gives 55 capped to
                        // 41, ball z -30 gives -5 raised to 7.5.
                        ST_M_B_position_z = Mathf.Max(Mathf.Min(this.football.transform.position.z * ST_M_B_position_z_correctSign + 25f, 41f), 16f - 8.5f) * ST_M_B_position_z_correctSign;
                        ballerTmp.transform.position = new Vector3(ST_M_B_position_x_fixed, ballerTmp.formationPosition.y, ST_M_B_position_z);
                    }
                    else if (ballerTmp.positionType == PRIVORACardPostionMini.M)
                    {
                        // Attacking M depth is clamp(ball z * s + 8, -7.5, 36) * s; with s = 1 a
                        // ball at z 10 puts midfielders at 18.
                        ST_M_B_position_z = Mathf.Max(Mathf.Min(this.football.transform.position.z * ST_M_B_position_z_correctSign + 8f, 36f), 16f - 23.5f) * ST_M_B_position_z_correctSign;
                        ballerTmp.transform.position = new Vector3(ST_M_B_position_x_fixed, ballerTmp.formationPosition.y, ST_M_B_position_z);
                    }
                    else if (ballerTmp.positionType == PRIVORACardPostionMini.B)
                    {
                        // Attacking B depth is clamp(ball z * s - 15, -27.5, 10) * s; with s = 1 a
                        // ball at z 10 gives -5.
                        ST_M_B_position_z = Mathf.Max(Mathf.Min(this.football.transform.position.z * ST_M_B_position_z_correctSign - 15f, 10f), -27.5f) * ST_M_B_position_z_correctSign;
                        ballerTmp.transform.position = new Vector3(ST_M_B_position_x_fixed, ballerTmp.formationPosition.y, ST_M_B_position_z);

                        // While own-team wall places remain, this B baller is moved from that
                        // depth into the wall line. The counter drops before use, so with
                        // other_team_ballerCount 5 and two places the first B goes to slot 6 and
                        // the second to slot 5, beyond the defenders at slots 0 to 4.
                        if (my_team_ballerCount > 0)
                        {
                            my_team_ballerCount--;
                            ballerTmp.transform.position = (closestBallerBeginPlace) + otherTeam_Goalmouth_Center_Point_To_Foul_Point_Dir_NormalDirY * (baller_with_GK_X_DiffDistanceAsOneX * (other_team_ballerCount + my_team_ballerCount));
                        }
                    }

                    //============================
                    Vector3 tmpDisplayFreeKickAllBallersFormationDefenceTeamOtherBallerArray_Position = Vector3.zero;
                    // Marker spot for the defender assigned to this baller: x moves 0.5 toward 0
                    // when above 1 or at or below -1, stays put between, and z moves 0.5 further
                    // along the baller's original z sign. A baller with no ST, M or B type keeps
                    // its position but still gets a marker.
                    if (ballerTmp.transform.position.x > 1f)
                    {
                        tmpDisplayFreeKickAllBallersFormationDefenceTeamOtherBallerArray_Position = new Vector3( ballerTmp.transform.position.x - 0.5f, ballerTmp.transform.position.y, ballerTmp.transform.position.z + 0.5f * position_z_correctSign);
                    }
                    else if (ballerTmp.transform.position.x <= 1f && ballerTmp.transform.position.x > -1f)
                    {
                        tmpDisplayFreeKickAllBallersFormationDefenceTeamOtherBallerArray_Position = new Vector3( ballerTmp.transform.position.x, ballerTmp.transform.position.y, ballerTmp.transform.position.z + 0.5f * position_z_correctSign);
                    }
                    else if (ballerTmp.transform.position.x <= -1f)
                    {
                        tmpDisplayFreeKickAllBallersFormationDefenceTeamOtherBallerArray_Position = new Vector3( ballerTmp.transform.position.x + 0.5f, ballerTmp.transform.position.y, ballerTmp.transform.position.z + 0.5f * position_z_correctSign);
                    }
                    // Once the snapshot runs out, later attacking ballers get no marker, and
                    // defenders not reached keep the places set earlier in this method.
                    if (current_displayFreeKickAllBallersFormationDefenceTeamOtherBallerArray_index < displayFreeKickAllBallersFormationDefenceTeamOtherBallerArray.Length)
                    {
                        displayFreeKickAllBallersFormationDefenceTeamOtherBallerArray[current_displayFreeKickAllBallersFormationDefenceTeamOtherBallerArray_index].transform.position = tmpDisplayFreeKickAllBallersFormationDefenceTeamOtherBallerArray_Position; //没做碰撞防别人进去（dis: 0.5f）
                        displayFreeKickAllBallersFormationDefenceTeamOtherBallerArray[current_displayFreeKickAllBallersFormationDefenceTeamOtherBallerArray_index].TurnToAtOnce(football.transform.position);
                        current_displayFreeKickAllBallersFormationDefenceTeamOtherBallerArray_index++;
                    }
                    ballerTmp.TurnToAtOnce(football.transform.position);
                    ST_M_B_position_x_fixed = 0;
                    ST_M_B_position_z = 0;
                }
            }
            else
            {
                //ST M B
                float ST_M_B_position_z = 0;

                // Far from the attacked end line, attackers keep their formation x unsqueezed, the
                // ST line sits 30 rather than 25 ahead of the ball, and defenders are placed by
                // line instead of as markers.
                for (int i = 0, j = currentBaller.team.ballers.Length; i < j; i++)
                {
                    PRIVORABaller ballerTmp = currentBaller.team.ballers[i];
                    //过人的人不要排序
                    if (i == 0 || ballerTmp == currentBaller)
                    {
                        ballerTmp.TurnToAtOnce(football.transform.position);
                        continue;
                    }
                    if (ballerTmp.positionType == PRIVORACardPostionMini.ST)
                    {
                        // ST depth here is clamp(ball z * s + 30, 7.5, 41) * s; with s = 1 a ball
                        // at z 5 gives 35.
                        ST_M_B_position_z = Mathf.Max(Mathf.Min(this.football.transform.position.z * ST_M_B_position_z_correctSign + 30f, 41f), 16f - 8.5f) * ST_M_B_position_z_correctSign;
                        ballerTmp.transform.position = new Vector3(ballerTmp.formationPosition.x, ballerTmp.formationPosition.y, ST_M_B_position_z);
                    }
                    else if (ballerTmp.positionType == PRIVORACardPostionMini.M)
                    {
                        ST_M_B_position_z = Mathf.Max(Mathf.Min(this.football.transform.position.z * ST_M_B_position_z_correctSign + 8f, 36f), 16f - 23.5f) * ST_M_B_position_z_correctSign;
                        ballerTmp.transform.position = new Vector3(ballerTmp.formationPosition.x, ballerTmp.formationPosition.y, ST_M_B_position_z);
                    }
                    else if (ballerTmp.positionType == PRIVORACardPostionMini.B)
                    {
                        ST_M_B_position_z = Mathf.Max(Mathf.Min(this.football.transform.position.z * ST_M_B_position_z_correctSign - 15f, 10f), -27.5f) * ST_M_B_position_z_correctSign;
                        ballerTmp.transform.position = new Vector3(ballerTmp.formationPosition.x, ballerTmp.formationPosition.y, ST_M_B_position_z);
                    }

                    ST_M_B_position_z = 0;
                    ballerTmp.TurnToAtOnce(football.transform.position);
                }
                // Every defending baller of type ST, M or B is moved to a depth built from the
                // attacking lines: defending ST takes the attacking B base, defending M the M
                // base, defending B the far-branch ST base, each pushed 5 further along s.
                for (int i = 0, j = currentBaller.theOtherTeam.ballers.Length; i < j; i++)
                {
                    PRIVORABaller ballerTmp = currentBaller.theOtherTeam.ballers[i];
                    if (ballerTmp.positionType == PRIVORACardPostionMini.ST)
                    {
                        // The advance term is min(10 - m * 0.4 + 2, 5) with m capped at 10, so
                        // before the cap it is at least 10 - 4 + 2 = 8 and it always ends as 5.
                        // With s = 1 and ball z -40 the base is max(-55, -27.5) = -27.5, giving
                        // -22.5.
                        ST_M_B_position_z = 
                            (
                                //前进5米
                                Mathf.Min(10 - Mathf.Min(football.transform.position.z * ST_M_B_position_z_correctSign - 15f, 10f) * 0.4f + 2f, 5f)
                                +
                                //基础位置
                                Mathf.Max(Mathf.Min(this.football.transform.position.z * ST_M_B_position_z_correctSign - 15f, 10f), -27.5f)
                            ) 
                            * ST_M_B_position_z_correctSign;
                        ballerTmp.transform.position = new Vector3(ballerTmp.formationPosition.x, ballerTmp.formationPosition.y, ST_M_B_position_z);
                    }
                    else if (ballerTmp.positionType == PRIVORACardPostionMini.M)
                    {
                        // Same shape for M: before the cap the advance term is at least 36 - 14.4
                        // + 2 = 23.6, so it is always 5, added to clamp(ball z * s + 8, -7.5, 36).
                        ST_M_B_position_z =
                            (
                                //前进5米
                                Mathf.Min(36 - Mathf.Min(football.transform.position.z * ST_M_B_position_z_correctSign + 8f, 36f) * 0.4f + 2f, 5f)
                                +
                                //基础位置
                                Mathf.Max(Mathf.Min(this.football.transform.position.z * ST_M_B_position_z_correctSign + 8f, 36f), -7.5f)
                            )
                            * ST_M_B_position_z_correctSign;
                        ballerTmp.transform.position = new Vector3(ballerTmp.formationPosition.x, ballerTmp.formationPosition.y, ST_M_B_position_z);
                    }
                    else if (ballerTmp.positionType == PRIVORACardPostionMini.B)
                    {
                        // For B the advance term is at least 41 - 16.4 + 2 = 26.6 before the cap,
                        // so again 5; with s = 1 and ball z 5 the base is 35 and defending B stand
                        // at 40.
                        ST_M_B_position_z =
                            (
                                //前进5米
                                Mathf.Min(41f - Mathf.Min(football.transform.position.z * ST_M_B_position_z_correctSign + 30f, 41f) * 0.4f + 2f, 5f)
                                +
                                //基础位置
                                Mathf.Max(Mathf.Min(this.football.transform.position.z * ST_M_B_position_z_correctSign + 30f, 41f),7.5f)
                            )
                            * ST_M_B_position_z_correctSign;
                        ballerTmp.transform.position = new Vector3(ballerTmp.formationPosition.x, ballerTmp.formationPosition.y, ST_M_B_position_z);
                    }
                    ST_M_B_position_z = 0;
                    ballerTmp.TurnToAtOnce(football.transform.position);
                }
            }

            // Returns a new array built from the wall list; it is empty when the wall size came
            // out 0.
            return displayFreeKickAllBallersFormationDefenceWalls.ToArray();
        }
    }

    /// <summary>
    /// determine foul 确认犯规
    /// </summary>
    /// <param name="isCheckYellowCard">是否需要进行黄牌概率判定</param>
    /// <param name="isMustYellowCard">为true时必给黄牌</param>
    public void foul(PRIVORABaller tfoulBaller, PRIVORABaller tInvadedBaller, bool isCheckYellowCard = true, bool isMustYellowCard = false)
    {
        // Forwards unchanged to doFoul, which holds all the checks.
        doFoul(tfoulBaller, tInvadedBaller, isCheckYellowCard , isMustYellowCard);
    }

    /// <summary>
    /// determine foul 确认犯规
    /// </summary>
    /// <param name="isCheckYellowCard">是否需要进行黄牌概率判定</param>
    /// <param name="isMustYellowCard">为true时必给黄牌</param>
    private void doFoul(PRIVORABaller tfoulBaller, PRIVORABaller tInvadedBaller, bool isCheckYellowCard,bool isMustYellowCard)
    {
        // Cleared before any early return, so even an ignored foul cancels realShootStarting.
        current.football.realShootStarting = false;

        if (matchState == PRIVORAMatchState.HalfTime || matchState == PRIVORAMatchState.Timeout)
        {
            return;
        }

        // A foul already being handled is not overwritten, so foulBaller and foulPlace keep the
        // first foul.
        if (matchState == PRIVORAMatchState.Fouls || matchState == PRIVORAMatchState.Fouling)
        {
            return;
        }

        if (matchState == PRIVORAMatchState.AfterGoal || matchState == PRIVORAMatchState.Goal || matchState == PRIVORAMatchState.Celebrate)
        {
            return;
        }

        if (tfoulBaller == null) return;

        foulBaller = tfoulBaller;
        // Random.Range(0, 100) with ints returns 0 to 99, so 51 to 99 give a card: 49 chances in
        // 100. isMustYellowCard forces a card even when isCheckYellowCard is false; the single |
        // evaluates both sides, which has no effect here.
        if (((isCheckYellowCard && UnityEngine.Random.Range(0, 100) > 50) | isMustYellowCard))
        {
            foulBaller.team.addYellowCard(foulBaller);
        }

        // The foul is placed where the invaded baller stands, or at the fouling baller when none
        // is given, and then flattened to y 0.
        invadedBaller = tInvadedBaller;
        if (invadedBaller == null)
            foulPlace = foulBaller.transform.position;
        else
        {
            foulPlace = invadedBaller.transform.position;
        }

        foulPlace = new Vector3(foulPlace.x, 0, foulPlace.z);

        // Fouls is set before the card board and commentary, so further foul reports are refused
        // from here on.
        matchState = PRIVORAMatchState.Fouls;
        // The card board appears only when the team reports a card for this baller not yet shown,
        // cards are enabled and the lineup board is not open.
        if (foulBaller.team.isHasYellowCardAndNotShow(foulBaller) && DFCGM.current.showYellowCard && !DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard)
        {
            CMM.current.ui.show<PRIVORAYellowCard>("Prefabs/UI/CoreGame/");
        }
        // Foul commentary is skipped only while the offside clip is still playing; otherwise one
        // of _35foul1 to _35foul3 plays, as the int upper bound 4 is excluded.
        if(!CMM.current.commentary.isPlaying || !CMM.current.oldCommentaryName.Equals("_25offside"))
            CMM.current.playCommentary("_35foul" + UnityEngine.Random.Range(1, 4), 1);
    }

    public void outSide()
    {
        current.football.realShootStarting = false;

        // During a break the ball going out only returns play to Normal.
        if (matchState == PRIVORAMatchState.HalfTime || matchState == PRIVORAMatchState.Timeout)
        {
            current.matchState = PRIVORAMatchState.Normal;
            return;
        }

        // Debug hooks take over when set; DEBUG_OUTSIDE_OR_GOAL is checked first, so DEBUG_OUTSIDE
        // runs only when it is null.
        if (DEBUG_OUTSIDE_OR_GOAL != null)
        {
            current.matchState = PRIVORAMatchState.Normal;
            DEBUG_OUTSIDE_OR_GOAL();
            return;
        }

        if (DEBUG_OUTSIDE != null)
        {
            current.matchState = PRIVORAMatchState.Normal;
            DEBUG_OUTSIDE();
            return;
        }

        football.outSidePoint = football.transform.position;
        football.outSidePoint.y = 0;
        // The restart point keeps the ball's z, but x is placed 0.5 outside the touchline on the
        // ball's side: with Width 68 that is ±34.5. Mathf.Sign gives 1 for 0, so a ball at x 0
        // goes to the positive side.
        football.outSidePoint.x = (DFCGM.current.field.Width * 0.5f + 0.5f) * Mathf.Sign(football.outSidePoint.x);

        matchState = PRIVORAMatchState.LineHandBall;

        // Falls back to lastHoldingBaller when no previous holder is recorded; the result is
        // stored as the baller who put the ball out.
        if (preHoldingBaller == null) preHoldingBaller = lastHoldingBaller;
        lastOutSideBaller = preHoldingBaller;
    }

    public void outBottom()
    {
        current.football.realShootStarting = false;
        // Unlike outSide, a foul in progress makes this return without changing state, and this is
        // checked before the break reset.
        if (matchState == PRIVORAMatchState.Fouls || matchState == PRIVORAMatchState.Fouling)
        {
            return;
        }
        if (matchState == PRIVORAMatchState.HalfTime || matchState == PRIVORAMatchState.Timeout)
        {
            current.matchState = PRIVORAMatchState.Normal;
            return;
        }
        if (DEBUG_OUTSIDE_OR_GOAL != null)
        {
            current.matchState = PRIVORAMatchState.Normal;
            DEBUG_OUTSIDE_OR_GOAL();
            return;
        }

        if (DEBUG_OUTSIDE != null)
        {
            current.matchState = PRIVORAMatchState.Normal;
            DEBUG_OUTSIDE();
            return;
        }

        if (preHoldingBaller == null) preHoldingBaller = lastHoldingBaller;

        // Ball exits with outVector3.z above 0 and the toucher's team attacking FromLeftToRight,
        // or z of 0 or less with the other direction, give a goal kick to the opposing keeper; the
        // other two cases give a corner with preHoldingBaller as holder. The ball collider is
        // switched on in every case.
        if (football.outVector3.z > 0)
        {
            if (preHoldingBaller.team.directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight)
            {
                lastHoldingBaller = preHoldingBaller.theOtherTeam.GKBaller;
                football.setColliderEnabled(true);

                matchState = PRIVORAMatchState.GoalKick;
            }
            else
            {
                lastHoldingBaller = preHoldingBaller;
                football.setColliderEnabled(true);
                matchState = PRIVORAMatchState.CornerKick;
            }

            return;
        }

        if (preHoldingBaller.team.directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight)
        {
            lastHoldingBaller = preHoldingBaller;
            football.setColliderEnabled(true);
            matchState = PRIVORAMatchState.CornerKick;
        }
        else
        {
            lastHoldingBaller = preHoldingBaller.theOtherTeam.GKBaller;
            football.setColliderEnabled(true);
            matchState = PRIVORAMatchState.GoalKick;
        }
    }

    IEnumerator afterToBeScored(float delay)
    {
        // Waits delay seconds, then scores with Vector3.zero so goal uses the ball's current
        // position.
        yield return new WaitForSeconds(delay);
        goal(Vector3.zero);
    }

    private void playGoalCommentary(PRIVORABaller baller)
    {
        // Picks one goal clip; checks run in order and the first match wins. goal calls this after
        // raising the score and the scorer's goalCount, so both already include this goal.
        PRIVORABaller shootBaller = baller;
        if (current.teamA == shootBaller.team)
        {
            // teamA scorer whose opponents' shootInGoalAreaNumber exceeds theirs by more than 2;
            // Random.Range(1, 3) picks 1 or 2.
            if (shootBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber - shootBaller.team.teamStatisticData.shootInGoalAreaNumber > 2)
            {
                CMM.current.playCommentary("_48___" + UnityEngine.Random.Range(1, 3), 1);
                return;
            }

            // After this goal teamA leads by exactly 1, teamB has scored, and teamA's count is
            // above teamB's, which is above 0.
            if (current.teamA.score - current.teamB.score == 1 && current.teamB.score > 0 &&//绝杀
                shootBaller.team.teamStatisticData.shootInGoalAreaNumber - shootBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber > 0 && shootBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber > 0)
            {
                CMM.current.playCommentary("_47___" + UnityEngine.Random.Range(1, 3), 1);
                return;
            }

            if (shootBaller.team.teamStatisticData.shootInGoalAreaNumber == shootBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber && shootBaller.team.teamStatisticData.shootInGoalAreaNumber > 0)
            {
                CMM.current.playCommentary("_46___", 1);
                return;
            }

            // goalCount of 2 means this goal is the scorer's second.
            if (shootBaller.statisticData.goalCount == 2)
            {
                CMM.current.playCommentary("_42___" + UnityEngine.Random.Range(1, 3), 1);
                return;
            }

            if (shootBaller.statisticData.goalCount == 3)
            {
                CMM.current.playCommentary("_43___" + UnityEngine.Random.Range(1, 3), 1);
                return;
            }

            // Four or more goals, or own count more than 2 above the opponents'; Random.Range(0,
            // 101) < 50 holds for 50 of 101 values and chooses _44 (1 to 3) over _45 (1 or 2).
            if (shootBaller.statisticData.goalCount > 3 || (shootBaller.team.teamStatisticData.shootInGoalAreaNumber - shootBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber > 2))
            {
                if (UnityEngine.Random.Range(0, 101) < 50)
                    CMM.current.playCommentary("_44___" + UnityEngine.Random.Range(1, 4), 1);
                else
                    CMM.current.playCommentary("_45___" + UnityEngine.Random.Range(1, 3), 1);
                return;
            }

            CMM.current.playCommentary("_41goal" + UnityEngine.Random.Range(1, 3), 1);

            return;
        }

        // teamB scorers get a shorter set: level counts, then the goal-count clips; a baller on
        // neither team gets no clip.
        if (current.teamB == shootBaller.team)
        {
            if (shootBaller.team.teamStatisticData.shootInGoalAreaNumber == shootBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber && shootBaller.team.teamStatisticData.shootInGoalAreaNumber > 0)
            {
                CMM.current.playCommentary("_49___" + UnityEngine.Random.Range(1, 3), 1);
                return;
            }

            if (shootBaller.statisticData.goalCount == 2)
            {
                CMM.current.playCommentary("_42___" + UnityEngine.Random.Range(1, 3), 1);
                return;
            }

            if (shootBaller.statisticData.goalCount == 3)
            {
                CMM.current.playCommentary("_43___" + UnityEngine.Random.Range(1, 3), 1);
                return;
            }

            if (shootBaller.statisticData.goalCount > 3)
            {
                CMM.current.playCommentary("_44___" + UnityEngine.Random.Range(1, 4), 1);
                return;
            }
            CMM.current.playCommentary("_41goal" + UnityEngine.Random.Range(1, 3), 1);
        }
    }
    /// <summary>
    /// or be called by outBottom while football is in goalmouth
    /// </summary>
    public void goal(Vector3 goalPosition)
    {
        current.football.realShootStarting = false;

        Vector3 ball_position = goalPosition == Vector3.zero ? football.transform.position : goalPosition;
        // Side of each goalmouth along z as +1 or -1.
        int teamAGoalSide = (int)(teamA.goalmouthCenterPoint.z / Mathf.Abs(teamA.goalmouthCenterPoint.z));
        int teamBGoalSide = (int)(teamB.goalmouthCenterPoint.z / Mathf.Abs(teamB.goalmouthCenterPoint.z));
        int ballSide = (int)(football.transform.position.z / Mathf.Abs(football.transform.position.z));

        // A ball on teamA's side credits teamB and the reverse; if neither side matches,
        // lastGoalTeam keeps its earlier value.
        if (teamAGoalSide == ballSide)
        {
            lastGoalTeam = teamB;
        }

        if (teamBGoalSide == ballSide)
        {
            lastGoalTeam = teamA;
        }

        // lastGoalTeam.GKBaller.theOtherTeam.GKBaller is the keeper of the side that conceded; it
        // tries to trigger the named passive skill.
        lastGoalTeam.GKBaller.theOtherTeam.GKBaller.tryInvokingPassiveSkill("GoalKeeperImproveAbilityAfterGoalAICondition");

        //上一个射门的球员和lastshootBaller不符合的话就重新判断一下是否有车进球或者门将扔手进球
        //既考虑了自己的上次射门球员变化后的修改
        //又考虑了别人站在射门球员后面停球的修改
        if (preHoldingBaller != null && lastShootBaller != preHoldingBaller)
        {
            //【如果持球球员和最后射门球员不匹配 但是持球球员也是本球队则设定     lastshootballer是最后持球球员】
            if (preHoldingBaller.team == lastGoalTeam)
            {
                lastShootBaller = preHoldingBaller;
            }
            //【持球球员和最后射门球员不匹配 但是持球球员也不是本球队也不门将不是本门将则认为lastShootBaller是null】
            else if (preHoldingBaller != preHoldingBaller.team.GKBaller)
            {
                // When preHoldingBaller is on the conceding side and is not its keeper, nobody is
                // credited; when it is that keeper, the earlier lastShootBaller stays credited.
                lastShootBaller = null;
            }
        }

        // Each goal advances every mood index by one.
        resetRandomIndex();
        // Goal makes doFoul ignore fouls until the state changes.
        matchState = PRIVORAMatchState.Goal;

        lastGoalTeam.data.clearShootFactor();
        lastGoalTeam.score++;//在DFCScoreBoard的lateupdate())中中做了判断刷新
        // The conceding keeper calls goalKeeperARecoverryBlood with itself as the argument.
        lastGoalTeam.GKBaller.theOtherTeam.GKBaller.goalKeeperARecoverryBlood(lastGoalTeam.GKBaller.theOtherTeam.GKBaller);

        if (lastShootBaller != null)
        {
            // goalCount rises before the commentary is chosen; with no credited scorer neither
            // happens.
            lastShootBaller.statisticData.goalCount++;
            playGoalCommentary(lastShootBaller);
        }
        // Only a credited teamA scorer gets the goal effect and the 2-second wait; a null scorer
        // or a teamB goal takes the else path.
        if (lastShootBaller != null && lastShootBaller.team == teamA)
        {
            // goal_FX is created on the first teamA goal and cached; later goals reuse it,
            // bringing it to the front and showing it unless the lineup board is open.
            if (goal_FX == null)
            {
                goal_FX = CMM.current.ui.show<PRIVORAGoal_FX>("Prefabs/UI/CoreGame/");
            }
            else
            {
                if (!DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard)
                {
                    goal_FX.transform.SetAsLastSibling();//魔术栏 出现在动画前面
                    goal_FX.gameObject.SetActive(true);
                }
            }

            // After 2 seconds the effect is hidden; in the two training modes the state switches
            // to that mode and a guide closes instead of a kick-off.
            transform.runAction(new CCSequence(new CCDelayTime(2f),
                new CCCallFunc(() =>
                {
                    goal_FX.gameObject.SetActive(false);
                    if (DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.isDownPassCenterGame)
                    {
                        DFCGM.current.PRIVORAPlayerClub.closeGuide(20011);
                        matchState = PRIVORAMatchState.TrainGameDownPassCenter;
                        return;
                    }
                    if (DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.isLongPassBallGame)
                    {
                        DFCGM.current.PRIVORAPlayerClub.closeGuide(20111);
                        matchState = PRIVORAMatchState.TrainLongPassBall;
                        return;
                    }

                    StartCoroutine(kickOffAfterGoal());

                })));
        }
        else
        {
            //goal and training game
            if (DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.isDownPassCenterGame)
            {
                // Without the effect the same training checks run at once, closing different guide
                // ids.
                matchState = PRIVORAMatchState.TrainGameDownPassCenter;
                DFCGM.current.PRIVORAPlayerClub.closeGuide(20015);
                return;
            }
            if (DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.isLongPassBallGame)
            {
                matchState = PRIVORAMatchState.TrainLongPassBall;
                DFCGM.current.PRIVORAPlayerClub.closeGuide(20113);
                return;
            }
            StartCoroutine(kickOffAfterGoal());
        }
    }
    /// <summary>
    /// kickoff after goal
    /// </summary>
    /// <returns></returns>
    IEnumerator kickOffAfterGoal()
    {
        // The side that did not score kicks off; kickOff runs as its own coroutine and is not
        // awaited, so this one ends after one frame.
        if (lastGoalTeam == teamA)
        {
            StartCoroutine(kickOff(teamB));
        }
        else
        {
            StartCoroutine(kickOff(teamA));
        }
        yield return null;
    }

    public void resetRandomIndex()
    {
        // Every entry cycles 0 to 10: 10 becomes 11 and wraps to 0.
        for (int i = 0; i < randoMoodIndex.Length; i++)
        {
            randoMoodIndex[i]++;
            if (randoMoodIndex[i] >= 11)
            {
                randoMoodIndex[i] = 0;
            }
        }
    }

    public int getRandomIndex(int index)
    {
        // Any index of 11 or more reads slot 0.
        if (index >= 11)
        {
            index = 0;
        }
        return randoMoodIndex[index];
    }

    public void resetChestingRandomIndex()
    {
        // Int overload, so the result is 1 or 2.
        chestingRandomIndex = UnityEngine.Random.Range(1, 3);
    }

    public int getChestingRandomIndex()
    {
        return chestingRandomIndex;
    }

    private void resetBallersAndBall(PRIVORATeam kickOffTeam)
    {
        // Ball velocity is reset and the collider switched on here; it is switched off again below
        // once the holder is placed.
        football.setColliderEnabled(true);
        football.resetRigidbodyVelocity();

        // Each side's first baller hides its football avatar if it is showing.
        if (teamA.ballers[0].footballAvatar_.gameObject.activeSelf)
        {
            teamA.ballers[0].hideFootballAvatar();
        }

        if (teamB.ballers[0].footballAvatar_.gameObject.activeSelf)
        {
            teamB.ballers[0].hideFootballAvatar();
        }
#pragma warning disable CSE0003 // 使用属性“[public | private | protected | internal] [static] [readonly] [unsafe] <type> <name> [ get; protected internal set; ]”
        // Ball goes to the centre spot, 0.11 above the ground.
        football.transform.position = new Vector3(0, 0.11f, 0);
#pragma warning restore CSE0003 // 使用属性“[public | private | protected | internal] [static] [readonly] [unsafe] <type> <name> [ get; protected internal set; ]”

        if (refereeBaller != null)
        {
            refereeBaller.resetPosition(kickOffTeam);
        }

        // Both formations are laid out before the kicking side's ballers 9 and 10 are placed, so
        // those two placements are the last positions set here.
        teamA.displayKickOffFormation(kickOffTeam == teamA);
        teamB.displayKickOffFormation(kickOffTeam == teamB);

        if (kickOffTeam == teamA)
        {
            // Baller 9 stands 0.6 left of the ball facing +x (yaw 90) and baller 10 stands 2.2
            // right facing -x (yaw -90), so they face each other across it; each team needs at
            // least 11 ballers.
            teamA.ballers[9].transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
#pragma warning disable CSE0003 // 使用属性“[public | private | protected | internal] [static] [readonly] [unsafe] <type> <name> [ get; protected internal set; ]”
            teamA.ballers[9].transform.position = -Vector3.right * 0.6f;
#pragma warning restore CSE0003 // 使用属性“[public | private | protected | internal] [static] [readonly] [unsafe] <type> <name> [ get; protected internal set; ]”

            teamA.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
#pragma warning disable CSE0003 // 使用属性“[public | private | protected | internal] [static] [readonly] [unsafe] <type> <name> [ get; protected internal set; ]”
            teamA.ballers[10].transform.position = Vector3.right * 2.2f;
#pragma warning restore CSE0003 // 使用属性“[public | private | protected | internal] [static] [readonly] [unsafe] <type> <name> [ get; protected internal set; ]”

            // Baller 9 becomes the holder and the ball collider is switched off.
            lastHoldingBaller = teamA.ballers[9];

            football.setColliderEnabled(false);
        }
        else
        {
            teamB.ballers[9].transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));

#pragma warning disable CSE0003 // 使用属性“[public | private | protected | internal] [static] [readonly] [unsafe] <type> <name> [ get; protected internal set; ]”
            teamB.ballers[9].transform.position = -Vector3.right * 0.6f;
#pragma warning restore CSE0003 // 使用属性“[public | private | protected | internal] [static] [readonly] [unsafe] <type> <name> [ get; protected internal set; ]”

            teamB.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));

#pragma warning disable CSE0003 // 使用属性“[public | private | protected | internal] [static] [readonly] [unsafe] <type> <name> [ get; protected internal set; ]”
            teamB.ballers[10].transform.position = Vector3.right * 2.2f;
#pragma warning restore CSE0003 // 使用属性“[public | private | protected | internal] [static] [readonly] [unsafe] <type> <name> [ get; protected internal set; ]”

            lastHoldingBaller = teamB.ballers[9];

            football.setColliderEnabled(false);

        }

        // The side without the ball reselects its defender.
        lastHoldingBaller.theOtherTeam.reselectDefinder(false);

        if (switchCameras != null)
        {
            switchCameras.correctCurrentCamera();
        }

        CMM.current.backgroudMusic.Stop();
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");
    }

    IEnumerator kickOff(PRIVORATeam kickOffTeam)
    {
        // A 1.5-second pause comes before the kick-off itself: gameOver sets KickOff, resets the
        // ballers and ball, and ends in KickStart, the state KickStartAI starts play from.
        yield return new WaitForSeconds(1.5f);
        yield return StartCoroutine(gameOver(kickOffTeam));
    }

    void halfTime()
    {
        // Starts the break coroutine and returns at once.
        StartCoroutine(realHalfTime());
    }

    IEnumerator realHalfTime()
    {
        // HalfTime set first makes doFoul ignore fouls and makes outSide and outBottom only
        // restore Normal during the break.
        matchState = PRIVORAMatchState.HalfTime;
        // The first half's clock stops at its length as the break starts (as the plain twin's break does), so an
        // overrun of the first half does not reach full time during the break.
        firstHalfMatchElapsedTime = CoreGameFirstHalfMatchRealTime;
        yield return new WaitForSeconds(1.5f);
        refereeBaller.resetPosition(teamB);
        // Each team is told whether it was the attacking team latched at the end of the first half.
        teamA.displayKickOffFormation(teamA == lastAttackingTeam);
        teamB.displayKickOffFormation(teamB == lastAttackingTeam);
        // isSecondTime is set before cloneFormationFromFirstTimeToLastHalfTime runs.
        DFCGM.current.isSecondTime = true;

        DFCGM.current.cloneFormationFromFirstTimeToLastHalfTime();
        // The break ends with the first-half-end board and the second half's kick-off by team B.
        yield return StartCoroutine(doWhenFirstHalfEnd());
    }
}
