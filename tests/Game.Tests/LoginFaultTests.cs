using System;
using System.Linq;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The login paths from the start's Logon scene as the Update scene leaves it (server rows chosen, the account
// gate connected), against one loopback server that is the account server and the game's gate and connector:
// the player's taps on the login box, the enter button and the boards they open.
public class LoginFaultTests : IDisposable
{
    readonly TestStage stage_ = new TestStage();
    PomeloTestServer server_;

    // A connection of an earlier job may still report its end (its server is gone): that is let pass, and the
    // connection managers start clean.
    public LoginFaultTests()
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

    static void Tap(string name)
    {
        GameObject target = null;
        Assert.True(TestEngine.RunUntil(() => (target = Start.Player.Find(name)) != null), name + " on screen");
        Input.SimulateClick(target);
        Run(10);
    }

    JsonObject Sent(string route)
    {
        Assert.True(TestEngine.RunUntil(() => server_.Requests.Any(r => r.route == route)), route + " sent");
        return server_.Requests.Last(r => r.route == route).message;
    }

    // A first start (nothing saved) on the mode that the open state picks, the rows on this server; the player is
    // on the Logon scene with the account gate connected. answer gives the replies besides the empty default.
    void Logon(bool kof, Func<string, JsonObject> answer, PRIVORAServerList privora = null)
    {
        server_ = new PomeloTestServer((route, m) => route == "gate.gateHandler.queryEntry" ? server_.Gate() : PomeloTestServer.Sealed(answer(route) ?? Json()));
        CMPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        CCPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        PRIVORAPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        CMM.current.accountServer = new AccountServerList { host = server_.Host, port = server_.Port, debug = CMDebugState.ASync };
        CMM.current.server = new KOFServerList { id = 7, name = "KOF-7", state = CMServerState.Normal, host = server_.Host, port = server_.Port };
        CMM.current.privoraServer = privora ?? new PRIVORAServerList { id = 9, name = "PRIVORA-9", state = CMServerState.Normal, host = server_.Host, port = server_.Port };
        CMM.current.openState = new KOFOpenState { LegalState = kof ? OpenState.State.UnLegal : OpenState.State.Legal };
        PlayerPrefs.DeleteKey("CMUserDiskData");
        CMPomeloManager.current.ConnectGate(server_.Host, server_.Port);
        Assert.True(TestEngine.RunUntil(CMM.current.getConnectGateState));
        EngineHost.LoadScene((int)CMSceneLevel.Logon);
        Run(30);
    }

    // The visitor's quick login, its notice read, then the enter button.
    void VisitorEnters()
    {
        Tap("LoginBox/FastButton_");
        Tap("LoginGameNoticeBoard(Clone)/confirmButton_");
        Tap("LoginBoard/enterGameButton_");
    }

    // A visitor sent to the server chooser by a full KOF server sees the clubs of the visitor's own account there
    // (the chooser asked with the cuid of another kind of login, which a visitor doesn't have).
    [Fact]
    public void AVisitorOnAFullServerIsShownTheServerChooserWithTheVisitorsClubs()
    {
        var cdn = new BootCdn();
        try
        {
            cdn.PointGameConfigHere();
            Logon(true, route => route == "connector.entryHandler.visterLogin" ? Json("cuid", "v-7")
                : route == "connector.entryHandler.signToken" ? Json("tk", "t", "accountId", 5, "isSign", 1)
                : route == "game.playerHandler.getServerUserNum" ? Json("isEnterGame", 0)
                : route == "connector.entryHandler.getServerUserInfo" ? Json("accountClubs", new JsonArray { Json("areaId", 7, "clubName", "Lions", "level", 3, "borderId", 25, "badgeId", 1) }) : null);
            cdn.Files["/kof/KOFServerList.txt"] = BootCdn.Table("id\tname\tstate\thost\tport\tserverType\tdistrict", "7\tKOF-7\t1\t127.0.0.1\t" + server_.Port + "\t0\t1");
            VisitorEnters();
            Tap("TipsBoard(Clone)/button_");
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<LoginChooseServerBoard>());
            Assert.Equal("v-7", Sent("connector.entryHandler.getServerUserInfo")["cuid"]);
            Assert.True(TestEngine.RunUntil(() => UnityEngine.Object.FindObjectOfType<LoginChooseServerBoardClub>() != null), "the visitor's club listed");
        }
        finally
        {
            cdn.Dispose();
            cdn.RestoreGameConfig();
        }
    }

    // The agreement read from the login box and agreed to before entering a server (no CMM.user yet) ticks the
    // login box's toggle that phone login asks for, and closes.
    [Fact]
    public void AgreeingToTheUserAgreementFromTheLoginBoxTicksItsToggle()
    {
        Logon(false, route => null);
        Toggle boxToggle = ScreensSetup.Field<Toggle>(UnityEngine.Object.FindObjectOfType<LoginBox>(), "pactToggle_");
        boxToggle.isOn = false;
        Tap("LoginBox/pactUserButton_");
        Tap("GamePactBoard(Clone)/pactToggle_");
        Tap("GamePactBoard(Clone)/agreeBtn_");
        Assert.Null(UnityEngine.Object.FindObjectOfType<GamePactBoard>());
        Assert.True(boxToggle.isOn);
        Assert.DoesNotContain(server_.Requests, r => r.route == "connector.entryHandler.userAgreement");
    }

    // A cross-server PRIVORA row (id 30000..40000) takes its host from signToken, and keeps its own port when
    // signToken gives none: the PRIVORA gate is reached and the entry goes on.
    [Fact]
    public void AVisitorEntersACrossServerPrivoraRowOnItsOwnPortWhenSignTokenGivesNone()
    {
        Logon(false, route => route == "connector.entryHandler.visterLogin" ? Json("cuid", "v-7")
            : route == "connector.entryHandler.signToken" ? Json("tk", "t", "accountId", 5, "isSign", 1, "gameServerIp", "127.0.0.1") : null,
            new PRIVORAServerList { id = 30001, name = "PRIVORA-30001", state = CMServerState.Normal, host = "localhost" });
        CMM.current.privoraServer.port = server_.Port;
        VisitorEnters();
        Sent("game.playerHandler.entryGame");
        Assert.Equal(server_.Port, CMM.current.privoraServer.port);
        Assert.Equal("127.0.0.1", CMM.current.privoraServer.host);
    }

    // The PRIVORA entry push is taken when the account server runs over Http and the PRIVORA server over a
    // socket: the PRIVORA connection's state decides (the account's left it waiting for a push it never heard).
    [Fact]
    public void ThePrivoraEntryPushIsTakenWhenOnlyTheAccountServerIsOnHttp()
    {
        server_ = new PomeloTestServer((route, m) => route == "gate.gateHandler.queryEntry" ? server_.Gate() : PomeloTestServer.Sealed(Json()));
        ScreensSetup.SignedIn();
        CMPomeloManager.current.setUseDebugState(CMDebugState.Http);
        PRIVORAPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        DFCGM.current.entryGameBack = false;
        DFCGM.current.PRIVORAPlayerClub = null;
        PRIVORAPomeloManager.current.ConnectGate(server_.Host, server_.Port);
        Assert.True(TestEngine.RunUntil(DFCGM.current.getConnectGateState));
        // As LoginBoard opens it once the PRIVORA gate is connected.
        CMM.current.ui.showPRIVORAScale<PRIVORALoginConfirmBoard>("Prefabs/Common/", CMM.current.uiStay.transform);
        Sent("game.playerHandler.entryGame");
        Run(30);
        server_.Push("notifyEntryGame", Json("entryGameRet", 200, "id", 5, "name", "pushed", "gameQualify", Json("qualifySocre", 0), "guideStates", new JsonArray()));
        Assert.True(TestEngine.RunUntil(() => DFCGM.current.PRIVORAPlayerClub != null));
        Assert.Equal("pushed", DFCGM.current.PRIVORAPlayerClub.name);
    }

    // With no account server list (neither the Splash nor the Update scene had one) the Update scene shows the
    // 478 board and stays, instead of connecting to a server it has not got.
    [Fact]
    public void TheUpdateSceneShowsServerError478WhenNoAccountServerListWasHad()
    {
        var cdn = new BootCdn();
        try
        {
            cdn.PointGameConfigHere();
            CMM.current.accountServer = null;
            CMPomeloManager.current.setUseDebugState(CMDebugState.ASync);
            PlayerPrefs.DeleteKey("CMUserDiskData");
            EngineHost.LoadScene((int)CMSceneLevel.Splash);
            Assert.True(TestEngine.RunUntil(() => UnityEngine.Object.FindObjectOfType<CMServerErrorBoard>() != null, 5000));
            Assert.Equal((int)CMSceneLevel.UpgradeApp, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal("无法获取服务器信息，请检查网络", ScreensSetup.Field<Text>(UnityEngine.Object.FindObjectOfType<CMServerErrorBoard>(), "text_").text);
        }
        finally
        {
            cdn.Dispose();
            cdn.RestoreGameConfig();
        }
    }
}
