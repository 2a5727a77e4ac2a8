/* Stand-in for Reflex.Extensions.SceneExtensions (Reflex DI): a loaded scene's container. */
using Reflex.Core;
using UnityEngine.SceneManagement;

namespace Reflex.Extensions
{
    public static class SceneExtensions
    {
        public static Container GetSceneContainer(this Scene scene) => ContainerScope.Get(scene);
    }
}
