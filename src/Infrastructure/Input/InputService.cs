/*
 * Wraps an InputActionAsset that comes from the InputServiceConfig. LoadConfigs has to be awaited
 * before any other method, because every map or action call goes through the asset assigned there.
 * Maps and actions are chosen by index into the asset's lists.
 */
using System;
using Code.Infrastructure.Configs;
using Cysharp.Threading.Tasks;
using R3;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.InputSystem;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Code.Infrastructure.Input
{
    public class InputService : IInputService, IInputServiceInitializer
    {
        private InputActionAsset _inputActionAsset;
        private AsyncOperationHandle<InputServiceConfig> _configHandle;
        private readonly AssetReference _configReference;

        public InputService(IConfigLocator configLocator)
        {
            _configReference = configLocator.TryGetConfigAssetReference<InputServiceConfig>();
        }

        /// <summary>
        /// Until this completes, _inputActionAsset is null and every other method throws.
        /// </summary>
        public async UniTask LoadConfigs()
        {
            _configHandle = Addressables.LoadAssetAsync<InputServiceConfig>(_configReference);
            await _configHandle;
            _inputActionAsset = _configHandle.Result.inputActionAsset;
        }

        /// <summary>
        /// The enum value is used as an index, so the order of ActionMappings has to match the
        /// order of the action maps in the asset.
        /// </summary>
        public void EnableMap(ActionMappings actionMap)
        {
            _inputActionAsset.actionMaps[(int)actionMap].Enable();
        }

        public void DisableMap(ActionMappings actionMap)
        {
            _inputActionAsset.actionMaps[(int)actionMap].Disable();
        }

        /// <summary>
        /// mapId and actionId are list indices, not names; an index out of range throws.
        /// </summary>
        public void BindActionPerformed(int mapId, int actionId, Action<InputAction.CallbackContext> action)
        {
            _inputActionAsset.actionMaps[mapId].actions[actionId].performed += action;
        }

        public void BindActionCancelled(int mapId, int actionId, Action<InputAction.CallbackContext> action)
        {
            _inputActionAsset.actionMaps[mapId].actions[actionId].canceled += action;
        }

        /// <summary>
        /// Unbinding removes a handler only when the same delegate instance that was bound is
        /// passed.
        /// </summary>
        public void UnbindActionPerformed(int mapId, int actionId, Action<InputAction.CallbackContext> action)
        {
            _inputActionAsset.actionMaps[mapId].actions[actionId].performed -= action;
        }

        public void UnbindActionCancelled(int mapId, int actionId, Action<InputAction.CallbackContext> action)
        {
            _inputActionAsset.actionMaps[mapId].actions[actionId].canceled -= action;
        }

    }
}
