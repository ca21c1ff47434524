// Stand-in for the Unity engine: Time. The clock is advanced by EngineHost, one frame at a time. As in Unity, the
// clocks are kept in double precision and handed out as floats, so a frame or fixed step adds its exact length
// however long the program has run.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public class Time
    {
        /// <summary>
        /// Real time here counts from when this class's static fields are initialized, not from
        /// process start as Unity's realtimeSinceStartup does, so early readings can be smaller
        /// than Unity's.
        /// </summary>
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        internal static bool s_Simulated;
        internal static double s_SimulatedRealtime;

        internal static double s_Time;
        internal static float s_DeltaTime;
        internal static double s_UnscaledTime;
        internal static float s_UnscaledDeltaTime;
        internal static double s_FixedTime;
        internal static double s_FixedUnscaledTime;
        internal static float s_TimeScale = 1f;
        internal static float s_FixedDeltaTime = 0.02f;
        internal static float s_SmoothDeltaTime;
        internal static int s_FrameCount;
        internal static double s_LevelLoadTime;
        internal static bool s_InFixedTimeStep;

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_FixedTime = s_FixedUnscaledTime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_SmoothDeltaTime = 0f;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            s_FrameCount = 0;
            s_LevelLoadTime = 0f;
            s_SimulatedRealtime = 0f;
            s_InFixedTimeStep = false;
            maximumDeltaTime = 0.3333333f;
            captureFramerate = 0;
        }

        public static float time { get { return (float)(s_InFixedTimeStep ? s_FixedTime : s_Time); } }
        public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
        public static float deltaTime { get { return s_InFixedTimeStep ? s_FixedDeltaTime : s_DeltaTime; } }
        public static float fixedTime { get { return (float)s_FixedTime; } }
        public static float unscaledTime { get { return (float)s_UnscaledTime; } }
        public static float fixedUnscaledTime { get { return (float)s_FixedUnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float fixedUnscaledDeltaTime { get { return s_TimeScale > 0f ? s_FixedDeltaTime / s_TimeScale : s_FixedDeltaTime; } }
        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = Math.Max(value, 0.0001f); }
        }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float smoothDeltaTime { get { return s_SmoothDeltaTime; } }
        public static float timeScale
        {
            get { return s_TimeScale; }
            set
            {
                if (value < 0f || value > 100f) { Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); return; }
                s_TimeScale = value;
            }
        }
        public static int frameCount { get { return s_FrameCount; } }
        // With a set frame step the engine's clock is simulated, and so is real time.
        public static float realtimeSinceStartup { get { return (float)Realtime; } }
        internal static double Realtime { get { return s_Simulated ? s_SimulatedRealtime : s_Clock.Elapsed.TotalSeconds; } }
        public static int captureFramerate { get; set; }
        public static bool inFixedTimeStep { get { return s_InFixedTimeStep; } }
    }
}
