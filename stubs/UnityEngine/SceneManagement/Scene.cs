/* Stand-in for UnityEngine.SceneManagement.Scene (engine): a handle to a loaded scene. */
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal readonly SceneData Data;

        internal Scene(SceneData data)
        {
            Data = data;
        }

        public bool IsValid() => Data != null && Data.Loaded;

        public GameObject[] GetRootGameObjects()
        {
            // An unloaded scene gives an empty array here; Unity throws ArgumentException.
            var data = Data;
            return Object.Live.OfType<GameObject>().Where(g => g.transform.parent == null && g.OwnerScene == data).ToArray();
        }

        public override bool Equals(object other) => other is Scene scene && scene.Data == Data;

        public override int GetHashCode() => Data?.Handle ?? 0;
    }
}
