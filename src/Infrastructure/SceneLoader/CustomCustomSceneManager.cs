/*
 * Loads and unloads Addressables scenes by SceneId, using the SceneInfo assets read by LoadConfigs
 * to map each id to its scene asset. Each loaded scene's handle and its Reflex container are
 * tracked under the same id. ScenesContainers is observable, so listeners see containers being
 * added and removed. LoadConfigs must complete before LoadSceneAsync, because the scene-info
 * lookup there throws otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.Infrastructure.Configs;
using Code.Infrastructure.Utils;
using Cysharp.Threading.Tasks;
using ObservableCollections;
using Reflex.Core;
using Reflex.Extensions;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Code.Infrastructure.SceneLoader
{
    public class CustomCustomSceneManager : ISceneLoader, ISceneContainerManager, ICustomSceneManagerInitializer
    {
        public ObservableDictionary<SceneId, Reflex.Core.Container> ScenesContainers { get; } =
            new ObservableDictionary<SceneId, Reflex.Core.Container>();

        private Dictionary<SceneId, SceneInfo> _sceneInfos = new Dictionary<SceneId, SceneInfo>();
        private Dictionary<SceneId, AsyncOperationHandle<SceneInstance>> _loadedScenes = new();

        private AsyncOperationHandle<IList<SceneInfo>> _loadHandle;
        private AsyncOperationHandle<IList<SceneInfo>> _configHandle;
        
        private readonly string _configsLabel;


        public CustomCustomSceneManager(IConfigLocator configLocator)
        {
            _configsLabel = configLocator.TryGetManyConfigAssetReferences<SceneInfo>();
        }

        public async UniTask LoadSceneAsync(SceneId id, LoadSceneMode loadMode, bool setActive,
            Action<Scene, ContainerBuilder> extraInstall = null, Action<Scene, ContainerBuilder> overrideParent = null)
        {
            // Single mode is emulated: every scene tracked here is unloaded concurrently, and the
            // new scene is then always loaded additively, so scenes not loaded through this class
            // stay in place.
            if (loadMode == LoadSceneMode.Single)
            {
                var unloads = new List<UniTask>();
                for (int i = 0; i < _loadedScenes.Count; i++)
                {
                    unloads.Add(UnloadSceneAsync(_loadedScenes.Keys.ToList()[i]));
                }
                await UniTask.WhenAll(unloads.ToArray());
            }

            // The callbacks are attached only for the duration of this load, so they run while
            // this scene's container is built; they are detached below so later scenes are not
            // affected.
            if (extraInstall != null) ContainerScope.OnSceneContainerBuilding += extraInstall;
            if (overrideParent != null) ContainerScope.OnSceneContainerBuilding += overrideParent;
            
            
            // Add throws if this id is already loaded.
            _loadedScenes.Add(id,
                Addressables.LoadSceneAsync(_sceneInfos[id].SceneAsset, LoadSceneMode.Additive));
            await _loadedScenes[id];
            ScenesContainers.Add(id, _loadedScenes[id].Result.Scene.GetSceneContainer());
           

            if (extraInstall != null) ContainerScope.OnSceneContainerBuilding -= extraInstall;
            if (overrideParent != null) ContainerScope.OnSceneContainerBuilding -= overrideParent;
            
            
            if(setActive)
                SceneManager.SetActiveScene(_loadedScenes[id].Result.Scene);
        }

        public Scene GetScene(SceneId id)
        {
            return _loadedScenes[id].Result.Scene;
        }
        
        public async UniTask UnloadSceneAsync(SceneId id)
        {
            // Both maps are updated only after the unload finishes; an id that was never loaded
            // throws on lookup.
            await Addressables.UnloadSceneAsync(_loadedScenes[id]);
            _loadedScenes.Remove(id);
            ScenesContainers.Remove(id);
        }
        
        
        
        public async UniTask LoadConfigs()
        {
            if(await AddressablesUtilities.CheckLabelExists(_configsLabel))
            {
                // The callback runs once per loaded asset, filling _sceneInfos as results arrive.
                _configHandle = Addressables.LoadAssetsAsync<SceneInfo>(_configsLabel,
                OnSceneConfigLoaded);
            
                await _configHandle;
            }
        }

        private void OnSceneConfigLoaded(SceneInfo sceneInfoConfig)
        {
            // Stores a fresh runtime copy of the id and asset reference rather than the loaded
            // asset itself; a repeated SceneId makes Add throw.
            var newSceneInfoConfig = ScriptableObject.CreateInstance<SceneInfo>();
            newSceneInfoConfig.SceneId = sceneInfoConfig.SceneId;
            newSceneInfoConfig.SceneAsset = sceneInfoConfig.SceneAsset;
            _sceneInfos.Add(sceneInfoConfig.SceneId, newSceneInfoConfig);
        }
        

        public void Dispose()
        {
            // Only the config handle is released; scenes still loaded are not unloaded here.
            if (_configHandle.IsValid())
                Addressables.Release(_configHandle);
        }
    }
}
