/*
 * Loads every AudioInfoConfig under the label obtained from the config locator and builds a lookup
 * from partition and id to AudioReference. It then loads or unloads the clips of one partition at
 * a time. LoadConfigs must finish before LoadAudioClips or UnloadAudioClips, because both index
 * the dictionary and throw KeyNotFoundException for a partition with no configs. Dispose unloads
 * every reference and then releases the config handle.
 */
using System;
using System.Collections.Generic;
using Code.Infrastructure.Configs;
using Code.Infrastructure.Utils;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Code.Infrastructure.Audio
{
    public class AudioFactory : IAudioFactory, IDisposable, IAudioFactoryInitializer
    {
        /// <summary>
        /// Filled only by LoadConfigs; AudioService reads it for clip lookups and presence checks.
        /// </summary>
        public Dictionary<AudioPartition, Dictionary<int, AudioReference>> ReferenceDictionary { get; } = 
            new Dictionary<AudioPartition, Dictionary<int, AudioReference>>();
        
        private string _label;
        
        /// <summary>
        /// Holds the loaded config assets, which own the AudioReference objects stored in the
        /// dictionary, so it is released only in Dispose.
        /// </summary>
        private AsyncOperationHandle<IList<AudioInfoConfig>> _configsHandle;
        
        public AudioFactory(IConfigLocator configLocator)
        {
            _label = configLocator.TryGetManyConfigAssetReferences<AudioInfoConfig>();
        }
        
        public async UniTask LoadConfigs()
        {
            bool labelExists = await AddressablesUtilities.CheckLabelExists(_label);

            // With no such label the dictionary stays empty, so every CheckClip in AudioService
            // returns false and playback calls return early.
            if (!labelExists) 
                return;
            
            _configsHandle = Addressables.LoadAssetsAsync<AudioInfoConfig>(_label, null); 
            await _configsHandle;

            foreach (AudioInfoConfig config in _configsHandle.Result)
            {
                if (!ReferenceDictionary.ContainsKey(config.GroupPartition))
                {
                    ReferenceDictionary.Add(config.GroupPartition, new Dictionary<int, AudioReference>());
                }

                // Dictionary.Add throws ArgumentException when two configs share an id within one
                // partition.
                ReferenceDictionary[config.GroupPartition].Add(config.id, config.Reference);
            }
        }
        
        public async UniTask LoadAudioClips(AudioPartition groupPartition)
        {
            foreach (KeyValuePair<int, AudioReference> kvp in ReferenceDictionary[groupPartition])
            {
                // References load one after another; a task that has already finished, as when the
                // reference was loaded earlier, is not awaited.
                UniTask task = kvp.Value.Load();
                if (task.Status == UniTaskStatus.Pending) 
                    await task;
            }
        }
        
        public void UnloadAudioClips(AudioPartition groupPartition)
        {
            foreach (KeyValuePair<int, AudioReference> kvp in ReferenceDictionary[groupPartition])
            {
                kvp.Value.Unload();
            }
        }

        public void Dispose()
        {
            foreach (KeyValuePair<AudioPartition,Dictionary<int,AudioReference>> kvp in ReferenceDictionary)
            {
                foreach (KeyValuePair<int,AudioReference> kvp2 in kvp.Value)
                {
                    kvp2.Value.Unload();
                }
            }
            
            // A factory whose label was missing still has the default handle, which is not valid,
            // so the release is skipped.
            if (_configsHandle.IsValid()) 
                _configsHandle.Release();
        }
    }
}
