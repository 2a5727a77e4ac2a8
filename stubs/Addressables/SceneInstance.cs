/* Stand-in for UnityEngine.ResourceManagement.ResourceProviders.SceneInstance (Addressables): a loaded scene. */
using UnityEngine.SceneManagement;

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance
    {
        internal SceneInstance(Scene scene)
        {
            Scene = scene;
        }

        public Scene Scene { get; }
    }
}
