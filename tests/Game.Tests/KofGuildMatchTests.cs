using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using Xunit;

// The KOF guild's matches as a returning player reaches them from the menu: the guild cup's pre-round, from the
// count-down board's event, starts its match on the stand-in and loads the CoreGame scene with that match type and
// both teams (its end is joined and tested in KofMatchTests); the guild league's sign-up, from the guild board, reaches
// the stand-in and shows its team signed up.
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
            p.KofKickOff(MatchType.GuildCupRacePreliminary, "本地对手");
            Assert.Equal(1, p.Requests("game.societyCupMatchHandler.LaunchPreSocietyCupMatchChallenge"));
            // The cup and the guild the challenge named.
            Assert.Equal(1, GM.current.playerClub.matchId);
            Assert.Equal(900001, GM.current.playerClub.cupMatchGuildClub.societyId);
        }
    }

    // The guild league (the club leads a guild of seven with 30000 reputation, the season in its sign-up): the guild
    // board's league tab shows the guild's reputation and its teams; signing a team up with the seven chosen
    // members, confirmed, reaches the stand-in, and the tab shown again shows the team signed up.
    [Fact]
    public void TheGuildLeaguesTeamSignsUpWithTheGuildsSevenMembers()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => { c["level"] = 10L; c["societyId"] = 1L; c["societyPrivilegeId"] = 1L; }))
        {
            var members = new JsonArray { PomeloServer.Json("id", p.Club(Stack.Kof)["id"], "societyPrivilegeId", 1L) };
            for (long id = 991; id <= 996; id++)
            {
                var club = p.Server.Store.Club(id, Stack.Kof);
                club["name"] = "队员" + id;
                club["societyId"] = 1L;
                p.Server.Store.SaveClub(id, Stack.Kof);
                members.Add(PomeloServer.Json("id", club["id"], "societyPrivilegeId", 3L));
            }
            p.Server.Store.Lists["kofGuilds"] = new JsonArray { PomeloServer.Json("id", 1L, "name", "本地公会", "supportClubId", 1L, "declaration", "", "isApproval", 2L,
                "reputationPoints", 30000L, "members", members, "logs", new JsonArray()) };
            p.Click("BtnSocietyBoard");
            p.Shown<GuildInfoBoard>();
            p.Wait(() => MenuPlayer.Find("GuildInfoBoard(Clone)/guildBoard_/guildName_")?.GetComponent<UnityEngine.UI.Text>().text == "本地公会");
            p.Click("GuildInfoBoard(Clone)/LeagueButton_");
            p.Wait(() => MenuPlayer.Find("GuildLeagueSignUpTeamItem(Clone)/BtnSignUp_") != null);
            Assert.Equal("参赛券：30000", MenuPlayer.Find("guildLeagueBoard_/GuildLeagueTopBoard_/ReputationPointsText_").GetComponent<UnityEngine.UI.Text>().text);
            p.Click("GuildLeagueSignUpTeamItem(Clone)/BtnSignUp_");
            p.Shown<GuildChoosePlayerBoard>();
            p.Wait(() => MenuPlayer.Find("GuildChoosePlayerBoard(Clone)/LastNum_")?.GetComponent<UnityEngine.UI.Text>().text == "剩余参赛人数0/7");
            p.Click("GuildChoosePlayerBoard(Clone)/BtnConfirm_");
            p.Shown<ControllableConfirmBoard>();
            p.Click("ControllableConfirmBoard(Clone)/buttonConfirm_");
            p.Wait(() => p.Requests("game.societyHandler.signupSocietyMatch") == 1 && !Object.FindObjectOfType<GuildChoosePlayerBoard>());
            // The team tapped, entered with the guild's seven clubs.
            var entered = (JsonObject)((JsonObject)((JsonArray)p.Server.Store.Lists["kofGuilds"])[0])["leagueTeams"];
            Assert.Equal(7, ((JsonArray)entered.Values.Single()).Count);
            p.Wait(() => MenuPlayer.Find("GuildInfoBoard(Clone)/InfoButton_") != null);   // the guild board, back in front
            p.Click("GuildInfoBoard(Clone)/InfoButton_");
            p.Click("GuildInfoBoard(Clone)/LeagueButton_");
            p.Wait(() => p.Requests("game.societyHandler.getSocietyMatchStatus") == 2);
            p.Wait(() => Object.FindObjectsOfType<GuildLeagueSignUpTeamItem>().Count(t => t.transform.Find("BtnCanSaiText_").gameObject.activeSelf) == 1);
        }
    }
}
