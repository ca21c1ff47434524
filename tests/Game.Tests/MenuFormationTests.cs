using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The formation change of each mode's lineup, from the menu against the game-server stand-in: the formation board
// pages to the 4-3-3 (formation 2), the pick goes to the stand-in, which keeps it, and the lineup opened again shows it.
public class MenuFormationTests
{
    static long Formation(JsonObject lineup) { return System.Convert.ToInt64(lineup["formationId"]); }

    static GameObject Item<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().Select(i => i.transform.Find("text_")).FirstOrDefault(t => t != null && t.GetComponent<Text>().text == name)?.parent.gameObject;
    }

    // KOF: the lineup's formation control opens the board on the 4-4-2 page (formation 1 alone: the "no formation"
    // row is not listed); the next page holds the 4-3-3, picked and confirmed; the stand-in keeps it in the lineup
    // and the lineup opened again shows it.
    [Fact]
    public void AKofFormationPickedOnTheFormationBoardIsKeptAndShownWhenTheLineupOpensAgain()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnLineup");
            p.Shown<LineupBoard>();
            p.Wait(() => GM.current.playerClub.gameformationArray != null);   // the board's formation boosts, once it has settled
            p.Click("tactics/changeFormation/changeFormationButton_");
            p.Shown<ChangeFormationBoard>();
            p.Wait(() => MenuPlayer.Find("ChangeFormationBoard(Clone)/formationInfoText_").GetComponent<Text>().text == "4-4-2");
            Assert.Single(Object.FindObjectsOfType<ChangeFormationBoardItem>());
            p.Click("ChangeFormationBoard(Clone)/goRightButton_");
            p.Wait(() => Item<ChangeFormationBoardItem>("4-3-3") != null && Object.FindObjectsOfType<ChangeFormationBoardItem>().Length == 1);
            Input.SimulateClick(Item<ChangeFormationBoardItem>("4-3-3").transform.Find("button_").gameObject);
            p.Click("ChangeFormationBoard(Clone)/goSureButton_");
            p.Wait(() => p.Requests("game.formationHandler.updateLineupStrength") == 1 && Object.FindObjectOfType<ChangeFormationBoard>() == null);
            Assert.Equal(1, p.Requests("game.formationHandler.setLineupFormation"));
            Assert.Equal(2, Formation((JsonObject)p.Club(Stack.Kof)["lineup"]));

            p.Click("LineupBoard(Clone)/backButton_");
            p.Wait(() => MenuPlayer.Find("BtnLineup") != null && MenuPlayer.Find("LineupBoard(Clone)") == null);
            p.Click("BtnLineup");
            p.Shown<LineupBoard>();
            LineupBoard board = MenuPlayer.Find("LineupBoard(Clone)").GetComponent<LineupBoard>();
            p.Wait(() => p.Requests("game.formationHandler.getLinupInfo") == 2 && MenuPlayer.Find("tactics/tacticAndFormationArea/formation_").GetComponent<Text>().text == "4-3-3(4-3-3)");
            Assert.Equal(2, board.getLineupData().formationId);
        }
    }

    // KOF formation boost (a club of level 30 holding three lineup boost tickets, ConsumeItem 702): a formation's boost
    // board shows the stand-in's short and long boosts; the short one, confirmed, is bought at the stand-in, which takes
    // its two tickets, and the board and the formation show its hour running.
    [Fact]
    public void AKofFormationsBoostBoughtWithTicketsTakesThemAndShowsItsTime()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => { club["level"] = 30L; ((JsonArray)club["items"]).Add(PomeloServer.Json("id", 702L, "type", 22L, "number", 3L)); }))
        {
            p.Click("BtnLineup");
            p.Shown<LineupBoard>();
            p.Wait(() => GM.current.playerClub.gameformationArray != null);
            p.Click("tactics/changeFormation/changeFormationButton_");
            p.Click("ChangeFormationBoardItem(Clone)/bugButton_");
            p.Shown<ChangeFormationDiamondBoard>();
            string Shown(string text) { return MenuPlayer.Find(text).GetComponent<Text>().text; }
            Assert.Equal(new[] { "2", "强化1小时", "10", "强化8小时", "3" }, new[] { "oneText_", "oneTimeText_", "longText_", "longTimeText_", "lineupBuffTicketText_" }
                .Select(t => Shown("ChangeFormationDiamondBoard(Clone)/" + t)));
            p.Click("ChangeFormationDiamondBoard(Clone)/oneButton_");
            p.Click("ConfirmBoard(Clone)/button_");
            p.Wait(() => Shown("ChangeFormationDiamondBoard(Clone)/lineupBuffTicketText_") == "1");
            Assert.Equal(1, p.Requests("game.formationHandler.buyFormationBuff"));
            Assert.Equal(1L, ((JsonArray)p.Club(Stack.Kof)["items"]).Cast<JsonObject>().Single(i => (long)i["id"] == 702)["number"]);
            Assert.StartsWith("剩余时间：", Shown("ChangeFormationDiamondBoard(Clone)/effectiveTimeText_"));
            Assert.StartsWith("剩余时间：", Shown("ChangeFormationBoardItem(Clone)/effectiveTimeText_"));
        }
    }

    // KOF: the own club's lineup board, seen from its card, leaves the own cards' formation as it was (its rows hand the
    // lineup's boost to the club, RankCardItem.cs:422): a career stage (a club of level 10) shows their strength as before.
    [Fact]
    public void AKofClubsLineupBoardSeenLeavesTheOwnCardsFormationForACareerStage()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 10L))
        {
            string ability = GM.current.playerClub.getLineupCardsAbillity(0).ToString();
            p.Click("BtnClubInfo");
            p.Click("ClubInfoBoard(Clone)/sysSet_");
            p.Shown<ShareBoard>();
            p.Click("ShareBoard(Clone)/lineupButton_");
            p.Shown<RankLineupBoard>();
            p.Click("RankLineupBoard(Clone)/closeButton");
            p.Click("BtnPVE");
            p.Click("leagueClubList_/LeagueClubItem(Clone)");
            p.Shown<CareerSmallMatchBoard>();
            Assert.Equal(ability, MenuPlayer.Find("CareerSmallMatchBoard(Clone)/selfTotalAbility_").GetComponent<Text>().text);
        }
    }

    // PRIVORA (a club of the C league, where the formation board opens): the practice lineup's formation board pages
    // to the 4-3-3, whose pick goes to the stand-in, which keeps it in the club's lineups; the lineup opened again
    // shows it.
    [Fact]
    public void APrivoraFormationPickedOnTheFormationBoardIsKeptAndShownWhenTheLineupOpensAgain()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, club => club["gameQualify"] = PomeloServer.Json("qualifySocre", 200L)))
        {
            p.Click("PRIVORABtnPractice");
            p.Shown<PRIVORAPracticeBoard>();
            p.Click("customBtn");
            p.Shown<PRIVORALineupBoard>();
            // Its first opening in a practice, the assistant says a word on formations over the screen (which hides the
            // boards behind it, stopping the board's list); the player taps through it, confirms the formation it holds
            // and opens the board again.
            p.Click("tactics/tacticAndFormationArea/changeFormationButton_");
            p.Wait(() => MenuPlayer.Find("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_") != null);
            for (int i = 0; i < 3 && MenuPlayer.Find("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_") != null; i++)
                p.Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
            p.Shown<PRIVORAChangeFormationBoard>();
            p.Click("PRIVORAChangeFormationBoard(Clone)/goSureButton_");
            p.Wait(() => Object.FindObjectOfType<PRIVORAChangeFormationBoard>() == null);
            p.Click("tactics/tacticAndFormationArea/changeFormationButton_");
            p.Shown<PRIVORAChangeFormationBoard>();
            p.Wait(() => Item<PRIVORAChangeFormationBoardItem>("name1") != null);
            p.Click("PRIVORAChangeFormationBoard(Clone)/goRightButton_");
            p.Wait(() => Item<PRIVORAChangeFormationBoardItem>("name2") != null && Object.FindObjectsOfType<PRIVORAChangeFormationBoardItem>().Length == 1);
            Input.SimulateClick(Item<PRIVORAChangeFormationBoardItem>("name2").transform.Find("button_").gameObject);
            p.Click("PRIVORAChangeFormationBoard(Clone)/goSureButton_");
            p.Wait(() => p.Requests("game.matchHandler.setLineupFormation") == 1 && Object.FindObjectOfType<PRIVORAChangeFormationBoard>() == null);
            JsonObject club = p.Club(Stack.Privora);
            Assert.Equal(2, Formation((JsonObject)((JsonObject)((JsonArray)club["lineupList"])[0])["lineup"]));

            p.Click("PRIVORALineupBoard(Clone)/backButton_");
            p.Wait(() => MenuPlayer.Find("PRIVORALineupBoard(Clone)") == null && MenuPlayer.Find("customBtn") != null);
            p.Click("customBtn");
            p.Shown<PRIVORALineupBoard>();
            PRIVORALineupBoard board = MenuPlayer.Find("PRIVORALineupBoard(Clone)").GetComponent<PRIVORALineupBoard>();
            Assert.Equal(2, board.getLineupData().formationId);
        }
    }
}
