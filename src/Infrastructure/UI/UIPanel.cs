/*
 * Base for panels created by UIFactory: subclasses implement async Open and Close, and Dispose
 * frees the instance through Addressables, which relies on it being instantiated with handle
 * tracking.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.UI
{
    public abstract class UIPanel : MonoBehaviour, IDisposable
    {
        public UIPanelType PanelType { get; set; }
        
        public abstract UniTask Open(CancellationToken cts = default);
        public abstract UniTask Close(CancellationToken cts = default);
        
        public void Dispose() => Addressables.ReleaseInstance(gameObject);
    }
}
