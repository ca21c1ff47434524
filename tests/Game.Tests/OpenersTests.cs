using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using Xunit;

// Matches whose boards were thought to have no opener: the KOF guild world boss is the guild board's boss tab. From
// the menu, through the tab's challenge and its confirm, the start reaches the stand-in and the CoreGame scene loads
// with that match type and both teams (its end is joined in SecondHalfEnd, as every match type's).
public class OpenersTests
{
    // A club in a guild, the world boss open (the stand-in's open flag and its boss of the first country): the guild
    // board's boss tab shows the boss and the club's one challenge; the challenge, confirmed, starts the boss match.
    [Fact]
    public void TheGuildBoardsBossTabChallengesTheWorldBoss()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => { c["level"] = 10L; c["societyId"] = 1L; c["societyPrivilegeId"] = 1L; }))
        {
            GM.current.showAppearence = false;
            p.Server.Store.Lists["kofGuilds"] = new JsonArray { PomeloServer.Json("id", 1L, "name", "本地公会", "supportClubId", 1L, "declaration", "", "isApproval", 2L,
                "reputationPoints", 0L, "members", new JsonArray { PomeloServer.Json("id", p.Club(Stack.Kof)["id"], "societyPrivilegeId", 1L) }, "logs", new JsonArray()) };
            p.Click("BtnSocietyBoard");
            p.Shown<GuildInfoBoard>();
            p.Wait(() => MenuPlayer.Find("GuildInfoBoard(Clone)/guildBoard_/guildName_")?.GetComponent<UnityEngine.UI.Text>().text == "本地公会");
            p.Click("GuildInfoBoard(Clone)/BossButton_");
            p.Wait(() => MenuPlayer.Find("matchInfo_/rankNum_")?.GetComponent<UnityEngine.UI.Text>().text == "1/1");
            Assert.Equal("GoldenAwardsTeam 1", MenuPlayer.Find("matchInfo_/boosName_").GetComponent<UnityEngine.UI.Text>().text);
            p.Click("matchInfo_/rankBtn_");
            p.Shown<ConfirmBoard>();
            p.Click("ConfirmBoard(Clone)/button_");
            p.KofKickOff(MatchType.GuildWorldBoss, "GoldenAwardsTeam 1");
            Assert.Equal(1, p.Requests("game.societyBossHandler.launchWorldBossChallenge"));
        }
    }
}
