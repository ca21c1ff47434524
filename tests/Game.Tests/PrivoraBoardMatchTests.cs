using System;
using System.Linq;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The PRIVORA menu's practice and tower matches and its room matches, as a returning player starts them: from the menu
// button through the mode's boards (and a room's sign-up, pushes and lineup board) to the start request, which reaches
// the stand-in with its fields, and the match scene loaded with the match type and both teams (the ends of every type
// are joined in MatchTests).
public class PrivoraBoardMatchTests
{
    // The match scene with this type, at its kick-off: the club's eleven against the opponent the board named.
    static void Started(MenuPlayer p, PRIVORAMatchType type, string opponent)
    {
        p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACoreGame && PRIVORACoreGameManager.current
            && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart, 3000);
        PRIVORACoreGameManager m = PRIVORACoreGameManager.current;
        Assert.Equal(type, PRIVORACoreGameManager.currentMatchType);
        Assert.Equal("本地一队", m.teamA.data.name);
        Assert.Equal(opponent, m.teamB.data.name);
        Assert.Equal(11, m.teamA.ballers.Length);
        Assert.Equal(11, m.teamB.ballers.Length);
        Assert.Equal(m.teamA.data.points.ToString(), GameObject.Find("UI Root/PRIVORAGamePoint/text").GetComponent<Text>().text);   // the points counter started
    }

    // The start request the stand-in kept.
    static JsonObject Start(MenuPlayer p, string route)
    {
        Assert.Equal(1, p.Requests(route));
        var start = (JsonObject)p.Club(GameServer.Stack.Privora)["lastStart"];
        Assert.Equal(route, start["route"]);
        return (JsonObject)start["message"];
    }

    [Fact]
    public void APracticeMatchStartsFromThePracticeBoardsOpponentThroughTheLineupBoard()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnPractice");
            p.Shown<PRIVORAPracticeBoard>();
            p.Wait(() => MenuPlayer.Find("PRIVORAPracticeBoard(Clone)/practiceCell/nameTxt")?.GetComponent<Text>()?.text == "name1");
            p.Click("PRIVORAPracticeBoard(Clone)/practiceCell/rankBtn");
            p.Shown<PRIVORALineupBoard>();
            p.Click("PRIVORALineupBoard(Clone)/privoRaPracticeBattle_");
            Started(p, PRIVORAMatchType.Practice, "name1");
            JsonObject sent = Start(p, "game.practiceMatchHandler.startMatch");
            Assert.Equal((long)PracticeLevel.low, Convert.ToInt64(sent["practiceLevel"]));
            Assert.Equal(1L, Convert.ToInt64(sent["practiceId"]));
        }
    }

    [Fact]
    public void ATowerMatchStartsFromTheHotspotListsTowerStepThroughTheLineupBoardAndItsEndSendsTheClub()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnHotspot");
            p.Shown<PRIVORACountDownAllBoradCell>();
            // The tower's entry of the list.
            GameObject go = null;
            p.Wait(() => (go = UnityEngine.Object.FindObjectsOfType<PRIVORACountDownAllBoradCell>().Select(c => c.transform)
                .Where(c => c.Find("nameTxt").GetComponent<Text>().text == "世界巡回赛").Select(c => c.Find("GotoBtn").gameObject).FirstOrDefault()) != null);
            Input.SimulateClick(go);
            p.Shown<PRIVORAClimbTowerBoard>();
            p.Wait(() => p.Requests("game.towerMatchHandler.getStepInfo") == 1);
            TestEngine.RunUntil(() => false, 20);
            // Were the event ended (its state 2), a tap on the floor would say the match is over and open no lineup.
            PRIVORAClimbTowerItem floor = MenuPlayer.Find("PRIVORAClimbTowerBoard(Clone)/ContentTrans_/step1").GetComponent<PRIVORAClimbTowerItem>();
            PRIVORAMatchItemInfo info = ScreensSetup.Field<PRIVORAMatchItemInfo>(floor, "info_");
            // Loaded again as the board loads a floor its step list no longer has, a tap says the floor is wrong.
            floor.LoadData(null, null, null, null, info, null, null, null);
            p.Click("PRIVORAClimbTowerBoard(Clone)/ContentTrans_/step1/btnLevel_");
            p.Wait(() => UnityEngine.Object.FindObjectOfType<FloatMessage>()?.message == "关卡信息错误");
            TestEngine.RunUntil(() => false, 20);
            Assert.Null(MenuPlayer.Find("PRIVORALineupBoard(Clone)"));
            MenuPlayer.Find("PRIVORAClimbTowerBoard(Clone)").GetComponent<PRIVORAClimbTowerBoard>().LoadData(info);
            p.Wait(() => p.Requests("game.towerMatchHandler.getStepInfo") == 2);
            TestEngine.RunUntil(() => false, 20);
            int state = info.state;
            info.state = 2;
            p.Click("PRIVORAClimbTowerBoard(Clone)/ContentTrans_/step1/btnLevel_");
            p.Wait(() => UnityEngine.Object.FindObjectOfType<FloatMessage>()?.message == "比赛已经结束！");
            TestEngine.RunUntil(() => false, 20);
            Assert.Null(MenuPlayer.Find("PRIVORALineupBoard(Clone)"));
            info.state = state;
            p.Click("PRIVORAClimbTowerBoard(Clone)/ContentTrans_/step1/btnLevel_");
            p.Shown<PRIVORALineupBoard>();
            p.Click("PRIVORALineupBoard(Clone)/towerBattleBoard_/btnBattle_");
            Started(p, PRIVORAMatchType.Tower, "name1");
            Start(p, "game.towerMatchHandler.startMatch");
            Assert.Equal(1, DFCGM.current.getDelivery<PRIVORAStartChallengeTowerWrapper>().stepId);
            // At full time (here called at the kick-off) its end sends the goal difference and the club as text (its
            // lineup, cards and coaches with their times) to the stand-in, which keeps the result.
            PRIVORACoreGameManager m = PRIVORACoreGameManager.current;
            m.teamA.score = 2;
            m.skipTimeOut();
            p.Wait(() => p.Requests("game.towerMatchHandler.overMatch") == 1, 3000);
            var kept = (JsonObject)p.Club(GameServer.Stack.Privora)["lastMatch"];
            Assert.Equal("game.towerMatchHandler.overMatch", kept["route"]);
            Assert.Equal(2L, Convert.ToInt64(kept["ourGoal"]));
        }
    }

    // The one-on-one, open to the club in the hotspot list (item 19): its board's sign-up, confirmed, signs the club up
    // for a one-on-one room with the stand-in (the room's flow on from there is the qualifying room's).
    [Fact]
    public void TheOneOnOneBoardSignsTheClubUpForAOneOnOneRoom()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnOneOnOne");
            p.Shown<PRIVORAOneOnOneMatchBoard>();
            p.Wait(() => p.Requests("game.matchHandler.getOneOnOneInfo") == 1);
            TestEngine.RunUntil(() => false, 20);
            Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<PRIVORAOneOnOneSmallRankItem>());   // its rank list's rows
            p.Click("PRIVORAOneOnOneMatchBoard(Clone)/signUpBtn_");
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            p.Shown<PRIVORAOneOnOnePlayerInfoBorad>();
            Assert.Equal(1, p.Requests("game.matchHandler.signUpRoom"));
            Assert.Equal((long)PRIVORAGameMatchType.OneOnOne, Convert.ToInt64(p.Club(GameServer.Stack.Privora)["waitMatchType"]));
            // The room's entry push takes it through the one-on-one loading board and the room's lineup board to the match.
            p.Shown<PRIVORAOneOnOneLoadingBoard>();
            Started(p, PRIVORAMatchType.OneOnOne, "本地对手");
            Assert.Empty(DFCGM.current.PRIVORAPlayerClub.coreGameArmors);   // the room's core items, which its lineup board's item list read
            Assert.Equal((long)PRIVORAGameMatchType.OneOnOne, Convert.ToInt64(Start(p, "game.matchHandler.challengeMatch")["matchType"]));
        }
    }

    // Signed up for a one-on-one, the player taps the waiting board's lineup button before the room is ready: the
    // lineup board opens for the one-on-one (without its battle button).
    [Fact]
    public void TheOneOnOneWaitingBoardsLineupButtonOpensTheOneOnOneLineupBoard()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnOneOnOne");
            p.Shown<PRIVORAOneOnOneMatchBoard>();
            p.Wait(() => p.Requests("game.matchHandler.getOneOnOneInfo") == 1);
            p.Click("PRIVORAOneOnOneMatchBoard(Clone)/signUpBtn_");
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            p.Shown<PRIVORAOneOnOnePlayerInfoBorad>();
            p.Click("PRIVORAOneOnOnePlayerInfoBorad(Clone)/lineUpButton_");
            Assert.Equal(PRIVORALineUpType.OneOnOneNormal, p.Shown<PRIVORASetLineUpBoard>().getLineUpType());
        }
    }

    // The city match (item 34): the menu's button lists the cities the stand-in sends, a city's tile opens its sign-up
    // board, and the sign-up, paid in diamonds and confirmed, signs the club up for a city room with that city.
    [Fact]
    public void TheCityMatchListsACityWhoseSignUpBoardSignsTheClubUpForACityRoom()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnCityMatch");
            p.Shown<PRIVORACityMatchListBoard>();
            p.Wait(() => MenuPlayer.Find("PRIVORACityMatchListBoard(Clone)/content_/PRIVORACityMatchItem(Clone)") != null);
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORACityMatchListBoard(Clone)/content_/PRIVORACityMatchItem(Clone)/btnItem_");
            p.Shown<PRIVORACityMatchSignBoard>();
            p.Click("PRIVORACityMatchSignBoard(Clone)/signUpBtn_");
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            p.Shown<PRIVORACityMatchGroupInfoBorad>();
            Assert.Equal(1, p.Requests("game.matchHandler.signUpRoom"));
            var sent = (JsonObject)p.Club(GameServer.Stack.Privora)["lastSignUp"];
            Assert.Equal((long)PRIVORAGameMatchType.City, Convert.ToInt64(sent["matchType"]));
            Assert.Equal(1L, Convert.ToInt64(sent["cityMatchTypeId"]));
            Started(p, PRIVORAMatchType.City, "本地对手");
            Assert.Equal((long)PRIVORAGameMatchType.City, Convert.ToInt64(Start(p, "game.matchHandler.challengeMatch")["matchType"]));
        }
    }

    // The cup (item 28): the menu's button lists the cups the stand-in sends, a cup taking sign-ups opens its sign-up
    // board, whose sign-up signs the club up for that cup's room.
    [Fact]
    public void TheCupListsACupWhoseSignUpBoardSignsTheClubUpForTheCup()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnCupMatch");
            p.Shown<PRIVORACupMatchAllInfoBorad>();
            p.Wait(() => MenuPlayer.Find("PRIVORACupMatchAllInfoBorad(Clone)/content/PRIVORACupMatchAllInfoCell(Clone)/signUpBtn")?.activeInHierarchy == true);
            p.Click("PRIVORACupMatchAllInfoBorad(Clone)/content/PRIVORACupMatchAllInfoCell(Clone)/signUpBtn");
            p.Shown<PRIVORACupMatchSignUpBorad>();
            p.Wait(() => p.Requests("game.matchHandler.getCupStatus") == 1);
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORACupMatchSignUpBorad(Clone)/signUpBtn");
            p.Wait(() => p.Requests("game.matchHandler.signUpRoom") == 1);
            p.Wait(() => DFCGM.current.PRIVORAPlayerClub.cupMatchId == 1);
            var sent = (JsonObject)p.Club(GameServer.Stack.Privora)["lastSignUp"];
            Assert.Equal((long)PRIVORAGameMatchType.Cup, Convert.ToInt64(sent["matchType"]));
            Assert.Equal(1L, Convert.ToInt64(sent["matchId"]));
        }
    }

    // The 2v2 (item 30): the qualifying menu's 2v2 button builds the club's team and takes it to the 2v2 lineup board,
    // whose confirm puts the team in the wait for a 2v2 room.
    [Fact]
    public void TheTwoOnTwoButtonBuildsATeamWhoseLineupBoardPutsItInTheWaitForATwoOnTwoRoom()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnQualify");
            p.Wait(() => MenuPlayer.Find("PRIVORAAllMatchBoard(Clone)/doubleAutoBtn") != null);
            p.Click("PRIVORAAllMatchBoard(Clone)/doubleAutoBtn");
            p.Shown<PRIVORADoubleRowLineupBoard>();
            Assert.Equal(new[] { 1, 1 }, new[] { "buildTeam", "selectLineup" }.Select(r => p.Log.Count(l => l.EndsWith("game.doubleRowMatchHandler." + r))));
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORADoubleRowLineupBoard(Clone)/rankBtn");
            p.Shown<PRIVORAQualifyWaitBoard>();
            Assert.Equal(1, p.Requests("game.doubleRowMatchHandler.selectLineupConfirm"));
            Assert.True(DFCGM.current.PRIVORAPlayerClub.isQualifyWait);
            Assert.Equal((long)PRIVORAGameMatchType.DoubleRow, Convert.ToInt64(p.Club(GameServer.Stack.Privora)["waitMatchType"]));
            Started(p, PRIVORAMatchType.DoubleRow, "本地对手");
            Assert.Equal((long)PRIVORAGameMatchType.DoubleRow, Convert.ToInt64(Start(p, "game.matchHandler.challengeMatch")["matchType"]));
        }
    }

    // The hotspot list's entry of this name, tapped.
    static void Hotspot(MenuPlayer p, string name)
    {
        p.Click("PRIVORABtnHotspot");
        p.Shown<PRIVORACountDownAllBoradCell>();
        GameObject go = null;
        p.Wait(() => (go = UnityEngine.Object.FindObjectsOfType<PRIVORACountDownAllBoradCell>().Select(c => c.transform)
            .Where(c => c.Find("nameTxt").GetComponent<Text>().text == name).Select(c => c.Find("GotoBtn").gameObject).FirstOrDefault()) != null);
        Input.SimulateClick(go);
    }

    // The friendly (the hotspot list's match type 6): its board's sign-up, paid and confirmed, signs the club up; the
    // stand-in's wait notice closes the board for the match notice, whose confirm opens it again at match time, and its
    // battle button enters the room, whose lineup board starts the match.
    [Fact]
    public void TheFriendlySignsUpAndAtItsMatchNoticeEntersItsRoomForTheMatch()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            Hotspot(p, "友谊赛");
            p.Shown<PRIVORAQualifyFriendlyBoard>();
            p.Wait(() => p.Requests("game.matchHandler.getFrienflyMatchInfo") == 1);
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORAQualifyFriendlyBoard(Clone)/signUpBtn");
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            p.Wait(() => MenuPlayer.Find("PRIVORAMatchStartNoticeBoard(Clone)/btnConfirm_") != null, 600);
            Assert.Equal((long)PRIVORAGameMatchType.Friendly, Convert.ToInt64(((JsonObject)p.Club(GameServer.Stack.Privora)["lastSignUp"])["matchType"]));
            p.Click("PRIVORAMatchStartNoticeBoard(Clone)/btnConfirm_");
            p.Shown<PRIVORAQualifyFriendlyBoard>();
            p.Wait(() => p.Requests("game.matchHandler.getFrienflyMatchInfo") == 2);
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORAQualifyFriendlyBoard(Clone)/battleBtn");
            Started(p, PRIVORAMatchType.FriendlyMatch, "本地对手");
            Assert.Equal(1, p.Requests("game.matchHandler.enterRoom"));
            Assert.Equal((long)PRIVORAGameMatchType.Friendly, Convert.ToInt64(Start(p, "game.matchHandler.challengeMatch")["matchType"]));
        }
    }

    // The guild war (the hotspot list's ranked entry of hotspot type 16): its board's match button signs the club up for
    // a ranked room (the board sends Qualify), whose pushes take it to the match.
    [Fact]
    public void TheGuildWarBoardSignsUpForARankedRoomAndItsMatch()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            Hotspot(p, "公会大战");
            p.Shown<PRIVORASocietyWarBoard>();
            p.Wait(() => p.Requests("game.rankHandler.getSocietyBattleRank") == 1);
            p.Click("PRIVORASocietyWarBoard(Clone)/btnMatch_");
            p.Shown<PRIVORAQualifyWaitBoard>();
            Assert.Equal((long)PRIVORAGameMatchType.Qualify, Convert.ToInt64(((JsonObject)p.Club(GameServer.Stack.Privora)["lastSignUp"])["matchType"]));
            Started(p, PRIVORAMatchType.Qualifying, "本地对手");
            Start(p, "game.matchHandler.challengeMatch");
        }
    }

    // The guild side: for a club in a guild whose league round is being played, the guild match button's league page
    // asks for the club's wait (its room), and its battle button, through the lineup choice, enters the room for the
    // guild match.
    [Fact]
    public void TheGuildLeaguesBattleButtonEntersTheRoomOfItsRoundsMatch()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => { c["societyId"] = 1L; c["societyPrivilegeId"] = 1L; }))
        {
            p.Server.Store.Lists["privoraGuilds"] = new JsonArray { GameServer.PomeloServer.Json("id", 1L, "name", "本地公会", "supportClubId", 1L, "declaration", "",
                "isApproval", 0L, "members", new JsonArray { GameServer.PomeloServer.Json("id", p.Club(GameServer.Stack.Privora)["id"], "societyPrivilegeId", 1L) },
                "logs", new JsonArray()) };
            p.Click("PRIVORABtnSocietyMatch");
            p.Shown<PRIVORAGuildInfoBoard>();
            p.Wait(() => p.Requests("game.matchHandler.waitMatchInfo") == 1);
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORAGuildInfoBoard(Clone)/guildLeagueBoard_/guildLeagueBattle_/btnBattle_");
            p.Shown<PRIVORASetLineUpBoard>();
            TestEngine.RunUntil(() => false, 10);
            p.Click("PRIVORASetLineUpBoard(Clone)/btnBattle_");
            Started(p, PRIVORAMatchType.Society, "本地对手");
            Assert.Equal((long)PRIVORAGameMatchType.Society, Convert.ToInt64(Start(p, "game.matchHandler.challengeMatch")["matchType"]));
        }
    }

    // A club signed up for the cup: at the cup's match time (stage 4) the cup list's cell asks for its wait and shows
    // its join button, which enters the cup's room for the match.
    [Fact]
    public void ASignedUpCupsJoinButtonAtMatchTimeEntersItsRoomForTheMatch()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => c["cupMatchId"] = 1L))
        {
            p.Click("PRIVORABtnCupMatch");
            p.Shown<PRIVORACupMatchAllInfoBorad>();
            p.Wait(() => MenuPlayer.Find("PRIVORACupMatchAllInfoBorad(Clone)/content/PRIVORACupMatchAllInfoCell(Clone)/joinButton")?.activeInHierarchy == true);
            p.Click("PRIVORACupMatchAllInfoBorad(Clone)/content/PRIVORACupMatchAllInfoCell(Clone)/joinButton");
            Started(p, PRIVORAMatchType.Cup, "本地对手");
            Assert.Equal(new[] { 1, 1, 1 }, new[] { "waitMatchInfo", "getCupMatchInfo", "enterRoom" }.Select(r => p.Requests("game.matchHandler." + r)));
            Assert.Equal((long)PRIVORAGameMatchType.Cup, Convert.ToInt64(Start(p, "game.matchHandler.challengeMatch")["matchType"]));
        }
    }
}
