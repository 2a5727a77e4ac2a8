/* Stand-in for UnityEngine.AddressableAssets.AssetReference (Addressables): an asset's address. */
namespace UnityEngine.AddressableAssets
{
    public class AssetReference
    {
        private readonly string _address;

        public AssetReference(string address)
        {
            _address = address;
        }

        public virtual object RuntimeKey => _address;
    }
}
