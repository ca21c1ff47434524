using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The guild and rank jobs of both main menus against the game-server stand-in, as a returning player does them:
// the guild button of a club with no guild opens the guild list, the club creates a guild there and sees its
// info, its members and its log, and its guild in the rank board's guild list; the rank button opens the rank
// board, whose lists (its cup and city match tabs too) show the stand-in's clubs; a rule board of each mode shows its
// text and closes. Then the PRIVORA way back to the qualifying board.
public class MenuGuildRankAndQualifyingJobsTests
{
    const string Guild = "本地公会", Club = "本地一队", Other = "第二队";

    // The text shown at this path, once it is the expected one.
    static void Shows(MenuPlayer p, string path, string text)
    {
        p.Wait(() => MenuPlayer.Find(path)?.GetComponent<Text>()?.text == text);
    }

    // Another club of the mode's server, ahead of the player's by level.
    static void AnotherClub(MenuPlayer p, Stack stack)
    {
        var other = p.Server.Store.Club(999, stack);
        other["name"] = Other;
        other["level"] = 30L;
        p.Server.Store.SaveClub(999, stack);
    }

    [Fact]
    public void AKofClubCreatesAGuildAndSeesItsInfoMembersLogAndRank()
    {
        // Creating a guild takes level 15 and 1000 diamonds.
        using (var p = new MenuPlayer(CMServerType.KOF, club => { club["level"] = 15L; club["diamond"] = 2000L; }))
        {
            p.Click("BtnGuild");
            p.Shown<GuildBaseInfoBoard>();
            p.Wait(() => p.Requests("game.societyHandler.recommendSociety") == 1);
            p.Click("GuildBaseInfoBoard(Clone)/CreateButton_");
            p.Type("GuildCreateBoard(Clone)/GuildNameText_", Guild);
            p.Click("GuildCreateBoard(Clone)/CreateButton_");
            p.Click("ConfirmBoard(Clone)/button_");

            p.Shown<GuildInfoBoard>();
            Shows(p, "GuildInfoBoard(Clone)/guildBoard_/guildName_", Guild);
            Shows(p, "GuildInfoBoard(Clone)/guildBoard_/MemberText_", "成员：1/30");
            Shows(p, "guildDescInfoBoard_/contentTrans_/GuildMemberViewItem(Clone)/MemberNameText_", Club);
            Shows(p, "guildDescInfoBoard_/contentTrans_/GuildMemberViewItem(Clone)/JobText_", "会长");
            p.Click("GuildInfoBoard(Clone)/LogButton_");
            p.Wait(() => MenuPlayer.Find("guildLogBoard_/list/content/00/DescText_")?.GetComponent<Text>().text.EndsWith(Club + " 创建了公会") == true);
            Assert.Equal(1, p.Requests("game.societyHandler.createSociety"));

            // The society button asks for the club's guild and opens its info.
            p.Click("GuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => MenuPlayer.Find("BtnSocietyBoard") != null);
            p.Click("BtnSocietyBoard");
            p.Wait(() => p.Requests("game.societyHandler.getClubSocietyId") == 1);
            Shows(p, "GuildInfoBoard(Clone)/guildBoard_/guildName_", Guild);
            p.Click("GuildInfoBoard(Clone)/CloseButton_");
            // Another club's guild of the server, listed after the club's own.
            AnotherClub(p, Stack.Kof);
            ((JsonArray)p.Server.Store.Lists["kofGuilds"]).Add(PomeloServer.Json("id", 9L, "name", "第二会", "supportClubId", 1L,
                "members", new JsonArray { PomeloServer.Json("id", 999L, "societyPrivilegeId", 1L) }, "logs", new JsonArray()));
            p.Wait(() => MenuPlayer.Find("BtnRankBoard") != null);
            p.Click("BtnRankBoard");
            p.Shown<RankBoard>();
            p.Click("RankBoard(Clone)/btnSocietyReputationRealClick_");
            Shows(p, "GuildRankingsBoard/topConter_/RankSociety(Clone)/nameText_", Guild);
            p.Wait(() => Object.FindObjectsOfType<RankSociety>().Any(r => r.transform.Find("nameText_").GetComponent<Text>().text == "第二会"));
        }
    }

    [Fact]
    public void APrivoraClubCreatesAGuildAndSeesItsInfoMembersLogAndRank()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnSocietyBoard");
            p.Shown<PRIVORAGuildBaseInfoBoard>();
            p.Click("PRIVORAGuildBaseInfoBoard(Clone)/CreateButton_");
            p.Type("PRIVORAGuildCreateBoard(Clone)/GuildNameText_", Guild);
            p.Click("PRIVORAGuildCreateBoard(Clone)/CreateButton_");
            p.Click("PRIVORAConfirmBoard(Clone)/button_");

            Assert.False(p.Shown<PRIVORAGuildInfoBoard>().guildLeagueBoard_.gameObject.activeSelf);   // the league panel shows from its tab only
            Shows(p, "PRIVORAGuildInfoBoard(Clone)/guildBoard_/guildName_", Guild);
            Shows(p, "PRIVORAGuildInfoBoard(Clone)/guildBoard_/bossNameText_", "会长：" + Club);
            Shows(p, "guildDescInfoBoard_/list/content/00/memberNameText_", Club);
            p.Click("PRIVORAGuildInfoBoard(Clone)/LogButton_");
            Shows(p, "guildLogBoard_/list/content/00/DescText_", Club + "创建公会");
            Assert.Equal(1, p.Requests("game.societyHandler.createSociety"));

            // The guild match button opens the guild's league page now that the club has a guild.
            p.Click("PRIVORAGuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => MenuPlayer.Find("PRIVORABtnSocietyMatch") != null);
            p.Click("PRIVORABtnSocietyMatch");
            p.Shown<PRIVORAGuildInfoBoard>();
            p.Wait(() => MenuPlayer.Find("PRIVORAGuildInfoBoard(Clone)/LeagueButton_/BtnSelects_ (6)") != null);
            p.Click("PRIVORAGuildInfoBoard(Clone)/CloseButton_");
            p.Wait(() => MenuPlayer.Find("PRIVORABtnRankBoard") != null);
            p.Click("PRIVORABtnRankBoard");
            p.Shown<PRIVORARankBoard>();
            p.Click("PRIVORARankBoard(Clone)/btnSocietyReputationRealClick_");
            p.Wait(() => Object.FindObjectsOfType<Text>().Any(t => t.text == Guild && t.GetComponentInParent<PRIVORAGuildRankingsBoard>() != null));
        }
    }

    // The strength and ladder lists show the stand-in's clubs in their own row classes, the club's own row beside
    // them; the world list shows its first club as the champion.
    [Fact]
    public void TheKofRankBoardListsTheServersClubs()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 3L))
        {
            AnotherClub(p, Stack.Kof);
            p.Click("BtnRankBoard");
            p.Shown<RankBoard>();
            p.Click("RankBoard(Clone)/btnStrengthStart_");
            p.Wait(() => Object.FindObjectsOfType<RankItemOneText>().Length == 2);
            Assert.Equal(new[] { Other, Club }, Object.FindObjectsOfType<RankItemOneText>().OrderBy(r => r.transform.GetSiblingIndex())
                .Select(r => r.transform.Find("clubNameText_").GetComponent<Text>().text));
            Shows(p, "contentTrans_/RankSelfInfoType(Clone)/clubNameText_", Club);

            p.Click("RankBoard(Clone)/btnArenaCupRealTimeClick_");
            p.Wait(() => Object.FindObjectsOfType<RankArenaCupRealTime>().Length == 2);
            p.Click("RankBoard(Clone)/btnWorldRankClick_");
            Shows(p, "WorldRankList/selfConter_/RankWorldRankInfo(Clone)/ClubName", Other);
            Shows(p, "WorldRankList/list/content/01/ClubName", Other);   // the list: the club's own row, then the server's first
            Assert.Equal(1, p.Requests("game.worldRankHandle.getWorldRankList"));
        }
    }

    [Fact]
    public void ThePrivoraRankBoardListsTheServersClubs()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            AnotherClub(p, Stack.Privora);
            p.Click("PRIVORABtnRankBoard");
            p.Shown<PRIVORARankBoard>();
            Shows(p, "PRIVORARankHomePageItem(Clone)/Name_", Club);
            p.Click("PRIVORARankBoard(Clone)/btnQualifyRankClick_");
            Shows(p, "PRIVORAQualiyingRankBorad/list/content/00/ClubName", Club);   // the club's own row, then the list
            Shows(p, "PRIVORAQualiyingRankBorad/list/content/01/ClubName", Other);
            Assert.Equal(1, p.Requests("game.rankHandler.getQualifyRankList"));
        }
    }

    // The rank board's home page shows the crown of its first row (the club, rank 1): ranks 1 to 3 show one in place of
    // their number.
    [Fact]
    public void ThePrivoraRankBoardsHomePageShowsTheFirstRanksCrown()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnRankBoard");
            Shows(p, "PRIVORARankHomePageItem(Clone)/Name_", Club);
            p.Wait(() => MenuPlayer.Find("PRIVORARankHomePageItem(Clone)/crowns_ (0)") != null);
        }
    }

    // A cup rank tab lists the stand-in's clubs in cup rank rows, the club's own row first.
    [Fact]
    public void TheKofRankBoardsCupTabListsTheServersClubs()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 3L))
        {
            AnotherClub(p, Stack.Kof);
            p.Click("BtnRankBoard");
            p.Shown<RankBoard>();
            p.Click("RankBoard(Clone)/btnMonthCup_");
            Shows(p, "ScoreRankBoard/list/content/00/ClubName", Club);
            Shows(p, "ScoreRankBoard/list/content/01/ClubName", Other);
        }
    }

    [Fact]
    public void ThePrivoraRankBoardsCityMatchTabListsTheServersClubs()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            AnotherClub(p, Stack.Privora);
            p.Click("PRIVORABtnRankBoard");
            p.Shown<PRIVORARankBoard>();
            p.Click("PRIVORARankBoard(Clone)/btnCityMatchRankClick_");
            Shows(p, "PRIVORACityMatchRankBorad/list/content/00/ClubName", Club);
            Shows(p, "PRIVORACityMatchRankBorad/list/content/01/ClubName", Other);
        }
    }

    // The rule buttons show the rule text of the board's rule type (RuleMemo 19, the guild rank's; PRIVORARuleMemo 22, the
    // cup's), and the rule board's close brings the board back.
    [Fact]
    public void TheKofGuildRanksRuleShowsItsTextAndCloses()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 3L))
        {
            p.Click("BtnRankBoard");
            p.Shown<RankBoard>();
            p.Click("RankBoard(Clone)/btnSocietyReputationRealClick_");
            p.Click("GuildRankingsBoard/GuildRuleButton_");
            Shows(p, "LeagueRule(Clone)/contentText_", "memo");
            p.Click("LeagueRule(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("LeagueRule(Clone)") == null && MenuPlayer.Find("RankBoard(Clone)/btnMonthCup_") != null);
        }
    }

    [Fact]
    public void ThePrivoraCupsRuleShowsItsTextAndCloses()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnCupMatch");
            p.Shown<PRIVORACupMatchAllInfoBorad>();
            p.Click("PRIVORACupMatchAllInfoBorad(Clone)/RuleBtn");
            Shows(p, "PRIVORARuleBoard(Clone)/contentText_", "memo22");
            p.Click("PRIVORARuleBoard(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("PRIVORARuleBoard(Clone)") == null && MenuPlayer.Find("PRIVORACupMatchAllInfoBorad(Clone)/RuleBtn") != null);
        }
    }

    // A qualifying task's way to the qualifying board marks it as the board to come back to after the match: the
    // PRIVORA menu reopens the PRIVORA qualifying board, not the KOF one.
    [Fact]
    public void ThePrivoraMenuReopensThePrivoraQualifyingBoardATaskLedTo()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnTask");
            p.Shown<PRIVORATaskBoard>().GotoQualitying();
            p.Shown<PRIVORAQualifyBoard>();
            CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
            p.Wait(() => Object.FindObjectOfType<PRIVORAQualifyBoard>() == null);
            p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACommunity && Object.FindObjectOfType<PRIVORAQualifyBoard>() != null);
            Assert.Null(Object.FindObjectOfType<QualifyingBoard>());
        }
    }

    // The match-mode boards up to a match's start. KOF: the qualifying board lists the server's other clubs as
    // challengers; a friendly challenge of one, once confirmed, is launched and the match begins to load.
    [Fact]
    public void AKofClubChallengesAnotherFromTheQualifyingBoard()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 40L))
        {
            AnotherClub(p, Stack.Kof);
            p.Click("BtnQualifing");
            p.Shown<QualifyingBoard>();
            Shows(p, "QualifyingChallengeCell(Clone)/ClubName", Other);
            Shows(p, "QualifyingChallengeCell(Clone)/RankNumTxt", "1");
            p.Click("QualifyingChallengeCell(Clone)/RankingQCBtn");
            p.Click("ConfirmBoard(Clone)/button_");
            p.Wait(() => p.Requests("game.qualifyHandler.LaunchQualifyChallenge") == 1);
            p.Shown<LoadingBoard>();
            Assert.Equal(Other, GM.current.playerClub.qualifyChallengers.clubName);
        }
    }

    // PRIVORA: the qualifying button opens the match boards; the qualifying one signs the club up for a ranked
    // match, and it waits for its opponent until it cancels.
    [Fact]
    public void APrivoraClubSignsUpForARankedMatchFromTheMatchBoardsAndCancels()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnQualify");
            p.Shown<PRIVORAAllMatchBoard>();
            p.Click("PRIVORAAllMatchBoard(Clone)/qualifyBtn");
            p.Shown<PRIVORAQualifyBoard>();
            // The season's art, as the stand-in's season names it, and the lineup tab's cell with its lineup's rule text.
            Assert.NotNull(MenuPlayer.Find("PRIVORAQualifyBoard(Clone)/seasonObj (0)"));
            Shows(p, "PRIVORAQualifyBoardCell(Clone)/memo_", "memo2001");
            p.Click("PRIVORAQualifyBoard(Clone)/rankBtn");
            p.Wait(() => p.Requests("game.matchHandler.signUpRoom") == 1);
            p.Shown<PRIVORAQualifyWaitBoard>();
            Assert.True(DFCGM.current.PRIVORAPlayerClub.isQualifyWait);
            // The club cancels before an opponent is found, and the waiting ends.
            p.Click("PRIVORAQualifyWaitBoard(Clone)/cancelBtn");
            p.Click("PRIVORAQualifyWaitBoard(Clone)/OnConfirmBtn");
            p.Wait(() => Object.FindObjectOfType<PRIVORAQualifyWaitBoard>() == null);
            Assert.Equal(1, p.Requests("game.matchHandler.cancelSignUpRoom"));
            Assert.False(DFCGM.current.PRIVORAPlayerClub.isQualifyWait);
        }
    }

    // PRIVORA: the qualifying board's reward button opens the season's awards, with the season's art (the stand-in's
    // season 1), and asks the stand-in for them.
    [Fact]
    public void APrivoraQualifyingBoardOpensItsSeasonsAwards()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnQualify");
            p.Click("PRIVORAAllMatchBoard(Clone)/qualifyBtn");
            p.Shown<PRIVORAQualifyBoard>();
            p.Click("PRIVORAQualifyBoard(Clone)/rewardBtn");
            p.Shown<PRIVORAQualifyAwardBoard>();
            p.Wait(() => p.Requests("game.matchHandler.getSeasonRewardListInfo") == 1);
            Assert.NotNull(MenuPlayer.Find("PRIVORAQualifyAwardBoard(Clone)/seasonObj (0)"));
        }
    }

    // The KOF club leads a guild of its own in the stand-in's lists.
    static void LeadsAGuild(MenuPlayer p)
    {
        long account = (long)p.Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"];
        p.Server.Store.Lists["kofGuilds"] = new SimpleJson.JsonArray { PomeloServer.Json("id", 1L, "name", Guild, "supportClubId", 1L, "declaration", "", "isApproval", 2L,
            "members", new SimpleJson.JsonArray { PomeloServer.Json("id", account, "societyPrivilegeId", 1L) }, "logs", new SimpleJson.JsonArray()) };
        p.Server.Store.Club(account, Stack.Kof)["societyId"] = 1L;
        p.Server.Store.SaveClub(account, Stack.Kof);
        p.Server.Store.SaveLists();
    }

    // The guild's card rent: the club lends one of its cards from its card bag, and the rent list shows it as the
    // club's.
    [Fact]
    public void AKofClubLendsACardFromItsCardBagToItsGuild()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            LeadsAGuild(p);
            p.Click("BtnSocietyBoard");
            p.Shown<GuildInfoBoard>();
            p.Click("GuildInfoBoard(Clone)/RentButton");
            Shows(p, "guildRentBoard_/helpCount_", "2/2");
            p.Click("guildRentBoard_/rentBtn_");
            p.Shown<GuildCardBagBoard>();
            p.Wait(() => MenuPlayer.Find("GuildCardBagBoard(Clone)/list/content/00/itemBtn_") != null);
            p.Click("GuildCardBagBoard(Clone)/list/content/00/itemBtn_");
            p.Click("LenCard(Clone)/button_");
            p.Wait(() => p.Requests("game.playerHandler.lendCard") == 1);
            Shows(p, "guildRentBoard_/list/content/01/LendName_", Club);
            Shows(p, "guildRentBoard_/helpCount_", "1/2");
        }
    }
}
