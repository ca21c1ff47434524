using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using Xunit;

// The KOF matches reached through the menu's event boards, as a returning player starts them: the count-down
// board lists the stand-in's events, each opens its own board, and its challenge starts the match on the stand-in
// and loads the CoreGame scene with that match type and both teams. (Each type's end is joined and tested in
// KofMatchTests.) The tactician contest's rank list, and a club's card from it, too.
public class KofCountDownMatchTests
{
    // The event of the count-down board with this MacthType.
    static void OpenEvent(MenuPlayer p, MacthType type)
    {
        p.Click("BtnCountDown/BtnCountDown_");
        p.Shown<CountDownAllBorad>();
        CountDownAllBoradCell cell = null;
        p.Wait(() => (cell = Object.FindObjectsOfType<CountDownAllBoradCell>().FirstOrDefault(c => c.transform.Find("nameTxt").GetComponent<UnityEngine.UI.Text>().text == Name(type))) != null);
        Input.SimulateClick(cell.transform.Find("GotoBtn").gameObject);
        TestEngine.RunUntil(() => false, 2);
    }

    static string Name(MacthType type)
    {
        return type == MacthType.CupMatch ? "杯赛" : type == MacthType.PKMatch ? "PK对决" : type == MacthType.LadderTournament ? "天梯赛" : "战术大师";
    }

    // The ladder (club level 6 and up): the count-down board's ladder event opens the ladder board in its battle
    // window; the ordinary battle's confirm challenges the stand-in, whose opponent the VS board shows, and the match
    // starts against it.
    [Fact]
    public void TheLadderEventsOrdinaryBattleStartsALadderMatchAgainstTheStandInsOpponent()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 10L))
        {
            GM.current.showAppearence = false;
            OpenEvent(p, MacthType.LadderTournament);
            p.Shown<LadderTournamentBoard>();
            p.Wait(() => p.Requests("game.superArenaHandler.getSuperArenaInfo") == 1 && p.Requests("game.rankHandler.getSuperArenaRank") == 1);
            p.Click("LadderTournamentBoard(Clone)/ordinaryBattleButton_");
            p.Shown<LadderTournamentBattleConfirmBoard>();
            // The battle kind's title, set once the board has taken its art, buff and score multiple.
            Assert.Equal("普通模式", MenuPlayer.Find("LadderTournamentBattleConfirmBoard(Clone)/titleText_").GetComponent<UnityEngine.UI.Text>().text);
            p.Click("LadderTournamentBattleConfirmBoard(Clone)/battleButton_");
            p.Shown<LadderTournamentVSBoard>();
            p.Wait(() => MenuPlayer.Find("LadderTournamentVSBoard(Clone)/nameOpponent_")?.GetComponent<UnityEngine.UI.Text>().text == "本地对手");
            Assert.Equal(1, p.Requests("game.superArenaHandler.superArenaChallenge"));
            CoreGameManager m = p.KofKickOff(MatchType.LadderTournament, "本地对手");
            Assert.Equal(new[] { 1, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 }, m.teamB.ballers.Select(b => b.data.id).ToArray());
        }
    }

    // The tactician contest: the count-down board's event opens its sign-up board (the club has not joined); signing
    // up opens the contest's board with the club's contest lineup; its battle, confirmed, challenges the stand-in
    // and the match starts against its opponent.
    [Fact]
    public void TheTacticianEventSignsUpAndItsBattleStartsATacticianMatch()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 10L))
        {
            GM.current.showAppearence = false;
            OpenEvent(p, MacthType.TacticsMaster);
            p.Shown<TacticianSignUpBoard>();
            p.Click("TacticianSignUpBoard(Clone)/signUpButton_");
            p.Shown<TacticianMainBoard>();
            p.Wait(() => p.Requests("game.tacticianHandler.getTacticianLineupData") == 1);
            Assert.Equal(1, p.Requests("game.tacticianHandler.tacticianSignUp"));
            p.Click("TacticianMainBoard(Clone)/battleButton_");
            p.Shown<ControllableConfirmBoard>();
            p.Click("ControllableConfirmBoard(Clone)/buttonConfirm_");
            CoreGameManager m = p.KofKickOff(MatchType.Tactician, "本地对手");
            Assert.Equal(1, p.Requests("game.tacticianHandler.tacticianChallenge"));
            Assert.Equal(0, GM.current.playerClub.tacticianCupMatch);   // the contest the challenge named (the event's 18)
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, m.teamA.ballers.Select(b => b.data.id).ToArray());
        }
    }

    // The tactician contest's own badge opens the club's contest card (getTacticianClubInfo) and from it its lineup: the
    // eleven cards of its lineup (cards 1 to 11). The contest's rank list closes by its close control.
    [Fact]
    public void TheTacticianContestsBadgeShowsTheOwnClubsCardAndItsLineup()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 10L))
        {
            OpenEvent(p, MacthType.TacticsMaster);
            p.Click("TacticianSignUpBoard(Clone)/signUpButton_");
            p.Shown<TacticianMainBoard>();
            p.Click("TacticianMainBoard(Clone)/clubBorderTrans_/25(Clone)");
            p.Wait(() => MenuPlayer.Find("ShareBoard(Clone)/name_")?.GetComponent<UnityEngine.UI.Text>().text == "本地一队");
            p.Click("ShareBoard(Clone)/lineupButton_");
            p.Shown<RankLineupBoard>();
            RankCardItem[] cards = Object.FindObjectsOfType<RankCardItem>();
            Assert.Equal(Enumerable.Range(1, 11).Select(i => "Card " + i).OrderBy(n => n), cards.Select(c => c.name).OrderBy(n => n));
            p.Click("RankLineupBoard(Clone)/closeButton");
            p.Click("ShareBoard(Clone)/backButton_");
            p.Click("TacticianMainBoard(Clone)/rankHomePageGroup_/BtnWatch_");
            p.Shown<LadderTournamentRankBoard>();
            p.Click("LadderTournamentRankBoard(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("LadderTournamentRankBoard(Clone)") == null && MenuPlayer.Find("TacticianMainBoard(Clone)") != null);
        }
    }

    // The contest's rank list shows its first row's crown (ranks 1 to 3 show one in place of their number); the row's club
    // card leads to its lineup, where the tip of a card wearing an armour lists it on its armour tab.
    [Fact]
    public void TheTacticianRankListsFirstRowShowsItsCrownAndACardsTipItsArmour()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c =>
        {
            c["level"] = 10L;
            JsonObject card = ((JsonArray)c["cards"]).Cast<JsonObject>().First();
            card["freeArmorId1"] = card["freeArmorItemId1"] = 1L;
            card["freeArmorExtra1"] = PomeloServer.Json("level", 1L, "exp", 0L, "quality", 1L);
        }))
        {
            OpenEvent(p, MacthType.TacticsMaster);
            p.Click("TacticianSignUpBoard(Clone)/signUpButton_");
            p.Wait(() => p.Requests("game.rankHandler.getTacticianRank") == 1);
            TestEngine.RunUntil(() => false, 20);   // the rank group takes the rank it shows
            p.Click("TacticianMainBoard(Clone)/rankHomePageGroup_/BtnWatch_");
            p.Wait(() => MenuPlayer.Find("LadderTournamentRankItem(Clone)/rankIndex_/crowns_ (0)") != null);
            p.Click("LadderTournamentRankItem(Clone)/itemBtn_");
            p.Click("ShareBoard(Clone)/lineupButton_");
            p.Click("RankLineupBoard(Clone)/lineupArea_/Card 1/button_");
            p.Click("LineupCardTip(Clone)/freeArmorTog_");
            p.Wait(() => MenuPlayer.Find("LineupCardTip(Clone)/freeArmorItems_ (0)/nameText_")?.GetComponent<UnityEngine.UI.Text>().text == "FreeArmor 1");
        }
    }

    // The cup: the menu's cup button (the cup on) lists the stand-in's cup; in its pre-round the cup board lists the
    // challengers, and challenging one, confirmed, starts the pre-round match against it.
    [Fact]
    public void TheCupsPreRoundChallengeStartsACupPreliminaryMatch()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 10L))
        {
            GM.current.showAppearence = false;
            p.Click("BtnCupMatchBoard");
            p.Shown<CupMatchAllInfoBorad>();
            p.Wait(() => MenuPlayer.Find("CupMatchAllInfoCell(Clone)/IconBtn") != null);
            p.Click("CupMatchAllInfoCell(Clone)/IconBtn");
            p.Shown<CupMatchBorad>();
            p.Wait(() => MenuPlayer.Find("CupRaceCellItem(Clone)/RankingBtn") != null);
            Assert.Equal("本地对手", MenuPlayer.Find("CupRaceCellItem(Clone)/ClubName").GetComponent<UnityEngine.UI.Text>().text);
            p.Click("CupRaceCellItem(Clone)/RankingBtn");
            p.Shown<CupMatchTipsBoard>();
            p.Click("CupMatchTipsBoard(Clone)/confirmBtn");
            CoreGameManager m = p.KofKickOff(MatchType.CupRacePreliminary, "本地对手");
            Assert.Equal(1, p.Requests("game.cupMatchHandler.LaunchPreCupMatchChallenge"));
            // The cup and the club the challenge named.
            Assert.Equal(1, GM.current.playerClub.matchId);
            Assert.Equal(900001, GM.current.playerClub.cupMatchInfoClub.clubId);
        }
    }

    // The cup's pre-round board buys a try from its prompt: the buy goes to the stand-in, the prompt closes and the board
    // shows its tries again as the stand-in sends them.
    [Fact]
    public void TheCupsPreRoundBoardBuysATryFromItsPrompt()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 10L))
        {
            p.Click("BtnCupMatchBoard");
            p.Wait(() => MenuPlayer.Find("CupMatchAllInfoCell(Clone)/IconBtn") != null);
            p.Click("CupMatchAllInfoCell(Clone)/IconBtn");
            p.Shown<CupMatchBorad>();
            int asked = p.Requests("game.cupMatchHandler.getCupMatchInfo");
            p.Click("CupMatchBorad(Clone)/UpdateAddBtn");
            p.Click("CupMatchTimeTitle(Clone)/confirmBtn");
            p.Wait(() => MenuPlayer.Find("CupMatchTimeTitle(Clone)") == null && p.Requests("game.cupMatchHandler.getCupMatchInfo") == asked + 1);
            Assert.Equal(1, p.Requests("game.cupMatchHandler.buyPreCupMatchTime"));
            Assert.NotNull(MenuPlayer.Find("CupMatchBorad(Clone)"));
        }
    }

    // The PK match: the menu's PK button (the PK match on) opens its board with the stand-in's schedule; the
    // fixture's challenge, confirmed, starts the PK match against the other side.
    [Fact]
    public void ThePkMatchFixturesChallengeStartsAPkMatch()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["level"] = 10L))
        {
            GM.current.showAppearence = false;
            p.Wait(() => GM.current.playerClub.pkMatchOpenState);   // the menu's activity state has come back
            p.Click("BtnPKMath");
            p.Shown<PKMatchBorad>();
            p.Wait(() => MenuPlayer.Find("schedulewarpContent/content/00/RankButton") != null);
            p.Click("schedulewarpContent/content/00/RankButton");
            p.Shown<ConfirmBoard>();
            p.Click("ConfirmBoard(Clone)/button_");
            CoreGameManager m = p.KofKickOff(MatchType.PKMatch, "本地对手");
            Assert.Equal(1, p.Requests("game.pkmatchHandler.challenge"));
            // The fixture and the club the challenge named.
            Assert.Equal(1, GM.current.playerClub.pKMatchScheduleId);
            Assert.Equal(900001, GM.current.playerClub.pKMatchSchedulePlayerInfo.clubId);
        }
    }
}
