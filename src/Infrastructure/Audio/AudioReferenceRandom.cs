/*
 * Loads every clip in the serialized list and returns a randomly chosen loaded clip on each read
 * of Clip. A non-null handle array marks the reference as loaded, and Unload releases each handle
 * and clears the array.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Code.Infrastructure.Audio
{
    [Serializable]
    public class AudioReferenceRandom : AudioReference
    {
        /// <summary>
        /// Random.Range with int bounds excludes the upper bound, so with 3 clips the index is 0, 1
        /// or 2. Reading Clip before Load throws because the array is null.
        /// </summary>
        public AudioClip Clip => _clipHandles[UnityEngine.Random.Range(0, _clipHandles.Length)].Result;

        private AsyncOperationHandle<AudioClip>[] _clipHandles;
        
        [SerializeField]
        private AssetReference[] clips;
        
        public override async UniTask Load()
        {
            if (_clipHandles != null) 
                return;
            
            _clipHandles = new AsyncOperationHandle<AudioClip>[clips.Length];

            // Loads run one at a time, each awaited before the next starts.
            for (int i = 0; i < clips.Length; i++)
            {
                _clipHandles[i] = Addressables.LoadAssetAsync<AudioClip>(clips[i]);
                
                await _clipHandles[i];
            }
        }
        
        public override void Unload()
        {
            if (_clipHandles == null) 
                return;

            for (int i = 0; i < clips.Length; i++)
            {
                Addressables.Release(_clipHandles[i]);
            }

            _clipHandles = null;
        }
    }
}
