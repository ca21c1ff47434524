using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons (CMM.current is made once, by CMM's static constructor) live
// for the whole test run, as in one run of the player: tests share one engine, never reset it, and run one
// at a time. As the player, the engine has the start's scene list from the first test on.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestEngine
{
    // An empty scene: loading it ends the scenes of an earlier job (what DontDestroyOnLoad keeps stays).
    public const int EmptyScene = 99;

    static TestEngine()
    {
        // A data folder of this run alone (one left by an earlier process of the same id is dropped).
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        if (Directory.Exists(data)) Directory.Delete(data, true);
        Directory.CreateDirectory(data);
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(data, true); } catch (IOException) { } };
        EngineHost.PersistentDataPath = data;
        EngineHost.FrameStep = 1f / 60f;
        Start.Program.RegisterScenes();
        EngineHost.RegisterScene(EmptyScene, "tests-empty");
    }

    // Runs frames of 1/60 s until the condition holds, letting real time pass too (1 ms a frame) so that
    // replies from sockets and HTTP can arrive; false if maxFrames ran out first.
    public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition()) return true;
            EngineHost.RunFrame();
            Thread.Sleep(1);
        }
        return condition();
    }

    // As RunUntil, for a reply of the stand-in's threads: on a loaded machine they answer late, so the frames go on
    // for at least 30 s of real time before the wait fails.
    public static bool RunUntilAnswered(Func<bool> condition, int maxFrames)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        bool held = RunUntil(condition, maxFrames);
        while (!held && clock.Elapsed.TotalSeconds < 30) held = RunUntil(condition, 100);
        return held;
    }

    public static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++) EngineHost.RunFrame();
    }

    // The stage every test starts from: the launcher and PRIVORA managers are made (once, CMM by its static
    // constructor, DFCGM on first use) and started, a scene load still asked for is done, then the empty scene
    // is loaded (no scene of an earlier job runs on; its canvas clears CMM.current.ui), the stay canvas kept
    // across scenes is gone with the boards left open on it, the game managers' timers (busy and timeout
    // boards, time scale) and coroutines are stopped, and time runs at scale 1.
    public static void ClearStage()
    {
        GC.KeepAlive(CMM.current);
        GC.KeepAlive(DFCGM.current);
        RunFrames(1);
        EngineHost.LoadScene(EmptyScene);
        foreach (UICanvasStay stay in UnityEngine.Object.FindObjectsOfType<UICanvasStay>()) UnityEngine.Object.DestroyImmediate(stay.transform.root.gameObject);
        foreach (MonoBehaviour manager in TestStage.Managers())
        {
            manager.StopAllCoroutines();
            manager.CancelInvoke();
        }
        Time.timeScale = 1f;
    }

    // The end of a job against a loopback server: the scene ends and the server goes first; the connections to it
    // report their end meanwhile, and the next job finds the connection managers clean.
    public static void EndJob(PomeloTestServer server, TestStage stage)
    {
        ClearStage();
        if (server != null) server.Dispose();
        PRIVORAPomeloManager.current.DisconnectByManual();
        RunUntil(() => false, 100);
        CMPomeloManager.current.ClearAllMessage();
        CCPomeloManager.current.ClearAllMessage();
        PRIVORAPomeloManager.current.ClearAllMessage();
        stage.Dispose();
    }
}

// What one test changes in the engine and game of the run, put back at its end, so that each test starts
// the same way whatever ran before it (a test class holds one for each of its tests). At the start and at the end the stage is cleared
// (TestEngine.ClearStage); at the end these are also put back as they were at the start: the saved data
// (PlayerPrefs), the fields of the launcher and game managers (CMM, GM, DFCGM), the connection managers'
// debug state, the start's scene list and the quit request.
public sealed class TestStage : IDisposable
{
    static string Prefs { get { return Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.txt"); } }
    readonly string prefs_;
    readonly List<(object owner, FieldInfo field, object value)> fields_ = new List<(object, FieldInfo, object)>();
    readonly CMDebugState[] debug_;
    readonly bool quit_;

    public TestStage()
    {
        TestEngine.ClearStage();
        PlayerPrefs.Save();
        prefs_ = File.Exists(Prefs) ? File.ReadAllText(Prefs) : null;
        foreach (MonoBehaviour manager in Managers())
            for (Type t = manager.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) fields_.Add((manager, f, f.GetValue(manager)));
        debug_ = new[] { CMPomeloManager.current.myDebugState, CCPomeloManager.current.myDebugState, PRIVORAPomeloManager.current.myDebugState };
        quit_ = EngineHost.QuitRequested;
    }

    // CMM, and GM and DFCGM where they have been made (GM wakes on the server row that a test sets first).
    internal static IEnumerable<MonoBehaviour> Managers()
    {
        yield return CMM.current;
        GM gm = UnityEngine.Object.FindObjectOfType<GM>();
        if (gm != null) yield return gm;
        DFCGM dfc = UnityEngine.Object.FindObjectOfType<DFCGM>();
        if (dfc != null) yield return dfc;
    }

    public void Dispose()
    {
        TestEngine.ClearStage();
        foreach (var (owner, field, value) in fields_) field.SetValue(owner, value);
        CMPomeloManager.current.myDebugState = debug_[0];
        CCPomeloManager.current.myDebugState = debug_[1];
        PRIVORAPomeloManager.current.myDebugState = debug_[2];
        if (prefs_ == null) File.Delete(Prefs);
        else File.WriteAllText(Prefs, prefs_);
        EngineHost.PersistentDataPath = EngineHost.PersistentDataPath;   // PlayerPrefs are read again from the file
        Start.Program.RegisterScenes();
        if (!quit_) typeof(Application).GetField("s_QuitRequested", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
    }
}
