// Stand-in for the Unity engine (UnityEngine.Time): the clock that Host.Frame advances; game time follows the
// time scale, real time does not.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled game time, kept in double so that many small frames add up exactly enough.</summary>
        internal static double Now;
        internal static double Real;
        internal static float Delta;
        internal static float UnscaledDelta;
        internal static int Frames;

        public static float time { get { return (float)Now; } }

        public static float deltaTime { get { return Delta; } }

        public static float unscaledDeltaTime { get { return UnscaledDelta; } }

        public static float timeScale { get; set; } = 1f;

        /// <summary>Advances with each frame's length, unscaled (the host's clock, not the wall clock).</summary>
        public static float realtimeSinceStartup { get { return (float)Real; } }

        public static int frameCount { get { return Frames; } }

        internal static void Advance(float dt)
        {
            Frames++;
            UnscaledDelta = dt;
            Delta = dt * timeScale;
            Now += Delta;
            Real += dt;
        }
    }
}
