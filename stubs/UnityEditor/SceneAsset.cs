/* Stand-in for UnityEditor.SceneAsset (editor): a scene file, known by its path. */
using Object = UnityEngine.Object;

namespace UnityEditor
{
    public class SceneAsset : Object
    {
        internal SceneAsset(string path)
        {
            Path = path;
            name = System.IO.Path.GetFileNameWithoutExtension(path);
        }

        public string Path { get; }
    }
}
