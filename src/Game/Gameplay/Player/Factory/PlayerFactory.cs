/*
 * Creates the player object once from an addressable reference held in a loaded settings asset,
 * and returns that same instance on every later call. After creation, InjectPlayer fills the
 * instance's components from a given container, and Dispose releases the instance through
 * Addressables.
 */
using System;
using Code.Infrastructure.Generators;
using Code.Infrastructure.Utils;
using Cysharp.Threading.Tasks;
using Reflex.Core;
using Reflex.Injectors;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Code.Game.Gameplay.Player.Factory
{
    public class PlayerFactory : IDisposable, IPlayerFactory
    {
        private readonly SingleConfig<PlayerFactorySettings> _config;
        private GameObject _playerInstance;

        public PlayerFactory(SingleConfig<PlayerFactorySettings> config) => 
            _config = config;

        public async UniTask<GameObject> CreatePlayer()
        {
            // Only the first call instantiates; later calls return the cached object without
            // loading again.
            if (_playerInstance is null)
                _playerInstance = await Addressables.InstantiateAsync(_config.Config.Player);

            return _playerInstance;
        }

        public void InjectPlayer(Container container) => 
            GameObjectInjector.InjectRecursive(_playerInstance, container);

        public void Dispose() => 
            Addressables.ReleaseInstance(_playerInstance);
    }

    [Config("Configs/Gameplay/PlayerFactory")]
    [CreateAssetMenu(fileName = "PlayerFactorySettings", menuName = "Configs/Gameplay/PlayerFactory")]
    public class PlayerFactorySettings : ScriptableObject
    {
        /// <summary>
        /// Addressable prefab that CreatePlayer instantiates.
        /// </summary>
        public AssetReference Player;
    }
}
