// Stand-in for the Unity engine: Time, on a simulated clock that EngineLoop advances each frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow, fixedNow, levelLoadAt;
        static float step, unscaledStep;
        static int frames;
        // Inside FixedUpdate, time and deltaTime are the fixed step's, as in Unity.
        internal static bool inFixedStep;

        public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : step; } }
        public static float unscaledTime { get { return (float)unscaledNow; } }
        public static float unscaledDeltaTime { get { return unscaledStep; } }
        /// <summary>
        /// This follows the simulated clock that Advance moves; in Unity it follows the real clock,
        /// even while frames stall.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaledNow; } }
        public static float timeSinceLevelLoad { get { return (float)(now - levelLoadAt); } }
        public static float fixedTime { get { return (float)fixedNow; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return frames; } }

        /// <summary>
        /// The frame step is not capped here; Unity clamps deltaTime to Time.maximumDeltaTime after
        /// a long frame.
        /// </summary>
        internal static void Advance(double seconds)
        {
            frames++;
            unscaledStep = (float)seconds;
            unscaledNow += seconds;
            step = (float)(seconds * timeScale);
            now += seconds * timeScale;
        }

        internal static void Reset()
        {
            now = unscaledNow = fixedNow = levelLoadAt = 0;
            step = unscaledStep = 0;
            frames = 0;
            inFixedStep = false;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }
}
