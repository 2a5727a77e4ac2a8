/*
 * Pools AudioSource objects cloned from a prefab loaded through Addressables and applies per-type
 * settings loaded by label. The constructor only reads the config references from the locator.
 * LoadConfigs then loads the prefab config and all settings together, loads the prefab that config
 * points to, indexes settings by sourceType and creates the pool, so GetSource works only after
 * LoadConfigs has finished. Dispose releases the load handles and clears the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.Infrastructure.Configs;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Pool;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Code.Infrastructure.Audio
{
    public class AudioSourcePool : IAudioSourcePool,
        IAudioSourcePoolInitializer, IDisposable
    {
        private IObjectPool<AudioSource> _pool;
        private GameObject _sourcePrefab;

        private Dictionary<AudioSourceType, AudioSourceSettings> _settings;
        private string _configsLabel;

        private AsyncOperationHandle<IList<AudioSourceSettings>> _handles;
        private AssetReference _sourcePrefabConfigReference;

        private AsyncOperationHandle<AudioSourcePrefab> _prefabConfigHandle;
        private AsyncOperationHandle<GameObject> _prefabHandle;

        public AudioSourcePool(IConfigLocator configLocator)
        {
            // The locator returns the Addressables label under which all AudioSourceSettings
            // assets are loaded as a group.
            _configsLabel = configLocator.TryGetManyConfigAssetReferences<AudioSourceSettings>();
            _sourcePrefabConfigReference = configLocator.TryGetConfigAssetReference<AudioSourcePrefab>();
        }

        public async UniTask LoadConfigs()
        {
            _prefabConfigHandle = Addressables.LoadAssetAsync<AudioSourcePrefab>(_sourcePrefabConfigReference);
            _handles = Addressables.LoadAssetsAsync<AudioSourceSettings>(_configsLabel, null);

            // The prefab reference lives inside the prefab config, so the prefab itself can only
            // be requested after this wait.
            await UniTask.WhenAll(_prefabConfigHandle.ToUniTask(), _handles.ToUniTask());

            _prefabHandle = Addressables.LoadAssetAsync<GameObject>(_prefabConfigHandle.Result.sourcePrefab);
            
            // ToDictionary throws when two settings assets share a sourceType, which makes
            // LoadConfigs fail instead of silently picking one.
            _settings = _handles.Result.ToDictionary(x => x.sourceType, x => x);

            await _prefabHandle.ToUniTask();
            _sourcePrefab = _prefabHandle.Result;
            
            // With collectionCheck on, releasing a source that is already in the pool throws. Once
            // 20 inactive sources are held, further released ones go to OnDestroyItem.
            _pool = new ObjectPool<AudioSource>(
                createFunc: CreateItem,
                actionOnRelease: OnRelease,
                actionOnDestroy: OnDestroyItem,
                collectionCheck: true,
                defaultCapacity: 10,
                maxSize: 20
            );
        }

        private AudioSource CreateItem()
        {
            AudioSource instantiate = GameObject.Instantiate(_prefabHandle.Result)
                .GetComponent<AudioSource>();
            instantiate.name = "PooledAudioSource";
            // Pooled sources survive scene loads, so one pool can serve every scene.
            GameObject.DontDestroyOnLoad(instantiate);
            return instantiate;
        }

        private void OnGet(AudioSource source)
        {
        }

        private void OnRelease(AudioSource source)
        {
            // Unity's overloaded bool check also catches sources whose objects were already
            // destroyed, so those are not touched.
            if (!source)
            {
                return;
            }

            source.Stop();
            source.resource = null;
            // Every pooled object must carry an AudioSourceFollower. Clearing its target stops a
            // reused source from following an object from its previous use.
            source.GetComponent<AudioSourceFollower>().FollowTarget = null;
        }

        private void OnDestroyItem(AudioSource source)
        {
            GameObject.Destroy(source.gameObject);
        }

        public AudioSource GetSource(AudioSourceType sourceType)
        {
            AudioSource source = _pool.Get();
            // A sourceType with no settings asset throws KeyNotFoundException. Only spatialBlend
            // is applied; other AudioSource fields keep whatever the prefab or the previous user
            // left.
            source.spatialBlend = _settings[sourceType].spatialBlend;
            return source;
        }

        public void ReleaseSource(AudioSource source)
        {
            _pool.Release(source);
        }

        public void Dispose()
        {
            Addressables.Release(_handles);
            Addressables.Release(_prefabConfigHandle);
            // Clear destroys the inactive sources held by the pool through OnDestroyItem; sources
            // currently handed out are not affected.
            _pool?.Clear();
            
            if (_sourcePrefab)
            {
                Addressables.Release(_sourcePrefab);
            }
        }
    }
}
