using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each mode's main menu from the start's scene list, with the club that the entry leaves (the entryGame reply of
// the KOF game, the notifyEntryGame push of the PRIVORA game, from a loopback server that answers every other
// request with an empty reply): its entries, a tap on each of its buttons, and what the KOF menu opens by itself.
public class MenuTests : IDisposable
{
    readonly TestStage stage_ = new TestStage();
    PomeloTestServer server_;

    // A connection of an earlier job may still report its end (its server is gone): that is let pass, and the
    // connection managers start clean.
    public MenuTests()
    {
        TestEngine.RunUntil(() => false, 100);
        CMPomeloManager.current.ClearAllMessage();
        CCPomeloManager.current.ClearAllMessage();
        PRIVORAPomeloManager.current.ClearAllMessage();
    }

    public void Dispose() => TestEngine.EndJob(server_, stage_);

    static JsonObject Json(params object[] kv) { return PomeloTestServer.Json(kv); }

    // Frames with real time passing too (1 ms a frame), so that the server's replies arrive meanwhile.
    static void Run(int frames) { TestEngine.RunUntil(() => false, frames); }

    static JsonArray Guides(IEnumerable<int> ids)
    {
        var guides = new JsonArray();
        foreach (int id in ids) guides.Add(Json("id", id, "state", 1));
        return guides;
    }

    void Serve(Func<string, JsonObject> answer)
    {
        server_ = new PomeloTestServer((route, m) => route == "gate.gateHandler.queryEntry" ? server_.Gate() : PomeloTestServer.Sealed(answer(route) ?? Json()));
        ScreensSetup.SignedIn();
    }

    // The KOF entry: a club with these guides done becomes GM's club, then the Loading scene opens the menu.
    void EnterKof(IEnumerable<int> guidesDone)
    {
        var cards = new JsonArray();
        var starting = new JsonArray();
        for (int i = 1; i <= 16; i++) cards.Add(Json("id", i, "level", 1, "star", 1));
        for (int i = 1; i <= 11; i++) starting.Add(i);
        JsonObject club = Json("name", "club", "level", 1, "badgeId", 1, "borderId", 25, "cards", cards, "items", new JsonArray(), "totalCards", new JsonArray(), "sevenDayReward", new JsonArray(), "guideStates", Guides(guidesDone),
            "lineup", Json("captainCardId", 1, "cardStartingIds", starting, "formationId", 1, "coachId", 1, "tacticsAttackId", 2, "tacticsDefendId", 52));
        // The activity state's golden card record is a text (its reader splits it), empty when no card is up.
        Serve(route => route == "game.playerHandler.entryGame" ? club : route == "game.playerHandler.checkoutClubName" ? Json("arrClubName", new JsonArray { "Lions" })
            : route == "game.taskDailyHandler.getPayActivityState" ? Json("goldenCardUp", "") : null);
        CMM.current.server = new KOFServerList { host = server_.Host, port = server_.Port, debug = CMDebugState.ASync };
        CCPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        GM.current.readConfig();
        GM.current.buildLoadingMemo();   // as the login's loading board does
        GM.current.playerClub = null;
        CCPomeloManager.current.ConnectGate(server_.Host, server_.Port);
        Assert.True(TestEngine.RunUntil(GM.current.getConnectGateState));
        GM.current.StartCoroutine(GM.current.enterGame(1, 1));
        Assert.True(TestEngine.RunUntil(() => GM.current.playerClub != null));
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        Assert.True(TestEngine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.Community));
        Run(60);
    }

    // The PRIVORA entry: the connection's push listeners take the entry push of a club past every guide.
    void EnterPrivora()
    {
        Serve(route => route == "game.playerHandler.suggestionList" ? Json("suggestIdList", new JsonArray()) : null);
        CMM.current.privoraServer = new PRIVORAServerList { id = 1, host = server_.Host, port = server_.Port, debug = CMDebugState.ASync };
        PRIVORAPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        DFCGM.current.readConfig();
        DFCGM.current.entryGameBack = false;
        DFCGM.current.PRIVORAPlayerClub = null;
        PRIVORAPomeloManager.current.ConnectGate(server_.Host, server_.Port);
        Assert.True(TestEngine.RunUntil(DFCGM.current.getConnectGateState));
        DFCGM.current.initLoginPushEventListeners();
        server_.Push("notifyEntryGame", Json("entryGameRet", 200, "id", 5, "name", "club", "gameQualify", Json("qualifySocre", 0),
            "guideStates", Guides(PRIVORAEntityFactory.createBySource<PRIVORAGuideState>().Select(g => g.id)), "sevenDayReward", new JsonArray()));
        Assert.True(TestEngine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACommunity));
        Run(60);
    }

    // Taps each button of the menu as the player does and returns those whose tap left nothing on screen (no
    // board or message) and sent nothing that the menu does not send by itself. What a tap opened the player closes
    // with its close control (a button under it whose name says close or back), and so what that close opens in turn;
    // a message goes by itself. A board that stays, or a menu not back, is added to left.
    List<string> TapEach<TButton>(List<string> left) where TButton : MonoBehaviour
    {
        Transform canvas = CMM.current.ui.transform, stay = CMM.current.uiStay.transform;
        foreach (Transform t in canvas.Cast<Transform>().Where(t => t.name != "Menu").ToArray()) UnityEngine.Object.DestroyImmediate(t.gameObject);
        int idle = server_.Requests.Count;
        Run(120);
        var byItself = new HashSet<string>(server_.Requests.Skip(idle).Select(r => r.route));
        var silent = new List<string>();
        foreach (string name in UnityEngine.Object.FindObjectsOfType<TButton>().Select(b => b.name).OrderBy(n => n).ToArray())
        {
            var shown = new HashSet<Transform>(canvas.Cast<Transform>().Concat(stay.Cast<Transform>()));
            Func<Transform[]> opened = () => canvas.Cast<Transform>().Concat(stay.Cast<Transform>()).Where(t => !shown.Contains(t)).ToArray();
            int sent = server_.Requests.Count;
            Input.SimulateClick(Start.Player.Find(name));
            Run(60);
            // A click that waits on a reply shows its effect later on a loaded machine.
            TestEngine.RunUntil(() => opened().Length > 0 || server_.Requests.Skip(sent).Any(r => !byItself.Contains(r.route)), 600);
            if (opened().Length == 0 && server_.Requests.Skip(sent).All(r => byItself.Contains(r.route))) silent.Add(name);
            for (int round = 0; round < 5 && opened().Length > 0; round++)
            {
                foreach (Transform board in opened())
                {
                    if (!board) continue;   // closed with the one before
                    Button close = board.GetComponentsInChildren<Button>().FirstOrDefault(b => Regex.IsMatch(b.name, "close|back", RegexOptions.IgnoreCase));
                    if (close != null) Input.SimulateClick(close.gameObject);
                }
                TestEngine.RunUntil(() => opened().Length == 0, 300);
            }
            left.AddRange(opened().Select(t => name + ": " + t.name));
            // The PRIVORA menu is shown again by the canvas's next pass over its boards (CMuGUI3DZAxleManager, every 0.04 s).
            if (!TestEngine.RunUntil(() => Start.Player.Find("Canvas/Menu") != null, 30)) left.Add(name + ": the menu is not back");
            foreach (Transform t in opened()) UnityEngine.Object.DestroyImmediate(t.gameObject);
            Run(5);
        }
        return silent;
    }

    [Fact]
    public void TheKofMainMenuHoldsItsPagesChatAndButtonsAndATapOnEachButtonRunsItsClick()
    {
        EnterKof(CCEntityFactory.createBySource<GuideState>().Select(g => g.id));
        Assert.NotNull(GM.current.communityController);
        Assert.Same(zhujiemian.current.leagueMatchPage_, UnityEngine.Object.FindObjectOfType<LeagueMatchPage>());
        Assert.NotNull(Start.Player.Find("Canvas/Menu/ChatPanelSwitch/smallChatPanel_"));   // a whole path, as `screen` prints it
        Assert.Equal(44, UnityEngine.Object.FindObjectsOfType<CCButtonClickBehaviour>().Count(b => b.transform is RectTransform));
        // Each opens its board or message or sends its request, but for those whose click does nothing (menus.md)
        // and ChatOpen and TopOpen, which fold a menu panel.
        var left = new List<string>();
        Assert.Empty(TapEach<CCButtonClickBehaviour>(left).Except(new[] { "BtnAround", "BtnBeach", "BtnInvite", "BtnPerTower", "BtnTraining", "BtnUrgent", "ChatOpen", "TopOpen" }));
        Assert.True(left.Count == 0, string.Join("\n", left));
    }

    [Fact]
    public void ThePrivoraMainMenuStartsWithTheEnteredClubAndATapOnEachButtonRunsItsClick()
    {
        EnterPrivora();
        Assert.Contains(server_.Requests, r => r.route == "game.playerHandler.getVisitingCardFalg");   // the controller's start ran through
        Assert.Equal(24, UnityEngine.Object.FindObjectsOfType<PRIVORAButtonClickBehaviour>().Count(b => b.transform is RectTransform));
        var left = new List<string>();
        Assert.Empty(TapEach<PRIVORAButtonClickBehaviour>(left).Except(new[] { "PRIVORABtnQQ" }));   // its click does nothing
        Assert.True(left.Count == 0, string.Join("\n", left));
    }

    // A club after the first match names itself: the menu opens the beach guide, whose last step opens the naming
    // board, which creates the club's name with the server.
    [Fact]
    public void AKofClubNotYetNamedIsLedFromTheMainMenuToTheNamingBoardAndNamesItself()
    {
        // The guides that the end of the first match reports done (GuideFirstMatchEnd).
        EnterKof(new[] { 1, 21, 22, 71, 72, 73, 88 }.Concat(Enumerable.Range(102, 22)));
        Assert.True(TestEngine.RunUntilAnswered(() => UnityEngine.Object.FindObjectOfType<GuideShaTan>() != null, 600));
        // Four taps through its lines, the fifth ends it.
        for (int step = 0; step < 5; step++)
        {
            Input.SimulateClick(Start.Player.Find("GuideShaTan(Clone)/handPosButton_"));
            Run(10);
        }
        Assert.True(TestEngine.RunUntil(() => UnityEngine.Object.FindObjectOfType<GameLoseGuideBoard>() != null));
        Assert.True(TestEngine.RunUntil(() => Start.Player.Find("GameLoseGuideBoard(Clone)/clubNameText_").GetComponent<UnityEngine.UI.InputField>().text == "Lions"));
        Input.SimulateClick(Start.Player.Find("GameLoseGuideBoard(Clone)/changeClubNameButton_"));
        Assert.True(TestEngine.RunUntil(() => server_.Requests.Any(r => r.route == "game.playerHandler.createClubName")));
        Assert.Equal("Lions", server_.Requests.Last(r => r.route == "game.playerHandler.createClubName").message["clubName"]);
    }

    // A board opened from the menu (GM.lastShowBoard) is open again when the menu comes back, as after a match.
    [Fact]
    public void TheKofMainMenuReopensTheBoardThePlayerLeftItFrom()
    {
        GM.current.lastShowBoard = "PataMatchBoard";
        EnterKof(CCEntityFactory.createBySource<GuideState>().Select(g => g.id));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<PataMatchBoard>());
    }
}
