/* Stand-in for UnityEngine.ResourceManagement.ResourceLocations (Addressables): where an asset is, by address. */
namespace UnityEngine.ResourceManagement.ResourceLocations
{
    public interface IResourceLocation
    {
        string PrimaryKey { get; }
    }

    internal sealed class ResourceLocation : IResourceLocation
    {
        public ResourceLocation(string address)
        {
            PrimaryKey = address;
        }

        public string PrimaryKey { get; }
    }
}
