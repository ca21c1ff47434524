/*
 * Handles the stoppages of a match: substitutions, kick-off resets, free-kick placement, fouls,
 * the ball going out, and goals. Fouls and outs mostly record a match state plus shared fields,
 * such as foulBaller, foulPlace, football.outSidePoint and lastHoldingBaller, for other code to
 * act on. A goal updates the score and statistics, chooses commentary and then restarts play
 * through kickOffAfterGoal. That restart waits for ActionScriptManager to run dry and then kicks
 * off for the team that conceded. The matchState guards at the top of doFoul, outSide and
 * outBottom make these handlers return early, or fall back to Normal, during half time, timeouts
 * and some ongoing stoppages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public partial class CoreGameManager : MonoBehaviour
{
    //替换球员
    public void changeTeamBaller()
    {
        // The attack direction comes from the sign of teamA.attackForward.z: negative z means
        // right to left, and zero or positive keeps left to right.
        DirectionOfAttack dirForA = DirectionOfAttack.FromLeftToRight;
        if (teamA.attackForward.z < 0) { dirForA = DirectionOfAttack.FromRightToLeft; }

        // HP is saved before refreshLineup runs, so whatever it records is taken from the lineup
        // as it stood before the refresh.
        teamA.saveBallerHP();
        teamA.refreshLineup("TeamA", teamAData, dirForA);
        // The ballers array is read after the refresh, so the loop sees the new lineup.
        Baller[] teamABallers = teamA.ballers;
        for (int index = 0, count = teamABallers.Length; index < count; ++index)
        {
            Baller teamABaller = teamABallers[index];
            // Only ballers flagged as substitutes are processed, and the flag is cleared so a
            // later call does not process them again.
            if (teamABaller.isChangeBaller)
            {
                teamABaller.isChangeBaller = false;
                teamABaller.syncRealData();

                //下场需要保留状态则处理
                if (teamABaller.isNeedResetBallerHP)
                {
                    // When the flag is set, HP is only re-initialised and the flag is cleared;
                    // otherwise HP is initialised, passed to the team's refreshBallerHP and the
                    // dataRevise state is reset.
                    teamABaller.isNeedResetBallerHP = false;
                    teamABaller.initHPValue();
                }
                else
                {
                    teamABaller.initHPValue();
                    teamABaller.team.refreshBallerHP(teamABaller);
                    teamABaller.dataRevise.init();
                }
                // Gives names like "a7(Name)" for data id 7.
                teamABaller.name = string.Format("{0}{1}({2})", "a", teamABaller.data.id, teamABaller.data.name);
                teamABaller.refreshAI();
                teamABaller.AIBusy = false;

                // For a goalkeeper whose first skill exists and whose slot 1 is unlocked, a
                // once-only trigger condition gets hasExecute cleared, so the skill can fire again
                // for the incoming keeper.
                if (teamABaller.positionType == CardPostionMini.GK)
                {
                    if (teamABaller.data.skills.Length > 0)
                    {
                        CardSkill skill = teamABaller.data.skills[0];
                        if (skill != null)
                        {
                            if (teamABaller.isUnLock(1))
                            {
                                BallerAICondition conditionAI = skill.triggerAICondition;
                                if (conditionAI != null)
                                {
                                    if (conditionAI.executeOnceLimit())
                                    {
                                        conditionAI.hasExecute = false;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }
        if (nameList_.Count > 0)
        {
            for (int i = 0; i < nameList_.Count; i++)
            {
                // Every entry in nameList_ is refreshed, not only the substituted ballers.
                nameList_[i].refreshName();//这边要重新设置球员名字
                nameList_[i].setStateBuff();//都要刷新一下样式
            }
        }
    }

    public void ShowChangeTeamBallerBoard()
    {
        // The board opens only while fewer than 3 card ids have been replaced; from the third
        // onward the call does nothing.
        if (GM.current.playerClub.replacedCardIds.Count < 3)
        {
            CMM.current.ui.show<ChangeTeamBallerBoard>();
        }
    }

    #region Position Method
    /// <summary>
    /// Resets both teams to their positions and starts the kick-off coroutine with teamA kicking
    /// off; the overload below lets the caller choose the team.
    /// </summary>
    [IFix.Core.IDTag(0)]
    public void resetBallerPos()
    {
        teamA.resetBallersPosition();
        teamB.resetBallersPosition();
   
        StartCoroutine(kickOff(teamA));
    }

    [IFix.Core.IDTag(1)]
    public void resetBallerPos(Team kickOffTeam)
    {
        teamA.resetBallersPosition();
        teamB.resetBallersPosition();
        StartCoroutine(kickOff(kickOffTeam));
    }

    //任意球
    public Baller[] displayFreeKickAllBallersFormation(Baller currentBaller)
    {
        // Builds the free-kick setup: theOtherTeam (the defending side) forms a wall between ball
        // and goal, and currentBaller.team is spread by position type; only the wall ballers are
        // returned.
        FootballField footballField = GM.current.field;
        Vector3 goalToBallDir = football.transform.position - currentBaller.theOtherTeam.goalmouthCenterPoint;
        goalToBallDir.y = 0;
        goalToBallDir = goalToBallDir.normalized;
        // refVector runs along the goal line (same z as the goal centre, x towards the ball), so
        // fangle is the angle between the goal-to-ball direction and that line: near 90 when the
        // ball is far out in front, near 0 when it is level with the goal line.
        Vector3 refVector = new Vector3(football.transform.position.x, currentBaller.theOtherTeam.goalmouthCenterPoint.y, currentBaller.theOtherTeam.goalmouthCenterPoint.z) - currentBaller.theOtherTeam.goalmouthCenterPoint;
        refVector.y = 0;
        refVector = refVector.normalized;

        float fangle = Vector3.Angle(goalToBallDir, refVector);//goalToBallDir和refVector之间的夹角

        float wallBallerBase = 3f;//基数
        float wallBallerIndex = 0.35f;//削弱量

        // Wall size is floor(sin(fangle)*3 - 0.35 + 0.5), clamped at 0: fangle 90 gives
        // floor(3.15) = 3, fangle 30 gives floor(1.65) = 1, fangle 0 gives floor(0.15) = 0.
        int wallBallerNumber = (int)(0 + Mathf.Max(Mathf.Floor(Mathf.Sin(fangle / 180 * Mathf.PI) * wallBallerBase - wallBallerIndex + 0.5f), 0));

        // Within 30 units of the end line (half the field length minus |ball z|), two more players
        // join the wall, so the wall can reach 5.
        if (footballField.Length * 0.5f - Mathf.Abs(football.transform.position.z) <= 30)
        {
            wallBallerNumber += 2;
        }


        // Counts wall slots beyond the third; in the near-goal branch, that many B ballers of
        // currentBaller.team are later put on the wall line after the first wallBallerNumber
        // slots.
        int wallTempIndex = Mathf.Max(wallBallerNumber - 3, 0);

        Vector3 targetWallBallerDir = currentBaller.theOtherTeam.goalmouthCenterPoint - football.transform.position;
        targetWallBallerDir.y = 0;
        targetWallBallerDir = targetWallBallerDir.normalized;
        // The wall anchor is one CerterRadius from the ball towards the goal. The direction is
        // then turned 90 degrees clockwise about Y to run across the shot, and the anchor is
        // shifted 3 units back along it.
        Vector3 targetWallBallerBasePosition = football.transform.position + targetWallBallerDir * footballField.CerterRadius;
        targetWallBallerBasePosition.y = 0;
        targetWallBallerDir = CCMath.RotateYByCW(targetWallBallerDir, 90).normalized;
        targetWallBallerBasePosition = targetWallBallerBasePosition - targetWallBallerDir * 3;
        List<Baller> BallerList = new List<Baller>();
        List<Baller> WallBallerList = new List<Baller>();
        Baller[] OtherBallers;
        int wallIndex = 0;
        // Every defending baller has its rigidbody motion stopped. The goalkeeper is skipped. B
        // ballers never join the wall. The other ballers fill the wall slots in array order, and
        // any beyond wallBallerNumber go to BallerList. Only non-B, non-keeper ballers are turned
        // to the ball and frozen here.
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            Baller baller = currentBaller.theOtherTeam.ballers[i];
            baller.StopRigibodyMove();
            if (baller == currentBaller.theOtherTeam.GKBaller)
            {
                continue;
            }
            if (baller.positionType == CardPostionMini.B)
            {
                BallerList.Add(baller);
            }
            else
            {
                if (wallIndex < wallBallerNumber)
                {
                    // Wall ballers stand 0.65 apart, so slot 2 sits 1.3 units along the wall line
                    // from the anchor; their body colliders are switched off.
                    float wallx = 0.65f * wallIndex;
                    baller.transform.position = targetWallBallerBasePosition + targetWallBallerDir * wallx;

                    baller.setBodyColliderEnabled(false);
                    WallBallerList.Add(baller);
                }
                else
                {
                    BallerList.Add(baller);
                }
                wallIndex++;
                baller.TurnToAtOnce(football.transform.position);
                baller.team.freezeOrUnfreezeBaller(baller, true);
            }
        }
        Baller[] WallBallers = WallBallerList.ToArray();
        OtherBallers = BallerList.ToArray();
        // way is +1 when the defended goal is at positive z and -1 otherwise; the z clamps below
        // are worked out in "towards that goal" terms and multiplied by way to mirror them.
        float way = -1;
        if (currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0)
        {
            way = 1;
        }
        //如果在离球门不远处可以任意球
        if (Mathf.Abs(football.transform.position.z - footballField.Length * 0.5f * currentBaller.team.attackForward.z) <= 50)
        {
            // This branch runs when the ball is within 50 units in z of the end that
            // currentBaller.team attacks (half length times attackForward.z).
            float posx = 0;
            float posz = 0;
            int index = 0;
            // The attacking team is walked in reverse. Index 0 and the kicker are only turned
            // towards the ball.
            for (int i = currentBaller.team.ballers.Length - 1; i >= 0; --i)
            {
                Baller opponent = currentBaller.team.ballers[i];
                if (i == 0 || opponent == currentBaller)
                {
                    opponent.TurnToAtOnce(football.transform.position);
                    continue;
                }
                // Formation x is pulled 20% towards the near touchline at ±34. For example, x =
                // 10 gives (10 - 34) * 0.8 + 34 = 14.8, and x = -20 gives (-20 + 34) * 0.8 - 34 =
                // -22.8.
                if (opponent.formationPosition.x > 0)
                {
                    // Formation x is pulled 20% towards the near touchline at plus or minus 34.
                    posx = (opponent.formationPosition.x - 34) * 0.8f;
                    posx += 34;
                }
                else
                {
                    posx = (opponent.formationPosition.x + 34) * 0.8f;
                    posx -= 34;
                }
                // zSign is the sign of the baller's z, plus or minus 1, used for the half-unit
                // offset of the marker spot.
                float zSign = opponent.transform.position.z / Mathf.Abs(opponent.transform.position.z);
                if (opponent.positionType == CardPostionMini.ST)
                {
                    // With way = 1 and ball z = 20: ST gets min(45, 41) = 41, M gets min(28, 36) =
                    // 28, and B gets max(min(5, 10), -27.5) = 5; the clamps keep each line inside
                    // a band.
                    posz = Mathf.Max(Mathf.Min(football.transform.position.z * way + 25, 41), 7.5f) * way;
                    opponent.transform.position = new Vector3(posx, opponent.formationPosition.y, posz);
                }
                else if (opponent.positionType == CardPostionMini.M)
                {
                    posz = Mathf.Max(Mathf.Min(football.transform.position.z * way + 8, 36), -7.5f) * way;
                    opponent.transform.position = new Vector3(posx, opponent.formationPosition.y, posz);
                }
                else if (opponent.positionType == CardPostionMini.B)
                {
                    posz = Mathf.Max(Mathf.Min(football.transform.position.z * way - 15, 10), -27.5f) * way;
                    opponent.transform.position = new Vector3(posx, opponent.formationPosition.y, posz);
                    if (wallTempIndex > 0)
                    {
                        wallTempIndex -= 1;
                        // With wallBallerNumber 5, wallTempIndex starts at 2, so the first B goes
                        // to offset 0.65*6 = 3.9 and the second to 0.65*5 = 3.25, extending the
                        // wall.
                        float backWallX = 0.65f * (wallBallerNumber+ wallTempIndex);
                        opponent.transform.position = targetWallBallerBasePosition + targetWallBallerDir * backWallX;
                    }

                }

                Vector3 temptargPos = Vector3.zero;

                // The marker spot is half a unit towards the centre in x (left unchanged when |x|
                // is 1 or less) and half a unit further along the baller's own z sign.
                if (opponent.transform.position.x > 1)
                {
                    temptargPos = new Vector3(opponent.transform.position.x - 0.5f, opponent.transform.position.y, opponent.transform.position.z + 0.5f * zSign);
                }
                else if (opponent.transform.position.x <= 1 && opponent.transform.position.x > -1)
                {
                    temptargPos = new Vector3(opponent.transform.position.x, opponent.transform.position.y, opponent.transform.position.z + 0.5f * zSign);
                }
                else if (opponent.transform.position.x <= -1)
                {
                    temptargPos = new Vector3(opponent.transform.position.x + 0.5f, opponent.transform.position.y, opponent.transform.position.z + 0.5f * zSign);
                }

                // Non-wall defenders are handed out one per attacker in order; any defenders left
                // over once the attackers run out stay where they were.
                if (index < OtherBallers.Length)
                {
                    OtherBallers[index].transform.position = temptargPos;
                    OtherBallers[index].TurnToAtOnce(football.transform.position);
                    index++;
                }

                opponent.TurnToAtOnce(football.transform.position);

                posx = 0;
                posz = 0;
            }
        }//如果进攻方离球门稍远，就采取4+2阵型
        else
        {
            // Far from goal the attackers keep their formation x; posx here actually holds the
            // clamped z.
            float posx = 0;
            for (int i = 0, count = currentBaller.team.ballers.Length; i < count; ++i)
            {
                Baller opponent = currentBaller.team.ballers[i];
                if (i == 0 || opponent == currentBaller)
                {
                    opponent.TurnToAtOnce(football.transform.position);
                    continue;
                }
                if (opponent.positionType == CardPostionMini.ST)
                {
                    posx = Mathf.Max(Mathf.Min(football.transform.position.z * way + 30, 41), 7.5f) * way;
                    opponent.transform.position = new Vector3(opponent.formationPosition.x, opponent.formationPosition.y, posx);
                }
                else if (opponent.positionType == CardPostionMini.M)
                {
                    posx = Mathf.Max(Mathf.Min(football.transform.position.z * way + 8, 36), -7.5f) * way;
                    opponent.transform.position = new Vector3(opponent.formationPosition.x, opponent.formationPosition.y, posx);
                }
                else if (opponent.positionType == CardPostionMini.B)
                {
                    posx = Mathf.Max(Mathf.Min(football.transform.position.z * way - 15, 10), -27.5f) * way;
                    opponent.transform.position = new Vector3(opponent.formationPosition.x, opponent.formationPosition.y, posx);
                }
                posx = 0;
                opponent.TurnToAtOnce(football.transform.position);
            }

            // This loop moves every defending ST, M and B baller, whatever the first loop did.
            // Each line is placed relative to an attacking line: ST against B, M against M, B
            // against ST. The gap is capped at 5. Example, way 1, ball z 20, defender ST: min(10 -
            // 5*0.4 + 2, 5) = 5, plus 5, gives z 10.
            for (int i = 0, count = currentBaller.theOtherTeam.ballers.Length; i < count; ++i)
            {
                Baller otherTeamBaller = currentBaller.theOtherTeam.ballers[i];
                if (otherTeamBaller.positionType == CardPostionMini.ST)
                {
                    posx = (Mathf.Min(10 - Mathf.Min(football.transform.position.z * way - 15, 10) * 0.4f + 2, 5) + Mathf.Max(Mathf.Min(football.transform.position.z * way - 15, 10), -27.5f)) * way;
                    otherTeamBaller.transform.position = new Vector3(otherTeamBaller.formationPosition.x, otherTeamBaller.formationPosition.y, posx);
                }
                else if (otherTeamBaller.positionType == CardPostionMini.M)
                {
                    posx = (Mathf.Min(36 - Mathf.Min(football.transform.position.z * way + 8, 36) * 0.4f + 2, 5) + Mathf.Max(Mathf.Min(football.transform.position.z * way + 8, 36), -7.5f)) * way;
                    otherTeamBaller.transform.position = new Vector3(otherTeamBaller.formationPosition.x, otherTeamBaller.formationPosition.y, posx);
                }
                else if (otherTeamBaller.positionType == CardPostionMini.B)
                {
                    posx = (Mathf.Min(41 - Mathf.Min(football.transform.position.z * way + 30, 41) * 0.4f + 2, 5) + Mathf.Max(Mathf.Min(football.transform.position.z * way + 30, 41), 7.5f)) * way;
                    otherTeamBaller.transform.position = new Vector3(otherTeamBaller.formationPosition.x, otherTeamBaller.formationPosition.y, posx);
                }
                posx = 0;
                otherTeamBaller.TurnToAtOnce(football.transform.position);
            }
        }


        // The wall ballers still have body colliders off and stay frozen when returned.
        return WallBallers;
    }
    #endregion


    //犯规 ----- > 玩家犯规

    public void foul(Baller tfoulBaller, Baller tInvadedBaller, bool isCheckYellowCard = true, bool isMustYellowCard = false)
    {
        // Public entry point; yellow-card checking is on by default and a forced card is off.
        doFoul(tfoulBaller, tInvadedBaller, isCheckYellowCard, isMustYellowCard);
    }



    private void doFoul(Baller tfoulBaller, Baller tInvadedBaller, bool isCheckYellowCard, bool isMustYellowCard)
    {
        // No foul is taken during half time or a timeout, while a foul is already being handled,
        // or around a goal; a null fouler is ignored.
        if (matchState == MatchState.HalfTime || matchState == MatchState.Timeout) { return; }
        if (matchState == MatchState.Fouls || matchState == MatchState.Fouling) { return; }

        if (matchState == MatchState.AfterGoal || matchState == MatchState.Goal || matchState == MatchState.Celebrate) return;
        if (tfoulBaller == null){ return; }

        foulBaller = tfoulBaller;
        // Range(0,100) returns 0 to 99, so "> 50" gives a card 49 times in 100 when checking is
        // on; isMustYellowCard forces one regardless.
        if ((isCheckYellowCard && UnityEngine.Random.Range(0, 100) > 50) || isMustYellowCard)
        {
            foulBaller.team.addYellowCard(foulBaller);
        }
        invadedBaller = tInvadedBaller;
        // The foul spot is the fouled baller's position, or the fouler's when nobody was fouled,
        // flattened to y = 0.
        if (invadedBaller == null)
        {
            foulPlace = foulBaller.transform.position;
        }
        else
        {
            foulPlace = invadedBaller.transform.position;
        }
        foulPlace = new Vector3(foulPlace.x, 0, foulPlace.z);

        // Setting Fouls makes further calls to doFoul and outBottom return early until the state
        // changes.
        matchState = MatchState.Fouls;

        // The card UI is shown only for a card not yet displayed and only when showYellowCard is
        // enabled.
        if (foulBaller.team.isHasYellowCardAndNotShow(foulBaller) && GM.current.showYellowCard)
        {
            CMM.current.ui.show<YellowCard>();
        }

        // Foul commentary ("_35foul" plus 1 to 3) is skipped only while the offside clip is still
        // playing.
        if ((!CMM.current.commentary.isPlaying || !CMM.current.oldCommentaryName.Equals("_25offside")))
        {
            CMM.current.playCommentary("_35foul" + UnityEngine.Random.Range(1, 4).ToString(), 1);
        }

        // 特殊处理杯赛引导
        if (current.yongCupGuideState && current.playMode == PlayMode.HalfAutoPlay)
        {
            // During the cup guide in half-auto play, a teamA foul at the right guide step stops
            // time (scale 0) and shows guide 612.
            if (GM.current.playerClub.cupYoung == 1 && foulBaller.team == current.teamA &&
                GM.current.playerClub.needGuide(611) && !GM.current.playerClub.needGuide(612))
            {
                current.setTimeScale(0);
                CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 612 });
            }
        }

    }
    #region Out
    //出边线
    public void outSide()
    {
        // A ball out during half time or a timeout just returns the match to Normal; either debug
        // hook, when set, also resets to Normal and takes over.
        if (matchState == MatchState.HalfTime || matchState == MatchState.Timeout) { current.matchState = MatchState.Normal; return; }
        if (null != DEBUG_OUTSIDE_OR_GOAL)
        {
            current.matchState = MatchState.Normal;
            DEBUG_OUTSIDE_OR_GOAL();
            return;
        }
        if (null != DEBUG_OUTSIDE)
        {
            current.matchState = MatchState.Normal;
            DEBUG_OUTSIDE();
            return;
        }
        football.outSidePoint = football.transform.position;
        football.outSidePoint.y = 0;
        // The throw-in point is snapped just beyond the touchline on the side the ball crossed:
        // width 68 gives x = plus or minus 34.5 (x of 0 counts as positive).
        football.outSidePoint.x = (GM.current.field.Width * 0.5f + 0.5f) * Mathf.Sign(football.outSidePoint.x);
        matchState = MatchState.LineHandBall;
        // preHoldingBaller falls back to lastHoldingBaller, and that baller is recorded as the one
        // who put the ball out.
        if (null == preHoldingBaller) preHoldingBaller = lastHoldingBaller;

        lastOutSideBaller = preHoldingBaller;
    }

    //出底线
    public void outBottom()
    {
        // Unlike outSide, a bottom-line out is ignored entirely while a foul is being handled.
        if (matchState == MatchState.Fouls || matchState == MatchState.Fouling) { return; }
        if (matchState == MatchState.HalfTime || matchState == MatchState.Timeout) { current.matchState = MatchState.Normal; return; }
        if (null != DEBUG_OUTSIDE_OR_GOAL)
        {
            current.matchState = MatchState.Normal;
            DEBUG_OUTSIDE_OR_GOAL();
            return;
        }
        if (null != DEBUG_OUTSIDE)
        {
            current.matchState = MatchState.Normal;
            DEBUG_OUTSIDE();
            return;
        }
        if (null == preHoldingBaller) preHoldingBaller = lastHoldingBaller;
        // Cases: outVector3.z > 0 with a left-to-right toucher, or z at most 0 with right-to-left,
        // gives a GoalKick by the other team's keeper. The other two combinations give a
        // CornerKick with lastHoldingBaller left as preHoldingBaller.
        if (football.outVector3.z > 0)
        {
            //是攻击方
            if (preHoldingBaller.team.directionOfAttack == DirectionOfAttack.FromLeftToRight)
            {
                lastHoldingBaller = preHoldingBaller.theOtherTeam.GKBaller;
                football.setColliderEnabled(true);
                matchState = MatchState.GoalKick;
            }
            else
            {
                lastHoldingBaller = preHoldingBaller;
                football.setColliderEnabled(true);
                matchState = MatchState.CornerKick;
            }
        }
        else
        {
            //是最后接球方
            if (preHoldingBaller.team.directionOfAttack == DirectionOfAttack.FromLeftToRight)
            {
                lastHoldingBaller = preHoldingBaller;
                football.setColliderEnabled(true);
                matchState = MatchState.CornerKick;
            }
            else
            {
                lastHoldingBaller = preHoldingBaller.theOtherTeam.GKBaller;
                football.setColliderEnabled(true);
                matchState = MatchState.GoalKick;
            }
        }
    }

    #endregion
    #region Goal
    /// <summary>
    /// Waits the given number of seconds, then moves the match to AfterGoal.
    /// </summary>
    IEnumerator afterToBeScored(float delay)
	{
		yield return new WaitForSeconds(delay);
		matchState = MatchState.AfterGoal;
	}
    void playGoalCommentary(Baller baller)
    {
        // Chooses a goal clip from the scorer's team, the score and the shootInGoalAreaNumber
        // difference. Range(1,3) picks suffix 1 or 2, and Range(1,4) picks 1 to 3. For teamA,
        // being out-shot by more than 2 wins over every other case.
        Baller goldenBoyBaller = baller;
        if (current.teamA == goldenBoyBaller.team)
        {
            if (goldenBoyBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber - goldenBoyBaller.team.teamStatisticData.shootInGoalAreaNumber > 2)
            {
                CMM.current.playCommentary(CommentaryAudioNames.AudioName._48___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
            }
            else if (current.teamA.score - current.teamB.score == 1 && current.teamB.score > 0)
            {
                if (goldenBoyBaller.team.teamStatisticData.shootInGoalAreaNumber - goldenBoyBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber > 0 && goldenBoyBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber > 0)
                {
                    CMM.current.playCommentary(CommentaryAudioNames.AudioName._47___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
                }
                else if (goldenBoyBaller.team.teamStatisticData.shootInGoalAreaNumber == goldenBoyBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber && goldenBoyBaller.team.teamStatisticData.shootInGoalAreaNumber > 0)
                {
                    CMM.current.playCommentary(CommentaryAudioNames.AudioName._46___, 1);
                }
                else if (goldenBoyBaller.statisticData.goalCount == 2)
                {
                    CMM.current.playCommentary(CommentaryAudioNames.AudioName._42___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
                }
                else if (goldenBoyBaller.statisticData.goalCount == 3)
                {
                    CMM.current.playCommentary(CommentaryAudioNames.AudioName._43___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
                }
                else if (goldenBoyBaller.statisticData.goalCount > 3 || goldenBoyBaller.team.teamStatisticData.shootInGoalAreaNumber - goldenBoyBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber > 2)
                {
                    // Range(0,101) < 50 chooses _44 in 50 of 101 draws and _45 otherwise.
                    if (UnityEngine.Random.Range(0, 101) < 50)
                    {
                        CMM.current.playCommentary(CommentaryAudioNames.AudioName._44___ + UnityEngine.Random.Range(1, 4).ToString(), 1);
                    }
                    else
                    {
                        CMM.current.playCommentary(CommentaryAudioNames.AudioName._45___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
                    }
                }
                else
                {
                    CMM.current.playCommentary("_41goal" + UnityEngine.Random.Range(1, 3).ToString(), 1);
                }
            }
            else
            {
                if (goldenBoyBaller.team.teamStatisticData.shootInGoalAreaNumber == goldenBoyBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber && goldenBoyBaller.team.teamStatisticData.shootInGoalAreaNumber > 0)
                {
                    CMM.current.playCommentary(CommentaryAudioNames.AudioName._46___, 1);
                }
                else if (goldenBoyBaller.statisticData.goalCount == 2)
                {
                    CMM.current.playCommentary(CommentaryAudioNames.AudioName._42___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
                }
                else if (goldenBoyBaller.statisticData.goalCount == 3)
                {
                    CMM.current.playCommentary(CommentaryAudioNames.AudioName._43___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
                }
                else if (goldenBoyBaller.statisticData.goalCount > 3 || goldenBoyBaller.team.teamStatisticData.shootInGoalAreaNumber - goldenBoyBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber > 2)
                {
                    if (UnityEngine.Random.Range(0, 101) < 50)
                    {
                        CMM.current.playCommentary(CommentaryAudioNames.AudioName._44___ + UnityEngine.Random.Range(1, 4).ToString(), 1);
                    }
                    else
                    {
                        CMM.current.playCommentary(CommentaryAudioNames.AudioName._45___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
                    }
                }
                else
                {
                    CMM.current.playCommentary("_41goal" + UnityEngine.Random.Range(1, 3).ToString(), 1);
                }
            }
        }
        else if (current.teamB == goldenBoyBaller.team)
        {
            // A teamB scorer uses its own chain: _49 on equal non-zero shot counts, then
            // goal-count clips, then the plain "_41goal".
            if (goldenBoyBaller.team.teamStatisticData.shootInGoalAreaNumber == goldenBoyBaller.theOtherTeam.teamStatisticData.shootInGoalAreaNumber && goldenBoyBaller.team.teamStatisticData.shootInGoalAreaNumber > 0)
            {
                CMM.current.playCommentary(CommentaryAudioNames.AudioName._49___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
            }
            else if (goldenBoyBaller.statisticData.goalCount == 2)
            {
                CMM.current.playCommentary(CommentaryAudioNames.AudioName._42___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
            }
            else if (goldenBoyBaller.statisticData.goalCount == 3)
            {
                CMM.current.playCommentary(CommentaryAudioNames.AudioName._43___ + UnityEngine.Random.Range(1, 3).ToString(), 1);
            }
            else if (goldenBoyBaller.statisticData.goalCount > 3)
            {
                CMM.current.playCommentary(CommentaryAudioNames.AudioName._44___ + UnityEngine.Random.Range(1, 4).ToString(), 1);
            }
            else
            {
                CMM.current.playCommentary("_41goal" + UnityEngine.Random.Range(1, 3).ToString(), 1);
            }
        }
    }

    //进球
    public void goal(Vector3 goalPosition)
    {
        // A zero position means "use the ball's position".
        if (goalPosition == Vector3.zero)
        {
            goalPosition = football.transform.position;
        }
        // The team whose goal lies on the ball's side of z = 0 conceded, so the other becomes
        // lastGoalTeam; if neither sign matches, the previous lastGoalTeam stays.
        int teamAGoalSign = (int)(teamA.goalmouthCenterPoint.z / Mathf.Abs(teamA.goalmouthCenterPoint.z));
        int teamBGoalSign = (int)(teamB.goalmouthCenterPoint.z / Mathf.Abs(teamB.goalmouthCenterPoint.z));
        int ballSign = (int)(football.transform.position.z / Mathf.Abs(football.transform.position.z));
        if (teamAGoalSign == ballSign)
        {
            lastGoalTeam = teamB;//那么B队进攻，A队是被进球的队伍
        }
        if (teamBGoalSign == ballSign)
        {
            lastGoalTeam = teamA;
        }

        // lastGoalTeam.GKBaller.theOtherTeam.GKBaller is the conceding keeper; its passive skill
        // and later its blood recovery are triggered.
        lastGoalTeam.GKBaller.theOtherTeam.GKBaller.tryInvokingPassiveSkill("GoalKeeperImproveAbilityAfterGoalAICondition");

        // Credit: a last holder on the scoring team becomes the scorer. A last holder on the other
        // team clears the credit, except when that holder is their keeper; then lastShootBaller is
        // kept.
        if (null != preHoldingBaller && lastShootBaller != preHoldingBaller)
		{
			if (preHoldingBaller.team == lastGoalTeam)
			{
				lastShootBaller = preHoldingBaller;
			}
			else
			{
				//守门员不算
				if (preHoldingBaller != preHoldingBaller.team.GKBaller)
				{
					lastShootBaller = null;
				}
			}
		}
        // Each goal advances the mood index table, so the getRandomIndex values shift.
        resetRandomIndex();
        matchState = MatchState.Goal;
        lastGoalTeam.data.clearShootFactor();

        lastGoalTeam.score++;
        lastGoalTeam.GKBaller.theOtherTeam.GKBaller.goalKeeperARecoverryBlood(lastGoalTeam.GKBaller.theOtherTeam.GKBaller);
        if (null != lastShootBaller)
        {
            lastShootBaller.statisticData.goalCount++;
            playGoalCommentary(lastShootBaller);
        }
        // A teamA scorer gets the goal effect (created once, then reused and brought to front),
        // and play continues after 2 seconds; other goals continue at once.
        if (lastShootBaller != null && lastShootBaller.team == teamA)
        {
            if (goal_FX == null)
            {
                goal_FX = CMM.current.ui.show<Goal_FX>();
            }
            else
            {
                goal_FX.transform.SetAsLastSibling();
                goal_FX.gameObject.SetActive(true);
            }

            transform.runAction(new CCSequence(
            new CCDelayTime(2),
            new CCCallFunc(()=>
            {
                goal_FX.gameObject.SetActive(false);
                // In a Topspeed match a lead of 3 or more, e.g. 3-0, skips the restart in this
                // callback.
                if (currentMatchType != MatchType.Topspeed || current.teamA.score - current.teamB.score < 3)
                {
                    if (GM.current.playerClub != null && GM.current.playerClub.isDownPassCenterGame)
                    {
                        GM.current.playerClub.closeGuide(20011);
                        matchState = MatchState.TrainGameDownPassCenter;
                    }
                    else if (GM.current.playerClub != null && GM.current.playerClub.isLongPassBallGame)
                    {
                        GM.current.playerClub.closeGuide(20111);
                        matchState = MatchState.TrainLongPassBall;
                    }
                    else
                    {
                        StartCoroutine(kickOffAfterGoal());
                    }
                }
            })
            ));
        }
        else
        {
            if (GM.current.playerClub != null && GM.current.playerClub.isDownPassCenterGame)
            {
                matchState = MatchState.TrainGameDownPassCenter;
                GM.current.playerClub.closeGuide(20015);
            }
            else if (GM.current.playerClub != null && GM.current.playerClub.isLongPassBallGame)
            {
                matchState = MatchState.TrainLongPassBall;
                GM.current.playerClub.closeGuide(20113);
            }
            else
            {
                StartCoroutine(kickOffAfterGoal());
            }
        }
	}

    IEnumerator kickOffAfterGoal()
    {
        // Polls each frame until ActionScriptManager has nothing queued, then kicks off for the
        // team that conceded.
        while (ActionScriptManager.hasNext())
        {
            yield return null;
        }
        StartCoroutine(kickOff(lastGoalTeam == teamA ? teamB : teamA));
    }

    public void resetRandomIndex()
    {
        // Each entry cycles through 0 to 10: 10 becomes 11 and wraps to 0.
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
        // Indices of 11 or more read entry 0.
        if (index >= 11)
        {
            index = 0;
        }
        return randoMoodIndex[index];
    }

    public void resetChestingRandomIndex()
    {
        // Draws 1 or 2, as the int upper bound of Range is exclusive.
        chestingRandomIndex = UnityEngine.Random.Range(1, 3);
    }
    public int getChestingRandomIndex()
    {
        return chestingRandomIndex;
    }
    #endregion
}
