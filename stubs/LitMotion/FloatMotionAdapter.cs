/* Stand-in for LitMotion.Adapters.FloatMotionAdapter: linear interpolation of a float. */
namespace LitMotion.Adapters
{
    internal static class FloatMotionAdapter
    {
        internal static float Evaluate(float from, float to, float t) => from + (to - from) * t;
    }
}
