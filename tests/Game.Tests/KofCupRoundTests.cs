using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using Xunit;

// The KOF cups' knockout rounds (after the pre-round), as a returning player reaches them from the menu: the cup
// (and the guild cup) in a later round opens its bracket board, whose join button opens the round's board; its
// challenge starts the round's match on the stand-in and loads the CoreGame scene with that match type and both teams.
// (Each type's end is joined and tested in KofMatchTests.)
public class KofCupRoundTests
{
    static string Text(string path) { return MenuPlayer.Find(path)?.GetComponent<UnityEngine.UI.Text>().text; }

    // The cup in its first knockout round: the menu's cup button lists it, its icon opens the bracket board, whose
    // join button opens the round's board with the club and the stand-in's opponent; the challenge, confirmed, starts
    // the round's match against it.
    [Fact]
    public void TheCupsRoundBoardsChallengeStartsACupRoundMatch()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => { c["level"] = 10L; c["cupRound"] = 1L; }))
        {
            GM.current.showAppearence = false;
            p.Click("BtnCupMatchBoard");
            p.Shown<CupMatchAllInfoBorad>();
            p.Click("CupMatchAllInfoCell(Clone)/IconBtn");
            p.Shown<CupMatchGroupInfoBorad>();
            p.Wait(() => p.Requests("game.cupMatchHandler.getCupMatchDetailInfo") == 1);
            p.Click("CupMatchGroupInfoBorad(Clone)/joinBtn");
            p.Shown<CupMatchRankInfo>();
            p.Wait(() => Text("CupMatchRankInfo(Clone)/nameTxtB") == "[本服]\n本地对手");
            Assert.Equal(1, p.Requests("game.cupMatchHandler.getCupMatchChallengerInfo"));
            p.Click("CupMatchRankInfo(Clone)/rankBtn");
            p.Shown<ConfirmBoard>();
            p.Click("ConfirmBoard(Clone)/button_");
            p.KofKickOff(MatchType.CupRaceRound, "本地对手");
            Assert.Equal(1, p.Requests("game.cupMatchHandler.LaunchCupMatchChallenge"));
            // The cup and the club the challenge named.
            Assert.Equal(1, GM.current.playerClub.matchId);
            Assert.Equal(900001, GM.current.playerClub.cupMatchRankGroupInfo.clubId);
        }
    }

    // The guild cup in its first knockout round (the club in a guild): the count-down board's guild cup event opens its
    // bracket board, whose join button opens the round's board with the club's guild and the other guild; its challenge button lists that guild's clubs, and
    // challenging one, confirmed, starts the round's match against it.
    [Fact]
    public void TheGuildCupsRoundBoardsChallengeStartsAGuildCupRoundMatch()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => { c["level"] = 10L; c["cupRound"] = 1L; c["societyId"] = 1L; c["societyPrivilegeId"] = 1L; }))
        {
            p.Server.Store.Lists["kofGuilds"] = new JsonArray { PomeloServer.Json("id", 1L, "name", "本地公会", "supportClubId", 1L, "declaration", "", "isApproval", 2L,
                "members", new JsonArray { PomeloServer.Json("id", p.Club(Stack.Kof)["id"], "societyPrivilegeId", 1L) }, "logs", new JsonArray()) };
            GM.current.showAppearence = false;
            p.Click("BtnCountDown/BtnCountDown_");
            p.Shown<CountDownAllBorad>();
            CountDownAllBoradCell cell = null;
            p.Wait(() => (cell = Object.FindObjectsOfType<CountDownAllBoradCell>().FirstOrDefault(c => c.transform.Find("nameTxt").GetComponent<UnityEngine.UI.Text>().text == "战队杯赛")) != null);
            Input.SimulateClick(cell.transform.Find("GotoBtn").gameObject);
            p.Shown<CupMatchGuildGroupInfoBorad>();
            p.Wait(() => p.Requests("game.societyCupMatchHandler.getSocietyCupMatchDetailInfo") == 1);
            p.Click("CupMatchGuildGroupInfoBorad(Clone)/joinBtn");
            p.Shown<CupMatchGuildRankInfo>();
            p.Wait(() => Text("CupMatchGuildRankInfo(Clone)/PKGuild_/GuildName_") == "本地战队");
            Assert.Equal("本地公会", Text("CupMatchGuildRankInfo(Clone)/MyGuild_/GuildName_"));
            p.Click("CupMatchGuildRankInfo(Clone)/rankBtn");
            p.Shown<CupMatchGuildInfoBoard>();
            p.Wait(() => Text("CupMatchGuildInfoItem(Clone)/cupMatchGuildInfo3/MemberNameText_") == "本地对手");
            p.Click("CupMatchGuildInfoItem(Clone)/cupMatchGuildInfo3/RankButton_");
            p.Shown<ConfirmBoard>();
            p.Click("ConfirmBoard(Clone)/button_");
            p.KofKickOff(MatchType.GuildCupRaceRound, "本地对手");
            Assert.Equal(1, p.Requests("game.societyCupMatchHandler.startSocietyCupMatch"));
            // The cup and the club the challenge named.
            Assert.Equal(1, GM.current.playerClub.matchId);
            Assert.Equal("本地对手", GM.current.playerClub.opponentClub.matchSocietyClub.name);
        }
    }
}
