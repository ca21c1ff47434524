using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs that go through the network layer, each against its own loopback Pomelo server: the KOF game
// (SyncToMemoryObject wrappers → CCPomeloManager, one connection a request), the PRIVORA game
// (PRIVORAAsyncNetEntity → PRIVORAPomeloManager, one kept connection with pushes) and the account server
// (CMAsyncNetEntity → CMPomeloManager), and the error paths they rest on (error boards, retry, reconnect).
public class NetworkTests : IDisposable
{
    static readonly ConcurrentQueue<string> logs_ = new ConcurrentQueue<string>();
    readonly TestStage stage_ = new TestStage();
    PomeloTestServer server_;

    static NetworkTests()
    {
        Application.logMessageReceivedThreaded += (c, st, t) => logs_.Enqueue(t + ": " + c + (t == LogType.Exception ? "\n" + st : ""));
    }

    // What the scenes and the login leave for these jobs: the server row GM reads on waking, the debug state
    // that the launcher copies from the chosen servers' rows into the three connection managers (ASync:
    // sockets, as in these rows; Http would send the account and PRIVORA jobs over HTTP), no request left
    // waiting, the scene's canvas (CMUICanvas opens the stay canvas) and the error board holder of the stay canvas.
    public NetworkTests()
    {
        CMPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        CCPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        PRIVORAPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        PRIVORAPomeloManager.current.DisconnectByManual();
        PRIVORAPomeloManager.current.ClearAllMessage();
        CCPomeloManager.current.ClearAllMessage();
        CMPomeloManager.current.ClearAllMessage();
        if (CMM.current.server == null) CMM.current.server = new KOFServerList { host = "127.0.0.1", debug = CMDebugState.ASync };
        if (CMM.current.ui == null)
        {
            new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CMUICanvas));
            TestEngine.RunFrames(1);
        }
        if (CMM.current.uiPomeloErrorBoard == null)
        {
            var holder = new GameObject("UIPomeloErrorCanvas", typeof(RectTransform), typeof(Canvas));
            new GameObject("UIPomeloErrorBoard", typeof(RectTransform), typeof(UIPomeloErrorBoard)).transform.SetParent(holder.transform, false);
        }
        foreach (var b in UnityEngine.Object.FindObjectsOfType<ServerErrorBoard>()) UnityEngine.Object.DestroyImmediate(b.gameObject);
        foreach (var b in UnityEngine.Object.FindObjectsOfType<PRIVORAServerErrorBoard>()) UnityEngine.Object.DestroyImmediate(b.gameObject);
        foreach (var b in UnityEngine.Object.FindObjectsOfType<ServerBusyBoard>()) UnityEngine.Object.DestroyImmediate(b.gameObject);
    }

    public void Dispose()
    {
        PRIVORAPomeloManager.current.DisconnectByManual();
        PRIVORAPomeloManager.current.ClearAllMessage();
        CCPomeloManager.current.ClearAllMessage();
        CMPomeloManager.current.ClearAllMessage();
        if (server_ != null) server_.Dispose();
        stage_.Dispose();
    }

    // A server whose gate sends every client to itself as the connector; answer decides the other routes.
    PomeloTestServer Serve(Func<string, JsonObject, JsonObject> answer)
    {
        server_ = new PomeloTestServer((route, m) => route == "gate.gateHandler.queryEntry" ? server_.Gate() : answer(route, m));
        return server_;
    }

    static JsonObject Json(params object[] keysAndValues) { return PomeloTestServer.Json(keysAndValues); }
    static JsonObject Sealed(params object[] keysAndValues) { return PomeloTestServer.Sealed(Json(keysAndValues)); }

    string[] Routes() { return server_.Requests.Select(r => r.route).ToArray(); }
    JsonObject Sent(string route) { return server_.Requests.Last(r => r.route == route).message; }

    static void Wait(Func<bool> condition)
    {
        if (!TestEngine.RunUntil(condition)) throw new Xunit.Sdk.XunitException("timed out; log:\n" + string.Join("\n", logs_.ToArray().TakeLast(30)));
    }

    // A serialized field of a board, as its prefab wires it.
    static T Field<T>(object board, string name)
    {
        for (Type t = board.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(board);
        }
        throw new MissingFieldException(board.GetType().Name, name);
    }

    // The player presses the error board's button.
    static void Press(Component board) { Field<Button>(board, "button_").onClick.Invoke(); }

    static T Shown<T>() where T : Component
    {
        T board = null;
        Wait(() => (board = UnityEngine.Object.FindObjectOfType<T>()) != null);
        TestEngine.RunFrames(1);   // its Start wires the button
        return board;
    }

    void ConnectKof(PomeloTestServer server)
    {
        CMM.current.server = new KOFServerList { host = server.Host, port = server.Port, debug = CMDebugState.ASync };
        if (GM.current.playerClub == null) GM.current.playerClub = new PlayerClubData();
        CCPomeloManager.current.ConnectGate(CMM.current.server.host, CMM.current.server.port);
        Wait(GM.current.getConnectGateState);
    }

    void ConnectPrivora(PomeloTestServer server)
    {
        CMM.current.privoraServer = new PRIVORAServerList { id = 1, host = server.Host, port = server.Port, debug = CMDebugState.ASync };
        if (DFCGM.current.PRIVORAPlayerClub == null) DFCGM.current.PRIVORAPlayerClub = new PRIVORAPlayerClubData();
        PRIVORAPomeloManager.current.ConnectGate(CMM.current.privoraServer.host, CMM.current.privoraServer.port);
        Wait(DFCGM.current.getConnectGateState);
    }

    // KOF: a GM command typed in chat goes gate → connector sealed, and the reply is synced into the club:
    // its ints, its event listeners, and the refresh flags its pushMessageIds raise.
    [Fact]
    public void KofChatCommandIsSentToTheConnectorAndItsReplySyncedIntoTheClub()
    {
        Serve((route, m) => route == "game.gmHandler.cmd"
            ? Sealed("money", 1100, "diamond", 7, "pushMessageIds", new JsonArray { "game.mailHandler.getSysMail" })
            : null);
        ConnectKof(server_);
        GM.current.playerClub.money = 100;
        bool refreshed = false;
        GM.current.playerClub.addEventListener(() => refreshed = true);
        CCGlobalVariable.isRefreshEamilRed_ = false;
        var chat = new GameObject("ChatInput", typeof(InputField), typeof(ChatInput));
        TestEngine.RunFrames(1);

        chat.GetComponent<ChatInput>().OnInputEnd("GM addMoney 1000");

        Wait(() => refreshed);
        Assert.Equal(new[] { "gate.gateHandler.queryEntry", "game.gmHandler.cmd" }, Routes());
        Assert.Equal("addMoney 1000", Sent("game.gmHandler.cmd")["command"]);
        Assert.Equal(1100, GM.current.playerClub.money);
        Assert.Equal(7, GM.current.playerClub.diamond);
        Assert.True(CCGlobalVariable.isRefreshEamilRed_);
        UnityEngine.Object.Destroy(chat);
    }

    // PRIVORA: signing up for a city match goes over the kept connection sealed and its reply is synced into
    // the club; the server's notifyClubWaitMatch push then reaches the handler DFCGM registered with on()
    // and, opened and unarchived, becomes the club's waiting match.
    [Fact]
    public void PrivoraCitySignUpIsAnsweredAndTheWaitMatchPushUpdatesTheClub()
    {
        Serve((route, m) => route == "game.matchHandler.signUpRoom" ? Sealed("signUpResult", 0, "curCityMatchTime", 3) : null);
        ConnectPrivora(server_);
        DFCGM.current.initPushEventListeners();
        var club = DFCGM.current.PRIVORAPlayerClub;
        club.showNoticeBoard = false;
        var op = new PRIVORAStartMatchingWrapper { matchType = PRIVORAGameMatchType.City, cityMatchTypeId = 4 };

        DFCGM.current.StartCoroutine(op.sync());
        Wait(() => !op.busy);
        op.syncToMemory();
        Assert.Equal(10, Convert.ToInt32(Sent("game.matchHandler.signUpRoom")["matchType"]));
        Assert.Equal(4, Convert.ToInt32(Sent("game.matchHandler.signUpRoom")["cityMatchTypeId"]));
        Assert.Equal(3, club.curCityMatchTime);

        server_.Push("notifyClubWaitMatch", Json("matchType", 10, "roomId", 77, "joinRoomEndTime", "2030-01-02 10:30:00"));
        Wait(() => club.waitRoomId == 77);
        Assert.Equal(PRIVORAGameMatchType.City, club.waitMatchType);
        Assert.Equal(new DateTime(2030, 1, 2, 10, 30, 0), club.waitJoinRoomEndTime);
        Assert.True(club.showNoticeBoard);
    }

    // Account server: the visitor login button logs in through the account gate and connector, and the
    // token request that follows (as the enter-game button sends it) fills CMM.current.user.
    [Fact]
    public void AccountVisitorLoginThenSignTokenFillTheUser()
    {
        Serve((route, m) =>
        {
            if (route == "connector.entryHandler.visterLogin") return Sealed("cuid", "v-981", "registerState", 0);
            if (route == "connector.entryHandler.signToken")
                return Sealed("tk", "token-77", "accountId", 4242, "gameServerIp", "127.0.0.1", "gameServerPort", "3014");
            return null;
        });
        if (CMM.current.gameConfig == null) CMM.current.gameConfig = new KOFGameConfig { channelId = "tnet" };
        CMM.current.accountServer = new AccountServerList { host = server_.Host, port = server_.Port, debug = CMDebugState.ASync };
        CMM.current.chooseAccountServer();
        Wait(CMM.current.getConnectGateState);
        var box = CMM.current.ui.show<LoginBox>("Prefabs/UI/DynamicReading/");
        TestEngine.RunFrames(1);

        Field<Button>(box, "FastButton_").onClick.Invoke();
        Wait(() => CMM.current.isEnterSelectServer && CMM.current.loginType == CMLoginType.Visitor);
        Assert.Equal(CMM.current.deviceUniqueIdentifier, Sent("connector.entryHandler.visterLogin")["userIMEI"]);
        Assert.Equal("v-981", CMM.current.getCuid());

        bool done = false;
        CMM.current.StartCoroutine(Then(CMM.current.signToken(CMM.current.deviceUniqueIdentifier, CMM.current.gameConfig.channelId, CMM.current.getCuid(), 30001), () => done = true));
        Wait(() => done);
        Assert.Equal("v-981", Sent("connector.entryHandler.signToken")["cuid"]);
        Assert.Equal("token-77", CMM.current.user.tk);
        Assert.Equal(4242, CMM.current.user.accountId);
        Assert.Equal("3014", CMM.current.user.gameServerPort);
        Assert.Equal(0, CMM.current.user.errorCode);
        UnityEngine.Object.Destroy(box.gameObject);
    }

    static System.Collections.IEnumerator Then(System.Collections.IEnumerator routine, Action done)
    {
        yield return CMM.current.StartCoroutine(routine);
        done();
    }

    // KOF server error: the code reaches GM's error board; confirming it ends the request with that code.
    [Fact]
    public void KofServerErrorCodeIsShownAndEndsTheRequestWithThatCode()
    {
        Serve((route, m) => route == "game.gmHandler.cmd" ? PomeloTestServer.Error(2107) : null);
        ConnectKof(server_);
        var w = new GMCommond { command = "addMoney 5" };
        GM.current.StartCoroutine(w.sync());

        Press(Shown<ServerErrorBoard>());

        Wait(() => !w.busy);
        Assert.Equal(2107, w.errorCode);
        Assert.True(w.hasServerError);
        Assert.False(CCPomeloManager.current.busy);
    }

    // KOF dropped connection: the connector closes without an answer, GM shows 476 (network lost); the
    // player's retry sends the request again and its answer reaches the wrapper.
    [Fact]
    public void KofDroppedConnectionIsRetriedFromTheErrorBoard()
    {
        int calls = 0;
        Serve((route, m) => route != "game.gmHandler.cmd" ? null : ++calls == 1 ? PomeloTestServer.Drop : Sealed("diamond", 31));
        ConnectKof(server_);
        var w = new GMCommond { command = "addDiamond 1" };
        GM.current.StartCoroutine(w.sync());

        var board = Shown<ServerErrorBoard>();
        Assert.Equal(476, Field<int>(board, "code_"));
        Press(board);

        Wait(() => !w.busy);
        Assert.Equal(2, calls);
        Assert.Equal(31, w.diamond);
        Assert.False(w.hasServerError);
    }

    // KOF request with no answer: the busy board comes after 1 s, the timeout board (300) 15 s later, and
    // its retry sends the request again.
    [Fact]
    public void KofUnansweredRequestTimesOutAndIsSentAgain()
    {
        int calls = 0;
        Serve((route, m) => route != "game.gmHandler.cmd" ? null : ++calls == 1 ? null : Sealed("money", 9));
        ConnectKof(server_);
        var w = new GMCommond { command = "addMoney 9" };
        GM.current.StartCoroutine(w.sync());

        Shown<ServerBusyBoard>();
        float shownAt = Time.time;   // the game's clock (frames of 1/60 s), which GM's Invoke counts
        var board = Shown<ServerErrorBoard>();
        Assert.InRange(Time.time - shownAt, 14.5f, 15.5f);
        Assert.Equal(300, Field<int>(board, "code_"));
        Press(board);

        Wait(() => !w.busy);
        Assert.Equal(2, calls);
        Assert.Equal(9, w.money);
    }

    // PRIVORA lost connection in game: DFCGM shows 400; its retry keeps the unanswered request, reconnects
    // to the connector with getRoomInfo, then resends the request on the new connection.
    [Fact]
    public void PrivoraLostConnectionReconnectsAndResumesThePendingRequest()
    {
        int signUps = 0;
        Serve((route, m) =>
        {
            if (route == "game.matchHandler.signUpRoom") return ++signUps == 1 ? PomeloTestServer.Drop : Sealed("signUpResult", 1);
            if (route == "game.matchHandler.getRoomInfo") return Sealed("roomId", 8);
            return null;
        });
        ConnectPrivora(server_);
        DFCGM.current.entryGameSuccess = true;
        var w = new PRIVORAStartMatchingWrapper { matchType = PRIVORAGameMatchType.Qualify };
        DFCGM.current.StartCoroutine(w.sync());

        var board = Shown<PRIVORAServerErrorBoard>();
        Assert.Equal(400, Field<int>(board, "code_"));
        Press(board);

        Wait(() => !w.busy);
        Assert.Equal(new[] { "gate.gateHandler.queryEntry", "game.matchHandler.signUpRoom", "game.matchHandler.getRoomInfo", "game.matchHandler.signUpRoom" }, Routes());
        Assert.Equal(1, w.signUpResult);
        Assert.False(w.hasServerError);
    }

    // PRIVORA server errors: a plain code goes to the error board and, confirmed, ends the request with it;
    // a lineup code (3508) ends it at once without a board and asks for the server's lineup again.
    [Fact]
    public void PrivoraServerErrorCodesEndTheRequestThroughTheBoardOrSilently()
    {
        Serve((route, m) =>
        {
            if (route == "game.matchHandler.signUpRoom") return PomeloTestServer.Error(3120);
            if (route == "game.matchHandler.cancelSignUpRoom") return PomeloTestServer.Error(3508);
            return null;
        });
        ConnectPrivora(server_);
        var signUp = new PRIVORAStartMatchingWrapper { matchType = PRIVORAGameMatchType.Qualify };
        DFCGM.current.StartCoroutine(signUp.sync());

        Press(Shown<PRIVORAServerErrorBoard>());
        Wait(() => !signUp.busy);
        Assert.Equal(3120, signUp.errorCode);

        DFCGM.current.PRIVORAPlayerClub.isClinetLineupErrorTryGetServerData = false;
        var cancel = new PRIVORACancelMatchingWrapper { matchType = PRIVORAGameMatchType.Qualify };
        DFCGM.current.StartCoroutine(cancel.sync());
        Wait(() => !cancel.busy);
        Assert.Equal(3508, cancel.errorCode);
        Assert.True(DFCGM.current.PRIVORAPlayerClub.isClinetLineupErrorTryGetServerData);
        Assert.Null(UnityEngine.Object.FindObjectOfType<PRIVORAServerErrorBoard>());
    }
}
