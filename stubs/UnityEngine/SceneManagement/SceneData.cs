/* Part of the UnityEngine stand-in: what the engine keeps about one scene. */
namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        private static int _nextHandle = 1;

        internal SceneData(bool untitled)
        {
            Handle = _nextHandle++;
            Untitled = untitled;
        }

        internal int Handle { get; }

        internal bool Untitled { get; }

        internal bool Loaded { get; set; } = true;
    }
}
