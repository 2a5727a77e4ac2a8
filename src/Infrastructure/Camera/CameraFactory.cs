/*
 * Builds the single game camera from the GameCamera config and hooks it to the camera state
 * machine. The constructor only fetches the config's asset reference. CreateCameraStateMachine
 * loads the config through Addressables, creates a "Camera" object that survives scene loads, and
 * returns the camera wrapped for the state machine context. CreateCameraStateMachineRunner and
 * Dispose both use the camera set there, so that method has to complete first.
 */
using System;
using Alchemy.Inspector;
using Code.Game.Gameplay.Player.Factory;
using Code.Infrastructure;
using Code.Infrastructure.Configs;
using Code.Infrastructure.Generators;
using Code.Infrastructure.StateMachine;
using Cysharp.Threading.Tasks;
using TinyGoose.Tremble;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.Rendering.Universal;

namespace Code.Infrastructure.Camera
{
    public class CameraFactory : IDisposable, ICameraFactory
    {
        private AsyncOperationHandle<GameCamera> _configHandle;
        private GameCamera _config;
        private AssetReference _gameCameraConfigReference;
        private UnityEngine.Camera _camera;

        public CameraFactory(IConfigLocator configLocator)
        {
            // This is null when GameCamera is not registered as a single config in the locator.
            _gameCameraConfigReference = configLocator.TryGetConfigAssetReference<GameCamera>();
        }

        /// <summary>
        /// The loaded handle is kept in a field so that Dispose can release the config later.
        /// </summary>
        public async UniTask<CameraStateMachineContext.CameraLoadedData> CreateCameraStateMachine()
        {
            _configHandle = Addressables.LoadAssetAsync<GameCamera>(_gameCameraConfigReference);
            await _configHandle;

            _config = _configHandle.Result;

            var cameraGO = new GameObject();
            cameraGO.name = "Camera";
            
            _camera = cameraGO.AddComponent<UnityEngine.Camera>();
            
            // The URP extension adds UniversalAdditionalCameraData when the camera has none, so
            // post-processing can be set on a camera that was just created.
            var data = _camera.GetUniversalAdditionalCameraData();
            data.renderPostProcessing = _config.PostProcessing;

            _camera.cameraType = CameraType.Game;
            // Both the orthographic size and the field of view are copied from the config; the
            // Orthographic flag decides which one the camera uses.
            _camera.orthographic = _config.Orthographic;
            _camera.orthographicSize = _config.OthographicSize;
            _camera.fieldOfView = _config.FieldOfView;
            _camera.nearClipPlane = _config.NearClip;
            _camera.farClipPlane = _config.FarClip;
            _camera.clearFlags = _config.ClearFlags;
            
            cameraGO.AddComponent<AudioListener>();
            // The camera, and the AudioListener on it, stay alive across scene loads until Dispose
            // destroys them.
            GameObject.DontDestroyOnLoad(cameraGO);

            return new CameraStateMachineContext.CameraLoadedData(_camera);
        }

        public void CreateCameraStateMachineRunner(CameraStateMachine cameraStateMachine)
        {
            var cameraRunner = _camera.gameObject.AddComponent<CameraStateMachineRunner>();
            cameraRunner.SetStateMachine(cameraStateMachine);
        }

        public void Dispose()
        {
            // This assumes CreateCameraStateMachine has already run: the handle is released and
            // the camera object is destroyed together.
            Addressables.Release(_configHandle);
            GameObject.Destroy(_camera.gameObject);
        }
    }
}
