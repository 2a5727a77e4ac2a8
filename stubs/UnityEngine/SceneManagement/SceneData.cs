/* Part of the UnityEngine stand-in: what the engine keeps about one scene. */
namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        private static int _nextHandle = 1;

        internal SceneData(string path, bool untitled)
        {
            Handle = _nextHandle++;
            Path = path;
            Name = System.IO.Path.GetFileNameWithoutExtension(path);
            Untitled = untitled;
        }

        internal int Handle { get; }

        internal string Path { get; }

        internal string Name { get; }

        internal bool Untitled { get; }

        internal bool Loaded { get; set; } = true;
    }
}
