/*
 * The serialized fields of the ConfigReferences asset, one for each Config type, named after that
 * type. Values are assigned on the asset in the editor.
 */
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.Configs
{
    public partial class ConfigReferences
    {
        public string VolumeSettings;
        public string UIPanelSettings;
        public string SceneInfo;
        /// <summary>
        /// Single configs get an AssetReference field; configs marked Multiple get a string.
        /// </summary>
        public AssetReference PlayerFactorySettings;
        public string ParticleInfo;
        public AssetReference InputServiceConfig;
        public AssetReference GameCamera;
        public AssetReference CanvasSettings;
        public string AudioSourceSettings;
        public AssetReference AudioSourcePrefab;
        public AssetReference AudioMixerSettings;
        public string AudioInfoConfig;
    }
}
