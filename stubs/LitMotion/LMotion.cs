/* Stand-in for LitMotion.LMotion: starts building a float motion. */
namespace LitMotion
{
    public static class LMotion
    {
        public static MotionBuilder Create(float from, float to, float duration) => new MotionBuilder(from, to, duration);
    }
}
