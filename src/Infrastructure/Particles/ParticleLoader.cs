/*
 * Loads ParticleInfo assets by their Addressables label, then for each partition loads each
 * effect's prefab and asks the pool manager to build a pool from its ParticleSystem. Two maps
 * keyed by partition and then particle id share the same keys: one holds the infos and the other
 * the live prefab handles. LoadConfigs must finish before LoadParticleSystems; otherwise every
 * partition is empty and nothing is loaded. ReleaseParticles and Dispose delete each pool before
 * releasing the handle that backs it.
 */
using System.Collections.Generic;
using Code.Infrastructure.Configs;
using Code.Infrastructure.Utils;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Code.Infrastructure.Particles
{
    public class ParticleLoader :  IParticleLoader, IParticleLoaderInitializer
    {
        private readonly string _label;
        /// <summary>
        /// One inner map per partition, filled once by LoadConfigs and never cleared, so a released
        /// partition can be loaded again.
        /// </summary>
        private Dictionary<ParticlePartition, Dictionary<int ,ParticleInfo>> ParticleInfos { get; } = new();
        private readonly Dictionary<ParticlePartition, Dictionary<int, AsyncOperationHandle<GameObject>>> _particleSystemHandles = new();
        private AsyncOperationHandle<IList<ParticleInfo>> _configsHandle;

        private readonly IParticlePoolManagerForFabric _poolManagerForFabric;

        public ParticleLoader(IConfigLocator configLocator, IParticlePoolManagerForFabric poolManagerForFabric)
        {
            _poolManagerForFabric = poolManagerForFabric;
            _label = configLocator.TryGetManyConfigAssetReferences<ParticleInfo>();

            // Casts the indexes 0 to count minus one to the enum, so every partition gets its maps
            // only when the enum values run consecutively from zero; the indexers below assume
            // each partition key exists.
            for (int i = 0; i < typeof(ParticlePartition).GetEnumValues().Length; i++)
            {
                ParticleInfos.Add((ParticlePartition)i, new Dictionary<int, ParticleInfo>());
                _particleSystemHandles.Add((ParticlePartition)i, new Dictionary<int, AsyncOperationHandle<GameObject>>());
            }
        }

        public async UniTask LoadConfigs()
        {
            // With no assets under the label, the configs handle stays default, which is why
            // Dispose checks IsValid before releasing it.
            if (!await AddressablesUtilities.CheckLabelExists(_label))
                return;
            
            _configsHandle = Addressables.LoadAssetsAsync<ParticleInfo>(_label, null);
            
            await _configsHandle.ToUniTask();

            foreach (var particleInfoConfig in _configsHandle.Result)
            {    
                // Dictionary.Add throws if two infos share a particleId within the same partition.
                ParticleInfos[particleInfoConfig.particlePartition].Add(particleInfoConfig.particleId, particleInfoConfig);
            }
        }
        
        public async UniTask LoadParticleSystems(ParticlePartition partition)
        {

            foreach (var particleInfo in ParticleInfos[partition])
            {
                // A second call for an already loaded partition takes the else branch: the old
                // pool is deleted and its handle released before the prefab is requested again, so
                // no pool outlives its prefab.
                if (!_particleSystemHandles[partition].ContainsKey(particleInfo.Key))
                    _particleSystemHandles[partition].Add(particleInfo.Key,Addressables.LoadAssetAsync<GameObject>(particleInfo.Value.particleSystem));
                else
                {
                    _poolManagerForFabric.DeletePoolOfParticles(partition, particleInfo.Key);
                    Addressables.Release(_particleSystemHandles[partition][particleInfo.Key]);
                    _particleSystemHandles[partition][particleInfo.Key] = Addressables.LoadAssetAsync<GameObject>(particleInfo.Value.particleSystem);
                }
            }

            // All loads were started in the loop above, so they run together; this only waits for
            // each in turn before any pool is built.
            foreach (var handle in _particleSystemHandles[partition])
            {
                await handle.Value.ToUniTask();
            }

            // The ParticleSystem is taken from the root GameObject of the loaded prefab.
            foreach (var particleInfos in ParticleInfos[partition])
                _poolManagerForFabric.CreatePoolOfParticles(particleInfos.Value, _particleSystemHandles[partition][particleInfos.Key].Result.GetComponent<ParticleSystem>());
        }

        public void ReleaseParticles(ParticlePartition partition)
        {
            // Returns early for a partition that was never loaded or was already released; its
            // infos stay, so LoadParticleSystems can load it again.
            if (_particleSystemHandles[partition].Count == 0) return;
            
            foreach (var handle in _particleSystemHandles[partition])
            {
                _poolManagerForFabric.DeletePoolOfParticles(partition, handle.Key);
                Addressables.Release(handle.Value);
            }
            
            _particleSystemHandles[partition].Clear();
        }

        public void Dispose()
        {
            foreach (var particleSystemHandle in _particleSystemHandles)
            {
                foreach (var handle in particleSystemHandle.Value)
                {
                    _poolManagerForFabric.DeletePoolOfParticles(particleSystemHandle.Key, handle.Key);
                    handle.Value.Release();
                }
            }
            
            _particleSystemHandles.Clear();
            
            if(_configsHandle.IsValid())
                _configsHandle.Release();
        }
    }
}
