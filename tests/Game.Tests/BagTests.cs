using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The bag and card bag's jobs that change what the club holds, from the menu buttons against the game-server stand-in:
// what the player sold, released, locked or picked is kept by the stand-in, so the next entry (which sends the stored
// club) has it as the player left it.
public class BagTests
{
    static JsonObject Stored(MenuPlayer p, string list, long type, long id)
    {
        return ((JsonArray)p.Club(Stack.Kof)[list]).Cast<JsonObject>().SingleOrDefault(x => (type == 0 || Schema.Long(x["type"]) == type) && Schema.Long(x["id"]) == id);
    }

    static string[] BagNames<T>() where T : Component
    {
        return Object.FindObjectsOfType<Text>().Where(t => t.name == "nameText_" && t.transform.parent.name == "ItemBagItem(Clone)" && t.GetComponentInParent<T>() != null)
            .Select(t => t.text).ToArray();
    }

    // KOF bag: the first item (ConsumeItem 1, 10 held, price 1) sold on the sell board (all 10) brings 10 money in; the
    // bag opened again no longer lists it. A soul stone locked on the fragment bag's detail is kept locked.
    [Fact]
    public void AKofItemSoldFromTheBagBringsItsPriceInAndIsGoneWhenTheBagOpensAgain()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnItemBag");
            p.Wait(() => BagNames<ItemBagBoard>().Length == 3);
            p.Click("ItemBagBoard(Clone)/ItemBagItemDetail(Clone)/sellButton_");
            Assert.Equal("10", MenuPlayer.Find("ItemBagItemConfirm(Clone)/receiveMoneyText_").GetComponent<Text>().text);
            p.Click("ItemBagItemConfirm(Clone)/sellButton_");
            p.Wait(() => p.Requests("game.itemHandler.sellItem") == 1 && MenuPlayer.Find("ItemBagItemConfirm(Clone)") == null);
            Assert.Equal(10010, GM.current.playerClub.money);
            p.Click("ItemBagBoard(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("ItemBagBoard(Clone)") == null);
            p.Click("BtnItemBag");
            p.Wait(() => BagNames<ItemBagBoard>().Length == 2);
            Assert.DoesNotContain("ConsumeItem 1", BagNames<ItemBagBoard>());
            Assert.Equal(10010L, p.Club(Stack.Kof)["money"]);
            Assert.Equal(0L, Stored(p, "items", 22, 1)["number"]);

            p.Click("BtnItemFragment");
            Text stone = null;
            p.Wait(() => (stone = Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.text == "CardSoulStone 1" && t.GetComponentInParent<DebrisBagBoard>() != null)) != null);
            Input.SimulateClick(stone.transform.parent.Find("ItemButton_").gameObject);
            p.Click("DebrisBagBoard(Clone)/ItemBagItemDetail(Clone)/btnLock_");
            p.Wait(() => p.Requests("game.itemHandler.changeSoulStoneLockState") == 1);
            Assert.Equal(1L, Stored(p, "items", 30, 1)["isLock"]);
        }
    }

    // KOF card bag: the defenders' tab lists its four bench cards; a bench card (12) tapped on its row opens its info
    // board; released from its row, confirmed, it leaves the club's cards and gives back the soul stone its release board
    // listed. A formation picked on the lineup's away tab goes to the away lineup (the reply's homeOrGuest), and the home
    // lineup keeps its own, also once the lineup is saved.
    [Fact]
    public void AKofCardReleasedFromTheCardBagIsGoneAtTheNextEntryAndGivesItsSoulStone()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnBaller");
            p.Shown<CardBagBoard>();
            p.Click("tabs/CardBagTabDF");
            p.Wait(() => MenuPlayer.Find("warp/content/03/name_") != null);
            Assert.Equal(new[] { "Card 12", "Card 13", "Card 14", "Card 15" },
                Enumerable.Range(0, 4).Select(i => MenuPlayer.Find("warp/content/0" + i + "/name_").GetComponent<Text>().text));
            p.Click("content/00");
            p.Shown<BallerInfoBoard>();
            Assert.Equal("Card 12", MenuPlayer.Find("BallerInfoBoard(Clone)/ballerName_").GetComponent<Text>().text);
            p.Click("BallerInfoBoard(Clone)/backButton_");
            p.Wait(() => Object.FindObjectOfType<BallerInfoBoard>() == null);
            p.Click("content/00/releaseButton_");
            p.Wait(() => Object.FindObjectsOfType<CardBagReleaseExpItem>().Length == 1);
            p.Click("CardBagReleaseInfoBoard(Clone)/releaseButton_");
            p.Click("ConfirmBoard(Clone)/button_");
            p.Wait(() => p.Requests("game.cardHandler.releaseCard") == 1 && Object.FindObjectOfType<CardBagReleaseInfoBoard>() == null);
            Assert.Null(Stored(p, "cards", 0, 12));
            Assert.Equal(11L, Stored(p, "items", 30, 1)["number"]);
            Assert.DoesNotContain(GM.current.playerClub.cards, c => c.id == 12);
            p.Click("CommonConfirmBoard(Clone)/confirmButton_");
            p.Click("CardBagBoard(Clone)/closeButton");

            p.Click("BtnLineup");
            p.Shown<LineupBoard>();
            p.Wait(() => GM.current.playerClub.gameformationArray != null);
            p.Click("LineupBoard(Clone)/guestButton_");
            p.Wait(() => GM.current.playerClub.isGuest);
            p.Click("tactics/changeFormation/changeFormationButton_");
            p.Shown<ChangeFormationBoard>();
            p.Click("ChangeFormationBoard(Clone)/goRightButton_");
            p.Wait(() => Object.FindObjectsOfType<ChangeFormationBoardItem>().Length == 1 && Object.FindObjectOfType<ChangeFormationBoardItem>().GetComponentInChildren<Text>().text == "4-3-3");
            Input.SimulateClick(Object.FindObjectOfType<ChangeFormationBoardItem>().transform.Find("button_").gameObject);
            p.Click("ChangeFormationBoard(Clone)/goSureButton_");
            p.Wait(() => p.Requests("game.formationHandler.setLineupFormation") == 1 && Object.FindObjectOfType<ChangeFormationBoard>() == null);
            Assert.Equal(1, GM.current.playerClub.lineup.formationId);
            p.Click("LineupBoard(Clone)/backButton_");
            p.Wait(() => MenuPlayer.Find("LineupBoard(Clone)") == null && MenuPlayer.Find("BtnLineup") != null);
            Assert.Equal(2L, ((JsonObject)p.Club(Stack.Kof)["lineupGuest"])["formationId"]);
            Assert.Equal(1L, ((JsonObject)p.Club(Stack.Kof)["lineup"])["formationId"]);
        }
    }

    // KOF bag: the soul-stone tab lists card 1's soul stones; its batch release board shows what they are worth (10
    // all-purpose soul stones, at the conversion rate 1) and the release, confirmed, reaches the stand-in, which takes
    // them and pays that: the club keeps no soul stone of a card.
    [Fact]
    public void AKofSoulStoneTabsBatchReleaseTakesTheSoulStonesAndPaysWhatItsBoardShowed()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnItemBag");
            p.Click("tabs/ItemBagTabSoulStone");
            p.Wait(() => BagNames<ItemBagBoard>().SequenceEqual(new[] { "CardSoulStone 1" }));
            p.Click("ItemBagBoard(Clone)/btnBatchRelease_");
            p.Wait(() => MenuPlayer.Find("CardBagReleaseExpItem(Clone)/count_") != null);
            Assert.Equal("X10", MenuPlayer.Find("CardBagReleaseExpItem(Clone)/count_").GetComponent<Text>().text);
            p.Click("CardBagReleaseInfoBoard(Clone)/releaseButton_");
            p.Click("ConfirmBoard(Clone)/button_");
            p.Wait(() => p.Requests("game.itemHandler.batchReleaseSoulStone") == 1 && MenuPlayer.Find("CommonConfirmBoard(Clone)") != null);
            Assert.Equal(0L, Stored(p, "items", 30, 1)["number"]);
            Assert.Equal(10L, Stored(p, "items", 30, 99999)["number"]);
            Assert.DoesNotContain(GM.current.playerClub.items, i => i.type == ClassType.CardSoulStone && i.id != 99999 && i.number > 0);
        }
    }

    // KOF enchanting: with each card wearing armour 1 in its first slot and three more in the bag, the first card's armour
    // picked on the enchant board, one armour from the bag added and the enchanting confirmed: the stand-in takes the
    // material and its money and raises the slot's level (Armor 1 gives the 100 points of level 0), and the card's armour
    // has that level.
    [Fact]
    public void AKofCardsArmourEnchantedWithAMaterialFromTheBagGoesUpALevel()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club =>
        {
            foreach (JsonObject card in ((JsonArray)club["cards"]).Cast<JsonObject>())
            {
                card["armorId1"] = 1L;
                card["enchantment1"] = card["enchantmentExp1"] = 0L;
            }
            ((JsonArray)club["items"]).Add(PomeloServer.Json("id", 1L, "type", 31L, "number", 3L));
        }))
        {
            p.Click("BtnEnchant");
            p.Shown<EnchantBoard>();
            p.Click("EnchantBoard(Clone)/buttonChooseCard_");
            p.Click("chooseCardButton_");
            p.Click("cardContext_/0/avatar_/enchantAmorButton_");
            p.Click("EnchantBagItem(Clone)/tipButton_");
            p.Click("EnchantBoard(Clone)/confirmButton_");
            p.Wait(() => p.Requests("game.cardHandler.cardArmorEnchantment") == 1 && GM.current.playerClub.cards.Any(c => c.enchantment1 == 1));
            JsonObject enchanted = ((JsonArray)p.Club(Stack.Kof)["cards"]).Cast<JsonObject>().Single(c => Schema.Long(c["enchantment1"]) == 1);
            Assert.Equal(0L, enchanted["enchantmentExp1"]);
            Assert.Equal(2L, Stored(p, "items", 31, 1)["number"]);
            Assert.Equal(9900L, p.Club(Stack.Kof)["money"]);
            Card card = GM.current.playerClub.cards.Single(c => c.id == Schema.Long(enchanted["id"]));
            Assert.Equal(1, card.armors[0].enchantment.level);
            Assert.Equal(2, GM.current.playerClub.getSortedEnchant().Single().number);
        }
    }

    // KOF armour made from its formula (Armor 1: 5 ArmorDebris 1 and 1 money), with the fragments in the bag of a club of
    // level 3 (below it no armour opens): card 1's unworn armour, its equip button tapped on its info board, and the output
    // board's compose button: the stand-in takes the fragments and the money, and the club holds the armour.
    [Fact]
    public void AKofArmourComposedOnItsOutputBoardTakesItsFragmentsAndMoneyAndIsHeld()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club =>
        {
            club["level"] = 3L;
            ((JsonArray)club["items"]).Add(PomeloServer.Json("id", 1L, "type", 32L, "number", 5L));
        }))
        {
            p.Click("BtnBaller");
            CardBagItem one = null;
            p.Wait(() => (one = Object.FindObjectsOfType<CardBagItem>().FirstOrDefault(c => c.GetComponentsInChildren<Text>().Any(t => t.text == "Card 1"))) != null);
            Input.SimulateClick(one.gameObject);
            p.Click("BallerInfoBoard(Clone)/armorsTran_/0");
            p.Click("ArmorInfoBoard(Clone)/equipButton_");
            p.Click("ArmorOutputBoard(Clone)/itemCompose_/comButton_");
            p.Wait(() => p.Requests("game.itemHandler.compositeArmor") == 1 && GM.current.playerClub.exist(ClassType.Armor, 1));
            Assert.Equal(0L, Stored(p, "items", 32, 1)["number"]);
            Assert.Equal(1L, Stored(p, "items", 31, 1)["number"]);
            Assert.Equal(9999L, p.Club(Stack.Kof)["money"]);
        }
    }

    static PRIVORADebrisBagItem Cell(PRIVORAClassType type)
    {
        return Object.FindObjectsOfType<PRIVORADebrisBagItem>().FirstOrDefault(c => c.item_ != null && c.item_.type == type && c.item_.id == 1 && c.item_.number > 0);
    }

    // PRIVORA bag: ConsumeItem 1 (10 held, price 1) sold on the sell board (all 10) brings 10 money in; the bag's list
    // built again no longer holds it. A soul stone locked on its detail is kept locked.
    [Fact]
    public void APrivoraItemSoldFromTheBagBringsItsPriceInAndIsGoneWhenTheBagOpensAgain()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnItemFragment");
            PRIVORADebrisBagItem cell = null;
            p.Wait(() => (cell = Cell(PRIVORAClassType.PRIVORAConsumeItem)) != null);
            Input.SimulateClick(cell.transform.Find("ItemButton_").gameObject);
            p.Click("PRIVORAItemBagItemDetail(Clone)/sellButton_");
            Assert.Equal("10", MenuPlayer.Find("PRIVORAItemBagItemConfirm(Clone)/receiveMoneyText_").GetComponent<Text>().text);
            p.Click("PRIVORAItemBagItemConfirm(Clone)/sellButton_");
            p.Wait(() => p.Requests("game.itemHandler.sellItem") == 1 && MenuPlayer.Find("PRIVORAItemBagItemConfirm(Clone)") == null);
            Assert.Equal(10010, DFCGM.current.PRIVORAPlayerClub.money);
            p.Click("tabs/PRIVORADebrisBagTabScroll");   // the bag (which holds no close control of its own) listed again
            p.Click("tabs/PRIVORADebrisBagTabAll");
            p.Wait(() => Cell(PRIVORAClassType.PRIVORAConsumeItemDebris) != null);
            Assert.Null(Cell(PRIVORAClassType.PRIVORAConsumeItem));
            Assert.Equal(10010L, p.Club(Stack.Privora)["money"]);

            Input.SimulateClick(Cell(PRIVORAClassType.PRIVORACardSoulStone).transform.Find("ItemButton_").gameObject);
            p.Click("PRIVORAItemBagItemDetail(Clone)/btnLock_");
            p.Wait(() => p.Requests("game.itemHandler.changeSoulStoneLockState") == 1);
            Assert.Equal(1L, ((JsonArray)p.Club(Stack.Privora)["items"]).Cast<JsonObject>().Single(x => Schema.Long(x["type"]) == 30)["isLock"]);
        }
    }

    // PRIVORA bag: an item's detail button shows its outcome panel (its name, no drop known) over the bag, whose close
    // brings the bag back.
    [Fact]
    public void APrivoraItemsOutcomePanelShowsOverTheBagAndClosesBackToIt()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnItemFragment");
            PRIVORADebrisBagItem cell = null;
            p.Wait(() => (cell = Cell(PRIVORAClassType.PRIVORAConsumeItem)) != null);
            Input.SimulateClick(cell.transform.Find("ItemButton_").gameObject);
            p.Click("PRIVORAItemBagItemDetail(Clone)/Button_");
            p.Shown<PRIVORAItemBagOutCome>();
            Assert.Equal("name1", MenuPlayer.Find("PRIVORAItemBagOutCome(Clone)/itemNameText_").GetComponent<Text>().text);
            Assert.Equal("暂无掉落", MenuPlayer.Find("PRIVORAItemBagOutCome(Clone)/noOutCome_").GetComponent<Text>().text);
            p.Click("PRIVORAItemBagOutCome(Clone)/closeButton");
            p.Wait(() => Object.FindObjectOfType<PRIVORAItemBagOutCome>() == null && MenuPlayer.Find("PRIVORADebrisBagBoard(Clone)") != null);
        }
    }
}
