/* Stand-in for UnityEngine.Resources (engine): loads an asset under Assets/Resources/ from the JSON asset store. */
namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => AssetStore.Load("Resources/" + path) as T;
    }
}
