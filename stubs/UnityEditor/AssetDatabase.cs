/* Stand-in for UnityEditor.AssetDatabase (editor): loads a scene asset the host holds. */
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    public static class AssetDatabase
    {
        public static T LoadAssetAtPath<T>(string path) where T : Object =>
            SceneManager.HasScene(path) ? new SceneAsset(path) as T : null;
    }
}
