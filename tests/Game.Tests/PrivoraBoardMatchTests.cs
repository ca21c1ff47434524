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
    public void ATowerMatchStartsFromTheHotspotListsTowerStepThroughTheLineupBoard()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnHotspot");
            p.Shown<PRIVORACountDownAllBoradCell>();
            p.Wait(() => MenuPlayer.Find("PRIVORACountDownAllBoradCell(Clone)/nameTxt")?.GetComponent<Text>()?.text == "世界巡回赛");
            p.Click("PRIVORACountDownAllBoradCell(Clone)/GotoBtn");
            p.Shown<PRIVORAClimbTowerBoard>();
            p.Wait(() => p.Requests("game.towerMatchHandler.getStepInfo") == 1);
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORAClimbTowerBoard(Clone)/ContentTrans_/step1/btnLevel_");
            p.Shown<PRIVORALineupBoard>();
            p.Click("PRIVORALineupBoard(Clone)/towerBattleBoard_/btnBattle_");
            Started(p, PRIVORAMatchType.Tower, "name1");
            Start(p, "game.towerMatchHandler.startMatch");
            Assert.Equal(1, DFCGM.current.getDelivery<PRIVORAStartChallengeTowerWrapper>().stepId);
        }
    }
}
