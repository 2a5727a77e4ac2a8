/*
 * Fills the locator's two lookup tables from the fields of the ConfigReferences asset.
 * ConfigGenerator writes this file, with one line for each type marked Config, sorted by type name
 * in descending order. Types marked Multiple map to a string field. All other types map to an
 * AssetReference field. The ConfigLocator constructor calls this after it has loaded the
 * references.
 */
namespace Code.Infrastructure.Configs
{
    public partial class ConfigLocator
    {
        partial void LoadConfigs()
        {
            // Multiple-config types go into the string table and are read with
            // TryGetManyConfigAssetReferences.
            _multipleConfigReferences.Add(typeof(Code.Infrastructure.Volume.VolumeSettings), _configReferences.VolumeSettings);
            _multipleConfigReferences.Add(typeof(Code.Infrastructure.UI.UIPanelSettings), _configReferences.UIPanelSettings);
            _multipleConfigReferences.Add(typeof(Code.Infrastructure.SceneLoader.SceneInfo), _configReferences.SceneInfo);
            _singleConfigReferences.Add(typeof(Code.Game.Gameplay.Player.Factory.PlayerFactorySettings), _configReferences.PlayerFactorySettings);
            _multipleConfigReferences.Add(typeof(Code.Infrastructure.Particles.ParticleInfo), _configReferences.ParticleInfo);
            _singleConfigReferences.Add(typeof(Code.Infrastructure.Input.InputServiceConfig), _configReferences.InputServiceConfig);
            // This single entry is the one CameraFactory looks up with
            // TryGetConfigAssetReference<GameCamera>.
            _singleConfigReferences.Add(typeof(Code.Infrastructure.Camera.GameCamera), _configReferences.GameCamera);
            _singleConfigReferences.Add(typeof(Code.Infrastructure.UI.CanvasSettings), _configReferences.CanvasSettings);
            _multipleConfigReferences.Add(typeof(Code.Infrastructure.Audio.AudioSourceSettings), _configReferences.AudioSourceSettings);
            _singleConfigReferences.Add(typeof(Code.Infrastructure.Audio.AudioSourcePrefab), _configReferences.AudioSourcePrefab);
            _singleConfigReferences.Add(typeof(Code.Infrastructure.Audio.AudioMixerSettings), _configReferences.AudioMixerSettings);
            _multipleConfigReferences.Add(typeof(Code.Infrastructure.Audio.AudioInfoConfig), _configReferences.AudioInfoConfig);
        }
    }
}
