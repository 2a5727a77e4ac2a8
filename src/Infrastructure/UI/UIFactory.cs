/*
 * Builds UI panels from Addressables prefabs on one of two canvases: an externally supplied Canvas
 * and a GameplayCanvas built from CanvasSettings. LoadConfigs loads the per-type panel settings
 * and the canvas settings, and it must finish before LoadPanel or SetCanvasCamera. SetCanvas must
 * also run before either of them uses the main Canvas. Both canvases are kept across scene loads,
 * and Dispose releases the handles and destroys only the canvas this class created.
 */
using System.Collections.Generic;
using System.Linq;
using Code.Infrastructure.Configs;
using Code.Infrastructure.Utils;
using Cysharp.Threading.Tasks;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

namespace Code.Infrastructure.UI
{
    public class UIFactory : IUIFactory, IUIFactoryInitializer
    {
        private Dictionary<UIPanelType, UIPanelSettings> _configs = new();
        
        private readonly AssetReference _canvasConfigReference;
        private readonly string _configsLabel;
        
        private AsyncOperationHandle<IList<UIPanelSettings>> _configsHandle;
        private AsyncOperationHandle<CanvasSettings> _canvasSettingsHandle;
        
        private CanvasSettings _canvasConfig;
        private GameObject _gameplayCanvas;
        
        public Canvas GameplayCanvas { get; private set; }
        public Canvas Canvas { get; private set; }


        public UIFactory(IConfigLocator configLocator)
        {
            _configsLabel = configLocator.TryGetManyConfigAssetReferences<UIPanelSettings>();
            _canvasConfigReference = configLocator.TryGetConfigAssetReference<CanvasSettings>();
        }

        public void SetCanvas(Canvas canvas)
        {
            Canvas = canvas;
            Object.DontDestroyOnLoad(canvas.gameObject);
        }

        /// <summary>
        /// Needs both canvases, so SetCanvas and LoadConfigs must have run first.
        /// </summary>
        public void SetCanvasCamera(UnityEngine.Camera camera)
        {
            Canvas.worldCamera = camera;
            Canvas.planeDistance = 0.1f;
            GameplayCanvas.worldCamera = camera;
        }

        public async UniTask<UIPanel> LoadPanel(UIPanelType panelType, bool gameplayCanvas, Transform parent = null)
        {
            // Throws KeyNotFoundException when no settings exist for the type, including when the
            // panel label was absent.
            var prefabReference = _configs[panelType].Prefab;
            // An explicit parent takes priority; otherwise the panel goes on the gameplay canvas
            // or the main canvas, as requested.
            var parentTransform = parent ?? (gameplayCanvas ? _gameplayCanvas.transform : Canvas.transform);

            // trackHandle is true, so the instance can later be freed with ReleaseInstance on its
            // GameObject, as UIPanel.Dispose does; the prefab root must carry a UIPanel component.
            var panel =
                (await Addressables.InstantiateAsync(prefabReference, parentTransform, false, true).ToUniTask())
                .GetComponent<UIPanel>();

            panel.PanelType = panelType;

            return panel;
        }

        public async UniTask LoadConfigs()
        {
            // Panel settings load only when their label exists, while canvas settings are loaded
            // unconditionally.
            if (await AddressablesUtilities.CheckLabelExists(_configsLabel))
                await LoadPanelConfigs();

            _canvasSettingsHandle = Addressables.LoadAssetAsync<CanvasSettings>(_canvasConfigReference);
            await _canvasSettingsHandle.ToUniTask();
            _canvasConfig = _canvasSettingsHandle.Result;
            
            _gameplayCanvas = new GameObject{name = "GameplayCanvas"};
            Object.DontDestroyOnLoad(_gameplayCanvas);
            GameplayCanvas = _gameplayCanvas.AddComponent<Canvas>();
            GameplayCanvas.renderMode = _canvasConfig.RenderMode;
            GameplayCanvas.sortingOrder = _canvasConfig.OrderInLayer;
            GameplayCanvas.planeDistance = _canvasConfig.PlaneDistance;
            var gameplayCanvasScaler = GameplayCanvas.AddComponent<CanvasScaler>();
            gameplayCanvasScaler.uiScaleMode = _canvasConfig.ScaleMode;
            gameplayCanvasScaler.referenceResolution = new Vector2(_canvasConfig.ReferenceResolutionX, _canvasConfig.ReferenceResolutionY);
            GameplayCanvas.AddComponent<GraphicRaycaster>();
        }
        
        private async UniTask LoadPanelConfigs()
        {
            _configsHandle = Addressables.LoadAssetsAsync<UIPanelSettings>(_configsLabel, null);
            await _configsHandle.ToUniTask();
            // ToDictionary throws if two settings share a UIPanelType.
            _configs = _configsHandle.Result.ToDictionary(c => c.UIPanelType);
        }

        public void Dispose()
        {
            if (_configsHandle.IsValid())
                Addressables.Release(_configsHandle);
            if(_canvasSettingsHandle.IsValid())
                Addressables.Release(_canvasSettingsHandle);
            // Unity's bool conversion is false for a canvas never created or already destroyed.
            if(_gameplayCanvas)
                Object.Destroy(_gameplayCanvas);
        }
    }
}
