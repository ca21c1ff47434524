using GameServer;
using SimpleJson;
using UnityEngine;
using Xunit;

// The KOF guild league's match as a returning player reaches it from the menu: the season at its matches (stage 3,
// the server's schedule that the club's guildLeagueStage names), the guild board's league tab shows the fight panel;
// its battle, confirmed, starts the match on the stand-in and loads the CoreGame scene with that match type and both
// teams.
public class KofGuildLeagueTests
{
    // The club leads a guild whose first team it entered; the tab's fight panel shows the team's match against the
    // stand-in's guild, and its battle button opens the confirm board, whose confirm starts the battle against a club
    // of that guild with its lineup.
    [Fact]
    public void TheGuildLeaguesFightPanelsBattleStartsAGuildLeagueMatch()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => { c["level"] = 10L; c["societyId"] = 1L; c["societyPrivilegeId"] = 1L; c["guildLeagueStage"] = 3L; }))
        {
            object me = p.Club(Stack.Kof)["id"];
            p.Server.Store.Lists["kofGuilds"] = new JsonArray { PomeloServer.Json("id", 1L, "name", "本地公会", "supportClubId", 1L, "declaration", "", "isApproval", 2L,
                "reputationPoints", 30000L, "members", new JsonArray { PomeloServer.Json("id", me, "societyPrivilegeId", 1L) }, "logs", new JsonArray(),
                "leagueTeams", PomeloServer.Json("1", new JsonArray { me })) };
            GM.current.showAppearence = false;
            p.Click("BtnSocietyBoard");
            p.Shown<GuildInfoBoard>();
            p.Wait(() => MenuPlayer.Find("GuildInfoBoard(Clone)/guildBoard_/guildName_")?.GetComponent<UnityEngine.UI.Text>().text == "本地公会");
            // Behind it the menu's league page plays its league level's ball (the first league: E), and the board's task panel
            // counts the tasks left.
            p.Wait(() => MenuPlayer.Find("guildTaskBoard_/LastText_")?.GetComponent<UnityEngine.UI.Text>().text.StartsWith("剩余执行任务的次数") == true);
            Assert.True(Object.FindObjectOfType<LeagueMatchPage>().transform.Find("ballImage_").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("level_E"));
            p.Click("GuildInfoBoard(Clone)/LeagueButton_");
            p.Wait(() => MenuPlayer.Find("Fighting_/BattleNum_")?.GetComponent<UnityEngine.UI.Text>().text == "(3)");
            // Its side and the other guild's (the stand-in's), as its team's three battles left show.
            Assert.Equal("本地公会 一队", MenuPlayer.Find("MyGuild_/GuildName_").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("本地战队 一队", MenuPlayer.Find("PKGuild_/GuildName_").GetComponent<UnityEngine.UI.Text>().text);
            p.Click("Fighting_/BtnBattle_");
            p.Shown<GuildLeagueConfirmBoard>();
            p.Click("GuildLeagueConfirmBoard(Clone)/BtnConfirm_");
            p.KofKickOff(MatchType.GuildBattle, "本地对手");
            Assert.Equal(1, p.Requests("game.societyHandler.startSocietyMatch"));
            // The battle the start named: the team's first.
            var start = (JsonObject)p.Club(Stack.Kof)["lastStart"];
            Assert.Equal(1L, System.Convert.ToInt64(((JsonObject)start["message"])["guildMatchCount"]));
            Assert.Equal(1, p.Requests("game.societyHandler.getSocietyClubLineup"));
            Assert.Equal(900001, GM.current.playerClub.opponentClub.id);
        }
    }
}
