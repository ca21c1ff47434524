using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The PRIVORA match job (a qualifying room match started from the main menu against the game-server stand-in, played
// by the AIs to full time, settled and left for the menu) and, in the match scene with the club data set, the ends and
// rules it rests on.
public class MatchTests : IDisposable
{
    readonly TestStage stage_ = new TestStage();
    PomeloTestServer server_;

    public void Dispose() => TestEngine.EndJob(server_, stage_);

    // The game server a signed-in player is connected to (a loopback one): every request is answered with
    // an empty sealed body.
    void Connect()
    {
        server_ = new PomeloTestServer((route, m) => route == "gate.gateHandler.queryEntry" ? server_.Gate() : PomeloTestServer.Sealed(new JsonObject()));
        PRIVORAPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        PRIVORAPomeloManager.current.ConnectGate(server_.Host, server_.Port);
        Assert.True(Run(DFCGM.current.getConnectGateState, 3000));
    }

    static bool Run(Func<bool> until, int maxFrames) { return TestEngine.RunUntil(until, maxFrames); }

    // From the main menu: the match button's board, its qualifying board and its rank button sign the club up for a
    // room with the stand-in, whose pushes bring it into the room; the room's lineup board, told by the stand-in that
    // this round is a challenge match, starts it and loads the PRIVORACoreGame scene, where the AIs play it from the
    // walk-out to full time; the room match's own end settles it with the stand-in, which keeps the result, and
    // shows the result board, which returns to the main menu.
    [Fact]
    public void AQualifyingMatchSignedUpForFromTheMenuIsPlayedByTheAIsToFullTimeSettledAndLeftForTheMenu()
    {
        // A match of 56 s: halves of 8 and 18 s.
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => { c["level"] = 20L; c["matchUseTime"] = 56L; }))
        {
            p.Click("PRIVORABtnQualify");
            p.Wait(() => MenuPlayer.Find("PRIVORAAllMatchBoard(Clone)/qualifyBtn") != null);
            p.Click("PRIVORAAllMatchBoard(Clone)/qualifyBtn");
            p.Wait(() => MenuPlayer.Find("PRIVORAQualifyBoard(Clone)/rankBtn") != null);
            MatchScene.StartClock();
            p.Click("PRIVORAQualifyBoard(Clone)/rankBtn");
            p.Wait(() => PRIVORACoreGameManager.current && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart, 3000);
            PRIVORACoreGameManager m = PRIVORACoreGameManager.current;
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "signUpRoom", "joinRoom", "getMatchInfo", "challengeMatch" }.Select(r => p.Requests("game.matchHandler." + r)));
            Assert.Equal(PRIVORAMatchType.Qualifying, PRIVORACoreGameManager.currentMatchType);
            Assert.Equal("本地对手", m.teamB.data.name);
            Assert.Equal(11, m.teamB.ballers.Length);
            Assert.IsType<PRIVORAGoalKeeper>(m.teamA.GKBaller);
            // The walk-out ceremony (on, as for a new player) has handed over to the match cameras.
            Assert.Null(GameObject.Find("PRIVORACameraListUseForCeremony"));

            int goals = 0;
            bool halfTime = false, secondHalf = false;
            PRIVORAMatchState last = m.matchState;
            Assert.True(Run(() =>
            {
                if (m.matchState != last && m.matchState == PRIVORAMatchState.Goal) goals++;
                halfTime |= m.matchState == PRIVORAMatchState.HalfTime;
                secondHalf |= m.matchState == PRIVORAMatchState.KickStart && m.timeState == PRIVORAMatchTimeState.SecondHalf;
                last = m.matchState;
                return m.timeState == PRIVORAMatchTimeState.MatchEnd;
            }, 9000), "stopped at " + m.timeState + " " + m.matchState + " " + m.matchElapsedTime + " held by " + (m.lastHoldingBaller ? m.lastHoldingBaller.name + " " + m.lastHoldingBaller.currentExeAI : "nobody"));
            Assert.True(halfTime);
            Assert.True(secondHalf);
            Assert.Equal(PRIVORAMatchState.Timeout, m.matchState);
            Assert.True(m.matchElapsedTime >= 26f);
            Assert.Equal(goals, m.teamA.score + m.teamB.score);

            // The room match's own end settles it with the stand-in, which keeps the result in the club; the result
            // board shows the opponent, and returns to the menu.
            int ourGoal = m.teamA.score, npcGoal = m.teamB.score;
            PRIVORACommonResultBoard board = null;
            p.Wait(() => (board = UnityEngine.Object.FindObjectOfType<PRIVORACommonResultBoard>()) != null, 3000);
            TestEngine.RunFrames(2);
            Assert.Equal("本地对手", ScreensSetup.Field<UnityEngine.UI.Text>(board, "clubNameVS_").text);
            Assert.Equal(1, p.Requests("game.matchHandler.settlementMatch"));
            long account = (long)p.Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"];
            JsonObject club = p.Server.Store.Club(account, GameServer.Stack.Privora);
            var kept = (JsonObject)club["lastMatch"];
            Assert.Equal("game.matchHandler.settlementMatch", kept["route"]);
            Assert.Equal((long)PRIVORAGameMatchType.Qualify, Convert.ToInt64(kept["matchType"]));
            Assert.Equal((long)ourGoal, Convert.ToInt64(kept["ourGoal"]));
            Assert.Equal((long)npcGoal, Convert.ToInt64(kept["npcGoal"]));
            p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACommunity && MenuPlayer.Find("PRIVORABtnQualify") != null, 3000);
        }
    }

    // The match screen's exit button (after the guide: 904 passed) opens the match's settings board; its exit opens the
    // warning board, whose confirm sends the quit request to the stand-in and goes back to the menu, out of the room and
    // with no settlement.
    [Fact]
    public void TheExitButtonLeavesAQualifyingMatchThroughTheWarningBoardsQuitRequestForTheMenu()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => c["level"] = 20L))
        {
            p.Click("PRIVORABtnQualify");
            p.Wait(() => MenuPlayer.Find("PRIVORAAllMatchBoard(Clone)/qualifyBtn") != null);
            p.Click("PRIVORAAllMatchBoard(Clone)/qualifyBtn");
            p.Wait(() => MenuPlayer.Find("PRIVORAQualifyBoard(Clone)/rankBtn") != null);
            p.Click("PRIVORAQualifyBoard(Clone)/rankBtn");
            p.Wait(() => PRIVORACoreGameManager.current && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart, 3000);
            p.Click("UI Root/ExitGame");
            p.Shown<PRIVORAMatchSetBoard>();
            p.Click("PRIVORAMatchSetBoard(Clone)/exitMatch");
            p.Shown<PRIVORAExitGameWarningBoard>();
            p.Click("PRIVORAExitGameWarningBoard(Clone)/confirmButton_");
            p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACommunity && MenuPlayer.Find("PRIVORABtnQualify") != null, 3000);
            Assert.Equal(1, p.Requests("game.matchHandler.forceQuitMatch"));
            Assert.Equal(0, p.Requests("game.matchHandler.settlementMatch"));
            // The stand-in ended the room's match for the club (its end push): the menu does not take it back to the room.
            Assert.True(DFCGM.current.PRIVORAPlayerClub.roomId <= 0);
        }
    }

    // The guide match's end keeps the wide camera view for the account (PRIVORACoreGameManager.MatchEnd.cs:175); the next match
    // starts on that view, whose controller places the camera at the kick-off.
    [Fact]
    public void TheMatchAfterTheGuideMatchStartsOnTheCameraViewItKeptAndKicksOff()
    {
        Connect();
        using (var guide = new MatchScene(20f, PRIVORAMatchType.Novice))
        {
            guide.Manager.skipTimeOut();
            LeaveForTheMenu();
        }
        using (var match = new MatchScene(20f))
        {
            Assert.Equal(0, match.Manager.switchCameras.currentIndex);
            Assert.IsType<PRIVORAGodCameraController>(match.Manager.switchCameras.current.GetComponent<PRIVORACameraBaseController>());
        }
    }

    // Runs the match's end on: the result board is shown, then the menu scene is loaded.
    static void LeaveForTheMenu()
    {
        PRIVORACoreGameManager m = PRIVORACoreGameManager.current;
        bool board = false;
        Assert.True(Run(() =>
        {
            board |= UnityEngine.Object.FindObjectOfType<PRIVORACommonResultBoard>() != null;
            return SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACommunity;
        }, 3000), "stopped in scene " + SceneManager.GetActiveScene().buildIndex + (m ? " at " + m.matchState + "/" + m.timeState : ""));
        Assert.True(board);
    }

    // The other ends: at full time (here called at the kick-off) the second-half board closes into the
    // match type's own end, whose request reaches the server (Costom has none), then the result board
    // returns to the menu.
    [Theory]
    [InlineData(PRIVORAMatchType.Practice, "game.practiceMatchHandler.overMatch")]
    [InlineData(PRIVORAMatchType.Tower, "game.towerMatchHandler.overMatch")]
    [InlineData(PRIVORAMatchType.Novice, "game.playerHandler.updateNotForceGuide")]
    [InlineData(PRIVORAMatchType.FetterGuide, "game.playerHandler.updateNotForceGuide")]
    [InlineData(PRIVORAMatchType.Costom, null)]
    public void EachMatchTypeEndsThroughItsOwnRoutineToTheResultBoardAndTheMenu(PRIVORAMatchType type, string route)
    {
        Connect();
        using (var match = new MatchScene(20f, type))
        {
            // What the practice and tower boards leave for the end: the start reply.
            if (type == PRIVORAMatchType.Practice) DFCGM.current.setDelivery(new PRIVORAStartChallengePracticeWrapper { practiceLevel = (PracticeLevel)2, practiceId = 7 });
            if (type == PRIVORAMatchType.Tower) DFCGM.current.setDelivery(new PRIVORAStartChallengeTowerWrapper { stepId = 5 });
            match.TeamA.score = 2;
            match.Manager.skipTimeOut();
            LeaveForTheMenu();
            Assert.Equal(new[] { "gate.gateHandler.queryEntry", route }.Where(r => r != null), server_.Requests.Select(r => r.route));
            JsonObject sent = route == null ? null : server_.Requests.Last().message;
            switch (type)
            {
                case PRIVORAMatchType.Practice:
                    Assert.Equal(7, Convert.ToInt32(sent["practiceId"]));
                    Assert.Equal(2, Convert.ToInt32(sent["ourGoal"]));
                    Assert.Equal(0, Convert.ToInt32(sent["npcGoal"]));
                    break;
                case PRIVORAMatchType.Tower:
                    Assert.Equal(5, Convert.ToInt32(sent["stepId"]));
                    Assert.Equal(2, Convert.ToInt32(sent["ball"]));
                    Assert.Equal(5, DFCGM.current.PRIVORAPlayerClub.lastStepId);
                    break;
                case PRIVORAMatchType.Novice:
                    Assert.Equal("506,507,508,509,510", sent["guideIds"]);
                    break;
                case PRIVORAMatchType.FetterGuide:
                    Assert.StartsWith("10400,10401,", (string)sent["guideIds"]);
                    break;
            }
        }
    }

    // A foul by team B on a team A player: the referee whistles (Fouls, Fouling) and gives a free kick, or a
    // penalty inside the keeper's area; team A's taker takes it (a pass far from goal by the free-kick
    // taker, a shot near it by the free-shoot taker, the penalty by the penalty taker) and play goes on.
    [Theory]
    [InlineData(10f, PRIVORAMatchState.FreeKick)]
    [InlineData(28f, PRIVORAMatchState.FreeKick)]
    [InlineData(40f, PRIVORAMatchState.PenaltyKick)]
    public void AFoulIsWhistledItsFreeKickOrPenaltyIsTakenAndPlayGoesOn(float z, PRIVORAMatchState kick)
    {
        using (var match = new MatchScene(20f))
        {
            PRIVORACoreGameManager m = match.Manager;
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.Normal, 300));
            PRIVORABaller fouled = match.TeamA.ballers[6];
            fouled.transform.position = new Vector3(3f, 0f, z);
            m.foul(match.TeamB.ballers[6], fouled, false);
            Assert.Equal(PRIVORAMatchState.Fouls, m.matchState);

            var states = new List<PRIVORAMatchState> { m.matchState };
            var placed = new Dictionary<PRIVORABaller, Vector3>();
            Assert.True(Run(() =>
            {
                if (states.Last() != m.matchState) states.Add(m.matchState);
                if (m.matchState == PRIVORAMatchState.FreeKick) foreach (PRIVORABaller b in match.TeamA.ballers) placed[b] = b.transform.position;
                return m.matchState == PRIVORAMatchState.Normal;
            }, 600));
            Assert.Equal(new[] { PRIVORAMatchState.Fouls, PRIVORAMatchState.Fouling, kick, PRIVORAMatchState.Normal }, states);
            PRIVORATeam a = match.TeamA;
            if (kick == PRIVORAMatchState.PenaltyKick) Assert.Same(a.penaltyBaller, m.lastShootBaller);
            else if (z > 26f) Assert.Same(a.freeShootBaller, m.lastShootBaller);
            else Assert.Same(a.freeKickBaller, m.lastPassingBaller);
            // For the free kick (near team B's goal) team A's midfielders and strikers stood on their formation's side,
            // moved toward its touchline.
            if (kick == PRIVORAMatchState.FreeKick)
                foreach (PRIVORABaller b in a.ballers.Where(b => b != a.freeKickBaller && b != a.freeShootBaller && (b.positionType == PRIVORACardPostionMini.M || b.positionType == PRIVORACardPostionMini.ST)))
                    Assert.True(placed[b].x * b.formationPosition.x > 0f && Mathf.Abs(placed[b].x) > Mathf.Abs(b.formationPosition.x), b.name + " at " + placed[b] + " for " + b.formationPosition);
        }
    }

    [Fact]
    public void ClockCountsRealSecondsFromKickOffStopsWhenPausedAndTheHalfEndsOnceTheAttackIsOverThenTeamBKicksOff()
    {
        using (var match = new MatchScene(0.3f))
        {
            PRIVORACoreGameManager m = match.Manager;
            Assert.Equal(0f, m.matchElapsedTime);
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.Normal, 300));

            // Team A's receiver has the ball just inside team B's half (the ball follows its feet while it holds it).
            m.stopKinetic();
            m.football.transform.position = new Vector3(2.2f, 0.11f, 1f);
            m.lastHoldingBaller.transform.position = new Vector3(2.2f, 0f, 1f);
            float t0 = m.matchElapsedTime;
            TestEngine.RunFrames(24);
            // Unscaled: 24 frames of 1/60 s count 0.4 s although the match runs at 1.8x.
            Assert.Equal(DFCGM.current.TIME_SCALE, Time.timeScale);
            Assert.InRange(m.matchElapsedTime - t0, 0.39f, 0.41f);
            // Past the half's 0.3 s the attack latched at the limit goes on.
            Assert.Equal(PRIVORAMatchState.Normal, m.matchState);

            m.pauseAI = true;
            float t1 = m.matchElapsedTime;
            TestEngine.RunFrames(30);
            Assert.Equal(t1, m.matchElapsedTime);
            Assert.Equal(PRIVORAMatchState.Normal, m.matchState);

            // Team B wins the ball: the attack is over and so is the half.
            m.lastHoldingBaller = match.TeamB.ballers[5];
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.HalfTime, 5));
            Assert.Equal(PRIVORAMatchTimeState.SecondHalf, m.timeState);

            // After the break team B kicks off the second half.
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.KickStart, 600));
            Assert.Same(match.TeamB.ballers[9], m.lastHoldingBaller);
        }
    }

    [Fact]
    public void ShotCrossingTheGoalLineBetweenThePostsScoresAndTheConcedingTeamKicksOffBallWideOfThemIsAGoalKickTaken()
    {
        using (var match = new MatchScene(20f))
        {
            PRIVORACoreGameManager m = match.Manager;
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.Normal, 300));

            // Team A attacks +z: a shot from 8 m under the bar between team B's posts.
            m.pauseAI = true;
            PRIVORABaller shooter = match.TeamA.ballers[10];
            shooter.transform.position = new Vector3(0f, 0f, 44.5f);
            m.football.transform.position = new Vector3(0f, 0.11f, 45f);
            shooter.kineticShootBall(new Vector3(1f, 1f, 54f));
            Assert.True(Run(() => match.TeamA.score > 0, 120));
            Assert.Equal(PRIVORAMatchState.Goal, m.matchState);
            Assert.Equal(1, match.TeamA.score);
            Assert.Equal(0, match.TeamB.score);

            // Team B, which conceded, kicks off from the centre spot.
            m.pauseAI = false;
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.KickStart, 600));
            Assert.Same(match.TeamB.ballers[9], m.lastHoldingBaller);
            Assert.Equal(0f, m.football.transform.position.z, 2);

            // Team B attacks -z: the ball runs over team A's goal line wide of the post, out of play,
            // and team A's keeper takes a goal kick.
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.Normal, 300));
            m.pauseAI = true;
            m.stopKinetic();
            m.football.resetRigidbodyVelocity();
            m.football.transform.position = new Vector3(10f, 0.11f, -52.3f);
            TestEngine.RunFrames(1);
            m.football.transform.position = new Vector3(10f, 0.11f, -52.8f);
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.GoalKick, 120));
            Assert.Same(match.TeamA.GKBaller, m.lastHoldingBaller);
            Assert.Equal(1, match.TeamA.score);
            Assert.Equal(0, match.TeamB.score);

            // He places the ball, kicks it to a team mate and play goes on.
            m.pauseAI = false;
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.Normal, 900));
            Assert.Same(match.TeamA.GKBaller, m.lastPassingBaller);
        }
    }

    // A ball cleared over his own end line by a defender, wide of the post, is a corner; the referee signals it facing
    // the far corner flag of that end line.
    [Fact]
    public void ABallClearedOverItsOwnEndLineIsACornerWhichTheRefereeSignalsFacingTheFarFlagOfThatLine()
    {
        using (var match = new MatchScene(20f))
        {
            PRIVORACoreGameManager m = match.Manager;
            // The referee has walked out ahead of the teams.
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.Normal && m.lastHoldingBaller && !m.refereeBaller.AIBusy, 600));
            m.pauseAI = true;
            PRIVORABaller holder = m.lastHoldingBaller;
            float end = -holder.team.attackForward.z;
            holder.transform.position = new Vector3(15f, 0f, 44.5f * end);
            m.football.transform.position = new Vector3(15f, 0.11f, 45f * end);
            holder.kineticShootBall(new Vector3(25f, 1f, 56f * end));
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.CornerKick, 120), "stopped at " + m.matchState);
            m.pauseAI = false;
            PRIVORABaller referee = m.refereeBaller;
            PRIVORABallerController ran = referee.GetComponent<PRIVORABallerController>();
            Assert.True(Run(() => ran.lastTickAI == typeof(PRIVORARefereeGoalAndCornerAI).Name, 120), ran.lastlastTickAI);
            Vector3 flag = new Vector3(-DFCGM.current.field.Width * 0.5f + 0.2f, 0f, (DFCGM.current.field.Length * 0.5f - 0.2f) * end) - referee.transform.position;
            Assert.True(Vector3.Angle(referee.transform.forward, flag) < 2f, referee.transform.position + " faces " + referee.transform.forward);
        }
    }

    // A referee deep in the goal area of the end that team A defends, with the ball deep in that half, steps out to 31
    // from the centre line at that end, beside the ball.
    [Fact]
    public void ARefereeDeepInAGoalAreaStepsOutAtTheBallsEnd()
    {
        using (var match = new MatchScene(20f))
        {
            PRIVORACoreGameManager m = match.Manager;
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.Normal && m.possessingBaller, 900), "stopped at " + m.matchState);
            m.pauseAI = true;
            float end = -m.teamA.attackForward.z;
            PRIVORABaller referee = m.refereeBaller;
            referee.transform.position = new Vector3(10f, 0f, 45f * end);
            m.possessingBaller.transform.position = new Vector3(0f, 0f, 39.5f * end);
            m.football.transform.position = new Vector3(0f, 0.11f, 40f * end);
            m.pauseAI = false;
            PRIVORABallerController ran = referee.GetComponent<PRIVORABallerController>();
            Assert.True(Run(() => ran.lastTickAI == typeof(PRIVORARefereeInGoalAreaAI).Name, 120), ran.lastlastTickAI);
            Assert.Equal(31f * end, referee.moveTarget.z);
        }
    }

    [Fact]
    public void ShotIsWideBeyondRangeScoresPastAKeeperOffHisLineAndIsUpToTheKeeperAndDiceInRange()
    {
        using (var match = new MatchScene(20f))
        {
            PRIVORACoreGameManager m = match.Manager;
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.Normal, 300));
            m.pauseAI = true;
            TestEngine.RunFrames(1);
            PRIVORABaller shooter = match.TeamA.ballers[10];
            PRIVORABaller keeper = match.TeamB.GKBaller;

            // From the centre spot, beyond the longest shooting range, a shot always goes wide.
            shooter.transform.position = new Vector3(0f, 0f, 0f);
            UnityEngine.Random.InitState(1);
            Assert.Equal(PRIVORASaveType.UnSave, shooter.getShootResult());

            // From 10 m straight in front, with the keeper drawn far off his line, he is beaten.
            shooter.transform.position = new Vector3(0f, 0f, 42.5f);
            keeper.transform.position = new Vector3(12f, 0f, 50f);
            UnityEngine.Random.InitState(1);
            Assert.Equal(PRIVORASaveType.GoalIn, shooter.getShootResult());

            // With the keeper on his line the shot is never wide: his rates and the dice decide.
            keeper.transform.position = new Vector3(0f, 0f, 51.5f);
            var outcomes = new HashSet<PRIVORASaveType>();
            for (int seed = 1; seed <= 20; seed++)
            {
                UnityEngine.Random.InitState(seed);
                outcomes.Add(shooter.getShootResult());
            }
            Assert.DoesNotContain(PRIVORASaveType.UnSave, outcomes);
            Assert.True(outcomes.Count > 1);
        }
    }

    // A ball rolling from outside his box toward his goal area while team A's keeper stands still on his line: he comes
    // out for it, as he reaches where it is going well before it does.
    [Fact]
    public void AKeeperStandingStillComesOutForABallRollingIntoHisGoalArea()
    {
        using (var match = new MatchScene(20f))
        {
            PRIVORACoreGameManager m = match.Manager;
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.Normal, 300));
            m.pauseAI = true;
            TestEngine.RunFrames(1);
            PRIVORABaller keeper = match.TeamA.GKBaller;
            float end = -match.TeamA.attackForward.z;
            keeper.StopRigibodyMove();
            keeper.transform.position = new Vector3(0f, 0f, 51f * end);
            m.stopKinetic();
            m.possessingBaller = null;
            m.receivingBaller = null;
            m.football.transform.position = new Vector3(0f, 0.11f, 30f * end);
            m.football.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 12f * end);
            m.football.passPosition = new Vector3(0f, 0f, 48f * end);

            Assert.True(keeper.findControllerAI<PRIVORAGoalKeeperAttackAI>().pThink(keeper));
        }
    }

    // A defender told to block a beaten dribbler's flick (as the block tackle tells him) plays the block on the side
    // of him that the ball lies on.
    [Fact]
    public void ADefendersBlockIsPlayedOnTheSideTheBallLiesOn()
    {
        using (var match = new MatchScene(20f))
        {
            PRIVORACoreGameManager m = match.Manager;
            Assert.True(Run(() => m.matchState == PRIVORAMatchState.Normal, 300));
            m.pauseAI = true;
            TestEngine.RunFrames(1);
            PRIVORABaller defender = match.TeamB.ballers[5];
            defender.transform.position = new Vector3(0f, 0f, 10f);
            defender.transform.rotation = Quaternion.identity;
            m.football.transform.position = new Vector3(-1f, 0.11f, 12f);

            defender.tryInvokingReceiveAI<PRIVORABlockTackleUnionReceiveAI>();
            Assert.True(defender.findControllerAI<PRIVORABlockTackleUnionReceiveAI>().tick(defender));
            Assert.True(defender.animator.GetCurrentAnimatorStateInfo(0).IsName("Obstruct4ForBlockTackleL"));
        }
    }

    // The coach skills' score conditions, asked (as each team's coach-skill button asks them) for a player of the team
    // whose button it is: the striker skill's is met for the team behind, the keeper skill's for the team ahead.
    [Fact]
    public void TheCoachSkillsScoreConditionsAreMetForTheTeamBehindOrAheadWhicheverTeamAsks()
    {
        using (var match = new MatchScene(20f))
        {
            match.TeamA.score = 2;
            match.TeamB.score = 1;
            PRIVORABaller a = match.TeamA.ballers[0], b = match.TeamB.ballers[0];
            var st = new PRIVORACoachSkillAddSTProAICondition();
            var gk = new PRIVORACoachSkillAddGKProAICondition();
            Assert.Equal(new[] { false, true }, new[] { st.ready(a, a.currentExeAI, null), st.ready(b, b.currentExeAI, null) });
            Assert.Equal(new[] { true, false }, new[] { gk.ready(a, a.currentExeAI, null), gk.ready(b, b.currentExeAI, null) });
        }
    }

    [Fact]
    public void EachBallersAIsTickInPriorityThenLevelThenRatioOrder()
    {
        using (var match = new MatchScene(20f))
        {
            PRIVORABallerController taker = match.TeamA.ballers[9].GetComponent<PRIVORABallerController>();
            DFCAI<PRIVORABaller>[] ais = taker.aiArray;
            var priorities = new HashSet<DFCAIPriority>();
            for (int i = 0; i + 1 < ais.Length; i++)
            {
                DFCAI<PRIVORABaller> x = ais[i], y = ais[i + 1];
                priorities.Add(x.priority);
                Assert.True(x.priority > y.priority || x.priority == y.priority && (x.level > y.level || x.level == y.level && x.ratio >= y.ratio), x + " before " + y);
            }
            Assert.True(priorities.Count > 1);

            // At the kick-off the first AI in that order to tick is the kick-off AI; it passes and
            // play starts.
            Assert.True(Run(() => match.Manager.matchState == PRIVORAMatchState.Normal, 300));
            Assert.Equal(typeof(PRIVORAKickStartAI).Name, taker.lastTickAI);
            Assert.Same(taker.GetComponent<PRIVORABaller>(), match.Manager.lastPassingBaller);
        }

        // The plain mode's twin (BallerController sorts with AIOrderComparer).
        var go = new GameObject("plainAIs");
        go.SetActive(false);
        try
        {
            AI<Baller> low = go.AddComponent<PassAI>(), levelled = go.AddComponent<KickStartAI>(), ratioed = go.AddComponent<ShootWhileHoldingAI>(), high = go.AddComponent<DribblingAI>();
            low.priority = AIPriority.Low; low.level = 9; low.ratio = 9f;
            levelled.priority = AIPriority.High; levelled.level = 2; levelled.ratio = 0f;
            ratioed.priority = AIPriority.High; ratioed.level = 1; ratioed.ratio = 5f;
            high.priority = AIPriority.Higher; high.level = 0; high.ratio = 0f;
            AI<Baller>[] plain = { low, ratioed, high, levelled };
            Array.Sort(plain, new AIOrderComparer<Baller>());
            Assert.Equal(new AI<Baller>[] { high, levelled, ratioed, low }, plain);
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(go);
        }
    }
}
