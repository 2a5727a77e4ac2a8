/* Stand-in for UnityEditor.SceneManagement.EditorSceneManager (editor): the scene Play starts from. */
namespace UnityEditor.SceneManagement
{
    public static class EditorSceneManager
    {
        public static SceneAsset playModeStartScene { get; set; }
    }
}
