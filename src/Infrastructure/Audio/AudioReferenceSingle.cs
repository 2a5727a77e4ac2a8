/*
 * Loads one addressable clip into Clip and releases it on Unload. The handle's validity serves as
 * the loaded flag, so a repeated Load or Unload call does nothing.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Code.Infrastructure.Audio
{
    [Serializable]
    public class AudioReferenceSingle : AudioReference
    {
        public AudioClip Clip { get; private set; }

        private AsyncOperationHandle<AudioClip> _clipHandle;

        [SerializeField]
        private AssetReference clip;
        
        public override async UniTask Load()
        {
            // A call made while an earlier load is still pending also returns here, and Clip stays
            // null until that load finishes.
            if (_clipHandle.IsValid()) 
                return;
        
            _clipHandle = Addressables.LoadAssetAsync<AudioClip>(clip);
            await _clipHandle;

            Clip = _clipHandle.Result;
        }

        public override void Unload()
        {
            if (!_clipHandle.IsValid()) 
                return;

            _clipHandle.Release();

            Clip = null;
        }
    }
}
