using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// A new user from the start (scene 0) against the game-server stand-in (in-process, free ports, a data folder of
// its own), the served open state sending the first start to a mode: the player taps the screens' own buttons and
// types into their fields through the engine's input, as named on screen, signs up and logs in, creates the club
// through the mode's new-player guide and reaches the mode's main menu.
public sealed class NewUserTests : IDisposable
{
    readonly TestStage stage_ = new TestStage();
    readonly string data_ = Path.Combine(Path.GetTempPath(), "newuser-" + Environment.ProcessId + "-" + Guid.NewGuid().ToString("N"));
    readonly ConcurrentQueue<string> log_ = new ConcurrentQueue<string>();
    static readonly ConcurrentQueue<string> errors_ = new ConcurrentQueue<string>();
    readonly StandIn server_;

    static NewUserTests()
    {
        Application.logMessageReceivedThreaded += (c, st, t) => { if (t == LogType.Exception) errors_.Enqueue(c + "\n" + st); };
    }

    public NewUserTests()
    {
        CMPomeloManager.current.ClearAllMessage();
        CCPomeloManager.current.ClearAllMessage();
        PRIVORAPomeloManager.current.ClearAllMessage();
        server_ = new StandIn(data_) { Log = log_.Enqueue };
        BootCdn.PointGameConfigAt(server_.Cdn.Port, "windows");
    }

    public void Dispose()
    {
        TestEngine.ClearStage();
        PRIVORAPomeloManager.current.DisconnectByManual();
        TestEngine.RunUntil(() => false, 30);   // connections to the stand-in report their end
        CMPomeloManager.current.ClearAllMessage();
        CCPomeloManager.current.ClearAllMessage();
        PRIVORAPomeloManager.current.ClearAllMessage();
        server_.Dispose();
        BootCdn.RestoreShippedConfig();
        stage_.Dispose();
        Directory.Delete(data_, true);
    }

    // A first start on this machine (no login saved), which the served open state sends to the mode.
    void Boot(CMServerType mode)
    {
        server_.Cdn.SendFirstStartTo("windows", mode);
        PlayerPrefs.DeleteKey("CMUserDiskData");
        EngineHost.LoadScene(0);
        Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.Logon && Find("LoginBox/registerButton_") != null);
        TestEngine.RunFrames(2);   // the login box's Start wires its buttons
    }

    void Wait(Func<bool> condition, int maxFrames = 5000)
    {
        if (!TestEngine.RunUntilAnswered(condition, maxFrames))
            throw new Xunit.Sdk.XunitException("timed out; stand-in log:\n" + string.Join("\n", log_.TakeLast(15)) + "\ngame exceptions:\n" + string.Join("\n", errors_.TakeLast(3)));
    }

    static GameObject Find(string name) { return Start.Player.Find(name); }

    static string Shown(string name)
    {
        GameObject text = Find(name);
        return text == null ? null : text.GetComponent<Text>().text;
    }

    // The player taps it once it is on screen; the tap lands at the start of the next frame.
    void Click(string name)
    {
        GameObject target = null;
        Wait(() => (target = Find(name)) != null);
        Input.SimulateClick(target);
        TestEngine.RunUntil(() => false, 2);
    }

    void Type(string name, string text)
    {
        GameObject target = null;
        Wait(() => (target = Find(name)) != null);
        Input.SimulateTyping(target, text);
        TestEngine.RunUntil(() => false, 2);
    }

    // The real name that a new account's login asks for (the identity board opened over the login).
    void Certify()
    {
        Type("PRIVORAIdentityBindingBoard(Clone)/idText_", "110101199001011234");
        Type("PRIVORAIdentityBindingBoard(Clone)/nameText_", "张三");
        Click("PRIVORAIdentityBindingBoard(Clone)/btnBind_");
        Wait(() => CMM.current.realNameCertify && Find("PRIVORAIdentityBindingBoard(Clone)") == null);
    }

    // Signs up through the login box's register button, logs in with that account and taps the enter button
    // (clubSetUp, if given, first sets the account's PRIVORA club at the stand-in).
    void RegisterAndEnter(string account, Action<JsonObject> clubSetUp = null)
    {
        Click("LoginBox/registerButton_");
        Type("AccountRegisterBoard(Clone)/account_", account);
        Type("AccountRegisterBoard(Clone)/inputPassWord_", "secret01");
        Type("AccountRegisterBoard(Clone)/inputPassWordAgain_", "secret01");
        Click("AccountRegisterBoard(Clone)/btnRegister_");
        Wait(() => Shown("FloatMessage(Clone)/message_") == "注册成功！");
        Certify();
        Wait(() => Shown("LoginBox/userNameText_/Text") == account);   // the register board filled the login box
        Click("LoginBox/loginButton_");
        Click("LoginGameNoticeBoard(Clone)/confirmButton_");
        if (clubSetUp != null)
        {
            long id = (long)server_.Store.Account("name", account)["id"];
            clubSetUp(server_.Store.Club(id, Stack.Privora));
            server_.Store.SaveClub(id, Stack.Privora);
        }
        Click("LoginBoard/enterGameButton_");
    }

    void Says(string words) { Wait(() => Shown("PRIVORAGuideCommunitySpeak(Clone)/context_") == words); }

    // Registered through the login box's register button and logged in with that account, the new user enters
    // the PRIVORA mode; its guide names the club, gives it a badge and a cloth, and after the coach's words on
    // the main menu sends the player to the coach, whose board opens.
    [Fact]
    public void ANewUserRegistersAndCreatesAPrivoraClubThroughTheGuideToTheMainMenu()
    {
        Boot(CMServerType.PRIVORA);
        RegisterAndEnter("newuser01");

        Wait(() => !string.IsNullOrEmpty(Shown("PRIVORAGuideNameBoard(Clone)/clubNameText_/Text")));   // a free name offered
        Type("PRIVORAGuideNameBoard(Clone)/clubNameText_", "新手一队");
        Click("PRIVORAGuideNameBoard(Clone)/changeClubNameButton_");
        Click("PRIVORAGuideClubBadgeBoard(Clone)/handPosButton_");
        Click("PRIVORAGuideClubClothBoard(Clone)/confirmButton_");
        Wait(() => Find("PRIVORAGuideCommunitySpeak(Clone)") != null);
        for (int words = 0; words < 4; words++)
        {
            string said = Shown("PRIVORAGuideCommunitySpeak(Clone)/context_");
            Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
            Wait(() => Shown("PRIVORAGuideCommunitySpeak(Clone)/context_") != said);
        }
        Wait(() => Find("Menu/PRIVORABtnCoach") != null);   // the menu is back behind the guide's hand
        Assert.Equal("新手一队", Shown("Menu/PRIVORAClubInfo/name_"));
        Click("PRIVORAGuideClickCoachBtn(Clone)/handPosButton_");
        Wait(() => UnityEngine.Object.FindObjectOfType<PRIVORACoachBoard>() != null);

        Assert.Equal((int)CMSceneLevel.PRIVORACommunity, SceneManager.GetActiveScene().buildIndex);
        JsonObject account = server_.Store.Account("name", "newuser01");
        Assert.Equal(account["cuid"], CMM.current.getCuid());
        JsonObject club = server_.Store.Club((long)account["id"], Stack.Privora);
        Assert.Equal("新手一队", club["name"]);
        Assert.Equal(2L, club["badgeId"]);
        Assert.Equal(1L, club["clothId"]);
        Assert.All(new[] { 1, 10, 20, 100, 200 }, g => Assert.True(DFCGM.current.PRIVORAPlayerClub.passGuide(g), "guide " + g));
    }

    // A new PRIVORA club that left after its first lessons (named, its badge and cloth chosen, the coach's words
    // heard; the settings lesson 1400-1402 done) comes back: the guide's hand leads to the coach, where a head coach
    // and an assistant are named (the stand-in's answer to the head coach's step tells the client that step 200,
    // closed on its side only, is not done, so the assistant's step sends it with 203-207), back to the menu and
    // through the qualifying button into the guide's novice room: its shop sells the guide's card, a card's tip
    // (from the lineup's sell list) tells of the room's countdown, at whose end the novice match starts.
    [Fact]
    public void ANewPrivoraClubNamesItsCoachesAndPlaysTheGuidesNoviceMatch()
    {
        Boot(CMServerType.PRIVORA);
        RegisterAndEnter("newuser03", club =>
        {
            club["name"] = "新手三队";
            var guides = (JsonArray)club["guideStates"];
            foreach (long id in new long[] { 1, 10, 20, 100, 101, 102, 103, 1400, 1401, 1402 })
            {
                JsonObject g = guides.Cast<JsonObject>().FirstOrDefault(x => (long)x["id"] == id);
                if (g == null) guides.Add(g = new JsonObject { ["id"] = id });
                g["state"] = 1L;
            }
        });
        Wait(() => log_.Any(l => l.EndsWith("game.rankHandler.getSocietyRankList")));   // the menu's entry has loaded

        Click("PRIVORAGuideClickCoachBtn(Clone)/handPosButton_");
        Says("guide 201 {0}");
        Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
        Click("warpContent/content/00/btnChiefCoach_");
        Says("guide 203 {0}");
        Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
        Says("guide 204 {0}");
        Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
        Wait(() => Find("PRIVORAGuideClickAssistantCoach(Clone)") != null);
        // The head coach is set (the card takes no other tap before): its message shows.
        Wait(() => UnityEngine.Object.FindObjectOfType<FloatMessage>()?.message?.StartsWith("主教练设置成功") == true);
        Click("warpContent/content/00/btnAssistant_");
        Says("guide 206 {0}");
        Wait(() => Find("PRIVORAGuideClickAssistantCoach(Clone)") == null);   // the assistant's hint closed: 205 passed
        Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
        Click("PRIVORACoachBoard(Clone)/closeButton");
        Says("guide 300 {0}");
        Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
        Click("Menu/PRIVORABtnQualify");
        Click("PRIVORAAllMatchBoard(Clone)/qualifyBtn");
        Click("PRIVORAQualifyBoard(Clone)/rankBtn");
        Wait(() => Shown("PRIVORAQualifyLoadingBoard(Clone)/rank/1/nameTxt") == "npc1");
        Says("guide 303 {0}");
        Assert.Equal(PRIVORAGameMatchType.Novice, DFCGM.current.PRIVORAPlayerClub.matchType);
        Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
        Click("PRIVORABuyCardItem(Clone)/buyBtn_");
        Says("guide 400 {0}");
        Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
        Click("sellBtn");
        Click("PRIVORASellCardItem(Clone)/cardBtn_");
        Says("guide 504 {0}");
        Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
        Says("guide 505 {0}");
        Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
        Wait(() => DFCGM.current.PRIVORAPlayerClub.passGuide(505));
        // The tip shows the card's four item slots (three armors and a skill book), empty on the guide's card.
        string slot = "PRIVORALineupCardTip(Clone)/privoRaLineupCardTipItems (";
        Assert.Equal(4, Enumerable.Range(0, 4).Count(i => Find(slot + i + ")/notHaveObject_") != null && Find(slot + i + ")/haveObject_") == null));
        Click("PRIVORALineupCardTip(Clone)/closeBtn_");
        Says("guide 506 {0}");
        Click("PRIVORAGuideCommunitySpeak(Clone)/handPosButton_");
        // The sell board closed, the room's chat pushes still go to the lineup board.
        Click("PRIVORASellCardItemBoard(Clone)/closeBtn");
        Wait(() => Find("PRIVORASellCardItemBoard(Clone)") == null);
        var pushes = ScreensSetup.Field<System.Collections.Generic.Dictionary<string, Action>>(DFCGM.current.PRIVORAPlayerClub, "listenerDic_");
        Assert.Same(Find("PRIVORALineupBoard(Clone)").GetComponent<PRIVORALineupBoard>(), pushes["updateLineupChatInfo"].Target);
        Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACoreGame && PRIVORACoreGameManager.current
            && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickStart, 3000);

        Assert.Equal(PRIVORAMatchType.Novice, PRIVORACoreGameManager.currentMatchType);
        Assert.Equal(11, PRIVORACoreGameManager.current.teamA.ballers.Length);
        Assert.Equal(11, PRIVORACoreGameManager.current.teamB.ballers.Length);
        Assert.Equal("新手三队", DFCGM.current.PRIVORAPlayerClub.teamDataA.name);
        Assert.Equal("npc1", DFCGM.current.PRIVORAPlayerClub.teamDataB.name);
        JsonObject account = server_.Store.Account("name", "newuser03");
        JsonObject club = server_.Store.Club((long)account["id"], Stack.Privora);
        var done = ((JsonArray)club["guideStates"]).Cast<JsonObject>().Where(g => (long)g["state"] == 1).Select(g => (long)g["id"]).ToHashSet();
        Assert.Subset(done, new long[] { 200, 201, 202, 203, 204, 205, 206, 207, 300, 304, 400, 401, 504, 505 }.ToHashSet());
    }

    // Registered and logged in, the new user enters the KOF mode and picks a side on the guide's team board; on the
    // intro panel that opens the guide match the player taps skip: the opening guides are marked done at the game
    // server and the main menu's scene loads.
    [Fact]
    public void ANewKofUserSkipsTheGuideMatchsIntroToTheMainMenu()
    {
        Boot(CMServerType.KOF);
        RegisterAndEnter("newuser04");
        Wait(() =>
        {
            GameObject tap = Find("handPosButton_") ?? Find("SelectTeamBoard(Clone)/basaButton");
            if (tap != null && Time.frameCount % 30 == 0) Input.SimulateClick(tap);
            return Find("GuideStep1_1(Clone)") != null;
        }, 15000);
        Click("GuideStep1_1(Clone)/skipButton_");
        Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.Community);

        JsonObject account = server_.Store.Account("name", "newuser04");
        var done = ((JsonArray)server_.Store.Club((long)account["id"], Stack.Kof)["guideStates"]).Cast<JsonObject>()
            .Where(g => (long)g["state"] == 1).Select(g => (long)g["id"]).ToHashSet();
        Assert.Subset(done, new long[] { 1, 21, 22, 71, 72, 73, 88, 102, 123 }.ToHashSet());
        Assert.All(new[] { 1, 88, 123 }, g => Assert.True(GM.current.playerClub.needGuide(g), "guide " + g));
    }

    // Registered and logged in, the new user enters the KOF mode: the game server makes the club, and its guide
    // plays the guide match against the guide's NPC side (the player taps the guide's hand through its words and
    // picks a side on its team board; the match plays itself) to the guide's end board, which returns to the main
    // menu; there the beach guide leads to the naming board, where the player names the club.
    [Fact]
    public void ANewUserRegistersPlaysTheKofGuideMatchAndNamesTheClubOnTheMainMenu()
    {
        Boot(CMServerType.KOF);
        RegisterAndEnter("newuser02");
        Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.CoreGame && CoreGameManager.current != null);
        Assert.Equal(MatchType.Guide, CoreGameManager.currentMatchType);
        // The guide match's ceremony hides the referee on its Start.
        Wait(() => CoreGameManager.current.refereeBaller != null);
        Assert.False(CoreGameManager.current.refereeBaller.gameObject.activeSelf);

        bool ended = false;
        Wait(() =>
        {
            ended |= Find("GuideFirstMatchEnd(Clone)") != null;
            GameObject tap = Find("handPosButton_") ?? Find("SelectTeamBoard(Clone)/basaButton");
            if (tap != null && Time.frameCount % 30 == 0) Input.SimulateClick(tap);
            return Find("GameLoseGuideBoard(Clone)") != null;
        }, 15000);
        Assert.True(ended);
        Assert.Equal((int)CMSceneLevel.Community, SceneManager.GetActiveScene().buildIndex);
        Wait(() => !string.IsNullOrEmpty(Shown("GameLoseGuideBoard(Clone)/clubNameText_/Text")));   // a free name offered
        Type("GameLoseGuideBoard(Clone)/clubNameText_", "新手二队");
        Click("GameLoseGuideBoard(Clone)/changeClubNameButton_");
        Wait(() => GM.current.playerClub.needGuide(201) && Find("GameLoseGuideBoard(Clone)") == null);

        JsonObject account = server_.Store.Account("name", "newuser02");
        JsonObject club = server_.Store.Club((long)account["id"], Stack.Kof);
        Assert.Equal("新手二队", club["name"]);
        Assert.Equal("新手二队", GM.current.playerClub.name);
        Assert.False(GM.current.playerClub.isNewClub());
        // The guide goes on with the club's colours (GuideStep2_3), whose board hides the menu panel behind it.
        Assert.NotNull(Find("GuideStep2_3(Clone)"));
        Assert.All(new[] { "Menu/BtnLineup", "Menu/BtnPVE", "Menu/ClubInfo" }, b => Assert.NotNull(CMM.current.ui.transform.Find(b)));

        // There the club's colours are kept and the assistant's model dresses in them; the guide goes on through the
        // badge (GuideStep2_4), the captain card signed (the stand-in's captain card group, its confirm board and the
        // signing board) and the draw guide's hand, which opens the draw board over which the guide's draw is made.
        Click("GuideStep2_3(Clone)/changeCardButton_");
        Click("GuideStep2_4(Clone)/handPosButton_");
        Wait(() => !string.IsNullOrEmpty(Shown("GuideCaptionCardBoard(Clone)/name_")));   // the captain card offered
        Click("GuideCaptionCardBoard(Clone)/signBtn_");
        Click("ConfirmBoard(Clone)/button_");
        Click("SignNewBallerBoard(Clone)/iphoneXClickButton_");
        Click("GuideStep6_200(Clone)/handPosButton_");
        Wait(() => UnityEngine.Object.FindObjectOfType<DrawBoard>() != null);
        Click("GuideStep6_201(Clone)/drawBoardItem_/buyButton_");
        // The guide's draw, the captain club's ten-draw (DrawCard 2550): its ten-card panel shown and the draw guide closed.
        Wait(() => UnityEngine.Object.FindObjectOfType<DrawTenPanel>() != null && Find("GuideStep6_201(Clone)") == null);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<girlClothChose>());
        Assert.Equal(1L, server_.Store.Club((long)account["id"], Stack.Kof)["clothId"]);
        Assert.Equal(2550, GM.current.playerClub.captionClubId);
        Assert.Equal(1, log_.Count(l => l.Contains("game.drawCardHandler.drawCards")));
        Assert.All(new[] { 203, 204, 6100, 6101, 6200, 6201 }, g => Assert.True(GM.current.playerClub.needGuide(g), "guide " + g));
    }
}
