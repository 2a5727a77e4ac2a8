/* Stand-in for UnityEngine.ResourceManagement.ResourceLocations (Addressables): where an asset is. */
namespace UnityEngine.ResourceManagement.ResourceLocations
{
    public interface IResourceLocation
    {
    }

    internal sealed class ResourceLocation : IResourceLocation
    {
    }
}
