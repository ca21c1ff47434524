using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scouting, draw and turntable, bag and compose, dressing room and club info jobs of each mode's main menu,
// tapped from the menu's own buttons against the game-server stand-in; and the PRIVORA turntable's sprite names.
public class MenuDrawBagDressingRoomAndClubInfoJobsTests
{
    // What a text on screen shows (null: not on screen).
    static string Shown(string name)
    {
        // A missing object gives null rather than throwing, so Wait predicates can compare the
        // result with a string on every poll before the board exists.
        GameObject o = MenuPlayer.Find(name);
        return o == null ? null : o.GetComponent<Text>().text;
    }

    static JsonObject Club(MenuPlayer p, Stack stack)
    {
        // The account is found in the server store by this device's identifier, and its id is cast
        // to long to select the club kept for that mode's stack.
        long account = (long)p.Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"];
        return p.Server.Store.Club(account, stack);
    }

    static long Held(MenuPlayer p, Stack stack, long type, long id)
    {
        // This keeps the club's items whose type and id both match; Single throws on none or
        // several, so a missing item fails the test, and an entry with no number counts as 0.
        return ((JsonArray)Club(p, stack)["items"]).Cast<JsonObject>().Where(x => Schema.Long(x["type"]) == type && Schema.Long(x["id"]) == id)
            .Select(x => Schema.Long(x["number"]) ?? 0).Single();
    }

    // A tap on a button of the list cell (of several alike) that holds it.
    static void Tap(Transform cell, string button)
    {
        // The button is looked up under the given cell, not by a full path, so the tap reaches
        // this cell and not the first of its look-alikes.
        Input.SimulateClick(cell.Find(button).gameObject);
        // The condition never holds, so this always runs to its bound of 2, giving the click's
        // handlers time to act before the next step.
        TestEngine.RunUntil(() => false, 2);
    }

    [Fact]
    public void KofDrawsAndSpinsTheCardTurntableForCardsTheClubLackedAndBuysScoutTickets()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnBuyCard");
            p.Wait(() => MenuPlayer.Find("DrawBoard(Clone)/gridObject_/DrawBoardItem(Clone)/buyButton_") != null);   // the stand-in's offer
            p.Click("DrawBoardItem(Clone)/buyButton_");
            p.Click("ConfirmBoard(Clone)/button_");
            // The reward board names the drawn card; the checks below then prove that exactly one
            // draw request went out and that the client's club now holds card 17.
            p.Wait(() => Shown("CommonConfirmBoard(Clone)/accessoryContentTrans_/CommonConfirmAccessory(Clone)/name_") == "Card 17");
            Assert.Equal(1, p.Requests("drawCardHandler.drawCards"));
            Assert.Contains(GM.current.playerClub.cards, c => c.id == 17);

            p.Click("CommonConfirmBoard(Clone)/confirmButton_");
            p.Wait(() => MenuPlayer.Find("DrawBoard(Clone)/BtnCardTurntable_") != null);   // shown again once the reward closes
            p.Click("DrawBoard(Clone)/BtnCardTurntable_");   // the card turntable: the stand-in's ten cards, one spin a ConsumeItem 2
            // Waiting on the slot named awards_ (9) holds the test until that slot shows its card.
            p.Wait(() => Shown("turntableCardBoard_/awards_ (9)/TurntableCradBoardItem(Clone)/name_") == "Card 22");
            // The spin item's count before the spin is 5.
            Assert.Equal("5", Shown("turntableCardBoard_/selfcell/count_"));
            p.Click("turntableCardBoard_/ConfirmButton_");
            p.Click("ConfirmBoard(Clone)/button_");
            p.Wait(() => Shown("CommonConfirmBoard(Clone)/accessoryContentTrans_/CommonConfirmAccessory(Clone)/name_") == "Card 18");
            // The server's club holds 4 of type 22, id 2 after the spin: the 5 shown before, less
            // the one item the spin costs.
            Assert.Equal(4, Held(p, Stack.Kof, 22, 2));
            p.Click("CommonConfirmBoard(Clone)/confirmButton_");

            p.Click("ScoutController/btn_");
            p.Wait(() => Shown("ScoutExchangeBoard(Clone)/costNumText_") == "200");   // 10 tickets at 20 diamonds
            p.Click("ScoutExchangeBoard(Clone)/buyButton_");
            p.Click("ConfirmBoard(Clone)/button_");
            // The new ticket count is waited for on the exchange board and on the menu's scout
            // button, so both must show the same 10.
            p.Wait(() => Shown("ScoutExchangeBoard(Clone)/userHaveNumberText_") == "10");
            p.Wait(() => Shown("Menu/ScoutController/text_") == "10");
            // After the 200-diamond purchase the client's club shows no diamonds left.
            Assert.Equal(0, GM.current.playerClub.diamond);
        }
    }

    // The draw board's card group tab: the stand-in's team (DrawTeamShow 2) named in its row and banner, its two draws
    // listed.
    [Fact]
    public void KofDrawBoardsCardGroupTabShowsTheTeamAndItsDraws()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnBuyCard");
            p.Wait(() => MenuPlayer.Find("DrawBoard(Clone)/gridObject_/DrawBoardItem(Clone)/buyButton_") != null);
            p.Click("DrawBoard(Clone)/BtnCardGroup_");
            // Both must hold at once: the team's row names the team, and exactly two draw items
            // are on screen.
            p.Wait(() => Shown("CardGroupBottom_/CardGroupItem(Clone)/name_") == "二队" && Object.FindObjectsOfType<DrawBoardItem>().Length == 2);
            Assert.Equal("二队", Shown("DrawBoard(Clone)/drawCardFlagShow_/name_"));
            Assert.Single(Object.FindObjectsOfType<DrawBoard>());   // a card group holds no draw board of its own
        }
    }

    [Fact]
    public void PrivoraTurntableShowsItsPrizesAndASpinWinsOne()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORAActivityCountDown/gotoButton_");
            p.Shown<PRIVORAAllActivityBoard>();
            p.Click("PRIVORAAllActivityBoard(Clone)/selectButton_ (24)");   // the fixed-grade turntable, on at the stand-in
            p.Wait(() => Shown("PRIVORATurntableFixedGradeBoard(Clone)/AwardPanle_/prize1/PRIVORATurntableRewardItemCell(Clone)/count_") == "x100");
            Assert.Equal("5", Shown("PRIVORATurntableFixedGradeBoard(Clone)/selfcell/count_"));   // the spins' item held

            p.Click("PRIVORATurntableFixedGradeBoard(Clone)/ConfirmButton_");
            // The spin's price names the item's sprite atlas without the PRIVORA prefix, as the other boards do.
            Assert.Contains("<sprite=ConsumeItem/ConsumeItem1 ", Shown("PRIVORAConfirmBoard(Clone)/text_"));
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            // This wait has a longer bound (20000) than the others use.
            p.Wait(() => Shown("PRIVORACommonConfirmBoard(Clone)/accessoryContentTrans_/PRIVORADisplayItem(Clone)/name_") == "name1", 20000);
            // The spin takes one of the 5 spin items shown above, leaving 4, and the club's type
            // 22, id 1 count then stands at 11.
            Assert.Equal(4, Held(p, Stack.Privora, 22, 2));
            Assert.Equal(11, Held(p, Stack.Privora, 22, 1));
        }
    }

    [Fact]
    public void KofBagListsTheItemsAndFragmentsComposeIntoTheirItem()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnItemBag");
            // The wait counts item name texts whose parent is an ItemBagItem clone, and needs
            // exactly three of them.
            p.Wait(() => Object.FindObjectsOfType<Text>().Count(t => t.name == "nameText_" && t.transform.parent.name == "ItemBagItem(Clone)") == 3);
            Assert.Equal("拥有 10 件", Shown("ItemBagBoard(Clone)/ItemBagItemDetail(Clone)/userHaveNumberText_"));

            p.Click("BtnItemFragment");
            Text fragments = null;
            // The text is found inside DebrisBagBoard only, and the lambda stores it in fragments
            // so that the tap below can use its parent cell.
            p.Wait(() => (fragments = Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.text == "ConsumeItemDebris 1" && t.GetComponentInParent<DebrisBagBoard>() != null)) != null);
            Tap(fragments.transform.parent, "ItemButton_");
            p.Click("DebrisBagBoard(Clone)/ItemBagItemDetail(Clone)/compoundBtn_");
            Assert.Equal("ConsumeItem 1", Shown("DebrisBagComposite(Clone)/itemNameText_"));
            p.Click("DebrisBagComposite(Clone)/compositeButton_");
            p.Wait(() => Shown("CommonConfirmBoard(Clone)/accessoryContentTrans_/CommonConfirmAccessory(Clone)/name_") == "ConsumeItem 1");
            // Type 29, id 1 (the fragments) stands at 5 in the server's club after composing.
            Assert.Equal(5, Held(p, Stack.Kof, 29, 1));
            // The delta updates the item the club holds (by the class its type names), as it adds no second one.
            Assert.Equal(11, GM.current.playerClub.items.Single(i => i.type == ClassType.ConsumeItem && i.id == 1).number);
        }
    }

    [Fact]
    public void PrivoraFragmentsComposeIntoTheirItem()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnItemFragment");
            PRIVORADebrisBagItem cell = null;
            // Cells whose item_ is still null are skipped; the matching cell is stored in cell for
            // the tap below.
            p.Wait(() => (cell = Object.FindObjectsOfType<PRIVORADebrisBagItem>().FirstOrDefault(c => c.item_ != null && c.item_.type == PRIVORAClassType.PRIVORAConsumeItemDebris)) != null);
            Tap(cell.transform, "ItemButton_");
            p.Click("PRIVORAItemBagItemDetail(Clone)/compoundBtn_");
            // The compose board shows 5 as its count.
            Assert.Equal("5", Shown("PRIVORADebrisBagComposite(Clone)/compositeNumberText_"));
            p.Click("PRIVORADebrisBagComposite(Clone)/compositeButton_");
            p.Wait(() => Shown("PRIVORACommonConfirmBoard(Clone)/accessoryContentTrans_/PRIVORADisplayItem(Clone)/name_") == "name1");
            Assert.Equal(5, Held(p, Stack.Privora, 29, 1));
            Assert.Equal(11, Held(p, Stack.Privora, 22, 1));
        }
    }

    [Fact]
    public void KofDressingRoomShowsTheJerseyOnAPlayerAndChangesIt()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnDressRoom");
            p.Click("GengYiShi(Clone)/goBoyButton_");
            p.Wait(() => Shown("DressingRoomBoard(Clone)/teamLogoText_") == "Jersey 1");
            Assert.Contains(MenuPlayer.Find("DressingRoomBoard(Clone)/baller3D_").transform.Cast<Transform>(), t => t.name.StartsWith("DressingRoom"));   // a player

            p.Click("DressingRoomBoard(Clone)/goForwardButton_");
            // The UI checks below run only once the server has had the one jersey change request.
            p.Wait(() => p.Requests("playerHandler.reviseClothId") == 1);
            Assert.Equal("Jersey 2", Shown("DressingRoomBoard(Clone)/teamLogoText_"));
            // The count reads 2/2: the second of the two jerseys is now on.
            Assert.Equal("2/2", Shown("DressingRoomBoard(Clone)/numberCount_"));
            p.Wait(() => Schema.Long(Club(p, Stack.Kof)["jerseyId"]) == 2);
        }
    }

    [Fact]
    public void PrivoraDressingRoomChangesTheJersey()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnDressRoom");
            p.Click("PRIVORAGengYiShi(Clone)/goBoyButton_");
            // The count reads 1/2 once the board opens on the first of the two jerseys.
            p.Wait(() => Shown("PRIVORADressingRoomBoard(Clone)/numberCount_") == "1/2");
            p.Click("PRIVORADressingRoomBoard(Clone)/goForwardButton_");
            p.Wait(() => p.Requests("clothRoomHandler.reviseClothId") == 1);
            Assert.Equal("name2", Shown("PRIVORADressingRoomBoard(Clone)/teamLogoText_"));
            p.Wait(() => Schema.Long(Club(p, Stack.Privora)["jerseyId"]) == 2);
        }
    }

    [Fact]
    public void KofClubInfoShowsTheClubAndRenamesIt()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnHonor");
            p.Shown<HonorBoard>();
            p.Click("BtnClubInfo");
            p.Wait(() => Shown("ClubInfoBoard(Clone)/clubName_") == "本地一队");
            p.Click("ClubInfoBoard(Clone)/changeName_");
            p.Type("ClubInfoChangeName(Clone)/nameText_", "新名字");
            p.Click("ClubInfoChangeName(Clone)/confirmButton_");
            // The menu's own club label takes the new name, and the server's stored club is
            // checked just after.
            p.Wait(() => Shown("Menu/ClubInfo/name_") == "新名字");
            Assert.Equal("新名字", Club(p, Stack.Kof)["name"]);
        }
    }

    [Fact]
    public void PrivoraHonourRoomOpensAndTheClubCardRenamesTheClub()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnHonorRoom");
            // The board must show a count of 0 and must have sent exactly one getHonorRoom
            // request.
            p.Wait(() => Shown("PRIVORAHonorRoomBoard(Clone)/countText_") == "0" && p.Requests("honorRoomHandler.getHonorRoom") == 1);
            p.Click("PRIVORAHonorRoomBoard(Clone)/backButton_");
            p.Wait(() => MenuPlayer.Find("PRIVORABtnClubInfo") != null);   // the menu, shown again
            p.Click("PRIVORABtnClubInfo");
            p.Wait(() => Shown("PRIVORAShareBoard(Clone)/name_") == "本地一队");   // the stand-in's card of the club
            p.Click("PRIVORAShareBoard(Clone)/changeNameButton_");
            p.Type("PRIVORAClubInfoChangeName(Clone)/nameText_", "新名字");
            p.Click("PRIVORAClubInfoChangeName(Clone)/confirmButton_");
            // The client's club model takes the new name before the card is fetched again.
            p.Wait(() => DFCGM.current.PRIVORAPlayerClub.name == "新名字");
            // Log entries end with the route name, so this counts getVisitingCard requests: one
            // when the card opened and one after the rename.
            p.Wait(() => p.Log.Count(l => l.EndsWith("playerHandler.getVisitingCard")) == 2);   // the card again, renamed
            p.Wait(() => Shown("PRIVORAShareBoard(Clone)/name_") == "新名字");
            Assert.Equal("新名字", Club(p, Stack.Privora)["name"]);
        }
    }
}
