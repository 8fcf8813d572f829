// Stand-in for UnityEngine.Time: game time, advanced by the runtime a fixed step per frame and scaled by timeScale.
namespace UnityEngine
{
    public sealed class Time
    {
        static float _timeScale = 1f;

        /// <summary>Scaled game time since the start (seconds).</summary>
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>Unscaled time since the start: the sum of the runtime's steps.</summary>
        public static float realtimeSinceStartup { get; private set; }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float step)
        {
            frameCount++;
            realtimeSinceStartup += step;
            deltaTime = step * _timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            _timeScale = 1f;
        }
    }
}
