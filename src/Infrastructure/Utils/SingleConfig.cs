/*
 * One settings asset of type T, loaded through Addressables from the reference the config locator
 * holds for T.
 */
using Code.Infrastructure.Configs;
using Cysharp.Threading.Tasks;
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.Utils
{
    public class SingleConfig<T>
    {
        public T Config { get; private set; }

        public async UniTask LoadConfig()
        {
            Config = await Addressables.LoadAssetAsync<T>(new ConfigLocator().TryGetConfigAssetReference<T>());
        }
    }
}
