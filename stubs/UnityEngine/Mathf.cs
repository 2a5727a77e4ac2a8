/* Stand-in for UnityEngine.Mathf (engine): float math. */
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Log10(float f) => MathF.Log10(f);

        public static float Max(float a, float b) => MathF.Max(a, b);
    }
}
