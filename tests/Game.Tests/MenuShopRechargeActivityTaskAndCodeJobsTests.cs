using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shops, recharge (the stand-in leaves it unpaid; a VIP 5 club's privileges browsed), activities (PRIVORA: the
// QQ hall's too), tasks with sign-in and quiz, and gift codes of each mode's main menu, against the game-server
// stand-in: from the menu's button to the board, what the stand-in sent on it, and one action that reaches the
// stand-in and comes back shown.
public class MenuShopRechargeActivityTaskAndCodeJobsTests
{
    static string Text(string name) { var o = MenuPlayer.Find(name); if (o == null) throw new System.Exception(name + " not on screen:\n" + Start.Player.Screen()); return o.GetComponent<Text>().text; }

    // The object under a board by its path there (of several with one name, the player taps the one it means).
    static GameObject Under(Component board, string path) { return board.transform.Find(path).gameObject; }

    static void Tap(MenuPlayer p, GameObject target)
    {
        Input.SimulateClick(target);
        TestEngine.RunUntil(() => false, 2);
    }

    // The currency counters' exchanges (diamonds for energy, for money), then the stand-in's goods (items 1 and 2 for
    // money or diamonds, and a pack of item 2 dearer than the club's diamonds) in the golden-awards shop the shop
    // button opens; item 2 is bought for 20 diamonds, the pack is refused by the shop itself before any request.
    [Fact]
    public void TheKofShopShowsTheStandInsGoodsAndBuysWithDiamondsButNotBeyondThem()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 5L))
        {
            // The energy counter's exchange: 50 diamonds buy energy; the money counter's (from club level 5): a use turns
            // 20 diamonds into money.
            p.Click("EnergyController/btn_");
            p.Shown<EnergyExchangeBoard>();
            p.Wait(() => Text("EnergyExchangeBoard(Clone)/titleText_").StartsWith("花费50钻石"));
            p.Click("EnergyExchangeBoard(Clone)/confirmButton_");
            p.Wait(() => Object.FindObjectOfType<EnergyExchangeBoard>() == null);
            Assert.Equal(120, GM.current.playerClub.energy);
            p.Wait(() => MenuPlayer.Find("MoneyController/btn_") != null);
            p.Click("MoneyController/btn_");
            var exchange = p.Shown<MoneyExchangeBoard>();
            p.Wait(() => Under(exchange, "diamondsPrice_").GetComponent<Text>().text == "20");
            p.Click("MoneyExchangeBoard(Clone)/useButton_");
            p.Shown<MoneyExchangeItem>();
            Assert.Equal(130, GM.current.playerClub.diamond);
            Assert.Equal(12000, GM.current.playerClub.money);
            exchange.transform.CCClose();   // as its prefab's close button does
            p.Wait(() => MenuPlayer.Find("BtnShopNormal") != null);

            p.Click("BtnShopNormal");
            var shop = p.Shown<ShopGoldenAwardsBoard>();
            p.Wait(() => shop.GetComponentsInChildren<ShopGoldenAwardsItem>().Length == 3);
            ShopGoldenAwardsItem[] goods = shop.GetComponentsInChildren<ShopGoldenAwardsItem>();
            Assert.Equal(new[] { "ConsumeItem 1", "ConsumeItem 2", "ConsumeItem 2X50" }, goods.Select(g => Under(g, "itemNameText_").GetComponent<Text>().text));
            Assert.Equal(new[] { "500", "20", "1000" }, goods.Select(g => Under(g, "consumeNumberText_").GetComponent<Text>().text));

            Tap(p, Under(goods[1], "shopItemButton_"));
            p.Wait(() => MenuPlayer.Find("itemsInfo_/ShopGoldenAwardsConfirmItem(Clone)") != null);   // what the pack holds
            p.Click("ShopGoldenAwardsConfirmBoard(Clone)/buyButton_");
            var got = p.Shown<CommonConfirmBoard>();
            p.Wait(() => got.GetComponentsInChildren<Text>().Any(t => t.name == "name_" && t.text == "ConsumeItem 2"));
            Assert.Contains(p.Log, l => l.EndsWith("buyShopGoldMatch"));
            Assert.Equal(110, GM.current.playerClub.diamond);
            Assert.Equal(110L, (long)p.Club(Stack.Kof)["diamond"]);

            p.Click("CommonConfirmBoard(Clone)/confirmButton_");
            p.Wait(() => shop.gameObject.activeInHierarchy);
            Tap(p, Under(goods[2], "shopItemButton_"));
            p.Click("ShopGoldenAwardsConfirmBoard(Clone)/buyButton_");
            Assert.Equal("钻石不足！前往充值？", p.Shown<CurrencyNotEnough>().GetComponentsInChildren<Text>().First(t => t.name == "descirbeText_").text);
            Assert.Single(p.Log, l => l.EndsWith("buyShopGoldMatch"));
        }
    }

    // The same exchanges in PRIVORA; the PRIVORA shop's normal tab shows the goods; the pack, which this shop does not
    // check itself, is refused by the stand-in (its error board tells why), and item 2 is bought for 20 diamonds.
    [Fact]
    public void ThePrivoraShopShowsTheStandInsGoodsAndBuysWithDiamondsButNotBeyondThem()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, club => club["level"] = 5L))
        {
            p.Click("PRIVORAEnergyController/btn_");
            p.Shown<PRIVORAEnergyExchangeBoard>();
            p.Wait(() => Text("PRIVORAEnergyExchangeBoard(Clone)/titleText_").StartsWith("花费50钻石"));   // its confirm listens once the price came
            p.Click("PRIVORAEnergyExchangeBoard(Clone)/confirmButton_");
            p.Wait(() => Object.FindObjectOfType<PRIVORAEnergyExchangeBoard>() == null);
            Assert.Equal(120, DFCGM.current.PRIVORAPlayerClub.energy);
            p.Click("PRIVORACommonConfirmBoard(Clone)/confirmButton_");   // what was bought
            p.Wait(() => MenuPlayer.Find("PRIVORAMoneyController/btn_") != null);
            p.Click("PRIVORAMoneyController/btn_");
            var exchange = p.Shown<PRIVORAMoneyExchangeBoard>();
            p.Wait(() => Under(exchange, "diamondsPrice_").GetComponent<Text>().text == "20");
            p.Click("PRIVORAMoneyExchangeBoard(Clone)/useButton_");
            p.Shown<PRIVORAMoneyExchangeItem>();
            Assert.Equal(130, DFCGM.current.PRIVORAPlayerClub.diamond);
            Assert.Equal(12000, DFCGM.current.PRIVORAPlayerClub.money);
            exchange.transform.PRIVORAClose();
            p.Wait(() => MenuPlayer.Find("PRIVORABtnShopNormal") != null);

            p.Click("PRIVORABtnShopNormal");
            var shop = p.Shown<PRIVORAShopBoard>();
            p.Wait(() => shop.GetComponentsInChildren<PRIVORAShopItem>().Length == 3);
            System.Func<int, PRIVORAShopItem> good = i => shop.GetComponentsInChildren<PRIVORAShopItem>()[i];   // the list is rebuilt as the club changes
            Assert.Equal(new[] { "500", "20", "1000" }, shop.GetComponentsInChildren<PRIVORAShopItem>().Select(g => Under(g, "priceText_").GetComponent<Text>().text));

            Tap(p, Under(good(2), "button_"));
            Assert.Equal("1000", Text("selectShopItem_/priceText_"));
            p.Click("selectShopItem_/buyButton_");
            p.Wait(() => MenuPlayer.Find("PRIVORAServerErrorBoard(Clone)/text_") != null);
            Assert.Equal("钻石不足", Text("PRIVORAServerErrorBoard(Clone)/text_"));
            Assert.Contains("privora game.shopHandler.buyGoods -> 1202", p.Log);
            p.Click("PRIVORAServerErrorBoard(Clone)/button_");

            Tap(p, Under(good(1), "button_"));
            Assert.Equal("20", Text("selectShopItem_/priceText_"));
            p.Click("selectShopItem_/buyButton_");
            var got = p.Shown<PRIVORACommonConfirmBoard>();
            p.Wait(() => got.GetComponentsInChildren<Text>().Any(t => t.name == "name_" && t.text == "name2"));
            Assert.Equal(110, DFCGM.current.PRIVORAPlayerClub.diamond);
            Assert.Equal(110L, (long)p.Club(Stack.Privora)["diamond"]);
        }
    }

    // The diamond counter opens the recharge board: the VIP level, a pack per Recharge row; a pack starts a
    // payment, which the stand-in leaves unpaid. The privileges show the club's VIP level's package, bought once. The
    // board's item button shows its item's tip.
    [Fact]
    public void TheKofRechargeBoardStartsAPaymentThatStaysUnpaidAndBuysTheVipPackage()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["vipLevel"] = 1L))
        {
            p.Click("DiamondController/btn_");
            p.Shown<RechargeDiamondBoard>();
            p.Wait(() => Text("boardRecharge_/pack5/subTitle_").StartsWith("memo"));   // the last pack's: Recharge row 13's text
            Assert.Equal("memo 0", Text("boardRecharge_/pack1/subTitle_"));   // offer 9: the days until endPayToFreeTime in place of its memo's []
            Assert.Equal("1", Text("RechargeDiamondBoard(Clone)/leftVIPLevel_"));
            p.Click("boardRecharge_/pack5/itemButton_");
            p.Wait(() => Object.FindObjectOfType<FloatMessage>() != null && Object.FindObjectOfType<FloatMessage>().message == "付费失败!");
            Assert.Equal(new[] { "getCanPayFlag", "getTransIdForSteam", "getTransState" }, p.PaymentSteps());
            p.Wait(() => Object.FindObjectOfType<PaymentMaskBoard>() == null);
            Assert.Equal(200, GM.current.playerClub.diamond);

            p.Click("RechargeDiamondBoard(Clone)/boardButton_");
            Assert.Equal("parcel包含以下内容：", Text("RechargeDiamondBoard(Clone)/packageTitle_"));
            p.Click("RechargeDiamondBoard(Clone)/buyBtn_");
            p.Click("ConfirmBoard(Clone)/button_");
            p.Shown<VipGiftItemConfirm>();
            Assert.Equal("已购买", Text("RechargeDiamondBoard(Clone)/buyBtn_/Text"));
            Assert.Equal(1, GM.current.playerClub.vipReward[0]);
            Assert.Contains("kof game.paymentHandler.buyVIPReward", p.Log);

            p.Click("RechargeDiamondBoard(Clone)/itemBtn_");   // the tip of ConsumeItem 7001
            p.Shown<CommonTip>();
            Assert.Equal("ConsumeItem 7001", Text("CommonTip(Clone)/title"));
            p.Click("CommonTip(Clone)/closeButton_");
            p.Wait(() => Object.FindObjectOfType<CommonTip>() == null);
        }
    }

    // The same in PRIVORA; the board fills its packs while their panel is hidden.
    [Fact]
    public void ThePrivoraRechargeBoardStartsAPaymentThatStaysUnpaidAndBuysTheVipPackage()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, club => club["vipLevel"] = 1L))
        {
            p.Click("PRIVORADiamondController/btn_");
            p.Shown<PRIVORARechargeDiamondBoard>();
            p.Wait(() => MenuPlayer.Find("boardRecharge_/pack5/subTitle_") != null && Text("boardRecharge_/pack5/subTitle_") == "firstMemo12");
            var club = DFCGM.current.PRIVORAPlayerClub;   // pack0, the month card: its days left in place of its memo's [0] while it runs
            Assert.Equal(club.monthOfCardEndTime < club.serverCurrentTime ? "firstMemo1" : "memo1 " + (club.monthOfCardEndTime - club.serverCurrentTime).Duration().Days, Text("boardRecharge_/pack0/subTitle_"));
            Assert.Equal("VIP1", Text("PRIVORARechargeDiamondBoard(Clone)/VIPText_"));
            p.Click("boardRecharge_/pack5/itemButton_");
            p.Wait(() => Object.FindObjectOfType<FloatMessage>() != null && Object.FindObjectOfType<FloatMessage>().message == "付费失败!");
            Assert.Contains("privora game.paymentHandler.getTransIdForSteam", p.Log);
            p.Wait(() => Object.FindObjectOfType<PRIVORAPaymentMaskBoard>() == null);
            Assert.Equal(200, DFCGM.current.PRIVORAPlayerClub.diamond);

            p.Click("PRIVORARechargeDiamondBoard(Clone)/boardButton_");
            Assert.Equal("VIP1等级特权", Text("PRIVORARechargeDiamondBoard(Clone)/boardPrivilegeVIPLevel_"));
            p.Click("PRIVORARechargeDiamondBoard(Clone)/buyBtn_");
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            var got = p.Shown<PRIVORACommonConfirmBoard>();
            p.Wait(() => got.GetComponentsInChildren<Text>().Any(t => t.name == "name_" && t.text == "name1"));   // ItemGroup 1's item
            Assert.Equal("已购买", Text("PRIVORARechargeDiamondBoard(Clone)/buyBtn_/Text"));
            Assert.Contains("privora game.paymentHandler.buyVIPReward", p.Log);

            p.Click("PRIVORARechargeDiamondBoard(Clone)/itemBtn_");   // the board's item: PRIVORAConsumeItem 7001's tip
            p.Shown<PRIVORACommonTip>();
            Assert.Equal("name7001", Text("PRIVORACommonTip(Clone)/title"));
            p.Click("PRIVORACommonTip(Clone)/closeButton_");
            p.Wait(() => Object.FindObjectOfType<PRIVORACommonTip>() == null);
        }
    }

    // A VIP 5 club (level 5, for the money counter): the recharge board shows what VIP 6 needs, the privileges open on
    // level 5 and the arrow browses them up to level 25, where it hides; the money exchange reads the club's VIP row. The
    // card fragments' turntable (switched on here) opens the ticket board, which shows what VIP 6 needs too.
    [Fact]
    public void AKofVip5ClubBrowsesThePrivilegesToLevel25AndOpensTheMoneyExchange()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => { club["vipLevel"] = 5L; club["level"] = 5L; }))
        {
            p.Click("DiamondController/btn_");
            var board = p.Shown<RechargeDiamondBoard>();
            p.Wait(() => Text("RechargeDiamondBoard(Clone)/topRightExpsText_").EndsWith("VIP.6</color>"));
            p.Click("RechargeDiamondBoard(Clone)/boardButton_");
            Assert.Equal("5", Text("RechargeDiamondBoard(Clone)/boardPrivilegeVIPLevel_"));
            for (int level = 6; level <= 25; level++)
            {
                p.Click("ForwardBackArrowBoard(Clone)/forwardButton");
                Assert.Equal(level.ToString(), Text("RechargeDiamondBoard(Clone)/boardPrivilegeVIPLevel_"));
            }
            Assert.Null(MenuPlayer.Find("ForwardBackArrowBoard(Clone)/forwardButton"));
            board.transform.CCClose();
            p.Wait(() => MenuPlayer.Find("MoneyController/btn_") != null);
            p.Click("MoneyController/btn_");
            var exchange = p.Shown<MoneyExchangeBoard>();
            p.Wait(() => Under(exchange, "usableTab_").GetComponent<Text>().text == "（今日可用 10/10）");
            exchange.transform.CCClose();
            CCGlobalVariable.activeTurntableCardDebris = true;
            p.Wait(() => MenuPlayer.Find("BtnAllActivity") != null);
            p.Click("BtnAllActivity");
            p.Click("AllActivityBoard(Clone)/selectButton_ (31)");
            p.Click("TurntableCardDebrisBoard(Clone)/addButton_");
            p.Wait(() => Text("RechargeTicketBoard(Clone)/topRightExpsText_").EndsWith("VIP.6</color>"));
        }
    }

    // The same club in PRIVORA: the privileges open on level 5; the row of level 10 tapped shows its privileges.
    [Fact]
    public void APrivoraVip5ClubShowsALevelRowsPrivilegesAndOpensTheMoneyExchange()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, club => { club["vipLevel"] = 5L; club["level"] = 5L; }))
        {
            p.Click("PRIVORADiamondController/btn_");
            var board = p.Shown<PRIVORARechargeDiamondBoard>();
            p.Wait(() => Text("PRIVORARechargeDiamondBoard(Clone)/VIPText_") == "VIP5");
            p.Click("PRIVORARechargeDiamondBoard(Clone)/boardButton_");
            Assert.Equal("VIP5等级特权", Text("PRIVORARechargeDiamondBoard(Clone)/boardPrivilegeVIPLevel_"));
            p.Click("PRIVORARechargeDiamondBoard(Clone)/vipRow (9)");
            Assert.Equal("VIP10等级特权", Text("PRIVORARechargeDiamondBoard(Clone)/boardPrivilegeVIPLevel_"));
            Assert.Equal("memo10", Text("PRIVORARechargeDiamondBoard(Clone)/boardPrivilegeText_"));
            board.transform.PRIVORAClose();
            p.Wait(() => MenuPlayer.Find("PRIVORAMoneyController/btn_") != null);
            p.Click("PRIVORAMoneyController/btn_");
            var exchange = p.Shown<PRIVORAMoneyExchangeBoard>();
            p.Wait(() => Under(exchange, "usableTab_").GetComponent<Text>().text == "（今日可用 10/10）");
        }
    }

    // KOF: the PK match board's recharge opens the golden coins board, which lists a package (a Recharge row of type
    // 3) in each of its packs; its last, tapped, starts a payment, which the stand-in leaves unpaid.
    [Fact]
    public void ThePkMatchBoardsGoldenCoinsPackageStartsAPaymentThatStaysUnpaid()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Wait(() => GM.current.playerClub.pkMatchOpenState);   // the menu's activity state has come back
            p.Click("BtnPKMath");
            p.Click("PKMatchBorad(Clone)/RechargeBtn");
            p.Shown<RechargeGoldenAwardsBoard>();
            p.Click("RechargeGoldenAwardsBoard(Clone)/boardRecharge_/pack5/itemButton_");
            p.Wait(() => Object.FindObjectOfType<FloatMessage>()?.message == "付费失败!");
            Assert.Equal(new[] { "getCanPayFlag", "getTransIdForSteam", "getTransState" }, p.PaymentSteps());
            Assert.Equal(200, GM.current.playerClub.diamond);
        }
    }

    // The activities board opens on the seven days' awards: the club's first day's award is claimed; the sign-in tab
    // signs today (the first of the month's days signed); the growth fund (a step per club level) is bought for its
    // 1000 diamonds; the first pay's tab shows its offer (ThreeRecharge 1, the
    // stand-in's first step), whose button, as nothing is paid, opens the recharge board.
    [Fact]
    public void TheKofActivitiesClaimTheSevenDaysAwardSignInBuyTheGrowthFundAndShowTheFirstPay()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => { club["level"] = 5L; club["diamond"] = 2000L; }))
        {
            p.Click("BtnAllActivity");
            var days = p.Shown<SevenDaysBoard>();
            Assert.Equal("第一天", Text("contentTrans_/day0/dayText_"));
            Assert.True(Under(days, "contentTrans_/day0/tx_").activeSelf);   // claimable
            p.Click("day0/receiveButton_");
            var got = p.Shown<SevenDaysItemConfirm>();
            Assert.Equal("100", got.GetComponentsInChildren<Text>().First(t => t.name == "rewardGroupCountText_").text);
            Assert.Equal(new[] { 1 }, GM.current.playerClub.sevenDayReward);
            Assert.Equal(10100, GM.current.playerClub.money);
            p.Wait(() => Under(days, "contentTrans_/day0/hasReceive_").activeSelf);
            p.Click("SevenDaysItemConfirm(Clone)/confirmButton_");
            p.Wait(() => days.gameObject.activeInHierarchy);

            p.Click("AllActivityBoard(Clone)/selectButton_ (1)");
            var sign = p.Shown<SignBoard>();
            p.Wait(() => sign.GetComponentsInChildren<SignItem>().Length >= 28);
            Assert.Equal("0次", Text("SignBoard(Clone)/times_"));
            Tap(p, sign.GetComponentsInChildren<SignItem>()[0].gameObject);
            p.Shown<CommonConfirmBoard>();
            Assert.Equal(1, GM.current.playerClub.signCount);
            p.Wait(() => Under(sign, "times_").GetComponent<Text>().text == "1次");
            p.Click("CommonConfirmBoard(Clone)/confirmButton_");
            p.Wait(() => sign.gameObject.activeInHierarchy);

            p.Click("AllActivityBoard(Clone)/selectButton_ (14)");
            var fund = p.Shown<GrowUpAwardBoard>();
            p.Wait(() => fund.GetComponentsInChildren<GrowUpAwardItem>().Length == 3);
            Assert.Equal("达到2级即可领取", Under(fund.GetComponentsInChildren<GrowUpAwardItem>()[0], "name_").GetComponent<Text>().text);
            p.Click("GrowUpAwardBoard(Clone)/buyBtn_");
            p.Click("ConfirmBoard(Clone)/button_");
            p.Wait(() => Object.FindObjectOfType<FloatMessage>() != null && Object.FindObjectOfType<FloatMessage>().message == "已成功购买成长基金");
            Assert.Equal(1000, GM.current.playerClub.diamond);
            p.Wait(() => !Under(fund, "buyBtn_").activeSelf);

            Assert.Equal("title", Text("AllActivityBoard(Clone)/selectButton_ (2)/Text"));
            p.Click("AllActivityBoard(Clone)/selectButton_ (2)");
            var first = p.Shown<FirstRechargeBoard>();
            p.Wait(() => Under(first, "cardName1_").GetComponent<Text>().text == "Card 1");   // ItemGroup 301's card
            Assert.Contains("kof game.paymentHandler.paymentForFirst", p.Log);
            p.Click("FirstRechargeBoard(Clone)/getBtn_");
            p.Shown<RechargeDiamondBoard>();
        }
    }

    [Fact]
    public void ThePrivoraActivitiesClaimTheSevenDaysAwardSignInBuyTheGrowthFundAndShowTheFirstPay()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, club => { club["level"] = 5L; club["diamond"] = 2000L; }))
        {
            p.Click("PRIVORABtnActivity");
            var days = p.Shown<PRIVORASevenDaysBoard>();
            Assert.Equal("领取", Text("day0/receiveButton_/Text"));
            p.Click("day0/receiveButton_");
            var got = p.Shown<PRIVORACommonConfirmBoard>();
            p.Wait(() => got.GetComponentsInChildren<Text>().Any(t => t.name == "count_" && t.text == "100"));
            Assert.Equal(new[] { 1 }, DFCGM.current.PRIVORAPlayerClub.sevenDayReward);
            p.Wait(() => Under(days, "contentTrans_/day0/receiveButton_/Text").GetComponent<Text>().text == "已领取");
            p.Click("PRIVORACommonConfirmBoard(Clone)/confirmButton_");
            p.Wait(() => days.gameObject.activeInHierarchy);

            p.Click("PRIVORAAllActivityBoard(Clone)/selectButton_ (1)");
            var sign = p.Shown<PRIVORASignBoard>();
            p.Wait(() => sign.GetComponentsInChildren<PRIVORASignItem>().Length >= 28);
            Tap(p, sign.GetComponentsInChildren<PRIVORASignItem>()[0].gameObject);
            p.Shown<PRIVORACommonConfirmBoard>();
            Assert.Contains(p.Log, l => l.EndsWith("taskDailyHandler.signClock"));
            Assert.Equal(1, DFCGM.current.PRIVORAPlayerClub.signCount);
            p.Click("PRIVORACommonConfirmBoard(Clone)/confirmButton_");
            p.Wait(() => sign.gameObject.activeInHierarchy);

            p.Click("PRIVORAAllActivityBoard(Clone)/selectButton_ (14)");
            var fund = p.Shown<PRIVORAGrowUpAwardBoard>();
            p.Wait(() => fund.GetComponentsInChildren<PRIVORAGrowUpAwardItem>().Length == 3);
            p.Click("PRIVORAGrowUpAwardBoard(Clone)/buyBtn_");
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            p.Wait(() => Object.FindObjectOfType<FloatMessage>() != null && Object.FindObjectOfType<FloatMessage>().message == "已成功购买成长基金");
            Assert.Equal(1000, DFCGM.current.PRIVORAPlayerClub.diamond);
            p.Wait(() => !Under(fund, "buyBtn_").activeSelf);

            Assert.Equal("title1", Text("PRIVORAAllActivityBoard(Clone)/selectButton_ (2)/Text"));
            p.Click("PRIVORAAllActivityBoard(Clone)/selectButton_ (2)");
            p.Shown<PRIVORAFirstRechargeBoard>();
            p.Wait(() => MenuPlayer.Find("PRIVORAFirstRechargeBoard(Clone)/content_/award0/name_") != null && Text("content_/award0/name_") == "name1");   // PRIVORAItemGroup 150003's item
            Assert.Contains("privora game.paymentHandler.paymentForFirst", p.Log);
            Assert.Equal("充值", Text("PRIVORAFirstRechargeBoard(Clone)/getBtn_/Text"));
            p.Click("PRIVORAFirstRechargeBoard(Clone)/getBtn_");
            p.Shown<PRIVORARechargeDiamondBoard>();
        }
    }

    // The PRIVORA seven days' guide (1010-1015, the club past the guides before it): the coach's words lead to the
    // activity board, whose first day is claimed; the guide's hand then points at the board's close, whose close
    // control ends step 1015 and shows the coach's words 1100, whose tap reports guide task 1100 to the stand-in.
    [Fact]
    public void ThePrivoraSevenDaysGuideEndsWithTheActivityBoardsCloseAndTheCoachsWords1100()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, club =>
        {
            foreach (JsonObject g in ((JsonArray)club["guideStates"]).Cast<JsonObject>().Where(g => (long)g["id"] >= 1010 && (long)g["id"] <= 1015 || (long)g["id"] == 1106))
                g["state"] = 0L;
        }))
        {
            p.Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");   // 1010
            p.Click("PRIVORAGuideClick1011(Clone)/handPosButton_");
            p.Shown<PRIVORASevenDaysBoard>();
            p.Click("day0/receiveButton_");
            p.Shown<PRIVORACommonConfirmBoard>();
            p.Click("PRIVORACommonConfirmBoard(Clone)/confirmButton_");
            p.Wait(() => Object.FindObjectOfType<PRIVORAGuideCommunitySpeak>()?.guideIds_.SequenceEqual(new[] { 1014 }) == true);
            p.Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
            p.Shown<PRIVORAGuideClick1015>();
            p.Click("PRIVORAAllActivityBoard(Clone)/closeButton");
            p.Wait(() => Object.FindObjectOfType<PRIVORAGuideCommunitySpeak>()?.guideIds_.SequenceEqual(new[] { 1100 }) == true);
            Assert.Null(Object.FindObjectOfType<PRIVORAAllActivityBoard>());
            Assert.True(DFCGM.current.PRIVORAPlayerClub.passGuide(1015));
            int reported = p.Requests("playerHandler.updateGuideTaskCompleted");
            p.Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
            p.Wait(() => p.Requests("playerHandler.updateGuideTaskCompleted") > reported);
        }
    }

    // The QQ hall button opens its reward board on its novice tab, which asks for its steps; its upgrade tab, tapped, is
    // the one marked and asks for its own.
    [Fact]
    public void ThePrivoraQQHallBoardSwitchesToTheTabTapped()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnQQHall");
            p.Shown<DFCQQGameRewardBoard>();
            p.Wait(() => p.Requests("game.paymentHandler.paymentForFirstQQ") == 1);
            p.Click("DFCQQGameRewardBoard(Clone)/upgradeButton_");
            p.Wait(() => p.Requests("game.paymentHandler.levelPaymentActivityQQ") == 1);
            Assert.NotNull(MenuPlayer.Find("upgradeButton_/buttonSelected_"));
            Assert.Null(MenuPlayer.Find("noviceButton_/buttonSelected_"));
        }
    }

    // The daily tasks: the stand-in's done task's award is claimed (its coins flown to the top bar's bars, its
    // board closed); the quiz (above club level 12) takes an answer and asks the next question.
    [Fact]
    public void TheKofTasksGiveADoneTasksAwardAndTheQuizItsNextQuestion()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, club => club["level"] = 13L))
        {
            p.Click("BtnTask");
            var tasks = p.Shown<TaskBoard>();
            p.Click("TaskBoard(Clone)/tabButtons_ (1)");
            p.Wait(() => MenuPlayer.Find("TaskDailyItem(Clone)/successButton_") != null && MenuPlayer.Find("AnswerDailyItem(Clone)/gotoBtn_") != null);
            Assert.Equal("TaskDaily 1", Text("TaskDailyItem(Clone)/titleText_"));
            p.Click("TaskDailyItem(Clone)/successButton_");
            p.Shown<TaskDailyItemConfirm>();
            Assert.Contains(p.Log, l => l.EndsWith("getTaskDailyRewardGroup"));
            Assert.Equal(3L, (long)((SimpleJson.JsonObject)((SimpleJson.JsonArray)p.Club(Stack.Kof)["taskDaily"])[0])["state"]);   // its award claimed
            string thrown = null;
            Application.LogCallback log = (c, st, t) => { if (t == LogType.Exception) thrown = c; };
            Application.logMessageReceived += log;
            p.Click("TaskDailyItemConfirm(Clone)/confirmButton_");

            p.Wait(() => tasks.gameObject.activeInHierarchy && Object.FindObjectOfType<TaskDailyItemConfirm>() == null);
            Application.logMessageReceived -= log;
            Assert.Null(thrown);
            Assert.Equal("0/10", Text("AnswerDailyItem(Clone)/text_"));
            p.Click("AnswerDailyItem(Clone)/gotoBtn_");
            p.Wait(() => MenuPlayer.Find("AnswerBoard(Clone)/numberText_") != null && Text("AnswerBoard(Clone)/numberText_") == "1");
            p.Click("AnswerItem(Clone)/item_");
            p.Wait(() => Text("AnswerBoard(Clone)/numberText_") == "2");
            Assert.Contains(p.Log, l => l.EndsWith("setAnswer"));
        }
    }

    [Fact]
    public void ThePrivoraTasksGiveADoneTasksAwardAndTheQuizItsNextQuestion()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnTask");
            var tasks = p.Shown<PRIVORATaskBoard>();
            p.Wait(() => MenuPlayer.Find("PRIVORATaskDailyItem(Clone)/successButton_") != null && MenuPlayer.Find("PRIVORAAnswerDailyItem(Clone)/gotoBtn_") != null);
            Assert.Equal("name1", Text("PRIVORATaskDailyItem(Clone)/titleText_"));
            p.Click("PRIVORATaskDailyItem(Clone)/successButton_");
            p.Shown<PRIVORACommonConfirmBoard>();
            Assert.Contains(p.Log, l => l.EndsWith("getTaskDailyRewardGroup"));
            p.Click("PRIVORACommonConfirmBoard(Clone)/confirmButton_");

            p.Wait(() => tasks.gameObject.activeInHierarchy);
            p.Click("PRIVORAAnswerDailyItem(Clone)/gotoBtn_");
            p.Wait(() => MenuPlayer.Find("PRIVORALanternRiddlesBoard(Clone)/numberText_") != null && Text("PRIVORALanternRiddlesBoard(Clone)/numberText_") == "1");
            p.Click("PRIVORAAnswerItem(Clone)/item_");
            p.Wait(() => Text("PRIVORALanternRiddlesBoard(Clone)/numberText_") == "2");
        }
    }

    // The PRIVORA task board's main tab lists the club's main tasks (the stand-in's one) in place of the daily ones.
    [Fact]
    public void ThePrivoraTaskBoardsMainTabListsTheMainTasks()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnTask");
            p.Shown<PRIVORATaskBoard>();
            p.Wait(() => MenuPlayer.Find("PRIVORATaskDailyItem(Clone)") != null);
            p.Click("tabs/PRIVORATaskMainTab");
            p.Wait(() => Object.FindObjectsOfType<PRIVORATaskMainItem>().Length == 1 && MenuPlayer.Find("PRIVORATaskDailyItem(Clone)") == null);
            Assert.Equal(1, p.Requests("game.taskMainHandler.getTaskMainList"));
            Assert.Equal("主线", Text("PRIVORATaskBoard(Clone)/title_"));
            // The daily tab, then at once the main tab again: the daily list's build (waiting on its quiz card) ends, so
            // it adds nothing to the main list.
            Input.SimulateClick(MenuPlayer.Find("tabs/PRIVORATaskDailyTab"));
            Input.SimulateClick(MenuPlayer.Find("tabs/PRIVORATaskMainTab"));
            p.Wait(() => p.Requests("game.taskDailyHandler.getAnswer") == 2 && !PRIVORAPomeloManager.current.busy);
            TestEngine.RunUntil(() => false, 10);
            Assert.Single(Object.FindObjectsOfType<PRIVORATaskMainItem>());
            Assert.Null(MenuPlayer.Find("PRIVORATaskDailyItem(Clone)"));
            Assert.Null(MenuPlayer.Find("PRIVORAAnswerDailyItem(Clone)"));
        }
    }

    // A gift code of the stand-in's, typed on the club card's (KOF) or settings' (PRIVORA) code board, gives its award.
    [Fact]
    public void TheKofCodeBoardRedeemsAGiftCode()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnClubInfo");
            p.Wait(() => MenuPlayer.Find("ClubInfoBoard(Clone)/redeemCode_") != null);
            p.Click("ClubInfoBoard(Clone)/redeemCode_");
            p.Shown<RedeemCodeBoard>();
            p.Type("RedeemCodeBoard(Clone)/codeText_", "WELCOME");
            p.Click("RedeemCodeBoard(Clone)/confirmButton_");
            var got = p.Shown<CommonConfirmBoard>();
            p.Wait(() => got.GetComponentsInChildren<Text>().Any(t => t.name == "rewardGroupCountText_" && t.text == "100"));
            Assert.Equal(10100, GM.current.playerClub.money);
        }
    }

    [Fact]
    public void ThePrivoraCodeBoardRedeemsAGiftCode()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnSet");
            p.Wait(() => MenuPlayer.Find("PRIVORASetBoard(Clone)/redeemCodeBtn_") != null);
            p.Click("PRIVORASetBoard(Clone)/redeemCodeBtn_");
            p.Shown<PRIVORARedeemCodeBoard>();
            p.Type("PRIVORARedeemCodeBoard(Clone)/codeText_", "WELCOME");
            p.Click("PRIVORARedeemCodeBoard(Clone)/confirmButton_");
            var got = p.Shown<PRIVORACommonConfirmBoard>();
            p.Wait(() => got.GetComponentsInChildren<Text>().Any(t => t.name == "count_" && t.text == "100"));
            Assert.Equal(10100, DFCGM.current.PRIVORAPlayerClub.money);
        }
    }
}
