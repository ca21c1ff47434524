using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lineup, card and coach jobs of the main menus, from their menu buttons against the game-server stand-in:
// the board shows what the stand-in sent, and one action goes to the stand-in and comes back shown.
public class MenuLineupCardAndCoachJobsTests
{
    static JsonObject Club(MenuPlayer p, Stack mode) { return p.Server.Store.Clubs(mode).Single().club; }

    static T[] Under<T, TParent>() where T : Component where TParent : Component
    {
        return Object.FindObjectsOfType<T>().Where(c => c.GetComponentInParent<TParent>() != null).ToArray();
    }

    // KOF lineup: the starters and bench of the stand-in's lineup; a bench card dragged onto a starter takes his
    // place, the back button saves the lineup, and the board opened again shows the stand-in's new lineup.
    [Fact]
    public void AKofBenchCardDraggedOntoAStarterIsSavedAndShownWhenTheLineupOpensAgain()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnLineup");
            LineupBoard board = p.Shown<LineupBoard>();
            p.Wait(() => Under<CardItem, LineupArea>().Length == 11);
            Assert.Single(Object.FindObjectsOfType<LineupBoard>());   // a card holds no lineup board of its own
            Assert.Equal(Enumerable.Range(1, 11), board.generateCardStartingIds());
            p.Click("tabs/LineupCardBagTabDF");
            p.Wait(() => Under<CardItem, PrepCardConent>().Length == 4);   // the bench's defenders, 12..15
            CardItem bench = Under<CardItem, PrepCardConent>().Single(c => c.getBagCard().id == 12);
            CardItem starter = Under<CardItem, LineupArea>().Single(c => c.getBagCard().id == 2);
            Input.SimulateDrag(bench.gameObject, starter.gameObject);
            TestEngine.RunUntil(() => false, 2);
            Assert.Equal(12, starter.getBagCard().id);

            p.Click("LineupBoard(Clone)/backButton_");
            p.Wait(() => p.Requests("game.cardHandler.saveNewToOld") == 1 && MenuPlayer.Find("LineupBoard(Clone)") == null && MenuPlayer.Find("BtnLineup") != null);
            JsonArray saved = (JsonArray)((JsonObject)Club(p, Stack.Kof)["lineup"])["cardStartingIds"];
            Assert.Equal(new long[] { 1, 12, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, saved.Select(x => System.Convert.ToInt64(x)));

            p.Click("BtnLineup");
            board = p.Shown<LineupBoard>();
            p.Wait(() => Under<CardItem, LineupArea>().Length == 11);
            Assert.Equal(2, p.Requests("game.formationHandler.getLinupInfo"));
            Assert.Equal(new[] { 1, 12, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, board.generateCardStartingIds());
        }
    }

    // KOF lineup: the capture-the-flag total counts the starters' own attributes where no bond is on (none of the
    // stand-in's cards has one): each attribute is the card's base and armor, and the total shown is not zero.
    [Fact]
    public void TheKofLineupsCaptureTheFlagTotalCountsTheCardsOwnAttributesWithNoBondOn()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnLineup");
            p.Shown<LineupBoard>();
            p.Wait(() => MenuPlayer.Find("tactics/tacticAndFormationArea/totalAbility_").GetComponent<Text>().text != "");
            foreach (Card card in Under<CardItem, LineupArea>().Select(c => c.getBagCard()))
                foreach (string name in CardBase.AttributeNames)
                    Assert.Equal(card.getAttribute(name) + card.getAttributeArmor(name), card.getAttributeSumMoQi(name));
            Assert.NotEqual("0", MenuPlayer.Find("tactics/tacticAndFormationArea/totalAbilityMoQi_").GetComponent<Text>().text);
        }
    }

    // KOF lineup tabs: each tab the board shows, tapped in turn, switches the bench list; then the midfielders' tab lists
    // the bench's midfielder (card 16).
    [Fact]
    public void AKofLineupPositionTabListsItsBenchCardsAfterEachTabIsTapped()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnLineup");
            LineupBoard board = p.Shown<LineupBoard>();
            p.Wait(() => Under<CardItem, LineupArea>().Length == 11);
            foreach (CCTabButton tab in board.GetComponentsInChildren<CCTabButton>())
            {
                Input.SimulateClick(tab.gameObject);
                TestEngine.RunUntil(() => false, 2);
            }
            p.Click("tabs/LineupCardBagTabMF");
            p.Wait(() => Under<CardItem, PrepCardConent>().Select(c => c.getBagCard().id).SequenceEqual(new[] { 16 }));
        }
    }

    // KOF lineup copy: a bench defender put in for a starter at home and saved, the home lineup copied to the away one;
    // each of the copy's requests reaches the stand-in (the club keeps its cards), and the away side shows the home eleven.
    [Fact]
    public void TheKofHomeLineupCopiedToTheAwayOneIsShownOnTheAwaySide()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnLineup");
            p.Shown<LineupBoard>();
            p.Wait(() => Under<CardItem, LineupArea>().Length == 11);
            p.Click("tabs/LineupCardBagTabDF");
            p.Wait(() => Under<CardItem, PrepCardConent>().Length == 4);
            Input.SimulateDrag(Under<CardItem, PrepCardConent>().Single(c => c.getBagCard().id == 12).gameObject,
                Under<CardItem, LineupArea>().Single(c => c.getBagCard().id == 2).gameObject);
            TestEngine.RunUntil(() => false, 2);
            p.Click("LineupBoard(Clone)/backButton_");
            p.Wait(() => p.Requests("game.cardHandler.saveNewToOld") == 1 && MenuPlayer.Find("LineupBoard(Clone)") == null && MenuPlayer.Find("BtnLineup") != null);

            p.Click("BtnLineup");
            LineupBoard board = p.Shown<LineupBoard>();
            p.Wait(() => Under<CardItem, LineupArea>().Length == 11 && p.Requests("game.formationHandler.getFormationBuffs") == 2);   // the board's Start done
            p.Click("LineupBoard(Clone)/homeToGuestCopyButton_");
            p.Wait(() => p.Requests("game.formationHandler.setLineupNewTacticsId") == 1);   // the last of the copy's requests
            Assert.Equal(16, ((JsonArray)Club(p, Stack.Kof)["cards"]).OfType<JsonObject>().Count());   // the club's cards, kept
            p.Click("LineupBoard(Clone)/guestButton_");
            p.Wait(() => GM.current.playerClub.isGuest && Under<CardItem, LineupArea>().Length == 11);
            Assert.Equal(new[] { 1, 12, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, board.generateCardStartingIds());
        }
    }

    // KOF cards: the card bag lists the lineup's cards, a position tab the bag's others; a card's lock goes to the
    // stand-in, which keeps it, and the card shows it locked; another position tab lists its cards instead.
    [Fact]
    public void AKofCardLockedInTheCardBagIsKeptByTheStandInAndShownLocked()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnBaller");
            p.Shown<CardBagBoard>();
            p.Wait(() => Under<CardBagItem, CardBagBoard>().Count(c => c.transform.parent.name == "cardsContentTrans_") == 11);
            Assert.Contains(Under<Text, CardBagItem>(), t => t.text == "Card 1");
            p.Click("tabs/CardBagTabDF");
            CardBagRelease card = null;
            p.Wait(() => (card = Under<CardBagRelease, UIWarpContent>().FirstOrDefault(c => c.transform.parent.name == "content")) != null);
            Card shown = GM.current.playerClub.cards.Single(c => c.id == 12);
            Assert.Contains(card.GetComponentsInChildren<Text>(), t => t.text == "Card 12");
            Assert.Equal(0, shown.isLock);

            p.Click("content/00/btnLock_");
            p.Wait(() => p.Requests("game.cardHandler.changeCardLockState") == 1 && shown.isLock == 1);
            JsonObject kept = ((JsonArray)Club(p, Stack.Kof)["cards"]).Cast<JsonObject>().Single(c => (long)c["id"] == 12);
            Assert.Equal(1L, kept["isLock"]);

            // The midfielders' tab lists its own bench card in place of the defenders.
            p.Click("tabs/CardBagTabMF");
            p.Wait(() => Under<Text, UIWarpContent>().Where(t => t.name == "name_" && t.transform.parent.parent.name == "content").Select(t => t.text).SequenceEqual(new[] { "Card 16" }));
        }
    }

    // Card 1's info board, opened from its row in the card bag.
    static void OpenCardOne(MenuPlayer p)
    {
        p.Click("BtnBaller");
        p.Shown<CardBagBoard>();
        CardBagItem one = null;
        p.Wait(() => (one = Under<CardBagItem, CardBagBoard>().FirstOrDefault(c => c.GetComponentsInChildren<Text>().Any(t => t.text == "Card 1"))) != null);
        Input.SimulateClick(one.gameObject);
        p.Shown<BallerInfoBoard>();
    }

    // KOF card growth: card 1 opened from the card bag has the soul stones for a star; the star-up, confirmed (twice:
    // the guide step asks again, through the canvas's confirm), goes to the stand-in, which gives the card its star,
    // and the star-up board shows it.
    [Fact]
    public void AKofCardStarredUpFromItsInfoBoardGetsTheStandInsStarAndTheStarUpBoardShowsIt()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            OpenCardOne(p);
            Assert.True(MenuPlayer.Find("BallerInfoBoard(Clone)/starButton_").activeInHierarchy);
            p.Click("BallerInfoBoard(Clone)/starButton_");
            p.Shown<ConfirmBoard>();
            p.Click("ConfirmBoard(Clone)/button_");
            // The star's price asked again (the code's guide step), confirmed.
            p.Wait(() => MenuPlayer.Find("ConfirmBoard(Clone)/text_")?.GetComponent<Text>().text == "进化需要花费100金币, 是否继续?");
            TestEngine.RunUntil(() => false, 2);
            p.Click("ConfirmBoard(Clone)/button_");
            p.Shown<StarUpgradeBoard>();
            Assert.Equal(1, p.Requests("game.cardHandler.cardStarUpgrade"));
            Assert.Equal(2L, ((JsonArray)Club(p, Stack.Kof)["cards"]).Cast<JsonObject>().Single(c => (long)c["id"] == 1)["star"]);
            Assert.Equal(2, GM.current.playerClub.cards.Single(c => c.id == 1).star);

            // The star-up board's close closes it and not the card's info board that it opened in; the info board's back
            // goes back to the bag.
            p.Click("StarUpgradeBoard(Clone)/bg/closeButton");
            p.Wait(() => Object.FindObjectOfType<StarUpgradeBoard>() == null);
            Assert.NotNull(MenuPlayer.Find("BallerInfoBoard(Clone)"));
            p.Click("BallerInfoBoard(Clone)/backButton_");
            p.Wait(() => Object.FindObjectOfType<BallerInfoBoard>() == null && MenuPlayer.Find("CardBagBoard(Clone)") != null);
        }
    }

    // KOF card growth: card 1's info board opens the star-up output board of its soul stones (10 of the 10 its star
    // needs) and the free armour board, whose type toggles pick one type at a time.
    [Fact]
    public void AKofCardsInfoBoardOpensItsStarUpOutputAndFreeArmourBoards()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            OpenCardOne(p);
            p.Click("BallerInfoBoard(Clone)/addStarButton_");
            p.Shown<ArmorOutputBoard>();
            Assert.Equal("CardSoulStone 1", MenuPlayer.Find("ArmorOutputBoard(Clone)/comQueue_/0/nameText_").GetComponent<Text>().text);
            Assert.Equal("(10/10)", MenuPlayer.Find("ArmorOutputBoard(Clone)/itemOutputs_/debrisText_").GetComponent<Text>().text);
            p.Click("ArmorOutputBoard(Clone)/closeBtn_");
            p.Wait(() => Object.FindObjectOfType<ArmorOutputBoard>() == null);

            p.Click("BallerInfoBoard(Clone)/freeAmorButton_");
            p.Click("BallerFreeArmorsBoard(Clone)/types/3");
            Assert.Equal(new[] { "3" }, Under<Toggle, BallerFreeArmorsBoard>().Where(t => t.isOn).Select(t => t.name));
        }
    }

    // KOF card armour: an armour that card 1 does not wear (its first slot's; the club holds none of it), its equip
    // button tapped on its info board, opens beside it where the armour comes from, without the output board's own
    // background.
    [Fact]
    public void AKofCardsUnwornArmourOpensWhereItComesFrom()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 3L))
        {
            OpenCardOne(p);
            p.Click("BallerInfoBoard(Clone)/armorsTran_/0");
            p.Shown<ArmorInfoBoard>();
            p.Click("ArmorInfoBoard(Clone)/equipButton_");
            ArmorOutputBoard board = p.Shown<ArmorOutputBoard>();
            Assert.Equal("Armor 1", MenuPlayer.Find("ArmorOutputBoard(Clone)/comQueue_/0/nameText_").GetComponent<Text>().text);
            Assert.False(board.GetComponent<Image>().enabled);
        }
    }

    // KOF card inheritance: card 1's inheritance board, its normal inheritance chosen on the first page, shows the
    // second page with the normal confirm button (not the perfect one), whose tap asks for the confirmation.
    [Fact]
    public void AKofCardsNormalInheritanceShowsItsConfirmButtonOnTheSecondPage()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            OpenCardOne(p);
            p.Click("BallerInfoBoard(Clone)/inheritClassicCardButton_");
            CardInheritClassicCardBoard board = p.Shown<CardInheritClassicCardBoard>();
            p.Wait(() => board.targetCard_ != null);
            p.Click("CardInheritClassicCardBoard(Clone)/page1NormalButton_");
            p.Wait(() => MenuPlayer.Find("CardInheritClassicCardBoard(Clone)/page2_") != null);
            Assert.Null(MenuPlayer.Find("CardInheritClassicCardBoard(Clone)/page2PerfectButton_"));
            p.Click("CardInheritClassicCardBoard(Clone)/page2NormalButton_");
            p.Shown<ConfirmBoard>();
        }
    }

    // KOF tactics and set pieces: the tactics board shows the stand-in's attack and defence; the set-piece board shows the
    // stand-in's penalty taker, another starter picked for it goes to the stand-in, which keeps him, and the board shows him.
    [Fact]
    public void AKofPenaltyTakerPickedOnTheSetPieceBoardIsKeptByTheStandInAndShown()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnLineup");
            p.Shown<LineupBoard>();
            p.Wait(() => Under<CardItem, LineupArea>().Length == 11);
            p.Click("tactics/tacticAndFormationArea/tacticsButton_");
            p.Shown<TacticsSettingBorad>();
            Assert.True(MenuPlayer.Find("TacticsSettingBorad(Clone)/attack/0").GetComponent<Toggle>().isOn);
            Assert.True(MenuPlayer.Find("TacticsSettingBorad(Clone)/defence/0").GetComponent<Toggle>().isOn);
            p.Click("TacticsSettingBorad(Clone)/closeButton_");

            p.Click("tactics/tacticAndFormationArea/placementBallersButton_");
            p.Shown<PlacementBallersBoard>();
            Assert.NotNull(MenuPlayer.Find("PlacementBallersBoard(Clone)/Card 11"));
            p.Click("PlacementBallersBoard(Clone)/penaltyKickSelectButton_");
            p.Shown<PlacementBallersPositionBoard>();
            PlacementBallersPositionItem seven = Object.FindObjectsOfType<PlacementBallersPositionItem>()
                .Single(i => i.GetComponentsInChildren<Text>().Any(t => t.text == "Card 7"));
            Input.SimulateClick(seven.transform.Find("item_").gameObject);
            p.Click("PlacementBallersPositionBoard(Clone)/sureBtn_");
            p.Wait(() => p.Requests("game.formationHandler.setBallerDuty") == 1 && Object.FindObjectOfType<PlacementBallersPositionBoard>() == null);
            Assert.Equal(7L, ((JsonObject)Club(p, Stack.Kof)["lineup"])["penaltyKickCardId"]);
            Assert.NotNull(MenuPlayer.Find("PlacementBallersBoard(Clone)/Card 7"));
            Assert.Null(MenuPlayer.Find("PlacementBallersBoard(Clone)/Card 11"));
        }
    }

    // PRIVORA lineup, a club at level 20 (its item and skill counts from the club level table): the practice's own
    // lineup is the first of the match lineups the stand-in sent, its eleven on the pitch; its tactics board shows
    // the lineup's attack and defence.
    [Fact]
    public void ThePrivoraPracticeLineupShowsTheElevenOfTheStandInsLineup()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, club => club["level"] = 20L))
        {
            p.Click("PRIVORABtnPractice");
            p.Shown<PRIVORAPracticeBoard>();
            p.Click("customBtn");
            PRIVORALineupBoard board = p.Shown<PRIVORALineupBoard>();
            Assert.True(p.Requests("game.matchHandler.getMatchAllLienupInfo") >= 1);
            p.Wait(() => Under<PRIVORACardItem, PRIVORALineupArea>().Length == 11);
            Assert.Equal(Enumerable.Range(1, 11), board.generateCardStartingIds());
            // Its items board lists the club's items (the practice's two armors), a row each, to put on the cards.
            p.Wait(() => Under<PRIVORALineupItemsBoardCell, PRIVORALineupItemsBoard>().Count(c => c.getLineupItem() != null) == 2);
            p.Click("tactics/tacticAndFormationArea/tacticsButton_");
            p.Shown<PRIVORATacticsSettingBorad>();
            Assert.True(MenuPlayer.Find("PRIVORATacticsSettingBorad(Clone)/attack/0").GetComponent<Toggle>().isOn);
            Assert.True(MenuPlayer.Find("PRIVORATacticsSettingBorad(Clone)/defence/0").GetComponent<Toggle>().isOn);
        }
    }

    // PRIVORA lineup: the practice lineup's forwards' tab narrows its bench (cards 12..22, the first five in view) to the
    // forwards, 20..22.
    [Fact]
    public void ThePrivoraPracticeLineupsForwardsTabListsTheBenchsForwards()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnPractice");
            p.Shown<PRIVORAPracticeBoard>();
            p.Click("customBtn");
            p.Shown<PRIVORALineupBoard>();
            System.Func<int[]> bench = () => Under<PRIVORACardItem, DFCUIWarpContent>().Where(c => c.getBagCard() != null).Select(c => c.getBagCard().id).OrderBy(id => id).ToArray();
            p.Wait(() => bench().SequenceEqual(Enumerable.Range(12, 5)));
            p.Click("togglesBG_/PRIVORALineupCardBagTabFW");
            p.Wait(() => bench().SequenceEqual(Enumerable.Range(20, 3)));
        }
    }

    // PRIVORA lineup: the first one-tap lineup on the practice lineup opens the coach's two lines (guides 10200, 10201);
    // the player taps through both with no error, and the message box closes.
    [Fact]
    public void ThePrivoraPracticeLineupsFirstOneTapShowsTheCoachsTwoLinesTappedThroughWithNoError()
    {
        bool notify = PRIVORAGlobalVariable.notifyLineupOnKey;
        PRIVORAGlobalVariable.notifyLineupOnKey = true;
        string thrown = null;
        Application.LogCallback log = (c, st, t) => { if (t == LogType.Exception) thrown = c; };
        try
        {
            using (var p = new MenuPlayer(CMServerType.PRIVORA))
            {
                p.Click("PRIVORABtnPractice");
                p.Shown<PRIVORAPracticeBoard>();
                p.Click("customBtn");
                p.Shown<PRIVORALineupBoard>();
                p.Wait(() => Under<PRIVORACardItem, PRIVORALineupArea>().Length == 11);
                Application.logMessageReceived += log;
                p.Click("tactics/tacticAndFormationArea/oneKeyButton_");
                p.Wait(() => Object.FindObjectOfType<PRIVORAGuideCommunitySpeak>()?.guideIds_.SequenceEqual(new[] { 10200, 10201 }) == true);
                p.Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
                p.Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
                p.Wait(() => Object.FindObjectOfType<PRIVORAGuideCommunitySpeak>() == null);
                Assert.Null(thrown);
            }
        }
        finally
        {
            Application.logMessageReceived -= log;
            PRIVORAGlobalVariable.notifyLineupOnKey = notify;
        }
    }

    // PRIVORA lineup: the one-tap lineup on the tower's lineup (the hotspot list's tower, step 1) puts its pick on the
    // pitch; the lineup opened again from the step shows it and starts without an error.
    [Fact]
    public void ThePrivoraTowerLineupOpensAgainWithTheOneTapLineupsPickAndNoError()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnHotspot");
            p.Shown<PRIVORACountDownAllBoradCell>();
            GameObject go = null;
            p.Wait(() => (go = Object.FindObjectsOfType<PRIVORACountDownAllBoradCell>().Select(c => c.transform)
                .Where(c => c.Find("nameTxt").GetComponent<Text>().text == "世界巡回赛").Select(c => c.Find("GotoBtn").gameObject).FirstOrDefault()) != null);
            Input.SimulateClick(go);
            p.Shown<PRIVORAClimbTowerBoard>();
            p.Wait(() => p.Requests("game.towerMatchHandler.getStepInfo") == 1);
            TestEngine.RunUntil(() => false, 20);
            p.Click("PRIVORAClimbTowerBoard(Clone)/ContentTrans_/step1/btnLevel_");
            PRIVORALineupBoard board = p.Shown<PRIVORALineupBoard>();
            p.Wait(() => Under<PRIVORACardItem, PRIVORALineupArea>().Length == 11);
            p.Click("tactics/tacticAndFormationArea/oneKeyButton_");
            p.Wait(() => !board.generateCardStartingIds().SequenceEqual(Enumerable.Range(1, 11)) && !DFCGM.current.PRIVORAPlayerClub.isOneKeyExe);
            int[] picked = board.generateCardStartingIds();
            p.Click("PRIVORALineupBoard(Clone)/backButton_");
            p.Wait(() => MenuPlayer.Find("PRIVORALineupBoard(Clone)") == null && MenuPlayer.Find("PRIVORAClimbTowerBoard(Clone)/ContentTrans_/step1/btnLevel_") != null);

            string thrown = null;
            Application.LogCallback log = (c, st, t) => { if (t == LogType.Exception) thrown = c; };
            Application.logMessageReceived += log;
            p.Click("PRIVORAClimbTowerBoard(Clone)/ContentTrans_/step1/btnLevel_");
            board = p.Shown<PRIVORALineupBoard>();
            p.Wait(() => MenuPlayer.Find("tactics/tacticAndFormationArea/totalAbility_").GetComponent<Text>().text != "");
            TestEngine.RunUntil(() => false, 20);
            Application.logMessageReceived -= log;
            Assert.Null(thrown);
            Assert.Equal(picked, board.generateCardStartingIds());
        }
    }

    // PRIVORA cards: the card catalogue lists the cards with the first one's details.
    [Fact]
    public void ThePrivoraCardCatalogueListsTheCards()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnCardAll");
            p.Shown<PRIVORACardAllBoard>();
            Assert.Equal(1, p.Requests("game.societyHandler.getClubSocietyId"));
            p.Wait(() => Under<PRIVORACardAllItem, PRIVORACardAllBoard>().Length >= 11);
            Assert.Contains(Under<Text, PRIVORACardAllItem>(), t => t.text == "name1");
            Assert.Equal("name1", MenuPlayer.Find("PRIVORACardAllBoard(Clone)/ballerName_").GetComponent<Text>().text);
        }
    }

    // PRIVORA cards: the catalogue's quality tabs list their cards: the all tab those above star quality (none: the
    // shipped cards are all of star quality), so the list empties; the star tab every card again.
    [Fact]
    public void ThePrivoraCardCataloguesQualityTabsListTheirCards()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnCardAll");
            p.Shown<PRIVORACardAllBoard>();
            int cards = PRIVORAEntityFactory.createBySource<PRIVORACard>().Length;
            p.Wait(() => Under<PRIVORACardAllItem, PRIVORACardAllBoard>().Length == cards);
            p.Click("tabs/PRIVORACardAllTabAll");
            p.Wait(() => Under<PRIVORACardAllItem, PRIVORACardAllBoard>().Length == 0);
            p.Click("tabs/PRIVORACardAllTabStar");
            p.Wait(() => Under<PRIVORACardAllItem, PRIVORACardAllBoard>().Length == cards);
            Assert.Equal("明星", MenuPlayer.Find("PRIVORACardAllBoard(Clone)/typeTxt_").GetComponent<Text>().text);
        }
    }

    // KOF cards: the card catalogue lists the cards and a row's tap shows its card; the first collection award, which
    // the club's 16 collected cards reach, is claimed on its confirm board, kept by the stand-in and shown got on the
    // award panel's reload.
    [Fact]
    public void TheKofCardCatalogueShowsATappedCardAndClaimsTheFirstCollectionAward()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnHandBook");
            p.Shown<CardAllBoard>();
            p.Wait(() => MenuPlayer.Find("content/01/ItemButton_") != null && p.Requests("game.cardHandler.cardForAccumulated") == 1);
            string name = MenuPlayer.Find("content/01/nameText_").GetComponent<Text>().text;
            p.Click("content/01/ItemButton_");
            Assert.Equal(name, MenuPlayer.Find("CardAllBoard(Clone)/ballerName_").GetComponent<Text>().text);

            CardAllAwardItem first = MenuPlayer.Find("cardAllAwardItems_ (0)").GetComponent<CardAllAwardItem>();
            Assert.Equal(CardAllAwardState.CanGet, first.state);
            p.Click("cardAllAwardItems_ (0)/button");
            p.Shown<CardAllAwardConfirm>();
            p.Click("CardAllAwardConfirm(Clone)/confirmButton_");
            p.Wait(() => p.Requests("game.cardHandler.cardForAccumulated") == 2 && first.state == CardAllAwardState.Gotten);
            Assert.Equal(new long[] { 1 }, ((JsonArray)Club(p, Stack.Kof)["cardAwardsClaimed"]).Select(x => System.Convert.ToInt64(x)));
        }
    }

    static string[] CatalogueRows()
    {
        return Object.FindObjectsOfType<CardAllItem>().Where(r => r.transform.parent.name == "content").OrderBy(r => r.name)
            .Select(r => r.transform.Find("nameText_").GetComponent<Text>().text).ToArray();
    }

    // KOF card catalogue: a name searched for narrows the list to the cards whose name holds it; the star tab lists the
    // catalogue's one star card (22).
    [Fact]
    public void TheKofCardCatalogueNarrowsItsListByANameSearchAndByATab()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnHandBook");
            p.Shown<CardAllBoard>();
            p.Wait(() => CatalogueRows().Contains("Card 1"));
            p.Type("searchInput_", "Card 2");
            p.Click("searchButton_");
            p.Wait(() => CatalogueRows().SequenceEqual(new[] { "Card 2", "Card 20", "Card 21", "Card 22" }));
            p.Click("tabs/CardAllTabStar");
            p.Wait(() => CatalogueRows().SequenceEqual(new[] { "Card 22" }));
        }
    }

    // PRIVORA coaches: the head coach on top and the coach without a post in the list; making him head coach goes to
    // the stand-in, which gives him the post (the other loses it), and the board shows him on top.
    [Fact]
    public void APrivoraCoachMadeHeadCoachIsGivenThePostByTheStandInAndShownOnTop()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnCoach");
            p.Shown<PRIVORACoachBoard>();
            p.Wait(() => MenuPlayer.Find("content/00/btnChiefCoach_") != null);
            Assert.Equal(1, DFCGM.current.PRIVORAPlayerClub.chiefCoach.id);
            Assert.Equal("俱乐部：footballerClub1", MenuPlayer.Find("chiefCoachItem_/club_").GetComponent<Text>().text);

            p.Click("content/00/btnChiefCoach_");
            p.Wait(() => p.Requests("game.coachHandler.setCoachIdentity") == 1 && DFCGM.current.PRIVORAPlayerClub.chiefCoach?.id == 2);
            JsonObject[] coaches = ((JsonArray)Club(p, Stack.Privora)["coachs"]).Cast<JsonObject>().ToArray();
            Assert.Equal(new[] { 0L, 1L }, coaches.Select(c => (long)c["identity"]));
            Assert.Single(Under<PRIVORACoachItem, DFCUIWarpContent>().Where(c => c.transform.parent.name == "content"));
        }
    }

    // PRIVORA coaches: a coach's row shows a bonus line for each position that the stand-in's coach boosts, the head
    // coach's for the whole team, the coach without a post's by position.
    [Fact]
    public void APrivoraCoachsRowShowsHisBonusLines()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnCoach");
            p.Shown<PRIVORACoachBoard>();
            p.Wait(() => MenuPlayer.Find("content/00/btnChiefCoach_") != null);
            Assert.Equal("<color=red>全体</color>：射术+5（+0%）", MenuPlayer.Find("chiefCoachItem_/buffs_ (0)").GetComponent<Text>().text);
            Assert.Equal("中前卫：传球+5", MenuPlayer.Find("content/00/buffs_ (1)").GetComponent<Text>().text);
        }
    }

    // PRIVORA coaches: the head coach's skill opens his details, which close back to the coach board; the empty
    // assistant's post shows no skill.
    [Fact]
    public void APrivoraHeadCoachsSkillOpensHisDetails()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnCoach");
            p.Shown<PRIVORACoachBoard>();
            p.Wait(() => MenuPlayer.Find("content/00/btnChiefCoach_") != null);
            Assert.Null(MenuPlayer.Find("assistantCoachItem_/coachSkillTrans_/privoRaCoachSkillItem_"));
            p.Click("chiefCoachItem_/coachSkillTrans_/privoRaCoachSkillItem_/btnItem_");
            p.Shown<PRIVORACoachDetailBoard>();
            Assert.Equal("教练1", MenuPlayer.Find("PRIVORACoachDetailBoard(Clone)/name_").GetComponent<Text>().text);
            p.Click("PRIVORACoachDetailBoard(Clone)/closeButton");
            p.Wait(() => Object.FindObjectOfType<PRIVORACoachDetailBoard>() == null && MenuPlayer.Find("PRIVORACoachBoard(Clone)") != null);
        }
    }

    // PRIVORA coaches: the empty assistant's post shows none of the own coach's buttons (head coach, assistant,
    // decompose), which the head coach's post shows.
    [Fact]
    public void AnEmptyPrivoraCoachPostShowsNoOwnCoachButtons()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnCoach");
            PRIVORACoachBoard board = p.Shown<PRIVORACoachBoard>();
            p.Wait(() => MenuPlayer.Find("content/00/btnChiefCoach_") != null);
            foreach (string button in new[] { "btnChiefCoach_", "btnAssistant_", "btnDecompose_" })
            {
                Assert.False(ScreensSetup.Field<Button>(ScreensSetup.Field<PRIVORACoachTopItem>(board, "assistantCoachItem_"), button).gameObject.activeInHierarchy);
                Assert.True(ScreensSetup.Field<Button>(ScreensSetup.Field<PRIVORACoachTopItem>(board, "chiefCoachItem_"), button).gameObject.activeInHierarchy);
            }
        }
    }

    // PRIVORA coaches: the coach without a post, decomposed, leaves the club at the stand-in, and the result board shows
    // what he gave (the stand-in's money).
    [Fact]
    public void APrivoraCoachDecomposedLeavesTheClubAndTheResultBoardShowsWhatHeGave()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnCoach");
            p.Shown<PRIVORACoachBoard>();
            p.Click("content/00/btnDecompose_");
            p.Click("PRIVORAControllableConfirmBoard(Clone)/buttonConfirm_");
            p.Shown<PRIVORACommonConfirmBoard>();
            p.Wait(() => MenuPlayer.Find("PRIVORACommonConfirmBoard(Clone)/accessoryContentTrans_/PRIVORADisplayItem(Clone)") != null);
            Assert.Equal("PRIVORACurrency1", MenuPlayer.Find("PRIVORADisplayItem(Clone)/itemAvatar_").GetComponent<Image>().sprite.name);   // money's icon
            Assert.Equal(new[] { 1L }, ((JsonArray)Club(p, Stack.Privora)["coachs"]).Cast<JsonObject>().Select(c => (long)c["id"]));
        }
    }
}
