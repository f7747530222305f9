// Stand-in for the Unity engine's Time: simulated clock advanced by Host.Step, one frame of Host.FrameTime each.
namespace UnityEngine
{
    public static class Time
    {
        static float frameTime, frameDelta, realTime;
        internal static bool inFixedStep;

        public static float time { get { return inFixedStep ? fixedTime : frameTime; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return realTime; } }

        internal static void BeginFrame()
        {
            frameCount++;
            // Real time here is simulated too: it grows by Host.FrameTime each frame, where Unity
            // reads the wall clock.
            realTime += Host.FrameTime;
            frameDelta = Host.FrameTime * timeScale;
            frameTime += frameDelta;
        }

        internal static void Reset()
        {
            frameTime = frameDelta = realTime = 0f;
            fixedTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
            inFixedStep = false;
        }
    }
}
