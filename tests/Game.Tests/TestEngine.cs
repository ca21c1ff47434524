using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons (CMM.current is made once, by CMM's static constructor) live
// for the whole test run, as in one run of the player: tests share one engine, never reset it, and run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestEngine
{
    static TestEngine()
    {
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(EngineHost.PersistentDataPath);
        EngineHost.FrameStep = 1f / 60f;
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

    public static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++) EngineHost.RunFrame();
    }
}
