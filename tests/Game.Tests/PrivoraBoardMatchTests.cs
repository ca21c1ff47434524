using System;
using System.Linq;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The PRIVORA menu's practice and tower matches, as a returning player starts them: from the menu button through the
// mode's boards and the lineup board to the start request, which reaches the stand-in with its fields, and the match
// scene loaded with the match type and both teams (the ends of both types are joined in MatchTests).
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
            p.Click("PRIVORAOneOnOneMatchBoard(Clone)/signUpBtn_");
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            p.Shown<PRIVORAOneOnOnePlayerInfoBorad>();
            Assert.Equal(1, p.Requests("game.matchHandler.signUpRoom"));
            Assert.Equal((long)PRIVORAGameMatchType.OneOnOne, Convert.ToInt64(p.Club(GameServer.Stack.Privora)["waitMatchType"]));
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
}
