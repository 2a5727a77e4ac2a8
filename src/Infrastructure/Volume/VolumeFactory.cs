/*
 * Loads the volume settings by their label, when any asset carries it.
 */
using Code.Infrastructure.Configs;
using Code.Infrastructure.Utils;
using Cysharp.Threading.Tasks;
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.Volume
{
    public class VolumeFactory : IVolumeFactory, IVolumeFactoryInitializer
    {
        private readonly string _label;

        public VolumeFactory(IConfigLocator configLocator)
        {
            // The label is looked up once, at construction.
            _label = configLocator.TryGetManyConfigAssetReferences<VolumeSettings>();
        }

        public async UniTask LoadConfigs()
        {
            // When no asset carries the label, loading is skipped entirely, so having no volume
            // settings is not an error. The loaded assets are not kept here, and no per-asset
            // callback is passed.
            if (await AddressablesUtilities.CheckLabelExists(_label))
                await Addressables.LoadAssetsAsync<VolumeSettings>(_label, null);
        }
    }
}
