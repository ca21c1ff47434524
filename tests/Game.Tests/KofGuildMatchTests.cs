using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The KOF guild's matches as a returning player reaches them from the menu: the guild cup's pre-round, from the
// count-down board's event, starts its match on the stand-in and loads the CoreGame scene with that match type and
// both teams (its end is joined and tested in KofMatchTests).
public class KofGuildMatchTests
{
    // The guild cup (the club's guild signed up, the pre-round on): the count-down board's guild cup event opens the
    // guild cup board with the stand-in's challengers; challenging the guild, confirmed, starts the pre-round match
    // against its strongest club.
    [Fact]
    public void TheGuildCupEventsChallengeStartsAGuildCupPreliminaryMatch()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 10L))
        {
            GM.current.showAppearence = false;
            p.Click("BtnCountDown/BtnCountDown_");
            p.Shown<CountDownAllBorad>();
            CountDownAllBoradCell cell = null;
            p.Wait(() => (cell = Object.FindObjectsOfType<CountDownAllBoradCell>().FirstOrDefault(c => c.transform.Find("nameTxt").GetComponent<UnityEngine.UI.Text>().text == "战队杯赛")) != null);
            Input.SimulateClick(cell.transform.Find("GotoBtn").gameObject);
            p.Shown<CupMatchGuildBorad>();
            p.Wait(() => MenuPlayer.Find("CupMatchGuildCellItem(Clone)/RankingBtn") != null);
            Assert.Equal("本地战队", MenuPlayer.Find("CupMatchGuildCellItem(Clone)/sosocietyNameTxt").GetComponent<UnityEngine.UI.Text>().text);
            p.Click("CupMatchGuildCellItem(Clone)/RankingBtn");
            p.Shown<ConfirmBoard>();
            p.Click("ConfirmBoard(Clone)/button_");
            p.Wait(() => CoreGameManager.current && CoreGameManager.current.matchState == MatchState.KickStart, 1500);
            CoreGameManager m = CoreGameManager.current;
            Assert.Equal((int)CMSceneLevel.CoreGame, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(MatchType.GuildCupRacePreliminary, CoreGameManager.currentMatchType);
            Assert.Equal(1, p.Requests("game.societyCupMatchHandler.LaunchPreSocietyCupMatchChallenge"));
            // The cup and the guild the challenge named.
            Assert.Equal(1, GM.current.playerClub.matchId);
            Assert.Equal(900001, GM.current.playerClub.cupMatchGuildClub.societyId);
            Assert.Equal("本地一队", m.teamA.data.name);
            Assert.Equal("本地对手", m.teamB.data.name);
            Assert.Equal(11, m.teamA.ballers.Count(b => b));
            Assert.Equal(11, m.teamB.ballers.Count(b => b));
        }
    }
}
