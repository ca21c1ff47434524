using System;
using System.Linq;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The KOF career from the main menu: the campaign button opens the career board, whose globe turns to the club's open
// league and lists its stages; a stage opens its match board, whose start button starts the career match on the
// stand-in and plays it in the CoreGame scene against the stage's team; the match's exit button leaves it (the warning
// board's confirm sends the quit to the stand-in) for the main menu; a stage's rank board lists the clubs by its tabs, a row
// its club's lineup, home and away.
// (The match's end is KofMatchTests'.)
public class CareerMatchTests
{
    [Fact]
    public void ACareerStageFromTheCampaignButtonStartsItsMatchAgainstTheStagesTeamWhichTheExitButtonLeaves()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 10L))
        {
            long energy = Convert.ToInt64(p.Club(GameServer.Stack.Kof)["energy"]);
            p.Click("BtnPVE");
            p.Shown<CareerMatchBoard>();
            p.Wait(() => MenuPlayer.Find("leagueClubList_/LeagueClubItem(Clone)") != null);
            Assert.Equal("1.CareerBig 1", MenuPlayer.Find("content/leagueName_").GetComponent<UnityEngine.UI.Text>().text);
            p.Click("leagueClubList_/LeagueClubItem(Clone)");
            p.Shown<CareerSmallMatchBoard>();
            Assert.Equal("CareerSmall 1", MenuPlayer.Find("CareerSmallMatchBoard(Clone)/clubName_").GetComponent<UnityEngine.UI.Text>().text);

            p.Click("CareerSmallMatchBoard(Clone)/startButton_");
            p.Wait(() => CoreGameManager.current && CoreGameManager.current.matchState == MatchState.KickStart, 3000);
            Assert.Equal((int)CMSceneLevel.CoreGame, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(1, p.Requests("game.matchHandler.challengeMatch"));
            Assert.Equal(energy - 6, Convert.ToInt64(p.Club(GameServer.Stack.Kof)["energy"]));   // the stand-in started it
            var sent = GM.current.getDelivery<CareerMatchInputWrapper>();
            Assert.Equal(1, sent.matchType);
            Assert.Equal(1, sent.careerSmallId);
            Assert.Equal(MatchType.Carrer, CoreGameManager.currentMatchType);
            CoreGameManager m = CoreGameManager.current;
            Assert.Equal("CareerSmall 1", m.teamB.data.name);
            Assert.Equal(CCEntityFactory.create<NPCTeamCareer1>(1).cardStartingIds, m.teamB.ballers.Select(b => b.data.id).ToArray());
            Assert.Equal(GM.current.playerClub.lineup.cardStartingIds, m.teamA.ballers.Select(b => b.data.id).ToArray());

            p.Click("Canvas/ExitGame");
            p.Shown<ExitGameWarningBoard>();
            p.Click("ExitGameWarningBoard(Clone)/confirmButton_");
            p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.Community && MenuPlayer.Find("BtnPVE") != null, 1500);
            Assert.Equal(1, p.Requests("game.matchHandler.forceQuitMatch"));
        }
    }

    // A stage's rank board lists the stand-in's clubs under the tab chosen (goal difference).
    [Fact]
    public void ACareerStagesRankTabListsTheServersClubs()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 10L))
        {
            p.Click("BtnPVE");
            p.Click("leagueClubList_/LeagueClubItem(Clone)");
            p.Click("CareerSmallMatchBoard(Clone)/rankBoardButton_");
            p.Click("CareerMatchRankBoard(Clone)/CareerMatchRankTabHightGoal");
            p.Wait(() => MenuPlayer.Find("CareerMatchRankBoard(Clone)/infoText_").GetComponent<UnityEngine.UI.Text>().text == "净胜球"
                && UnityEngine.Object.FindObjectsOfType<CareerMatchRankItem>().Length == 1);
            Assert.Equal("本地一队", MenuPlayer.Find("CareerMatchRankItem(Clone)/clubNameText_").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(1, p.Requests("game.rankHandler.getCareerRank"));
        }
    }

    // A stage's rank row shows its club's lineup, home and away: the eleven cards it ranked with.
    [Fact]
    public void ACareerStagesRankRowShowsItsClubsLineup()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 10L))
        {
            p.Click("BtnPVE");
            p.Click("leagueClubList_/LeagueClubItem(Clone)");
            p.Click("CareerSmallMatchBoard(Clone)/rankBoardButton_");
            p.Wait(() => MenuPlayer.Find("CareerMatchRankItem(Clone)/button_") != null);
            p.Click("CareerMatchRankItem(Clone)/button_");
            p.Shown<RankLineupBoard>();
            RankCardItem[] home = UnityEngine.Object.FindObjectsOfType<RankCardItem>();
            var lineup = GM.current.playerClub.lineup.cardStartingIds.OrderBy(id => id);
            Assert.Equal(lineup, home.Select(c => c.getBagCard().id).OrderBy(id => id));
            p.Click("RankLineupBoard(Clone)/guestButton_");   // the away tab loads its cards anew: the same lineup's
            RankCardItem[] away = UnityEngine.Object.FindObjectsOfType<RankCardItem>();
            Assert.Empty(away.Intersect(home));
            Assert.Equal(lineup, away.Select(c => c.getBagCard().id).OrderBy(id => id));
        }
    }

    // A club past the first league (level 7 or more) switches the career board to the elite career, whose stage board
    // starts an elite career match.
    [Fact]
    public void TheCareerBoardsSwitchToTheEliteCareerWhoseStageStartsAnEliteMatch()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => { club["level"] = 10L; club["career"] = 1L; }))
        {
            p.Click("BtnPVE");
            p.Shown<CareerMatchBoard>();
            p.Wait(() => MenuPlayer.Find("CareerMatchBoard(Clone)/SwitthButton") != null);
            p.Click("CareerMatchBoard(Clone)/SwitthButton");
            p.Shown<EliteCarrerMatchBoard>();
            Assert.Null(UnityEngine.Object.FindObjectOfType<CareerMatchBoard>());
            p.Wait(() => MenuPlayer.Find("leagueClubList_/EliteCarrerLeagueClubItem(Clone)") != null);
            p.Wait(() => p.Requests("game.matchHandler.getMatchInfo") == 1);
            p.Click("leagueClubList_/EliteCarrerLeagueClubItem(Clone)");
            p.Shown<EliteCarrerSmallMatchBoard>();
            p.Click("EliteCarrerSmallMatchBoard(Clone)/startGameButton_");
            p.Wait(() => CoreGameManager.current && CoreGameManager.current.matchState == MatchState.KickStart, 3000);
            Assert.Equal(1, p.Requests("game.matchHandler.challengeMatch"));
            var sent = GM.current.getDelivery<EliteCareerMatchInputWrapper>();
            Assert.Equal(5, sent.matchType);
            Assert.Equal(1, sent.careerSmallId);
            Assert.Equal(MatchType.EliteCarrer, CoreGameManager.currentMatchType);
            CoreGameManager m = CoreGameManager.current;
            Assert.Equal("EliteCareerSmall 1", m.teamB.data.name);
            Assert.Equal(CCEntityFactory.create<NPCTeamEliteCareer1>(1).cardStartingIds, m.teamB.ballers.Select(b => b.data.id).ToArray());
        }
    }
}
