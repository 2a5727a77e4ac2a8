/* Stand-in for UnityEngine.AddressableAssets.Addressables: loads assets, labels, instances and scenes from the
   JSON asset store (AssetStore); every operation completes on a later frame. ReleaseInstance destroys only what
   InstantiateAsync made. */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        private static readonly List<Operation> _live = new List<Operation>();

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key) =>
            Run(() => (TObject)LoadAddress(Address(key)));

        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback) =>
            Run(() =>
            {
                IList<TObject> assets = AssetStore.LoadLabel(Address(key), typeof(TObject)).Cast<TObject>().ToList();
                foreach (TObject asset in assets)
                {
                    callback?.Invoke(asset);
                }
                return assets;
            });

        public static AsyncOperationHandle<IList<IResourceLocation>> LoadResourceLocationsAsync(object key) =>
            Run(() => (IList<IResourceLocation>)AssetStore.LabelAddresses(Address(key))
                .Select(address => (IResourceLocation)new ResourceLocation()).ToList());

        /// <summary>
        /// In this stub, instantiateInWorldSpace and trackHandle are ignored, and the copy always
        /// keeps its transform relative to the parent. Unity's Addressables keeps the world
        /// position when instantiateInWorldSpace is true.
        /// </summary>
        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null,
            bool instantiateInWorldSpace = false, bool trackHandle = true) =>
            Run(() => Object.Instantiate((GameObject)LoadAddress(Address(key)), parent));

        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode loadMode) =>
            Run(() => new SceneInstance(SceneManager.LoadScene(Address(key), loadMode)));

        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(AsyncOperationHandle<SceneInstance> handle) =>
            Run(() =>
            {
                SceneInstance scene = handle.Result;
                SceneManager.UnloadScene(scene.Scene);
                Release(handle);
                return scene;
            });

        /// <summary>
        /// This stub keeps no reference count and never unloads anything: releasing only marks this
        /// one operation invalid. Unity's Addressables counts references and unloads an asset when
        /// the count reaches zero.
        /// </summary>
        public static void Release<TObject>(AsyncOperationHandle<TObject> handle)
        {
            if (!handle.IsValid())
            {
                throw new InvalidOperationException("Releasing an invalid AsyncOperationHandle.");
            }
            handle.Operation.Released = true;
            _live.Remove(handle.Operation);
        }

        public static void Release<TObject>(TObject asset) where TObject : Object
        {
            Operation operation = _live.FirstOrDefault(o => ReferenceEquals(o.Value, asset));
            if (operation != null)
            {
                operation.Released = true;
                _live.Remove(operation);
            }
        }

        public static void ReleaseInstance(GameObject instance)
        {
            bool tracked = _live.Any(o => ReferenceEquals(o.Value, instance));
            Release(instance);
            if (tracked)
            {
                Object.Destroy(instance);
            }
        }

        private static AsyncOperationHandle<TObject> Run<TObject>(Func<TObject> work)
        {
            Operation<TObject> operation = new Operation<TObject>();
            _live.Add(operation);
            EngineLoop.Schedule(() =>
            {
                try
                {
                    operation.Source.SetResult(work());
                }
                catch (Exception e)
                {
                    operation.Source.SetException(e);
                }
            });
            return new AsyncOperationHandle<TObject>(operation);
        }

        /// <summary>
        /// Only string keys and AssetReference keys work in this stub; any other key throws an
        /// InvalidCastException. Unity's Addressables also accepts IResourceLocation keys.
        /// </summary>
        private static string Address(object key) =>
            key is AssetReference reference ? (string)reference.RuntimeKey : (string)key;

        private static object LoadAddress(string address) =>
            AssetStore.Load(address) ?? throw new KeyNotFoundException($"Addressables: no asset at address '{address}'.");
    }
}
