// Stand-in for the Unity engine: Time. The frame loop (Engine.Step) sets the values.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_DeltaTime, s_UnscaledTime;
        internal static int s_FrameCount;

        public static float time => s_Time;
        public static float deltaTime => s_DeltaTime;
        /// <summary>Real seconds since start; with Engine.SimulatedDeltaTime set, the simulated (unscaled) time.</summary>
        public static float realtimeSinceStartup => Engine.SimulatedDeltaTime > 0 ? s_UnscaledTime : (float)Engine.s_Clock.Elapsed.TotalSeconds;
        public static int frameCount => s_FrameCount;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = 0;
            s_FrameCount = 0;
        }
    }
}
