using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public partial class CoreGameManager : MonoBehaviour,ICCFixedUpdateDispatcher
{
    /// <summary>
    /// 重置球员和球的位置，以及做开球前的准备
    /// </summary>
    private void resetBallersAndBall(Team kickOffTeam)
    {
        football.setColliderEnabled(true);
        football.resetRigidbodyVelocity();

        // Slot 0's ball avatar is hidden for both teams so that only the real ball is visible from
        // the restart onwards.
        if(teamA.ballers[0].footballAvatar_.gameObject.activeSelf)
        {
            teamA.ballers[0].hideFootballAvatar();
        }
        if (teamB.ballers[0].footballAvatar_.gameObject.activeSelf)
        {
            teamB.ballers[0].hideFootballAvatar();
        }
        
        // The ball goes to the centre spot. The 0.11 height keeps it resting just above the pitch.
        football.transform.position = new Vector3(0, 0.11f, 0);

        if (refereeBaller != null)
        {
            refereeBaller.resetPosition(kickOffTeam);
        }

        //开球阵形
        teamA.displayKickOffFormation(kickOffTeam == teamA);
        // Both teams are always called. The flag tells each one whether it is the kicking side, so
        // exactly one side gets the kick-off formation.
        teamB.displayKickOffFormation(kickOffTeam == teamB);
        
        //开球两个球员的位置
        if (kickOffTeam == teamA) 
        {
            //A开球
            teamA.ballers[9].transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            // Slot 9 stands 0.6 left of centre and faces +X, toward the ball at the origin. Slot
            // 10 stands 1.2 to the right and faces back toward it. Both teams use the same pair of
            // slots.
            teamA.ballers[9].transform.position = -Vector3.right * 0.6f;

            teamA.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
            teamA.ballers[10].transform.position = Vector3.right * 1.2f;

            // The slot 9 player counts as the holder, so the defending side below and the PVP
            // indices are worked out from this player.
            lastHoldingBaller = teamA.ballers[9];

            // The ball collider stays off until the kick itself, so neither player can touch the
            // ball during the countdown.
            football.setColliderEnabled(false);
        }
        else 
        {
            //B开球
            teamB.ballers[9].transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            teamB.ballers[9].transform.position = -Vector3.right * 0.6f;
            
            teamB.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
            teamB.ballers[10].transform.position = Vector3.right* 1.2f;

            lastHoldingBaller = teamB.ballers[9];

            football.setColliderEnabled(false);
        }

        // The defender is reselected on the side that does not hold the ball, which means
        // lastHoldingBaller must already be set.
        lastHoldingBaller.theOtherTeam.reselectDefinder(false);
        if (switchCameras != null) {
            this.switchCameras.correctCurrentCamera();
        }

        // Background music stops and effects go to full volume so the long whistle can be heard
        // clearly.
        CMM.current.backgroudMusic.Stop();
        CMM.current.soundEffect.volume = 1f;
        
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");

        if (GM.current.playerClub.pvpState == "runasserver")
        {
            // Indices run over both teams as 0 to 21. Team B's holder is offset by 11, and the
            // defender is offset when the holder is on team A. For example, team B slot 9 becomes
            // 20.
            int holderIndex, defenderIndex;
            holderIndex = lastHoldingBaller.index;
            if (lastHoldingBaller.team == this.teamB)
                holderIndex += 11;

            defenderIndex = lastHoldingBaller.lastDefenseBaller.index;
            if (lastHoldingBaller.team == this.teamA)
                defenderIndex += 11;
        }
    }
    //服务器开球
    public void pvpdokickoff()
    {
        // The kicking team comes from the PVP state, not from local logic, so both ends kick off
        // with the same side.
        StartCoroutine(kickOff(GM.current.playerClub.pvp_kickoffteam));
    }

#if false // lesser copy of kickOff: the built one is in CoreGameManager.KickOffAndLongPassDrill.cs
    /// <summary>
    /// 开球的顺序如下： 
    /// 1：重置球员和球的位置，以及做开球前的准备
    /// 2：读秒3,2,1
    /// 3：开球
    /// 4：主罚球队形开始移动
    /// </summary>
    private IEnumerator kickOff(Team kickOffTeam)
    {
        //重置球员位置
        this.resetBallersAndBall(kickOffTeam);

        // The state is set before the position coroutines run, so other systems already see a
        // kick-off while players are still walking back.
        matchState = MatchState.KickOff;

        //teamA的球员位置重置
        yield return StartCoroutine(teamA.resetBallerPosition());
        //标记当前team的开球在守方的球员
        teamA.reselectDefinder(kickOffTeam == teamB);

        //teamB的球员位置重置
        yield return StartCoroutine(teamB.resetBallerPosition());
        //标记当前team的开球在守方的球员
        teamB.reselectDefinder(kickOffTeam == teamA);

        //3,2,1 倒计时
        yield return StartCoroutine(TimeCounterGroup.current.showTimeAndStopTime());

        //主罚球员开球
        this.football.kickoff(kickOffTeam, GM.current.playerClub.pvpState == "runasserver");

        //启动主罚队的跑动
        kickOffTeam.attakingBallKickoff();
    }
#endif

    /// <summary>
    /// This is a thin wrapper so callers need no coroutine of their own. The break ends with the
    /// second half's kick-off by team B (secondHalfStart).
    /// </summary>
    private void halfTime()
    {
        StartCoroutine(secondHalfStart());
    }

    private IEnumerator realHalfTime()
    {
        // The ball collider stays off through the break so no contact can happen while play is
        // stopped.
        this.football.setColliderEnabled(false);
        
        yield return new WaitForSeconds(1f);

        // When running as a server there are no cameras or UI to update, so only the state change
        // at the end applies.
        if (GM.current.playerClub.pvpState != "runasserver")
        {
            if (this.switchCameras != null)
            {
                this.switchCameras.correctCurrentCamera();
                this.switchCameras.setSmoothTime();
            }

            // Each summary line gets one second. With three lines the break lasts 3 seconds.
            int secondsPerLine = 1;

            string halfTimeText = CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Talk_Front_Half");
            Team firstTeam = this.teamA;

            string firstName = firstTeam.TeamName.name;
            int firstLastScored;
            // The stored per-half values are read first and then set to zero, so the second half's
            // figures start from nothing.
            int firstScored = firstLastScored = firstTeam.TeamName.LastScored;
            firstTeam.TeamName.LastScored = 0;
            int firstLastCount;
            int firstCount = firstLastCount = firstTeam.TeamName.Count;
            firstTeam.TeamName.Count = 0;
            halfTimeText = halfTimeText.Replace("[0]", firstName).Replace("[1]", firstScored + "");
            /////////////
            Team secondTeam = this.teamB;

            string secondName = secondTeam.TeamName.name;
            int secondLastScored;
            int secondScored = secondLastScored = secondTeam.TeamName.LastScored;
            secondTeam.TeamName.LastScored = 0;
            int secondLastCount;
            int secondCount = secondLastCount = secondTeam.TeamName.Count;
            secondTeam.TeamName.Count = 0;
            halfTimeText = halfTimeText.Replace("[2]", secondName).Replace("[3]", secondScored + "");

            string[] lines = new string[]
            {
                CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Talk_Rundata_Ball"),
                (firstCount +
                CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Talk_Rundata_Ball1")),
                (secondCount +
                CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Talk_rundata_Ball2"))
            };

            HUD.current.writeDesText(halfTimeText, lines);

            // The wait is tied to the number of lines, so adding a line lengthens the break on its
            // own.
            yield return new WaitForSeconds(secondsPerLine * lines.Length);

            // Substitute status is reset before the field is mirrored, so the second half starts
            // with fresh substitution state.
            GM.current.resetTeamSubstituteStatus();

            // timeState must be SecondHalf before the call below, because modifyTeamFieldDatas
            // only acts on that value.
            this.timeState = MatchTimeState.SecondHalf;
            this.modifyTeamFieldDatas(this.timeState);

            HUD.current.setActiveStatusBar(currentMatchType != MatchType.GuildWorldBoss);

            VideoController.current.ShowTile(currentMatchType == MatchType.GuildWorldBoss);

            GM.current.getCurrentFormationData();
        }

        // Play resumes on every path, including the server path that skips the whole summary.
        matchState = MatchState.Normal;
    }

    /// <summary>
    /// 下半场把球队的相关数据全部修正，使之进攻方向反转
    /// </summary>
    private void modifyTeamFieldDatas(MatchTimeState timeState)
    {
        // Calling this with any other state does nothing, so a first-half call cannot mirror the
        // field by accident.
        if (timeState == MatchTimeState.SecondHalf)
        {
            //球队方向改变
            teamA.attackForward *= -1;
            // attackForward is a sign. Negating it once reverses each team's attack, and a second
            // call would reverse it back.
            teamB.attackForward *= -1;

            // Under "loseserver" the directions are set the other way round from every other mode,
            // so the two ends of a match can each see their own orientation.
            if(GM.current.playerClub.pvpState != "loseserver")
            {
                teamA.directionOfAttack = DirectionOfAttack.FromRightToLeft;
                teamB.directionOfAttack = DirectionOfAttack.FromLeftToRight;
            }
            else
            {
                teamA.directionOfAttack = DirectionOfAttack.FromLeftToRight;
                teamB.directionOfAttack = DirectionOfAttack.FromRightToLeft;
            }

            //两个队的球员
            Baller[] ballersOfTeamA = teamA.ballers;
            Baller[] ballersOfTeamB = teamB.ballers;

            //两个队的阵型
            FormationPosInfo[] positionsOfTeamA = GM.current.playerClub.teamDataA.lineup.formation.positions;
            FormationPosInfo[] positionsOfTeamB = GM.current.playerClub.teamDataB.lineup.formation.positions;

            // Each team is mirrored against its own formation data. The positions array is passed
            // along and is not read by the loop.
            modifyScope(ballersOfTeamA, positionsOfTeamA);
            modifyScope(ballersOfTeamB, positionsOfTeamB);

        }
    }

    /// <summary>
    /// Mirrors each player's movement area and formation spot through the pitch centre, which is a
    /// 180° turn about the origin.
    /// </summary>
    private void modifyScope(Baller[] ballers, FormationPosInfo[] positions)
    {
        for (int i = 0, length = ballers.Length; i < length; i++)
        {
            Baller baller = ballers[i];
            // Null slots are skipped, so an empty slot in the array does not stop the rest from
            // being mirrored.
            if (baller != null)
            {
                //修改活动范围

                Vector3 tempV3 = baller.scopeOfActivities.leftBottom;
                // The corners are swapped as they are negated so that leftBottom stays the smaller
                // corner. For example, leftBottom (-10,0,-20) and rightTop (5,0,10) become
                // leftBottom (-5,0,-10) and rightTop (10,0,20).
                baller.scopeOfActivities.leftBottom = baller.scopeOfActivities.rightTop * -1;
                baller.scopeOfActivities.rightTop = tempV3 * -1;

                // Every X and Y bound flips sign, in line with the point mirror above.
                baller.scopeOfActivities.X1 *= -1;
                baller.scopeOfActivities.X2 *= -1;
                baller.scopeOfActivities.X3 *= -1;
                baller.scopeOfActivities.X4 *= -1;

                baller.scopeOfActivities.Y1 *= -1;
                baller.scopeOfActivities.Y2 *= -1;
                baller.scopeOfActivities.Y3 *= -1;
                baller.scopeOfActivities.Y4 *= -1;

                // Both the dynamic and the base formation positions get the mirrored point. y is
                // forced to 0, so (3,0,-12) becomes (-3,0,12).
                baller.dynamicFormationPosition = baller.formationPosition = new Vector3(-baller.formationPosition.x, 0, -baller.formationPosition.z);
                // The table position is kept in step with the new formation point.
                baller.setTableFormationPosition(baller.formationPosition);
            }
        }
    }

    /// <summary>
    /// 修正现在两只球队的对象 主场--客场的攻击方向
    /// </summary>
    public void modifyTeamAttackDirection()
    {
        // Each team is first given its opposite label and direction, and then the two references
        // are swapped. After the swap, teamA refers to the object that was set up as "TeamB".
        teamA.modify("TeamA", teamAData, DirectionOfAttack.FromRightToLeft);
        teamB.modify("TeamB", teamBData, DirectionOfAttack.FromLeftToRight);
        Team temp = CoreGameManager.current.teamA;
        CoreGameManager.current.teamA = CoreGameManager.current.teamB;
        // The swap goes through the static current instance, so it changes the live manager's
        // references.
        CoreGameManager.current.teamB = temp;
    }

    /// <summary>
    /// This returns true only when the ball is in the same half as this manager's defended goal and
    /// one of the listed attacking situations applies.
    /// </summary>
    private bool isAttacking()
    {
        // Each value is reduced to its sign, +1 or -1, to tell which half of the pitch the goal
        // and the ball are in.
        int signOfDefensingGoalmouth = (int)(this.defensingGoalmouthCenterPoint.z / Mathf.Abs(this.defensingGoalmouthCenterPoint.z));
        int signOfFootball = (int)(CoreGameManager.current.football.transform.position.z / Mathf.Abs(CoreGameManager.current.football.transform.position.z));

        // A ball in the other half is never counted as an attack, whatever the match state is.
        if(signOfDefensingGoalmouth != signOfFootball)
        {
            return false;
        }

        if(this.matchState == MatchState.CornerKick || this.matchState == MatchState.CornerKickNext)
        {
            return true;
        }

        if (this.matchState == MatchState.FreeKick)
        {
            return true;
        }

        if (this.matchState == MatchState.Fouls || this.matchState == MatchState.Fouling)
        {
            return true;
        }

        if (this.matchState == MatchState.PenaltyKick)
        {
            return true;
        }

        if (this.matchState == MatchState.LineHandBall)
        {
            return true;
        }

        if(this.matchState == MatchState.GoalKick)
        {
            return true;
        }

        if (this.football.shootStarting)
        {
            return true;
        }

        if (CoreGameManager.current.isFlying())
        {
            return true;
        }

        // In open play this counts as an attack only if the same team keeps attacking, or if the
        // goalkeeper held the ball last.
        if(this.matchState == MatchState.Normal)
        {
            if (this.lastAttackingTeam == this.currentAttackingTeam)
            {
                return true;
            }

            if (this.lastHoldingBaller != null && this.lastHoldingBaller.positionType == CardPostionMini.GK)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// This jumps straight to the end of the match and runs the normal full-time flow.
    /// </summary>
    public void skipTimeOut()
    {
        this.timeState = MatchTimeState.MatchEnd;
        this.matchState = MatchState.Timeout;
        this.timeOut();
    }

    public void timeOut()
    {
        StartCoroutine(setEndGuideRoutine());
    }

    /// <summary>
    /// Full time runs in this order: show the stats, wait, sync results or grant energy, wait for
    /// pending skill data, open the result screen for the mode, and then hold until post-match
    /// state is settled.
    /// </summary>
    private IEnumerator realTimeOut()
    {
        //延迟一点时间，是球员视角快速转到进球球员的身上
        yield return new WaitForSeconds(1f);

        // Each of the six lines gets 3 seconds, so the summary stays up for 18 seconds.
        int counter = 3;
        int length = 6;

        string[] texts = new string[length];
        string currentLanguage = CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Talk_Rundata_DeadRank");
        texts[0] = currentLanguage.Replace("[0]", this.teamA.TeamName.name).Replace("[1]", this.teamB.TeamName.name);

        Team teamA = this.teamA;

        string otherteamAttack = this.teamA.TeamName.name;
        string otherteamDenfen = this.teamB.TeamName.name;

        currentLanguage = CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Talk_Match_DeadRank1");
        currentLanguage = currentLanguage.Replace("[0]", otherteamAttack).Replace("[1]", teamA.TeamName.BallPossessionNumber + "")
                          .Replace("[2]", teamB.TeamName.BallPossessionNumber + "");
        texts[1] = currentLanguage;
        currentLanguage = CurrentLanguageLoader.getCurrentLanguageLoader().getTextFormat("Ui_Talk_Match_DeadRank2",
                                        otherteamAttack, teamA.TeamName.Interception + "", otherteamDenfen,
                                        teamB.TeamName.Interception + "");
        texts[2] = currentLanguage;

        otherteamAttack = this.teamA.TeamName.name;
        otherteamDenfen = this.teamB.TeamName.name;
        currentLanguage = CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Talk_Match_DeadRank3");
        currentLanguage = currentLanguage.Replace("[0]", otherteamAttack).Replace("[1]", teamA.TeamName.MissedShotsCount + "")
                          .Replace("[2]", teamB.TeamName.MissedShotsCount + "");
        texts[3] = currentLanguage;

        currentLanguage = CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Talk_Match_DeadRank4");
        currentLanguage = currentLanguage.Replace("[0]", otherteamAttack).Replace("[1]", teamA.TeamName.FoulStatistics + "").Replace("[2]", otherteamDenfen).Replace("[3]", teamB.TeamName.FoulStatistics + "");
        texts[4] = currentLanguage;

        currentLanguage = CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Talk_Match_DeadRank5");
        currentLanguage = currentLanguage.Replace("[0]", otherteamAttack).Replace("[1]", teamA.TeamName.SuccessPassing + "")
                          .Replace("[2]", otherteamDenfen).Replace("[3]", teamB.TeamName.SuccessPassing + "");
        texts[5] = currentLanguage;

        // The last stat line is also used as the header text.
        HUD.current.writeDesText(string.Format(currentLanguage), texts);

        yield return new WaitForSeconds(counter * length);

        // The server path waits here every frame until the match result has arrived.
        if (GM.current.playerClub.pvpState == "runasserver")
        {
            GM.current.playerClub.run_asserver_matchResult();
            while (GM.current.playerClub.runmatchresult == null)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        else
            GM.current.PlayerMatchInfo.addEnergy(GameCommon.GLOBAL.energytype.MATCH);

        yield return new WaitForEndOfFrame();

        if (GM.current.playerClub.state.prettygirl != null
            && GM.current.playerClub.state.prettygirl.outPut == GameCommon.GLOBAL.match_type.match.ToString())
        {
        }
        else
        {
            // In league matches with an open transfer state, the flow waits for skill data and
            // then clears that state so it does not carry over into the next match.
            if (GM.current.playerClub.state.transferOpenfire != null && currentMatchType == MatchType.League)
            {
                while (GM.current.playerClub.run_asserver_skilltwist == null)
                {
                    yield return new WaitForEndOfFrame();
                }
                GM.current.playerClub.state.transferOpenfire = null;
            }
            else
            {
                // In other cases the wait happens only if a skill change is pending.
                if (GM.current.playerClub.state.playerSkillTwist != null)
                {
                    while (GM.current.playerClub.run_asserver_skilltwist == null)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
            }
        }

        if (currentMatchType == MatchType.PVP)
        {
            // In PVP the reward panel is shown only after the final turn and is hidden otherwise.
            if (GM.current.playerClub.run_match_turn == GameCommon.GLOBAL.PVP_TURN_COUNT)
                CMM.current.ui.show<CenterUi_MainPlayerRewardPanel_>().showPanel();
            else
                CMM.current.ui.show<CenterUi_MainPlayerRewardPanel_>().hidePanel();
        }
        else if (currentMatchType != MatchType.PVP)
        {
            // The first mode that matches wins. Order matters where one mode's checks could
            // overlap with another's.
            if (currentMatchType == MatchType.Carrer)
            {
                this.StartCoroutine(popListCarrarResultPanel());
            }
            else if (currentMatchType == MatchType.Topspeed)
            {
                this.StartCoroutine(popListTopspeedResultPanel());
            }
            else if (currentMatchType == MatchType.YoungCup)
            {
                this.StartCoroutine(popListYoungCupResultPanel());
            }
            else if (currentMatchType == MatchType.League)
            {
                this.StartCoroutine(popListLeagueResultPanel());
            }
            else if (currentMatchType == MatchType.Qualifying)
            {
                this.StartCoroutine(popListQualifyingResultPanel());
            }
            else if (currentMatchType == MatchType.Pata)
            {
                this.StartCoroutine(popListPataResultPanel());
            }
            else if (currentMatchType == MatchType.CupRacePreliminary)
            {
                this.StartCoroutine(popListCupMatchResultPanel());
            }
            else if (currentMatchType == MatchType.GuildCupRacePreliminary)
            {
                this.StartCoroutine(popListCupMatchGuildResultPanel());
            }
            else if (currentMatchType == MatchType.GuildCupRaceRound)
            {
                this.StartCoroutine(popListCupMatchGuildGropResultPanel());
            }
            else if (currentMatchType == MatchType.PKMatch)
            {
                this.StartCoroutine(PKMatchResultPanel());
            }
            else if (currentMatchType == MatchType.GuildWorldBoss)
            {
                // The play count goes up before the result panel opens.
                GM.current.playerClub.state.ladderTournamentPlayCount++;
                this.StartCoroutine(GuildWorldBossResultPanel());
            }
            else if (currentMatchType == MatchType.Arena)
            {
                this.StartCoroutine(popListArenaResultPanel());
            }
            else if (currentMatchType == MatchType.LadderTournament)
            {
                this.StartCoroutine(popListLadderTournamentResultPanel());
            }
            else if (currentMatchType == MatchType.Tactician)
            {
                this.StartCoroutine(popListTacticianResultPanel());
            }
            else if (currentMatchType == MatchType.GuildBattle)
            {
                this.StartCoroutine(popListGuildBattleResultPanel());
            }
        }


        // This loop holds the coroutine open until the post-match state allows it to end. Youth
        // cup always ends at once.
        if (GM.current.playerClub.pvpState != "runasserver")
        {
            while (true)
            {
                if (currentMatchType == MatchType.YoungCup)
                {
                    break;
                }

                if ((GM.current.playerClub.state.playerUpgrade != null && !GM.current.playerClub.state.playerUpgrade.isAllCell)
                    || (GM.current.playerClub.state.clubUpgrade != null)
                    || (GM.current.playerClub.state.playerSkillTwist != null)
                    || (GM.current.playerClub.state.clubLevelUp) || (GM.current.playerClub.state.clubStadiumLevelUp))
                {
                    if ((GM.current.playerClub.state.playerUpgrade != null && !GM.current.playerClub.state.playerUpgrade.isAllCell)
                        || (GM.current.playerClub.state.clubUpgrade != null)
                        || (GM.current.playerClub.state.playerSkillTwist != null)
                        || (GM.current.playerClub.state.clubLevelUp) || (GM.current.playerClub.state.clubStadiumLevelUp))
                    {
                    }
                    else
                    {
                        break;
                    }
                }
                else if (GM.current.playerClub.state.playerUpgrade != null && GM.current.playerClub.state.playerUpgrade.isAllCell && !floatRefreshResult)
                {
                    // When every upgrade cell is done and no refresh is pending, a screen touch is
                    // requested before the loop ends.
                    GM.current.playerClub.state.touchScreen = true;
                    break;
                }

                // The conditions are checked again once per frame.
                yield return null;
            }
        }
    }

    /// <summary>
    /// Tactician matches use their own skill-list flow. All other modes use the lineup ball's
    /// skills.
    /// </summary>
    public void SetLineupNewTacticsAttack()
    {
        if (currentMatchType == MatchType.Tactician)
        {
            StartCoroutine(setTacticianLineupNewTacticsAttackId());
        }
        else
        {
            StartCoroutine(SetLineupNewTacticsAttackId());
        }
    }

    /// <summary>
    /// This applies the next timed tactic buff to team A. The buff sits on team A's goalkeeper and
    /// is removed when its life runs out.
    /// </summary>
    public IEnumerator SetLineupNewTacticsAttackId()
    {

        Ball ball = GM.current.playerClub.teamDataA.BallCards;
        if (ball != null)
        {
            int skipTime = 0;
            // Finds the first of three skill slots with trigger type 2. If that is slot 0, or
            // there is none, skipTime stays 0 and no new buff id is picked.
            for (int i = 0; i < 3; i++)
            {
                if (ball.Skills[i] != null && ball.Skills[i].triggerType == 2)
                {
                    skipTime = i;
                    break;
                }
            }
            if (skipTime > 0)
            {
                // The slot just before the trigger slot supplies both the time check and the skill
                // id. A trigger found at index 2 reads slot 1.
                if (GM.current.playerClub.teamDataA.newTacticsSkillTime[skipTime - 1] > 0)
                {
                    int skillid = int.Parse(ball.Skills[skipTime - 1].skillValue);
                    int buffId = 0;
                    foreach (var buff in GM.SkillCreator.SkillTable)
                    {
                        if (buff == null || skillid != buff.ID)
                        {
                            continue;
                        }
                        else
                        {
                            buffId = int.Parse(buff.add_buff);
                            break;
                        }
                    }
                    // The buff id is the ball's scene-effect offset plus the table's add_buff
                    // value. For example, 100 + 7 gives 107.
                    GM.current.playerClub.teamDataA.newTacticsBuffId = ball.sceneEffectId + buffId;
                }
            }
        }

        // newTacticsNum is 1-based, so it must be at least 1 here. It moves on to the next tactic
        // straight after being read.
        int skiptime = GM.current.playerClub.teamDataA.newTacticsSkillTime[GM.current.playerClub.teamDataA.newTacticsNum - 1];
        GM.current.playerClub.teamDataA.newTacticsCurrentSkillTimer = skiptime;
        GM.current.playerClub.teamDataA.newTacticsNum++;
        if (GM.current.playerClub.teamDataA.currentNewTacticsBuff != null)
        {
            // Any buff from an earlier tactic is removed before a new one is added, so two tactic
            // buffs never stack.
            GM.current.playerClub.teamDataA.currentNewTacticsBuff.removeFromOwner();
        }

        int skillvalue = 0;
        if (GM.current.playerClub.teamDataA.newTacticsBuffId != 0)
        {
            foreach (var buff in GM.SkillCreator.skillBuffTable)
            {
                if (buff == null || GM.current.playerClub.teamDataA.newTacticsBuffId != buff.ID)
                {
                    continue;
                }
                else
                {
                    if (int.Parse(buff.life) != 0)
                    {
                        // life is in milliseconds and is only used when it is non-zero. A
                        // zero-life entry keeps the tactic's own time.
                        skiptime = int.Parse(buff.life);
                        skillvalue = int.Parse(buff.skill_value);
                        break;
                    }
                }
            }

            Baller ballerCardGK = teamA.GKBaller;
            // The logic id is made by joining digit strings, not by adding numbers. For example, a
            // logic value of 3 and buff id 107 give 3107.
            GM.current.playerClub.teamDataA.currentNewTacticsBuff = BUFFWrapper.Allocate(int.Parse(((int)TBUFFLOGICID.BUFF).ToString() + GM.current.playerClub.teamDataA.newTacticsBuffId.ToString()), (BUFFTARGETTYPE)11, ballerCardGK);

            GM.current.playerClub.teamDataA.currentNewTacticsBuff.tableParam0 = skillvalue;
            GM.current.playerClub.teamDataA.currentNewTacticsBuff.attachOwner(ballerCardGK);

            CoreGameManager.current.preAddBuffs(ballerCardGK, null, GM.current.playerClub.teamDataA.currentNewTacticsBuff, null);
            // The wait converts milliseconds to seconds, so 5000 becomes 5 seconds.
            yield return new WaitForSeconds(skiptime / 1000f);
            GM.current.playerClub.teamDataA.currentNewTacticsBuff.removeFromOwner();
        }
    }

    /// <summary>
    /// This is the tactician version. Every non-null skill of the current tactic adds a buff to
    /// team A's goalkeeper, and all of them come off together after one shared wait.
    /// </summary>
    public IEnumerator setTacticianLineupNewTacticsAttackId()
    {
        int skiptime = GM.current.playerClub.teamDataA.newTacticsSkillTime[GM.current.playerClub.teamDataA.newTacticsNum - 1];
        GM.current.playerClub.teamDataA.newTacticsCurrentSkillTimer = skiptime;

        int skillvalue = 0;
        if (GM.current.playerClub.teamDataA.newTacticsBuffId != 0)
        {
            if (TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].isTriggerBuff)
            {
                for (int i = 0; i < TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillInfo.skillId.Length; i++)
                {
                    if (TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillInfo.skillId[i] == null)
                    {
                        continue;
                    }
                    foreach (var buffTable in GM.SkillCreator.skillBuffTable)
                    {
                        if (buffTable == null || TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillInfo.skillId[i].ID != buffTable.ID)
                        {
                            continue;
                        }
                        else
                        {
                            if (int.Parse(buffTable.life) != 0)
                            {
                                // When several skills have a non-zero life, the last one found
                                // sets the shared wait.
                                skiptime = int.Parse(buffTable.life);
                                skillvalue = int.Parse(buffTable.skill_value);
                                break;
                            }
                        }
                    }
                    Baller ballerCardGK = teamA.GKBaller;
                    TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillBuffWrapper = BUFFWrapper.Allocate(int.Parse(((int)TBUFFLOGICID.BUFF).ToString() + TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillInfo.skillId[i].add_buff), (BUFFTARGETTYPE)11, ballerCardGK);

                    TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillBuffWrapper.tableParam0 = skillvalue;
                    TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillBuffWrapper.attachOwner(ballerCardGK);

                    CoreGameManager.current.preAddBuffs(ballerCardGK, null, TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillBuffWrapper, null);
                }
                yield return new WaitForSeconds(skiptime / 1000f);
                for (int i = 0; i < TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillInfo.skillId.Length; i++)
                {
                    if (TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillInfo.skillId[i] == null)
                    {
                        continue;
                    }
                    TeamData.currentTacticianData.tacticianSkillList[GM.current.playerClub.teamDataA.newTacticsNum - 1].skillBuffWrapper.removeFromOwner();
                }
            }
        }

        // The tactic index moves on only after the buffs expire, so during the wait it still
        // points at the active tactic.
        GM.current.playerClub.teamDataA.newTacticsNum++;
    }

    public void startPopListCarrarResultPanel()
    {
        StartCoroutine(getSaveCareerMatchDataRoutine());
    }

    /// <summary>
    /// 比赛被刷新(中断)的方式, read by showYW; None while the match runs normally.
    /// </summary>
    public RefreashMatchType generalButNotKickBall = RefreashMatchType.None;

    /// <summary>
    /// Set while the result screen is still refreshing, so realTimeOut does not ask for the
    /// closing touch yet.
    /// </summary>
    public bool floatRefreshResult;

    /// <summary>
    /// Waits a frame, then shows the end-of-match title that fits the refresh type. Any other type
    /// shows nothing.
    /// </summary>
    public IEnumerator showYW()
    {
        yield return new WaitForEndOfFrame();
        if (generalButNotKickBall == RefreashMatchType.GeneralRefreashType)
        {
            if (currentMatchType != MatchType.PVP)
                UiManager.current.getAlertPanel().alertMessage(CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Alert_Talk31"));

            HUD.current.getPopTitle().setText(CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Title_MatchNoExecuteEnd"),
                CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Button_Back"),
                null, ReplayPanel.ReplayEndStatus.NoKickBallBack);
        }
        else if (generalButNotKickBall == RefreashMatchType.ForecRefreashType)
        {
            if (currentMatchType != MatchType.PVP)
                UiManager.current.getAlertPanel().alertMessage(CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Alert_Talk31"));

            HUD.current.getPopTitle().setText(CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Title_MatchForceEnd"),
                CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Title_MatchForceEnd1"),
                (x) => { HUD.current.skipRestTime(); }, Button1Action: (x) => { CMM.current.ui.show<ExitGameWarningBoard>(); });
        }
        else if (generalButNotKickBall == RefreashMatchType.PVPRefreashType)
        {
            if (currentMatchType != MatchType.PVP)
                UiManager.current.getAlertPanel().alertMessage(CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Alert_Talk31"));

            HUD.current.getPopTitle().setText(CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Title_MatchNoExecuteEnd"),
                CurrentLanguageLoader.getCurrentLanguageLoader().getText("Ui_Button_Back"),
                null, ReplayPanel.ReplayEndStatus.NoKickBallBack);
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Every result-panel coroutine below follows this pattern: wait while the alert panel reports
    /// isActionFinished, play the booing clip if it exists, show the panel, then wait.
    /// </summary>
    private IEnumerator popListCarrarResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_MatchResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_MatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            // The wait ends 0.5 seconds before the clip does. If there is no clip, a fixed
            // 3-second wait is used.
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

        public void startPopListTopspeedResultPanel()
    {
        StartCoroutine(getSaveTopspeedMatchDataRoutine());
    }

    private IEnumerator popListTopspeedResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_TopspeedMatchResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_TopspeedMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListYoungCupResultPanel()
    {
        StartCoroutine(getYoungCupMatchDataRoutine());
    }

    private IEnumerator popListYoungCupResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_YoungCupMatchResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_YoungCupMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListLeagueResultPanel()
    {
        StartCoroutine(getSaveLeagueMatchDataRoutine());
    }

    /// <summary>
    /// Every value is written with a comma in front of it, so [1, 2.5] becomes ",1,2.5" and an
    /// empty list becomes "".
    /// </summary>
    public static string listToString(List<float> l)
    {
        string temp = "";
        for (int i = 0; i < l.Count; i++)
        {
            temp += "," + l[i].ToString();
        }
        return temp;
    }

    /// <summary>
    /// The league result has no sound and no trailing wait. The panel shows as soon as the alert is
    /// clear.
    /// </summary>
    private IEnumerator popListLeagueResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        CenterUi_Match_LeagueMatchResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_LeagueMatchResultPanel_>();
        resultPanel.showPanel();
    }

    public void startPopListQualifyingResultPanel()
    {
        StartCoroutine(getDuelMatchDataRoutine());
    }

    private IEnumerator popListQualifyingResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_QualifyingMatchResultPanel_ resultPanel =
            CMM.current.ui.show<CenterUi_Match_QualifyingMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListPataResultPanel()
    {
        StartCoroutine(getPataMatchDataRoutine());
    }

    private IEnumerator popListPataResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_PataMatchResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_PataMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListCupMatchResultPanel()
    {
        StartCoroutine(new PreCupMatchDismissRoutine(0) { owner = this });
    }

    private IEnumerator popListCupMatchResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            // The cup result plays its clip through a different audio player from the other result
            // panels.
            XK.getXKAudio().playAudio(GMVoice.current.audioPath + "booing.ogg", false, true, false);
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_CupMatchResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_CupMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListCupMatchGuildResultPanel()
    {
        StartCoroutine(new SocietyPreCupMatchDismissRoutine(0) { owner = this });
    }

    private IEnumerator popListCupMatchGuildResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_CupMatchGuildResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_CupMatchGuildResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListCupMatchGuildGropResultPanel()
    {
        StartCoroutine(new CupLeagueMatchDismissRoutine(0) { owner = this });
    }

    private IEnumerator popListCupMatchGuildGropResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_CupMatchGuildGropResultPanel_ resultPanel =
            CMM.current.ui.show<CenterUi_Match_CupMatchGuildGropResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListCupMatchGropResultPanel()
    {
        StartCoroutine(new CupMatchDismissRoutine(0) { owner = this });
    }

    private IEnumerator popListCupMatchGropResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_CupMatchGropResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_CupMatchGropResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPKMatchResultPane()
    {
        StartCoroutine(new PKMatchDismissRoutine(0) { owner = this });
    }
    private IEnumerator PKMatchResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_PKMatchResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_PKMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startGuildWorldBossResultPane()
    {
        StartCoroutine(new WorldBossMatchDismissRoutine(0) { owner = this });
    }
    private IEnumerator GuildWorldBossResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_GuildWorldBossResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_GuildWorldBossResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListArenaResultPanel()
    {
        StartCoroutine(new ArenaMatchDismissRoutine(0) { owner = this });
    }

    private IEnumerator popListArenaResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_ArenaMatchResultPanel_ resultPanel =
            CMM.current.ui.show<CenterUi_Match_ArenaMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListLadderTournamentResultPanel()
    {
        StartCoroutine(new SuperArenaMatchDismissRoutine(0) { owner = this });
    }

    private IEnumerator popListLadderTournamentResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_LadderMatchResultPanel_ resultPanel
            = CMM.current.ui.show<CenterUi_Match_LadderMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListTacticianResultPanel()
    {
        StartCoroutine(new TacticianMatchDismissRoutine(0) { owner = this });
    }

    private IEnumerator popListTacticianResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_TacticianMatchResultPanel_ resultPanel
            = CMM.current.ui.show<CenterUi_Match_TacticianMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListGuildBattleResultPanel()
    {
        StartCoroutine(new LeagueMatchDismissRoutine(0) { owner = this });
    }

    private IEnumerator popListGuildBattleResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_GuildBattleReslutPanel_ resultPanel
            = CMM.current.ui.show<CenterUi_Match_GuildBattleReslutPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void dosyncteam(int[] l)
    {
    }

    public void startPopListGoldenAwardsResultPanel()
    {
        StartCoroutine(new GoldenAwardsSettlementIterator(0) { manager = this });
    }

    private IEnumerator popListGoldenAwardsResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_GoldenAwardsMatchResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_GoldenAwardsMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListPVPResultPanel()
    {
        StartCoroutine(new ArenaSettlementIterator(0) { manager = this });
    }

    private IEnumerator popListPVPResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_PVPMatchResultPanel_ resultPanel = CMM.current.ui.show<CenterUi_Match_PVPMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopListEliteCarrerResultPanel()
    {
        StartCoroutine(new EliteCareerSettlementIterator(0) { manager = this });
    }

    private IEnumerator popListEliteCarrerResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_EliteMatchResultPanel_ resultPanel
            = CMM.current.ui.show<CenterUi_Match_EliteMatchResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    public void startPopFriendChallengeResultPanel()
    {
        StartCoroutine(new FriendChallengeSettlementIterator(0) { manager = this });
    }

    private IEnumerator popFriendChallengeResultPanel()
    {
        while (UiManager.current.getAlertPanel().isActionFinished == true)
        {
            yield return new WaitForEndOfFrame();
        }

        bool booingPlayed = true;
        if (File.Exists(GMVoice.current.audioPath + "booing.ogg"))
        {
            CMM.current.playSoundEffect(GMVoice.current.audioPath + "booing.ogg");
        }
        else
        {
            booingPlayed = false;
        }

        CenterUi_Match_FriendChallengeResultPanel_ resultPanel
            = CMM.current.ui.show<CenterUi_Match_FriendChallengeResultPanel_>();
        resultPanel.showPanel();
        if (booingPlayed)
        {
            yield return new WaitForSeconds((AudioDivider.getAudioLength(GMVoice.current.audioPath + "booing.ogg") - 0.5f));
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
    }

    void OnDestroy()
    {
        // The static instance is cleared so nothing keeps using a manager that has been destroyed.
        current_ = null;
    }

    public bool isInField(Vector3 pos)
    {
        // The pitch is centred on the origin and the bounds are inclusive, so a point exactly on a
        // line counts as inside.
        if (Mathf.Abs(pos.x) <= GM.current.field.Width * 0.5f && Mathf.Abs(pos.z) <= GM.current.field.Length * 0.5f)
            return true;

        return false;
    }

    public Vector3 createRandomPositionAtStadium()
    {
        // The random point is taken uniformly over the whole pitch at a height of 0.1.
        return new Vector3(
            UnityEngine.Random.Range(-GM.current.field.Width * 0.5f, GM.current.field.Width * 0.5f),
            0.1f,
            UnityEngine.Random.Range(-GM.current.field.Length * 0.5f, GM.current.field.Length * 0.5f));
    }

    public Vector3 convertToCanvasPosition(Vector3 wolrdPos)
    {
        // This needs switchCameras to be set. It returns screen coordinates from the active
        // camera.
        return this.switchCameras.current.WorldToScreenPoint(wolrdPos);
    }

    /// <summary>
    /// Resolves the targets for the buff and pre-adds it to each one. If there are no targets,
    /// nothing happens.
    /// </summary>
    public void preAddBuffs(Baller currentBaller, Baller nextBaller, BUFFWrapper buffWrapper, CardSkill cardSkill)
    {
        Baller[] targetBallers = getBuffBallers(currentBaller, nextBaller, buffWrapper, cardSkill);
        if (targetBallers != null)
        {
            foreach (Baller baller in targetBallers)
            {
                baller.preAddBuff(buffWrapper);
            }
        }
    }
}
