// Stands in for the Unity engine: UnityEngine.Time, advanced by the PlayerLoop one frame at a time
// (a frame lasts 1/targetFrameRate seconds of game time, 1/30 when none is set).
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();

        internal static float s_Time;
        internal static float s_DeltaTime;
        internal static float s_UnscaledTime;
        internal static float s_UnscaledDeltaTime;
        internal static float s_FixedTime;
        internal static float s_LevelLoadTime;
        internal static bool s_InFixedStep;
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;
        static readonly float s_MaximumDeltaTime = 1f / 3f;
        static int s_FrameCount;

        internal static void BeginFrame()
        {
            float step = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f;
            s_FrameCount++;
            s_UnscaledDeltaTime = step;
            s_UnscaledTime += step;
            s_DeltaTime = Math.Min(step, s_MaximumDeltaTime) * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime * s_TimeScale : s_DeltaTime; } }
        /// <summary>
        /// Unity smooths this value over recent frames; here it is the last frame's own delta, even
        /// inside a fixed step.
        /// </summary>
        public static float smoothDeltaTime { get { return s_DeltaTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
        public static int frameCount { get { return s_FrameCount; } }

        // Wall-clock seconds since start, never behind the frames' own unscaled time.
        public static float realtimeSinceStartup
        {
            get { return Math.Max((float)s_Clock.Elapsed.TotalSeconds, s_UnscaledTime); }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = Math.Max(0.0001f, value); }
        }

        /// <summary>
        /// Fixed at one third of a second; Unity lets maximumDeltaTime be set.
        /// </summary>
        public static float maximumDeltaTime { get { return s_MaximumDeltaTime; } }
    }
}
