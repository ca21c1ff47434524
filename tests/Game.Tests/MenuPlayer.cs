using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A returning player on a main menu, against the game-server stand-in (in-process, free ports, a data folder of its
// own): the club the stand-in keeps for this device's visitor account has its name and the new-player guide done
// (every guide state of the mode's table), and the served open state sends a first start to the mode. The start
// boots from scene 0; the player taps the visitor login, closes the login notice, taps enter, and the game goes
// through the mode's loading scene to its main menu. Buttons are then tapped through the engine's input.
public sealed class MenuPlayer : IDisposable
{
    public readonly StandIn Server;
    public readonly ConcurrentQueue<string> Log = new ConcurrentQueue<string>();
    static readonly ConcurrentQueue<string> errors_ = new ConcurrentQueue<string>();
    readonly TestStage stage_ = new TestStage();
    readonly string data_ = Path.Combine(Path.GetTempPath(), "menu-" + Environment.ProcessId + "-" + Guid.NewGuid().ToString("N"));

    static MenuPlayer()
    {
        Application.logMessageReceivedThreaded += (c, st, t) => { if (t == LogType.Exception) errors_.Enqueue(c + "\n" + st); };
    }

    // clubSetUp changes the stored club further before the player enters (a level, lists of its own).
    public MenuPlayer(CMServerType mode, Action<JsonObject> clubSetUp = null)
    {
        CMPomeloManager.current.ClearAllMessage();
        CCPomeloManager.current.ClearAllMessage();
        PRIVORAPomeloManager.current.ClearAllMessage();
        Server = new StandIn(data_) { Log = Log.Enqueue };
        BootCdn.PointGameConfigAt(Server.Cdn.Port, "windows");
        if (mode == CMServerType.KOF)
            Server.Cdn.Files["/windows/OpenState.txt"] = Cdn.Table("FestivalOpenState\tLogGuiYin\tLegalState", "0\t0\t" + (int)OpenState.State.UnLegal);
        PlayerPrefs.DeleteKey("CMUserDiskData");
        EngineHost.LoadScene(0);
        Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.Logon && Find("FastButton_") != null);
        TestEngine.RunFrames(2);   // the login box's Start wires its buttons

        Click("FastButton_");
        Wait(() => CMM.current.loginType == CMLoginType.Visitor && Find("LoginGameNoticeBoard(Clone)/confirmButton_") != null && !CMPomeloManager.current.busy);
        long account = (long)Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"];
        Stack stack = mode == CMServerType.KOF ? Stack.Kof : Stack.Privora;
        JsonObject club = Server.Store.Club(account, stack);
        club["name"] = "本地一队";
        var guides = new JsonArray();
        int[] ids = mode == CMServerType.KOF
            ? CCTableReader.current.LoadFromSourceOrCache(typeof(GuideState)).Select(g => g.id).ToArray()
            : PRIVORATableReader.current.LoadFromSourceOrCache(typeof(PRIVORAGuideState)).Select(g => g.id).ToArray();
        foreach (int id in ids) guides.Add(PomeloServer.Json("id", (long)id, "state", 1L));
        club["guideStates"] = guides;
        if (clubSetUp != null) clubSetUp(club);
        Server.Store.SaveClub(account, stack);

        Click("LoginGameNoticeBoard(Clone)/confirmButton_");
        Wait(() => Find("enterGameButton_") != null);
        Click("enterGameButton_");
        int menu = (int)(mode == CMServerType.KOF ? CMSceneLevel.Community : CMSceneLevel.PRIVORACommunity);
        Wait(() => SceneManager.GetActiveScene().buildIndex == menu);
        TestEngine.RunUntil(() => false, 120);   // the menu's Start and its first requests
    }

    public void Dispose()
    {
        // The game managers outlive the scenes: a board a job left the menu from is not reopened in the next job's menu.
        if (GM.IsAlive) GM.current.resetLastShowBoard();
        if (DFCGM.IsAlive) DFCGM.current.resetLastShowBoard();
        // The scene ends and the stand-in goes first; the connections to it report their end meanwhile, so that
        // the next job does not meet one of them ending (the account connection's end made its next request fail).
        TestEngine.ClearStage();
        Server.Dispose();
        PRIVORAPomeloManager.current.DisconnectByManual();
        TestEngine.RunUntil(() => false, 100);
        CMPomeloManager.current.ClearAllMessage();
        CCPomeloManager.current.ClearAllMessage();
        PRIVORAPomeloManager.current.ClearAllMessage();
        BootCdn.RestoreShippedConfig();
        stage_.Dispose();
        Directory.Delete(data_, true);
    }

    // Frames with real time passing (1 ms a frame), so that the stand-in's replies arrive, until the condition holds.
    public void Wait(Func<bool> condition, int maxFrames = 5000)
    {
        if (!TestEngine.RunUntilAnswered(condition, maxFrames))
            throw new Xunit.Sdk.XunitException("timed out; stand-in log:\n" + string.Join("\n", Log.TakeLast(15)) + "\ngame exceptions:\n" + string.Join("\n", errors_.TakeLast(3)));
    }

    // The object on screen with this name or path end (the start's Player finds it as the player names it).
    public static GameObject Find(string name) { return Start.Player.Find(name); }

    // The player taps it through the engine's input as soon as it is on screen; the tap lands at the start of the
    // next frame.
    public void Click(string name)
    {
        GameObject target = null;
        Assert.True(TestEngine.RunUntil(() => (target = Find(name)) != null, 300), name + " is not on screen");
        Input.SimulateClick(target);
        TestEngine.RunUntil(() => false, 2);
    }

    public void Type(string name, string text)
    {
        GameObject target = Find(name);
        Assert.True(target != null, name + " is not on screen");
        Input.SimulateTyping(target, text);
        TestEngine.RunUntil(() => false, 2);
    }

    // The board of this type once it is open and started.
    public T Shown<T>() where T : Component
    {
        T board = null;
        Wait(() => (board = UnityEngine.Object.FindObjectOfType<T>()) != null);
        TestEngine.RunUntil(() => false, 2);
        return board;
    }

    // The KOF match a board started, at its kick-off: the match scene with the match type, the player's club against
    // the opponent named, eleven a side.
    public CoreGameManager KofKickOff(MatchType type, string opponent)
    {
        Wait(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.CoreGame && CoreGameManager.current && CoreGameManager.current.matchState == MatchState.KickStart, 1500);
        CoreGameManager m = CoreGameManager.current;
        Assert.Equal(type, CoreGameManager.currentMatchType);
        Assert.Equal("本地一队", m.teamA.data.name);
        Assert.Equal(opponent, m.teamB.data.name);
        Assert.Equal(11, m.teamA.ballers.Count(b => b));
        Assert.Equal(11, m.teamB.ballers.Count(b => b));
        return m;
    }

    // The club the stand-in keeps for this player.
    public JsonObject Club(Stack stack) { return Server.Store.Club((long)Server.Store.Account("device", CMM.current.deviceUniqueIdentifier)["id"], stack); }

    // The requests the stand-in answered on this route (its one-line log).
    public int Requests(string route) { return Log.Count(l => l.Contains(route)); }

    // The first three payment routes the stand-in answered, by their last name (the payment info asked apart).
    public string[] PaymentSteps() { return Log.Where(l => l.Contains("paymentHandler") && !l.Contains("getPaymentInfo")).Select(l => l.Split('.').Last()).Take(3).ToArray(); }
}
