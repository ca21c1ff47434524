using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The plain match job: from the main menu an arena match is challenged against the game-server stand-in; after
// the walk-out ceremony the AIs play it through a foul and its set piece, half time and the second half to full
// time, the game's own end routine settles it with the stand-in and shows the arena result board, whose confirm
// button returns to the main menu. Then, in the CoreGame scene with the club data set (a loopback server), the foul
// and set-piece rules, the career end's error path, the first match's end, the league's start and each mode's result
// board's card bars.
public class KofMatchTests : IDisposable
{
    readonly TestStage stage_ = new TestStage();
    PomeloTestServer server_;

    public void Dispose() => TestEngine.EndJob(server_, stage_);

    // The game server as the login left it connected: answer gives each settlement's reply; a league start is
    // accepted, the guide steps reported done are kept and the main menu's own requests are answered with nothing.
    void Serve(Func<JsonObject, JsonObject> answer)
    {
        server_ = new PomeloTestServer((route, m) => route == "gate.gateHandler.queryEntry" ? server_.Gate()
            : Ends.Contains(route) ? answer(m)
            : route == "game.leagueMatchHandler.startLeagueMatch" ? PomeloTestServer.Sealed(new JsonObject())
            : route == "game.playerHandler.updateNotForceGuide" ? Guides(m) : PomeloTestServer.Sealed(new JsonObject()));
        CCPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        CMM.current.server = new KOFServerList { host = server_.Host, port = server_.Port, debug = CMDebugState.ASync };
        CCPomeloManager.current.ConnectGate(server_.Host, server_.Port);
        Assert.True(TestEngine.RunUntilAnswered(GM.current.getConnectGateState, 500));
    }

    // The settlements that answer gives: the career's (and the young cup's), the league's, the arena's, a friend's
    // challenge's, the ladder's, the tower's, the qualifying's and the guild league's.
    static readonly string[] Ends = { "game.matchHandler.settlementMatch", "game.leagueMatchHandler.finishLeagueMatch", "game.arenaHandler.settlement",
        "game.friendHandler.finishMatch", "game.superArenaHandler.superArenaSettlement", "game.pataMatchHandler.LaunchPataMatchChallengeResult",
        "game.qualifyHandler.getLaunchQualifyChallengeResult", "game.societyHandler.finishSocietyMatch" };

    // The guide steps reported done, as the server keeps them: each one's state is 1.
    static JsonObject Guides(JsonObject reported)
    {
        var states = new JsonArray();
        foreach (string id in ((string)reported["guideIds"]).Split(',')) states.Add(PomeloTestServer.Json("id", int.Parse(id), "state", 1));
        return PomeloTestServer.Sealed(PomeloTestServer.Json("guideStates", states));
    }

    JsonObject[] Settlements() { return server_.Requests.Where(r => r.route == "game.matchHandler.settlementMatch").Select(r => r.message).ToArray(); }

    static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    static T Shown<T>() where T : Component
    {
        T board = null;
        Assert.True(TestEngine.RunUntil(() => (board = UnityEngine.Object.FindObjectOfType<T>()) != null, 1500), typeof(T).Name + " not shown");
        return board;
    }

    // From the main menu: the arena button opens the arena board with the stand-in's opponents; challenging one starts
    // the match on the stand-in and loads the CoreGame scene, where the AIs play it through a foul and its set piece,
    // half time and the second half to full time; the arena's own end settles it with the stand-in, which keeps the
    // result in the club, and shows the arena result board, whose confirm button returns to the main menu.
    [Fact]
    public void AnArenaMatchChallengedFromTheMenuIsPlayedToFullTimeSettledAndItsResultBoardLeadsBackToTheMainMenu()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 10L))
        {
            // Short halves.
            GM.current.configData.firstHalfMatchRealTime = GM.current.configData.secondHalfMatchRealTime = 10f;
            p.Click("BtnPVP");
            p.Wait(() => MenuPlayer.Find("ArenaMatchItem(Clone)/challegeButton_") != null);
            Assert.Equal("本地对手", MenuPlayer.Find("ArenaMatchItem(Clone)/clubNameText_").GetComponent<UnityEngine.UI.Text>().text);
            MatchScene.StartClock();
            p.Click("ArenaMatchItem(Clone)/challegeButton_");
            p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.CoreGame && CoreGameManager.current && CoreGameManager.current.matchState == MatchState.KickStart, 1500);
            CoreGameManager m = CoreGameManager.current;
            Assert.Equal(MatchType.Arena, CoreGameManager.currentMatchType);
            Assert.Equal(1, p.Requests("game.arenaHandler.challengeClub"));
            // The player taps the match's auto-play button: half auto play (the first choice) turns to auto play.
            Assert.Equal(PlayMode.HalfAutoPlay, m.playMode);
            p.Click("Canvas/AutoPlay");
            Assert.Equal(PlayMode.AutoPlay, m.playMode);
            Assert.Equal("本地对手", m.teamB.data.name);
            Assert.Equal(new[] { 1, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 }, m.teamB.ballers.Select(b => b.data.id).ToArray());
            Assert.IsType<GoalKeeper>(m.teamA.ballers[0]);
            // The ceremony, on by default, ran its cameras through to the last one and ended itself.
            GameObject ceremony = SceneManager.GetActiveScene().GetRootGameObjects().Single(o => o.GetComponent<CameraListUseForCeremony>());
            Assert.True(GM.current.showAppearence);
            Assert.False(ceremony.activeSelf);

            Vector3 spot = m.football.transform.position;
            float farthest = 0f;
            bool halfTime = false, fouled = false, setPiece = false;
            Team secondHalfKicker = null;
            Assert.True(TestEngine.RunUntil(() =>
            {
                farthest = Mathf.Max(farthest, Vector3.Distance(spot, m.football.transform.position));
                // Three seconds in, the ball holder is fouled, as the match's foul button does it.
                if (!fouled && m.matchState == MatchState.Normal && m.matchElapsedTime > 3f && m.lastHoldingBaller)
                {
                    fouled = true;
                    m.foul(m.lastHoldingBaller.theOtherTeam.lastDefinder, m.lastHoldingBaller, true, false);
                }
                setPiece |= m.matchState == MatchState.FreeKick || m.matchState == MatchState.PenaltyKick;
                halfTime |= m.matchState == MatchState.HalfTime;
                if (secondHalfKicker == null && m.timeState == MatchTimeState.SecondHalf && m.matchState == MatchState.KickStart && m.lastHoldingBaller)
                    secondHalfKicker = m.lastHoldingBaller.team;
                return m.timeState == MatchTimeState.MatchEnd;
            }, 6000), "stopped at " + m.timeState + " " + m.matchState + " " + m.matchElapsedTime);
            Assert.True(farthest > 5f, "ball moved " + farthest);
            Assert.True(fouled && setPiece);
            // The foul given is counted (the AIs' own tackles may add more).
            Assert.True(m.teamA.teamStatisticData.ruleBreakNumber + m.teamB.teamStatisticData.ruleBreakNumber >= 1);
            Assert.True(halfTime);
            Assert.Same(m.teamB, secondHalfKicker);
            int ourGoal = m.teamA.score, npcGoal = m.teamB.score;

            // Full time: the end board, then the arena settlement, kept by the stand-in, and the arena result board.
            p.Shown<SecondHalfEnd>();
            ArenaMatchResultBoard board = p.Shown<ArenaMatchResultBoard>();
            Assert.Equal(1, p.Requests("game.arenaHandler.settlement"));
            long account = (long)p.Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"];
            var last = (JsonObject)p.Server.Store.Club(account, GameServer.Stack.Kof)["lastMatch"];
            Assert.Equal("game.arenaHandler.settlement", last["route"]);
            Assert.Equal((long)ourGoal, Convert.ToInt64(last["ourGoal"]));
            Assert.Equal((long)npcGoal, Convert.ToInt64(last["npcGoal"]));

            // It shows the opponent and the result's word (win, loss, draw).
            Assert.Equal("本地对手", Field<UnityEngine.UI.Text>(board, "clubNameVS_").text);
            GameObject[] words = Field<GameObject[]>(board, "resultImageWordFx_");
            Assert.Equal(new[] { ourGoal > npcGoal, ourGoal < npcGoal, ourGoal == npcGoal }, words.Select(w => w.activeSelf));
            // and the club's cups with their change (the stand-in's club has none and changes none).
            Assert.Equal("0 (+0)", Field<UnityEngine.UI.Text>(board, "cupNumbers_").text);

            RectTransform confirm = Field<RectTransform>(board, "confirmButton_");
            p.Wait(() => confirm.gameObject.activeInHierarchy, 900);
            Input.SimulateClick(confirm.gameObject);
            p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.Community && MenuPlayer.Find("BtnPVP") != null, 1500);
        }
    }

    // A foul stops play; the referee's foul routine turns it into the fouled team's set piece (a free kick, near
    // the goal shot and far from it passed, or a penalty in the box), its taker takes it and play goes on.
    [Theory]
    [InlineData(26f, 40f, MatchState.FreeKick, typeof(FreeKickAI))]
    [InlineData(3f, 10f, MatchState.FreeKick, typeof(FarFreeKickAI))]
    [InlineData(3f, 45f, MatchState.PenaltyKick, typeof(PenaltyKickAI))]
    public void AFoulIsGivenAsTheFouledTeamsSetPieceWhichItsTakerTakesAndPlayGoesOn(float x, float z, MatchState setPiece, Type taken)
    {
        using (var match = new KofMatchScene(60f))
        {
            CoreGameManager m = match.Manager;
            Assert.True(TestEngine.RunUntil(() => m.matchState == MatchState.Normal && m.lastHoldingBaller, 600));
            Baller fouled = m.lastHoldingBaller, fouler = fouled.theOtherTeam.ballers[5];
            fouled.transform.position = new Vector3(x, 0f, z * fouled.team.attackForward.z);

            // As the match's foul button does: the fouler's last defender on the ball holder.
            m.foul(fouler, fouled, false, false);
            Assert.Equal(MatchState.Fouls, m.matchState);
            Assert.True(TestEngine.RunUntil(() => m.matchState == setPiece, 600), "stopped at " + m.matchState);
            Baller taker = m.lastHoldingBaller;
            Assert.Same(fouled.team, taker.team);
            var placed = new Dictionary<Baller, Vector3>();
            Assert.True(TestEngine.RunUntil(() =>
            {
                foreach (Baller b in taker.team.ballers) placed[b] = b.transform.position;
                return m.matchState != setPiece;
            }, 900), "the set piece was not taken");
            // For a free kick (near the goal) the taker's midfielders and strikers stood on their formation's side, moved
            // toward its touchline.
            if (setPiece == MatchState.FreeKick)
                foreach (Baller b in taker.team.ballers.Where(b => b != taker && (b.positionType == CardPostionMini.M || b.positionType == CardPostionMini.ST)))
                    Assert.True(placed[b].x * b.formationPosition.x > 0f && Mathf.Abs(placed[b].x) > Mathf.Abs(b.formationPosition.x), b.name + " at " + placed[b] + " for " + b.formationPosition);
            BallerController ran = taker.GetComponent<BallerController>();
            Assert.Contains(":" + taken.Name + ":", ran.lastlastTickAI + ":" + ran.lastTickAI + ":");
            Assert.Equal(1, fouler.team.teamStatisticData.ruleBreakNumber);
            float clock = m.matchElapsedTime;
            Assert.True(TestEngine.RunUntil(() => m.matchElapsedTime > clock + 3f, 900), "play stopped at " + m.matchState);
        }
    }

    // A defender told to block a beaten dribbler's flick (as the block tackle tells him) plays the block on the side
    // of him that the ball lies on.
    [Fact]
    public void ADefendersBlockIsPlayedOnTheSideTheBallLiesOn()
    {
        using (var match = new KofMatchScene(60f))
        {
            CoreGameManager m = match.Manager;
            Assert.True(TestEngine.RunUntil(() => m.matchState == MatchState.Normal, 600));
            m.pauseAI = true;
            TestEngine.RunFrames(1);
            Baller defender = m.teamB.ballers[5];
            defender.transform.position = new Vector3(0f, 0f, 10f);
            defender.transform.rotation = Quaternion.identity;
            m.football.transform.position = new Vector3(-1f, 0.11f, 12f);

            defender.tryInvokingReceiveAI<BlockTackleUnionReceiveAI>(null);
            Assert.True(defender.findControllerAI<BlockTackleUnionReceiveAI>().tick(defender));
            Assert.True(defender.animator.GetCurrentAnimatorStateInfo(0).IsName("Obstruct4ForBlockTackleL"));
        }
    }

    // A ball rolling from outside his box toward his goal area while team A's keeper stands still on his line: he comes
    // out for it, as he reaches where it is going well before it does.
    [Fact]
    public void AKeeperStandingStillComesOutForABallRollingIntoHisGoalArea()
    {
        using (var match = new KofMatchScene(60f))
        {
            CoreGameManager m = match.Manager;
            Assert.True(TestEngine.RunUntil(() => m.matchState == MatchState.Normal, 600));
            m.pauseAI = true;
            TestEngine.RunFrames(1);
            Baller keeper = m.teamA.GKBaller;
            float end = -m.teamA.attackForward.z;
            keeper.StopRigibodyMove();
            keeper.transform.position = new Vector3(0f, 0f, 51f * end);
            m.stopKinetic();
            m.possessingBaller = null;
            m.receivingBaller = null;
            m.football.transform.position = new Vector3(0f, 0.11f, 30f * end);
            m.football.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 12f * end);
            m.football.passPosition = new Vector3(0f, 0f, 48f * end);

            Assert.True(keeper.findControllerAI<GoalKeeperAttackAI>().pThink(keeper));
        }
    }

    // A ball cleared over his own end line by a defender, wide of the post, is a corner; the referee signals it facing
    // the far corner flag of that end line.
    [Fact]
    public void ABallClearedOverItsOwnEndLineIsACornerWhichTheRefereeSignalsFacingTheFarFlagOfThatLine()
    {
        using (var match = new KofMatchScene(60f))
        {
            CoreGameManager m = match.Manager;
            Assert.True(TestEngine.RunUntil(() => m.matchState == MatchState.Normal && m.lastHoldingBaller && !m.refereeBaller.AIBusy, 600));
            m.pauseAI = true;
            Baller holder = m.lastHoldingBaller;
            float end = -holder.team.attackForward.z;
            holder.transform.position = new Vector3(15f, 0f, 44.5f * end);
            m.football.transform.position = new Vector3(15f, 0.11f, 45f * end);
            holder.kineticShootBall(new Vector3(25f, 1f, 56f * end));
            Assert.True(TestEngine.RunUntil(() => m.matchState == MatchState.CornerKick, 120), "stopped at " + m.matchState);
            m.pauseAI = false;
            Baller referee = m.refereeBaller;
            BallerController ran = referee.GetComponent<BallerController>();
            Assert.True(TestEngine.RunUntil(() => ran.lastTickAI == typeof(RefereeGoalAndCornerAI).Name, 120), ran.lastlastTickAI);
            Vector3 flag = new Vector3(-GM.current.field.Width * 0.5f + 0.2f, 0f, (GM.current.field.Length * 0.5f - 0.2f) * end) - referee.transform.position;
            Assert.True(Vector3.Angle(referee.transform.forward, flag) < 2f, referee.transform.position + " faces " + referee.transform.forward);
        }
    }

    // A referee deep in the goal area of the end that team A defends, with the ball deep in that half, steps out to 31
    // from the centre line at that end, beside the ball.
    [Fact]
    public void ARefereeDeepInAGoalAreaStepsOutAtTheBallsEnd()
    {
        using (var match = new KofMatchScene(60f))
        {
            CoreGameManager m = match.Manager;
            Assert.True(TestEngine.RunUntil(() => m.matchState == MatchState.Normal && m.possessingBaller, 900), "stopped at " + m.matchState);
            m.pauseAI = true;
            float end = -m.teamA.attackForward.z;
            Baller referee = m.refereeBaller;
            referee.transform.position = new Vector3(10f, 0f, 45f * end);
            m.possessingBaller.transform.position = new Vector3(0f, 0f, 39.5f * end);
            m.football.transform.position = new Vector3(0f, 0.11f, 40f * end);
            m.pauseAI = false;
            BallerController ran = referee.GetComponent<BallerController>();
            Assert.True(TestEngine.RunUntil(() => ran.lastTickAI == typeof(RefereeInGoalAreaAI).Name, 120), ran.lastlastTickAI);
            Assert.Equal(31f * end, referee.moveTarget.z);
        }
    }

    // A new club's first match ends with the guide's end board instead: its steps are clicked through, the last
    // reports the opening guide done to the server and returns to the main menu. The next match kicks off on the camera
    // view that the guide match saved (its full time's view 0, the far one).
    [Fact]
    public void ANewClubsFirstMatchEndsWithTheGuideWhoseLastStepClosesTheOpeningGuideAndReturnsToTheMainMenuThenTheNextMatchKicksOffOnTheViewItSaved()
    {
        Serve(m => null);
        using (var match = new KofMatchScene(10f, true))
        {
            match.Manager.skipTimeOut();
            GuideFirstMatchEnd end = Shown<GuideFirstMatchEnd>();
            Assert.Null(UnityEngine.Object.FindObjectOfType<SecondHalfEnd>());
            UnityEngine.UI.Button next = Field<UnityEngine.UI.Button>(end, "handPosButton_");
            Assert.True(TestEngine.RunUntil(() =>
            {
                if (end && Time.frameCount % 30 == 0) Input.SimulateClick(next.gameObject);
                return server_.Requests.Any(r => r.route == "game.playerHandler.updateNotForceGuide");
            }, 900));
            Assert.Contains("88,", (string)server_.Requests.Single(r => r.route == "game.playerHandler.updateNotForceGuide").message["guideIds"]);
            Assert.True(TestEngine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.Community, 600));
            Assert.False(GM.current.playerClub.isNewClub());
            using (var after = new KofMatchScene(10f))
                Assert.IsType<GodCameraController>(after.Manager.switchCameras.current.GetComponent<CameraBaseController>());
        }
    }

    // The league schedule's match item starts the match on the server, then plays it in the CoreGame scene
    // against the league's current opponent: its club, lineup and cards, in the backup jersey where the kits
    // clash. Its end shows the result board, whose card bars rise to the levels the finish replied.
    [Fact]
    public void ALeagueMatchItemStartsTheMatchAgainstTheLeaguesOpponent()
    {
        Serve(m => PomeloTestServer.Sealed(PomeloTestServer.Json("cards", new JsonArray { PomeloTestServer.Json("id", 1, "exp", 10, "level", 2) })));
        using (var match = new KofMatchScene(10f))
        {
            PlayerClubData club = GM.current.playerClub;
            club.lineup.coachId = 1;
            club.jerseyId = 1;
            club.leagueClub = new ArenaClub
            {
                clubName = "rival", badgeId = 1, jerseyId = 1, coachId = 1, formationId = 1, tacticsAttackId = 2, tacticsDefendId = 52,
                cardStartingIds = club.teamDataB.lineup.cardStartingIds, lineupCards = club.cards.Where(c => club.teamDataB.lineup.cardStartingIds.Contains(c.id)).ToArray()
            };
            // The league board in the main menu lists today's match.
            EngineHost.LoadScene((int)CMSceneLevel.Community);
            var item = CMM.current.ui.show<leagueRaceTableItem>();
            item.load(new LeagueRaceTable { clubName = "rival", badgeId = 1, leagueMatchCount = 3, time = DateTime.Now }, 1, 0);
            TestEngine.RunFrames(1);
            Input.SimulateClick(Field<UnityEngine.UI.Button>(item, "startButton_").gameObject);

            Assert.True(TestEngine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.CoreGame && CoreGameManager.current && CoreGameManager.current.matchState == MatchState.KickStart, 1500));
            Assert.Equal(3, Convert.ToInt32(server_.Requests.Single(r => r.route == "game.leagueMatchHandler.startLeagueMatch").message["leagueMatchCount"]));
            Assert.Equal(MatchType.League, CoreGameManager.currentMatchType);
            Assert.Equal(3, GM.current.getDelivery<LeagueMatchWrapper>().leagueMatchCount);
            CoreGameManager m = CoreGameManager.current;
            Assert.Equal("rival", m.teamB.data.name);
            Assert.Equal(2, m.teamB.data.jerseyId);
            Assert.Equal(club.teamDataB.lineup.cardStartingIds, m.teamB.ballers.Select(b => b.data.id).ToArray());
            Assert.Equal(club.lineup.cardStartingIds, m.teamA.ballers.Select(b => b.data.id).ToArray());

            club.cards[0].level = 1;
            m.skipTimeOut();
            GameResultCardItem row = null;
            Assert.True(TestEngine.RunUntil(() => (row = UnityEngine.Object.FindObjectOfType<GameResultCardItem>()) != null && row.LV.text == "LV2", 1500), row?.LV.text);
        }
    }

    // A match of each mode with its own result board ends on that board, whose card bars rise to the levels its
    // settlement replied.
    [Theory]
    [InlineData(MatchType.Arena)]
    [InlineData(MatchType.FriendChallenge)]
    [InlineData(MatchType.LadderTournament)]
    [InlineData(MatchType.Pata)]
    [InlineData(MatchType.Qualifying)]
    [InlineData(MatchType.YoungCup)]
    [InlineData(MatchType.GuildBattle)]
    public void AMatchsResultBoardShowsItsLineupCardsBarAtTheLevelTheSettlementReplied(MatchType type)
    {
        Serve(m => PomeloTestServer.Sealed(PomeloTestServer.Json("cards", new JsonArray { PomeloTestServer.Json("id", 1, "exp", 10, "level", 2) })));
        using (var match = new KofMatchScene(10f))
        {
            PlayerClubData club = GM.current.playerClub;
            club.cards[0].level = 1;
            // What each mode's start left: the opponent it challenged.
            var rival = new SuperArenaClub { id = 1, clubName = "rival", badgeId = 1, borderId = 25 };
            club.arenaClubs = new ArenaClub[] { rival };
            club.qualifyChallengers = new QualifyChallengersClub { clubName = "rival", clubID = 1, badgeId = 1, borderId = 25 };
            club.challengeFriendBadgeId = 1;
            club.opponentClub = new OpponentSocietyClub { matchSocietyClub = new MatchSocietyClub { name = "rival", badgeId = 1, borderId = 25 } };
            GM.current.setDelivery<SyncToMemoryObject>(type == MatchType.Arena ? new ChallengeClubWrapper { arenaClubId = 1 }
                : type == MatchType.LadderTournament ? new SuperArenaChallengeWrapper { superArenaClub = rival }
                : type == MatchType.YoungCup ? new YoungCupMatchWrapper { careerSmallId = 1 }
                : type == MatchType.GuildBattle ? new StartSocietyMatchWrapper { opponentClub = club.opponentClub } : null);
            CoreGameManager.currentMatchType = type;
            match.Manager.skipTimeOut();
            GameResultCardItem row = null;
            Assert.True(TestEngine.RunUntil(() => (row = UnityEngine.Object.FindObjectOfType<GameResultCardItem>()) != null && row.LV.text == "LV2", 1500), row?.LV.text);
        }
    }

    // A settlement that the server refuses (an error code that ends the request) keeps the end board up; its
    // button sends it again, and the answered settlement opens the result board.
    [Fact]
    public void ARefusedSettlementIsSentAgainFromTheEndBoard()
    {
        int asked = 0;
        Serve(m => ++asked == 1 ? PomeloTestServer.Error(2107) : PomeloTestServer.Sealed(PomeloTestServer.Json("matchStar", 1)));
        using (var match = new KofMatchScene(10f))
        {
            // The match's skip button ends it at once.
            match.Manager.skipTimeOut();
            SecondHalfEnd end = Shown<SecondHalfEnd>();
            // The player confirms the server's error (its button is wired on its first frame); the end board takes
            // the refusal and stays.
            ServerErrorBoard error = Shown<ServerErrorBoard>();
            TestEngine.RunFrames(1);
            Field<UnityEngine.UI.Button>(error, "button_").onClick.Invoke();
            bool failed = false;
            Assert.True(TestEngine.RunUntil(() => (failed |= GM.current.submitWrapperType == SubmitWrapperType.SubmitFail) && GM.current.submitWrapperType == SubmitWrapperType.UnSubmit, 900));
            TestEngine.RunFrames(30);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<SecondHalfEnd>());
            Assert.Null(UnityEngine.Object.FindObjectOfType<GameResultBoard>());

            Field<UnityEngine.UI.Button>(end, "closeButton_").onClick.Invoke();
            Shown<GameResultBoard>();
            Assert.Equal(2, Settlements().Length);
        }
    }
}
