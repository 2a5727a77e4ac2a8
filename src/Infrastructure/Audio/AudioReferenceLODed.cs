/*
 * Loads four addressable clip variants, one per distance band, and exposes them as properties that
 * AudioService.GetLODClip picks from. The interior handle acts as the loaded flag for all four.
 * Load returns at once when that handle is valid and Unload returns at once when it is not, so the
 * four handles are started and released together.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Code.Infrastructure.Audio
{
    [Serializable]
    public class AudioReferenceLODed : AudioReference
    {
        public AudioClip Interior { get; private set; }
    
        public AudioClip Close { get; private set; }
    
        public AudioClip Distant { get; private set; }
    
        public AudioClip Far { get; private set; }
    
        private AsyncOperationHandle<AudioClip> _interiorClipHandle;
    
        private AsyncOperationHandle<AudioClip> _closeClipHandle;
    
        private AsyncOperationHandle<AudioClip> _distantClipHandle;
    
        private AsyncOperationHandle<AudioClip> _farClipHandle;
    
        [SerializeField]
        private AssetReference interior;

        [SerializeField]
        private AssetReference close;

        [SerializeField]
        private AssetReference distant;
        
        [SerializeField]
        private AssetReference far;
    
        public override async UniTask Load()
        {
            // A second call made while the first is still awaiting also returns here, before the
            // clip properties are set.
            if (_interiorClipHandle.IsValid()) 
                return;
        
            _interiorClipHandle = Addressables.LoadAssetAsync<AudioClip>(interior);
            _closeClipHandle = Addressables.LoadAssetAsync<AudioClip>(close);
            _distantClipHandle = Addressables.LoadAssetAsync<AudioClip>(distant);
            _farClipHandle = Addressables.LoadAssetAsync<AudioClip>(far);

            // The four loads run concurrently, and the properties stay null until all of them
            // finish.
            await UniTask.WhenAll(_interiorClipHandle.ToUniTask(), _closeClipHandle.ToUniTask(), _distantClipHandle.ToUniTask(), _farClipHandle.ToUniTask());
        
            Interior = _interiorClipHandle.Result;
            Close = _closeClipHandle.Result;
            Distant = _distantClipHandle.Result;
            Far = _farClipHandle.Result;
        }

        public override void Unload()
        {
            if (!_interiorClipHandle.IsValid()) 
                return;
           
            // After release the interior handle no longer reports valid, so a later Load starts
            // fresh loads.
            _interiorClipHandle.Release();
            _closeClipHandle.Release();
            _distantClipHandle.Release();
            _farClipHandle.Release();
            
            // Clearing the properties keeps callers from using clips whose handles were released.
            Interior = null;
            Close = null;
            Distant = null;
            Far = null;
        }
    }
}
