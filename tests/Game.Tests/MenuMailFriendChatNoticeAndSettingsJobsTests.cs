using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The mail, friends, chat, notices and share, and settings jobs of each mode's main menu, tapped from the menu's
// own buttons against the game-server stand-in; and the opening calls that passed a message where show<T> takes
// the prefab's folder.
public class MenuMailFriendChatNoticeAndSettingsJobsTests
{
    static JsonObject J(params object[] kv) { return PomeloServer.Json(kv); }

    // What a text on screen shows (null: not on screen).
    static string Shown(string name)
    {
        GameObject o = MenuPlayer.Find(name);
        return o == null ? null : o.GetComponent<Text>().text;
    }

    // A system mail with 500 money attached, beside the stand-in's welcome mail.
    static JsonArray Mails()
    {
        return new JsonArray { J("id", 2L, "sendName", "系统", "title", "补偿", "content", "请收下", "state", 0L, "type", 0L,
            "accessory", new JsonArray { J("id", 1L, "type", 1L, "number", 500L) }) };
    }

    static JsonArray StoredMails(MenuPlayer p, Stack stack)
    {
        long account = (long)p.Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"];
        return (JsonArray)p.Server.Store.Club(account, stack)["mails"];
    }

    [Fact]
    public void KofMailListsTheMailsAndTakingOnesAttachmentPaysItIntoTheClub()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["mails"] = Mails()))
        {
            p.Click("BtnMail");
            p.Wait(() => Shown("SysMailItem(Clone)/titleText_") == "补偿");
            p.Click("mailItemButton_");
            p.Wait(() => Shown("SysMailItemConfirm(Clone)/sendContextText_") == "请收下");
            Assert.Equal("500", Shown("accessoryContentTrans_/SysMailItemConfirmAccessory(Clone)/count_"));

            p.Click("SysMailItemConfirm(Clone)/confirmButton_");
            p.Wait(() => Shown("GetContent_/SysMailItemConfirmAccessory(Clone)/count_") == "500");
            p.Wait(() => GM.current.playerClub.money == 10500);
            Assert.Empty(StoredMails(p, Stack.Kof));
        }
    }

    [Fact]
    public void PrivoraMailListsTheMailsAndTakingOnesAttachmentShowsWhatCameIn()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => c["mails"] = Mails()))
        {
            p.Click("PRIVORABtnMail");
            p.Wait(() => Shown("PRIVORASysMailItem(Clone)/titleText_") == "补偿");
            p.Click("mailItemButton_");
            p.Wait(() => Shown("PRIVORASysMailItemConfirm(Clone)/sendContextText_") == "请收下");

            p.Click("PRIVORASysMailItemConfirm(Clone)/confirmButton_");
            p.Shown<PRIVORACommonConfirmBoard>();
            p.Wait(() => DFCGM.current.PRIVORAPlayerClub.money == 10500);
            Assert.Empty(StoredMails(p, Stack.Privora));
        }
    }

    // The friend challenges' log: a row against a club with another badge (ClubTeamLogo 1001) shows that badge on the
    // opponent's side, on the row and on the result board that the row's button opens.
    [Fact]
    public void KofFriendChallengeLogShowsTheOpponentsBadge()
    {
        JsonArray logs = new JsonArray { J("ourClubName", "本地一队", "awayClubName", "远方球队", "ourClubBadgeId", 1L, "awayClubBadgeId", 1001L, "result", 1L) };
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["specifiedLogs"] = logs))
        {
            p.Click("BtnFriendChallengeInfo");
            p.Wait(() => Shown("FriendChallengeInfoItem(Clone)/opponentClubName_") == "远方球队");
            Assert.Equal("Common1", MenuPlayer.Find("FriendChallengeInfoItem(Clone)/ourBadgeImage_").GetComponent<Image>().sprite.name);
            Assert.Equal("Common1001", MenuPlayer.Find("FriendChallengeInfoItem(Clone)/opponentBadgeImage_").GetComponent<Image>().sprite.name);
            p.Click("FriendChallengeInfoItem(Clone)/resultInfoButton_");
            p.Shown<FriendMatchResultInfoBoard>();
            Assert.Equal("Common1001", MenuPlayer.Find("FriendMatchResultInfoBoard(Clone)/opponentBadgeImage_").GetComponent<Image>().sprite.name);
        }
    }

    // The other club of the store: a second account's (it logs in by its name and password), named, its guide done.
    static long OtherClub(MenuPlayer p, Stack stack)
    {
        long id = (long)p.Server.Store.NewAccount("name", "farside", "password", "secret1", "certified", true, "agreed", 1L)["id"];
        JsonObject club = p.Server.Store.Club(id, stack);
        club["name"] = "远方球队";
        club["guideStates"] = p.Club(stack)["guideStates"];
        p.Server.Store.SaveClub(id, stack);
        return id;
    }

    // The game started again, as the player closes and opens it, and logged in to the mode's main menu: as the
    // device's visitor (the player's club), or by the other account's name and password.
    static void LogIn(MenuPlayer p, CMServerType mode, bool other)
    {
        PRIVORAPomeloManager.current.DisconnectByManual();
        CMPomeloManager.current.ClearAllMessage();
        CCPomeloManager.current.ClearAllMessage();
        PRIVORAPomeloManager.current.ClearAllMessage();
        PlayerPrefs.DeleteKey("CMUserDiskData");
        EngineHost.LoadScene(0);
        p.Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.Logon && MenuPlayer.Find("FastButton_") != null);
        TestEngine.RunFrames(2);
        if (other)
        {
            p.Type("LoginBox/userNameText_", "farside");
            p.Type("LoginBox/passwordText_", "secret1");
        }
        p.Click(other ? "LoginBox/loginButton_" : "FastButton_");
        p.Wait(() => MenuPlayer.Find("LoginGameNoticeBoard(Clone)/confirmButton_") != null && !CMPomeloManager.current.busy);
        p.Click("LoginGameNoticeBoard(Clone)/confirmButton_");
        p.Click("enterGameButton_");
        int menu = (int)(mode == CMServerType.KOF ? CMSceneLevel.Community : CMSceneLevel.PRIVORACommunity);
        p.Wait(() => SceneManager.GetActiveScene().buildIndex == menu);
        TestEngine.RunUntil(() => false, 120);
    }

    // A club's friends or applications as the stand-in keeps them (club ids).
    static long[] Kept(MenuPlayer p, long club, Stack stack, string list)
    {
        return p.Server.Store.Club(club, stack).TryGetValue(list, out object l) ? ((JsonArray)l).Select(x => (long)x).ToArray() : new long[0];
    }

    // The menu's friend button opens the friend board (x: the mode's prefix), once its friends have come.
    static void OpenFriends(MenuPlayer p, string x)
    {
        p.Click(x + "BtnFriend");
        Component board = x == "" ? (Component)p.Shown<FriendBoard>() : p.Shown<PRIVORAFriendBoard>();
        p.Wait(() => ScreensSetup.Field<object>(board, "getFriendsWrapper_") != null);
    }

    // The add (a row's or a card's) asks the other club, which keeps the player's club's application; the other club,
    // logged in, sees it on its friend board's applications and answers it (agree or refuse).
    static void AskedAndAnswered(MenuPlayer p, CMServerType mode, Stack stack, long other, string add, string answer)
    {
        string x = mode == CMServerType.KOF ? "" : "PRIVORA";
        long own = (long)p.Club(stack)["id"];
        p.Click(add);
        p.Wait(() => Kept(p, other, stack, "friendApplyIds").Contains(own));
        LogIn(p, mode, true);
        OpenFriends(p, x);
        p.Click("applyFriendButton_");
        p.Wait(() => Shown(x + "FriendApplyItem(Clone)/nameText_") == "本地一队");
        p.Click(x + "FriendApplyItem(Clone)/" + answer);
        p.Wait(() => MenuPlayer.Find(x + "FriendApplyItem(Clone)") == null);
    }

    // The player's club finds the other club of the store by name (the recommended clubs list it) and asks it; the
    // other club, logged in after, sees the application and agrees, and its friend board lists the player's club; then
    // the player's club is logged in again. Returns the other club's id.
    internal static long Befriended(MenuPlayer p, CMServerType mode)
    {
        string x = mode == CMServerType.KOF ? "" : "PRIVORA";
        Stack stack = mode == CMServerType.KOF ? Stack.Kof : Stack.Privora;
        long other = OtherClub(p, stack);
        OpenFriends(p, x);
        p.Click("addFriendButton_");
        p.Wait(() => Shown(x + "FriendRecommendItem(Clone)/nameText_") == "远方球队");
        p.Type("searchInput_", "远方球队");
        p.Click("serachButton_");
        p.Wait(() => p.Requests("game.friendHandler.searchFriend") == 1 && Shown(x + "FriendRecommendItem(Clone)/nameText_") == "远方球队");
        AskedAndAnswered(p, mode, stack, other, x + "FriendRecommendItem(Clone)/addButton_", "agreeButton_");
        p.Click("myFriendButton_");
        p.Wait(() => Shown(x + "FriendItem(Clone)/nameText_") == "本地一队");
        Assert.Empty(Kept(p, other, stack, "friendApplyIds"));
        LogIn(p, mode, false);
        return other;
    }

    // Two clubs of the store made friends (above): the player's friend board lists the other (KOF: a mail from its row
    // shows on the other's mail board); its removal ends it on both sides, and the other is recommended again; asked
    // again (KOF: from its card), the other club (logged in) refuses.
    static void FriendsAgreedAreRemovedAndRefused(CMServerType mode)
    {
        using (var p = new MenuPlayer(mode))
        {
            string x = mode == CMServerType.KOF ? "" : "PRIVORA";
            Stack stack = mode == CMServerType.KOF ? Stack.Kof : Stack.Privora;
            long other = Befriended(p, mode), own = (long)p.Club(stack)["id"];
            if (x == "")
            {
                // KOF: the friend row's mail reaches the other club, whose board lists it (its sender a friend).
                OpenFriends(p, x);
                p.Click("FriendItem(Clone)/buttonMail_");
                p.Type("SysSendMailItem(Clone)/msg_", "明天见");
                p.Click("SysSendMailItem(Clone)/sendBtn_");
                p.Wait(() => MenuPlayer.Find("SysSendMailItem(Clone)") == null);
                LogIn(p, mode, true);
                p.Click("BtnMail");
                p.Wait(() => RowShows<SysMailItem>("明天见"));
                LogIn(p, mode, false);
            }
            OpenFriends(p, x);
            p.Wait(() => Shown(x + "FriendItem(Clone)/nameText_") == "远方球队");
            Assert.Equal(new[] { own }, Kept(p, other, stack, "friendIds"));
            p.Click(x + "FriendItem(Clone)/buttonDel_");
            p.Click(x + "ConfirmBoard(Clone)/button_");
            p.Wait(() => p.Requests("game.friendHandler.removeFriend") == 1);
            Assert.Empty(Kept(p, own, stack, "friendIds"));
            Assert.Empty(Kept(p, other, stack, "friendIds"));
            int lists = p.Requests("game.friendHandler.getFriends");
            p.Click("myFriendButton_");   // the friends again (the KOF card reads the club's last list)
            p.Wait(() => p.Requests("game.friendHandler.getFriends") > lists);
            TestEngine.RunUntil(() => false, 10);
            Assert.Null(MenuPlayer.Find(x + "FriendItem(Clone)"));
            p.Click("addFriendButton_");
            p.Wait(() => Shown(x + "FriendRecommendItem(Clone)/nameText_") == "远方球队");
            if (x == "")
            {
                // KOF: the recommended club's card shows its add (isFriend not 0), which asks it.
                p.Click("FriendRecommendItem(Clone)/infoButton_");
                p.Wait(() => p.Requests("game.friendHandler.isFriend") == 1);
                TestEngine.RunUntil(() => false, 10);
            }
            AskedAndAnswered(p, mode, stack, other, x == "" ? "ShareBoard(Clone)/addFriendButton_" : x + "FriendRecommendItem(Clone)/addButton_", "rejectButton_");
            Assert.Empty(Kept(p, other, stack, "friendApplyIds"));
            Assert.Empty(Kept(p, other, stack, "friendIds"));
        }
    }

    [Fact]
    public void KofFriendsAskedAreAgreedOnBothSidesThenRemovedAndRefused() { FriendsAgreedAreRemovedAndRefused(CMServerType.KOF); }

    [Fact]
    public void PrivoraFriendsAskedAreAgreedOnBothSidesThenRemovedAndRefused() { FriendsAgreedAreRemovedAndRefused(CMServerType.PRIVORA); }

    // A PRIVORA friend's card opens from its friend row; once the friend (logged in) hides it on its own card, the row
    // says it is not open.
    [Fact]
    public void PrivoraFriendsCardOpensFromItsRowUntilTheFriendHidesIt()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            Befriended(p, CMServerType.PRIVORA);
            OpenFriends(p, "PRIVORA");
            p.Click("PRIVORAFriendItem(Clone)/buttonInfo_");
            p.Wait(() => Shown("PRIVORAShareBoard(Clone)/name_") == "远方球队");
            LogIn(p, CMServerType.PRIVORA, true);
            p.Click("PRIVORABtnClubInfo");
            p.Wait(() => Shown("PRIVORAShareBoard(Clone)/name_") == "远方球队");
            p.Click("PRIVORAShareBoard(Clone)/showInfoButton_");
            p.Wait(() => p.Requests("game.playerHandler.setVisitingCardFalg") == 1);
            LogIn(p, CMServerType.PRIVORA, false);
            OpenFriends(p, "PRIVORA");
            p.Click("PRIVORAFriendItem(Clone)/buttonInfo_");
            p.Wait(() => Object.FindObjectOfType<FloatMessage>()?.message == "对方未开启名片");
            Assert.Null(MenuPlayer.Find("PRIVORAShareBoard(Clone)"));
        }
    }

    // PRIVORA: a friend's row offers the diamond gift board, which lists a package (a PRIVORARecharge row of type 4);
    // tapped, it starts a payment, which the stand-in leaves unpaid.
    [Fact]
    public void PrivoraFriendsDiamondGiftListsAPackageWhosePaymentStaysUnpaid()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            Befriended(p, CMServerType.PRIVORA);
            OpenFriends(p, "PRIVORA");
            p.Wait(() => Shown("PRIVORAFriendItem(Clone)/nameText_") == "远方球队");
            p.Click("PRIVORAFriendItem(Clone)/buttonPresent_");
            p.Wait(() => Shown("PRIVORAGiveDiamondBoard(Clone)/boardRecharge_/pack5/subTitle_") == "memo19");
            p.Click("PRIVORAGiveDiamondBoard(Clone)/boardRecharge_/pack5/itemButton_");
            p.Wait(() => Object.FindObjectOfType<FloatMessage>()?.message == "付费失败!");
            Assert.Equal(new[] { "getCanPayFlag", "getTransIdForSteam", "getTransState" }, p.PaymentSteps());
            Assert.Equal(200, DFCGM.current.PRIVORAPlayerClub.diamond);
        }
    }

    // Whether a text under a row of this type shows the words.
    static bool RowShows<T>(string words) where T : Component
    {
        return Object.FindObjectsOfType<T>().Any(r => r.GetComponentsInChildren<Text>().Any(t => t.text.Contains(words)));
    }

    // The world chat: the player's line goes to the stand-in, signed with the club as the chat rows read it, and
    // shows in the world channel beside what another club said before (the history the stand-in keeps); the big panel
    // hides again (the chat closed, as the league page's guide waits for).
    [Fact]
    public void KofWorldChatSendsThePlayersLineSignedWithItsClubAndShowsItBesideTheKeptLines()
    {
        JsonObject other = J("id", 77L, "name", "远方球队", "message", "欢迎新人", "expand", "77=远方球队=1=25=5=0=3======");
        using (var p = new MenuPlayer(CMServerType.KOF, c => c["chatInfo"] = new JsonArray { other }))
        {
            p.Click("ChatPanelSwitch/showBigChatPanelButton_");
            p.Type("bigChatPanel_/inputFieldText_", "大家好");
            p.Click("bigChatPanel_/sendButton_");
            p.Wait(() => RowShows<WorldChatSentenceSelf>("大家好") && p.Requests("game.chatHandler.sendWorldChatInfo") == 1);
            string thrown = null;
            Application.LogCallback log = (c, st, t) => { if (t == LogType.Exception) thrown = c; };
            Application.logMessageReceived += log;
            p.Click("ChatPanelSwitch/hideBigChatPanelButton_");
            p.Wait(() => RowShows<WorldChatSentenceSmall>("大家好") && RowShows<WorldChatSentenceSmall>("欢迎新人"));
            Application.logMessageReceived -= log;
            Assert.Null(thrown);
            Assert.False(GM.current.playerClub.isOpenChat);   // the hide ran to its end: the league page's guide shows again
            JsonObject sent = ((JsonArray)p.Server.Store.Lists["chatInfo"]).Cast<JsonObject>().Last();
            Assert.Equal("大家好", sent["message"]);
            Assert.StartsWith(GM.current.playerClub.id + "=本地一队=", (string)sent["expand"]);
        }
    }

    // A club banned from talking from the last day of last year to the first day of next year: the world channel says
    // so, to the ban's end, and offers no send.
    [Fact]
    public void KofWorldChatOfAClubBannedOverTheNewYearShowsTheBanAndNoSend()
    {
        int year = System.DateTime.Now.Year;
        using (var p = new MenuPlayer(CMServerType.KOF, c => { c["prohibitTalkStartTime"] = (year - 1) + "-12-31 00:00:00"; c["prohibitTalkEndTime"] = (year + 1) + "-01-01 00:00:00"; }))
        {
            p.Click("ChatPanelSwitch/showBigChatPanelButton_");
            p.Wait(() => Object.FindObjectOfType<BigChatBoard>() != null);
            TestEngine.RunUntil(() => false, 30);   // the board's first channel set up
            Assert.Equal("你已被禁言至" + (year + 1) + "-1-1 00:00:00", ScreensSetup.Field<Text>(Object.FindObjectOfType<BigChatBoard>(), "showTip_").text);
            Assert.Null(MenuPlayer.Find("bigChatPanel_/sendButton_"));
        }
    }

    // The PRIVORA world chat (from level 20): the line goes to the stand-in, which pushes it to the clubs signed in,
    // and the big panel shows it as the player's own.
    [Fact]
    public void PrivoraWorldChatSendsTheLineAndShowsItWhenTheStandInPushesItBack()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => c["level"] = 20L))
        {
            p.Click("btnShowBigChat_");
            p.Type("bigChatPanel_/inputFieldText_", "大家好");
            p.Click("bigChatPanel_/buttonSend_");
            p.Wait(() => Shown("PRIVORAChatBigSentenceSelf/chatTextPart_/message_") != null);
            Assert.Contains("大家好", Shown("PRIVORAChatBigSentenceSelf/chatTextPart_/message_"));
            Assert.Contains("本地一队", Shown("PRIVORAChatBigSentenceSelf/chatClubPart_/clubName_"));
            Assert.Equal(1, p.Requests("game.chatHandler.sendChatInfo"));
        }
    }

    // A guild's red packet that another club sent, as the stand-in keeps it for the club: 100 diamonds in 5 packets.
    static JsonArray RedPacks()
    {
        return new JsonArray { J("id", 9L, "state", 0L, "clubState", 0L, "sendClubId", 77L, "sendClubName", "远方球队", "content", "恭喜发财",
            "type", 1L, "badgeId", 1L, "borderId", 25L, "vipLevel", 0L, "worldRank", 3L, "societyPrivilegeId", 1L, "totalDiamond", 100L, "packetNumber", 5L) };
    }

    // The chat's red packet button (there is one to open) opens the guild channel with the packet; opening it, the
    // club's share comes from the stand-in and shows.
    [Fact]
    public void KofGuildRedPacketOpensFromTheChatAndShowsTheClubsShare()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => { c["societyId"] = 5L; c["societyPrivilegeId"] = 3L; c["redPacks"] = RedPacks(); }))
        {
            p.Wait(() => MenuPlayer.Find("Part_RedPacket/BtnRedPack_") != null);
            p.Click("Part_RedPacket/BtnRedPack_");
            p.Wait(() => Shown("UnionChatSentence(Clone)/BillboardShow_/billboardText_") == "恭喜发财");
            p.Wait(() => !ScreensSetup.Field<bool>(Object.FindObjectOfType<BigChatBoard>(), "busy"));   // the rows are laid out
            p.Type("bigChatPanel_/inputFieldText_", "收到");
            p.Click("bigChatPanel_/sendButton_");
            p.Wait(() => RowShows<UnionChatSentenceSelf>("收到") && p.Requests("game.chatHandler.sendSocietyChatInfo") == 1);
            Assert.Null(MenuPlayer.Find("UnionChatSentenceSelf(Clone)/RedPacketPanel_"));   // a plain line: its row loaded to its end
            p.Wait(() => !ScreensSetup.Field<bool>(Object.FindObjectOfType<BigChatBoard>(), "busy"));
            p.Click("UnionChatSentence(Clone)/OpenButton_");
            p.Wait(() => Shown("RedPacketReciveBoard(Clone)/Diamond_") == "20");
            Assert.Equal(220, GM.current.playerClub.diamond);
        }
    }

    [Fact]
    public void PrivoraGuildRedPacketOpensInTheGuildChannelAndShowsTheClubsShare()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => { c["societyId"] = 5L; c["redPacks"] = RedPacks(); }))
        {
            p.Click("btnShowBigChat_");
            p.Click("bigChatPanel_/ToggleUnion");
            p.Wait(() => Shown("chatRedPacketPart_/BillboardShow_/billboardText_") == "恭喜发财");
            p.Type("bigChatPanel_/inputFieldText_", "收到");
            p.Click("bigChatPanel_/buttonSend_");
            p.Wait(() => RowShows<PRIVORAChatBigSentence>("收到") && p.Requests("game.chatHandler.sendChatInfo") == 1);
            Assert.Equal((long)PRIVORAChatChannel.Union, ((JsonObject)((JsonArray)p.Server.Store.Lists["worldChatDatas"]).Last())["chatChannel"]);
            p.Click("chatRedPacketPart_/OpenButton_");
            p.Wait(() => Shown("PRIVORARedPacketReciveBoard(Clone)/diamond_") == "20");
            Assert.Equal(220, DFCGM.current.PRIVORAPlayerClub.diamond);
        }
    }

    // A guild match result posted to the world chat shows each side's own name: the club's guild, then the opponent.
    [Fact]
    public void PrivoraGuildMatchResultInTheChatShowsTheOpponentsName()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, c => c["level"] = 20L))
        {
            p.Click("btnShowBigChat_");
            DFCGM.current.chatManager.SendChatInfo("", PRIVORAChatChannel.World, PRIVORAChatType.SocietyMatch, 0, null, null,
                new PRIVORAChatSocietyMatchMsg { societyName = "本会", societyNameVs = "对手会", societyScore = 3, societyScoreVs = 1, supportClubId = 1, supportClubIdVs = 1 });
            PRIVORAChatBigSocletyMatchPart part = null;
            p.Wait(() => (part = Object.FindObjectsOfType<PRIVORAChatBigSocletyMatchPart>().FirstOrDefault(m => ScreensSetup.Field<Text>(m, "name_").text == "本会")) != null);
            Assert.Equal("对手会", ScreensSetup.Field<Text>(part, "nameVs_").text);
        }
    }

    // Sound effects switched off in the settings that the club info opens stay off when they open again (saved for
    // the account); switched on again at the end.
    [Fact]
    public void KofSoundEffectsSwitchedOffInTheClubInfoSettingsAreKept()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnClubInfo");
            p.Wait(() => MenuPlayer.Find("qualitySetttingButtonNoAlliance_") != null);
            p.Click("qualitySetttingButtonNoAlliance_");
            p.Shown<QualitySet>();
            p.Click("QualitySet(Clone)/effectClose_");
            Assert.False(CMM.current.soundEffect.enabled);
            p.Click("QualitySet(Clone)/close_");   // back to the club info
            p.Wait(() => MenuPlayer.Find("qualitySetttingButtonNoAlliance_") != null);
            p.Click("qualitySetttingButtonNoAlliance_");
            p.Wait(() => MenuPlayer.Find("QualitySet(Clone)/effectTegClose") != null);
            Assert.Null(MenuPlayer.Find("QualitySet(Clone)/effectTegOpen"));
            p.Click("QualitySet(Clone)/effectOpen_");
            Assert.True(CMM.current.soundEffect.enabled);
        }
    }

    // The walk-out switched off in the settings that the club info opens takes at once and is kept for the account
    // (saved on closing the board: its switch is off when the board opens again); switched on again at the end.
    [Fact]
    public void KofWalkOutSwitchedOffInTheClubInfoSettingsTakesAndIsKept()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnClubInfo");
            p.Wait(() => MenuPlayer.Find("qualitySetttingButtonNoAlliance_") != null);
            p.Click("qualitySetttingButtonNoAlliance_");
            p.Shown<QualitySet>();
            p.Click("uiData/controllers (1)/off");   // the walk-out's switch
            Assert.False(GM.current.showAppearence);
            p.Click("QualitySet(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("BtnClubInfo") != null && Object.FindObjectOfType<QualitySet>() == null);
            p.Click("BtnClubInfo");
            p.Wait(() => MenuPlayer.Find("qualitySetttingButtonNoAlliance_") != null);
            p.Click("qualitySetttingButtonNoAlliance_");
            p.Shown<QualitySet>();
            Assert.True(MenuPlayer.Find("uiData/controllers (1)/off").GetComponent<Toggle>().isOn);
            Assert.False(MenuPlayer.Find("uiData/controllers (1)/on").GetComponent<Toggle>().isOn);
            p.Click("uiData/controllers (1)/on");
            Assert.True(GM.current.showAppearence);
            p.Click("QualitySet(Clone)/closeButton");
        }
    }

    // The music switched off on the settings board stays off when the board opens again (saved on closing it);
    // switched on again at the end. The resolution and quit buttons, shown once the stand-in has answered: the
    // resolution set windowed closes its board, and quitting asks first, then quits.
    [Fact]
    public void PrivoraSettingsKeepTheMusicSetTheResolutionAndQuit()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnSet");
            p.Wait(() => MenuPlayer.Find("controllers (6)/toggle_") != null && p.Requests("game.settingHandler.redeemCodeOpenState") == 1);
            Assert.True(MenuPlayer.Find("controllers (6)/toggle_").GetComponent<Toggle>().isOn);
            p.Click("controllers (6)/toggle_");
            Assert.False(CMM.current.backgroudMusic.enabled);
            p.Click("PRIVORASetBoard(Clone)/closeBtn_");
            p.Wait(() => Object.FindObjectOfType<PRIVORASetBoard>() == null && MenuPlayer.Find("PRIVORABtnSet") != null);
            p.Click("PRIVORABtnSet");
            p.Wait(() => MenuPlayer.Find("controllers (6)/toggle_") != null);
            Assert.False(MenuPlayer.Find("controllers (6)/toggle_").GetComponent<Toggle>().isOn);
            p.Click("controllers (6)/toggle_");
            Assert.True(CMM.current.backgroudMusic.enabled);

            p.Wait(() => MenuPlayer.Find("PRIVORASetBoard(Clone)/resolutionButton_") != null);
            Screen.fullScreen = true;   // the player's window, full screen
            p.Click("PRIVORASetBoard(Clone)/resolutionButton_");
            p.Click("PRIVORASetResolutionBoard(Clone)/confirmButton_");   // windowed, as the board offers first
            Assert.Null(Object.FindObjectOfType<PRIVORASetResolutionBoard>());
            Assert.False(Screen.fullScreen);
            p.Wait(() => MenuPlayer.Find("PRIVORASetBoard(Clone)/exitButton_") != null);   // shown again once the board over it is gone
            p.Click("PRIVORASetBoard(Clone)/exitButton_");
            Assert.Equal("您确定要退出游戏么？", Shown("PRIVORAConfirmBoard(Clone)/text_"));
            p.Click("PRIVORAConfirmBoard(Clone)/button_");
            Assert.True(EngineHost.QuitRequested);
        }
    }

    // The league button of the KOF menu while the league settles (the stand-in's sign state 1) tells so on the one-button
    // notice: the message is the notice's text, the notice found in the folder of the boards.
    [Fact]
    public void TheLeagueButtonWhileTheLeagueSettlesShowsTheMessageOnTheNotice()
    {
        using (var p = new MenuPlayer(CMServerType.KOF, c => { c["level"] = 3L; c["nSign"] = 1L; }))
        {
            p.Click("LeagueMatchPage/startGameBtn_");
            p.Wait(() => Shown("ConfirmSingleBoard(Clone)/text_") != null);
            Assert.Equal("联赛正在结算", Shown("ConfirmSingleBoard(Clone)/text_"));
        }
    }

    // The club info's notices are those the stand-in keeps; closed, the club info opens the club's card (its share
    // button is one the card itself keeps hidden).
    [Fact]
    public void KofClubInfoShowsTheStandInsNoticesAndTheClubsCard()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Server.Store.Lists["notices"] = new JsonArray { J("title", "公告", "memo", "今晚维护") };
            p.Click("BtnClubInfo");
            p.Wait(() => MenuPlayer.Find("ClubInfoBoard(Clone)/notice_") != null);
            p.Click("ClubInfoBoard(Clone)/notice_");
            p.Wait(() => Shown("LoginNoticeItemMemo(Clone)/titleText_") == "今晚维护");
            p.Click("LoginNoticeBoard(Clone)/close_");
            p.Wait(() => MenuPlayer.Find("ClubInfoBoard(Clone)/sysSet_") != null);
            p.Click("ClubInfoBoard(Clone)/sysSet_");
            p.Wait(() => Shown("ShareBoard(Clone)/name_") == "本地一队");
            Assert.Equal(1, p.Requests("game.societyHandler.getSocietyClubInfoById"));
        }
    }

    // The club's lineup from its card: the eleven cards of its lineup, its captain (card 1) marked, his tip on a tap;
    // the lineup closes back to the card.
    [Fact]
    public void TheKofClubsCardShowsItsLineupWithItsCaptain()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnClubInfo");
            p.Click("ClubInfoBoard(Clone)/sysSet_");
            p.Wait(() => Shown("ShareBoard(Clone)/name_") == "本地一队");
            p.Click("ShareBoard(Clone)/lineupButton_");
            p.Shown<RankLineupBoard>();
            RankCardItem[] cards = Object.FindObjectsOfType<RankCardItem>();
            Assert.Equal(11, cards.Length);
            Assert.Equal(new[] { CCEntityFactory.create<Card>(1).name }, cards.Where(c => ScreensSetup.Field<Image>(c, "captain_").gameObject.activeSelf).Select(c => c.name));
            // A player's tip: the captain's name and his link (Fetter 1, with card 2), closed by its close control.
            p.Click("RankLineupBoard(Clone)/lineupArea_/Card 1/button_");
            p.Wait(() => Shown("LineupCardTip(Clone)/ballerName_") == "Card 1");
            Assert.Equal("Fetter 1", Shown("LineupCardTip(Clone)/fetterNames_ (0)"));
            Assert.Equal("Card 2", Shown("LineupCardTip(Clone)/fetters_ (0)/LineupCardFetterItem(Clone)/nameText_"));
            p.Click("LineupCardTip(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("LineupCardTip(Clone)") == null);
            p.Click("RankLineupBoard(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("RankLineupBoard(Clone)") == null && Shown("ShareBoard(Clone)/name_") == "本地一队");
        }
    }

    // Another club's card: the league board's opponent (the stand-in's) with its level and strength, his lineup's cards
    // (the stand-in's 1 and 12 to 21), shown on his lineup with a player's tip on a tap, and its honour room's four levels.
    [Fact]
    public void TheKofLeagueOpponentsCardShowsTheClubAndItsHonourRoom()
    {
        using (var p = new MenuPlayer(CMServerType.KOF))
        {
            p.Click("BtnLeagueCup");
            p.Wait(() => MenuPlayer.Find("LeagueMatchBoard(Clone)/teamBBtn_") != null);   // shown with the stand-in's league match
            p.Click("LeagueMatchBoard(Clone)/teamBBtn_");
            p.Wait(() => Shown("ShareBoard(Clone)/name_") == "本地对手");
            Assert.Equal("1", Shown("ShareBoard(Clone)/lv_"));
            Assert.Equal("100", Shown("ShareBoard(Clone)/abilityText_"));
            int[] lineup = { 1, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 };
            Assert.Equal(lineup, ScreensSetup.Field<Card[]>(Object.FindObjectOfType<ShareBoard>(), "cards_").Select(c => c.id).ToArray());
            p.Click("ShareBoard(Clone)/lineupButton_");
            p.Shown<RankLineupBoard>();
            Assert.Equal(lineup.Select(id => "Card " + id).OrderBy(n => n), Object.FindObjectsOfType<RankCardItem>().Select(c => c.name).OrderBy(n => n));
            p.Click("RankLineupBoard(Clone)/lineupArea_/Card 12/button_");
            p.Wait(() => Shown("LineupCardTip(Clone)/ballerName_") == "Card 12");
            p.Click("LineupCardTip(Clone)/closeButton");
            p.Click("RankLineupBoard(Clone)/closeButton");
            p.Wait(() => MenuPlayer.Find("RankLineupBoard(Clone)") == null && Shown("ShareBoard(Clone)/name_") == "本地对手");
            p.Click("ShareBoard(Clone)/cupsRoomButton_");
            p.Wait(() => Shown("HonorRoomBoard(Clone)/countText_") == "0");
            Assert.Equal(4, Object.FindObjectsOfType<HonorRoomItem>().Count(i => i.transform.Find("countText_").GetComponent<Text>().text == "0"));
        }
    }

    // The club's card is the one the stand-in sends for the club; hiding it from others is kept by the stand-in. The
    // settings' notices are those the stand-in's file server holds.
    [Fact]
    public void PrivoraClubCardShowsTheStandInsCardAndHidingItIsKept()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnClubInfo");
            p.Wait(() => Shown("PRIVORAShareBoard(Clone)/name_") == "本地一队" && Shown("PRIVORAShareBoard(Clone)/maxSeasonNumber_") == "qualifyingName1");
            p.Click("PRIVORAShareBoard(Clone)/showInfoButton_");
            p.Wait(() => p.Requests("game.playerHandler.setVisitingCardFalg") == 1);
            long account = (long)p.Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"];
            Assert.Equal(1L, p.Server.Store.Club(account, Stack.Privora)["visitCardFlag"]);

            p.Click("PRIVORAShareBoard(Clone)/closeButton_");
            p.Wait(() => MenuPlayer.Find("PRIVORABtnSet") != null);
            p.Click("PRIVORABtnSet");
            p.Wait(() => MenuPlayer.Find("PRIVORASetBoard(Clone)/noticeBtn_") != null);
            p.Click("PRIVORASetBoard(Clone)/noticeBtn_");
            p.Wait(() => Shown("PRIVORALoginNoticeItemMemo(Clone)/titleText_") != null);
            Assert.Contains("游戏服务器替身", Shown("PRIVORALoginNoticeItemMemo(Clone)/titleText_"));
        }
    }

    // The club's card shows its double-row record, as the stand-in sends it from the club's 2v2 record, once its
    // double-row switch is tapped.
    [Fact]
    public void PrivoraClubCardShowsItsDoubleRowRecord()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnClubInfo");
            p.Wait(() => Shown("PRIVORAShareBoard(Clone)/maxSeason_") == "单人排位最高段位");
            p.Click("PRIVORAShareBoard(Clone)/doubleButton_");
            p.Wait(() => Shown("PRIVORAShareBoard(Clone)/maxSeason_") == "双人排位最高段位");
            Assert.Equal("qualifyingName1", Shown("PRIVORAShareBoard(Clone)/maxSeasonNumber_"));   // PRIVORATeamMatchScore 1
            Assert.Equal("0", Shown("PRIVORAShareBoard(Clone)/totalNumber_"));
        }
    }
}
