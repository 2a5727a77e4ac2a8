/* Stand-in for UnityEngine.Time (engine): a fixed 1/60 s frame. */
namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get; private set; }

        public static float time { get; private set; }

        /// <summary>
        /// Fixed, unlike Unity, where it varies per frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
        }

        internal static void Reset()
        {
            frameCount = 0;
            time = 0f;
        }
    }
}
