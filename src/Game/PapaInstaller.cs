/*
 * Registers the app's services in the Reflex container and, once the container is built, runs the
 * startup loading steps that end by switching the app state machine to its Testing state. Each
 * concrete type is bound as a singleton under one or more interfaces. Most are lazy, while the app
 * and camera state machines, their contexts, the camera factory and the volume service are eager.
 * A second Loading with a count of 2 is advanced once by the camera step and once by the UI step,
 * and its callback gives the UI canvas the created camera.
 */
using Code.Game.TestingLevel;
using Code.Infrastructure.Audio;
using Code.Infrastructure.Camera;
using Code.Infrastructure.Configs;
using Code.Infrastructure.Input;
using Code.Infrastructure.Loadings;
using Code.Infrastructure.Particles;
using Code.Infrastructure.SceneLoader;
using Code.Infrastructure.UI;
using Code.Infrastructure.Volume;
using Cysharp.Threading.Tasks;
using Reflex.Core;
using Reflex.Enums;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Resolution = Reflex.Enums.Resolution;

namespace Code.Game
{
    public class PapaInstaller : MonoBehaviour, IInstaller
    {
        private Loading _ui2CamLoading;
        private Container _container;
        private Canvas _canvas;

        public void InstallBindings(ContainerBuilder containerBuilder)
        {
            Debug.Log("Bindings installation");
            // The cursor is locked here, at install time, before any state runs.
            Cursor.lockState = CursorLockMode.Locked;
            // The first Canvas found in the loaded scenes is kept and handed to the UI factory
            // later in InitializeUIFactory.
            _canvas = FindAnyObjectByType<Canvas>();
            
            // This is created before the container exists. Its callback reads _container only when
            // invoked, which requires Bootstrap to have stored it first.
            InitLoadings();

            // Bootstrap is subscribed before the registrations. It receives the built container
            // and starts all initialization from there.
            containerBuilder.OnContainerBuilt += Bootstrap;

            containerBuilder.RegisterType(typeof(ConfigLocator), new[] { typeof(IConfigLocator), }, Lifetime.Singleton,
                Resolution.Lazy);

            //SceneLoader
            containerBuilder.RegisterType(typeof(CustomCustomSceneManager),
                new[]
                {
                    typeof(ISceneLoader), typeof(ICustomSceneManagerInitializer), typeof(ISceneContainerManager)
                }, Lifetime.Singleton, Resolution.Lazy);
            
            //Input
            containerBuilder.RegisterType(typeof(InputService),
                new[] { typeof(IInputService), typeof(IInputServiceInitializer) }, Lifetime.Singleton, Resolution.Lazy);

            //State Machine
            containerBuilder.RegisterType(typeof(Infrastructure.App.AppStateMachine), Lifetime.Singleton, Resolution.Eager);
            // Eager resolution creates the state machine at build time, and its constructor
            // already builds the TestingState with this context.
            containerBuilder.RegisterType(typeof(Infrastructure.App.AppStateMachineContext), Lifetime.Singleton, Resolution.Eager);
            
            //Camera
            containerBuilder.RegisterType(typeof(CameraFactory), new[] { typeof(ICameraFactory), }, Lifetime.Singleton, Resolution.Eager);
            containerBuilder.RegisterType(typeof(CameraStateMachine), Lifetime.Singleton, Resolution.Eager);
            // The camera context is created empty; InitializeCamera fills in cameraLoadedData
            // after the factory finishes.
            containerBuilder.RegisterType(typeof(CameraStateMachineContext), Lifetime.Singleton,
                Resolution.Eager);
            
            //UIFactory
            containerBuilder.RegisterType(typeof(UIFactory),
                new[] { typeof(IUIFactory), typeof(IUIFactoryInitializer) }, Lifetime.Singleton, Resolution.Lazy);
            
            //Volume
            containerBuilder.RegisterType(typeof(VolumeService), new[] { typeof(IVolumeService), }, Lifetime.Singleton, Resolution.Eager);
            containerBuilder.RegisterType(typeof(VolumeFactory),
                new[] { typeof(IVolumeFactory), typeof(IVolumeFactoryInitializer) }, Lifetime.Singleton, Resolution.Lazy);

            //Audio
            containerBuilder.RegisterType(typeof(AudioFactory),
                new[] { typeof(IAudioFactory), typeof(IAudioFactoryInitializer) }, Lifetime.Singleton, Resolution.Lazy);
            // The pool is resolved through its initializer interface in Bootstrap, so LoadConfigs
            // runs before anything requests a source.
            containerBuilder.RegisterType(typeof(AudioSourcePool),
                new[] { typeof(IAudioSourcePool), typeof(IAudioSourcePoolInitializer) }, Lifetime.Singleton, Resolution.Lazy);
            containerBuilder.RegisterType(typeof(AudioService),
                new[] { typeof(IAudioService), typeof(IAudioServiceInitializer)}, Lifetime.Singleton, Resolution.Lazy);
            
            //Particles
            containerBuilder.RegisterType(typeof(ParticlePoolManager),
                new[] { typeof(IParticlePoolManagerForFabric), typeof(IParticlePoolManagerForService) },
                Lifetime.Singleton, Resolution.Lazy);
            containerBuilder.RegisterType(typeof(ParticleLoader),
                new[] { typeof(IParticleLoader), typeof(IParticleLoaderInitializer) }, Lifetime.Singleton,
                Resolution.Lazy);
            containerBuilder.RegisterType(typeof(ParticleService), new[] { typeof(IParticleService), }, Lifetime.Singleton,
                Resolution.Lazy);
        }

        private void InitLoadings()
        {
            _ui2CamLoading = new Loading(2,
                () =>
                {
                    // Both services are resolved from the built container at call time; the camera
                    // must already be stored in the context by InitializeCamera.
                    UnityEngine.Camera camera = _container.Resolve<CameraStateMachineContext>()
                        .cameraLoadedData.Camera;
                    _container.Resolve<IUIFactoryInitializer>()
                        .SetCanvasCamera(camera);
                });
        }

        private void Bootstrap(Container container)
        {
            _container = container;
            
        // Initializers are attached in this order, with EssentialLoadEnded passed as the
        // completion callback. InitializeCamera and InitializeUIFactory are local steps because
        // they need extra wiring beyond loading configs.
        new Loading(0, () => EssentialLoadEnded(_container))
            .AttachProcess(container.Resolve<ICustomSceneManagerInitializer>().LoadConfigs)
            .AttachProcess(container.Resolve<IInputServiceInitializer>().LoadConfigs)
            .AttachProcess(InitializeCamera)
            .AttachProcess(InitializeUIFactory)
            .AttachProcess(container.Resolve<IVolumeFactoryInitializer>().LoadConfigs)
            .AttachProcess(container.Resolve<IParticleLoaderInitializer>().LoadConfigs)
            .AttachProcess(container.Resolve<IAudioSourcePoolInitializer>().LoadConfigs)
            .AttachProcess(container.Resolve<IAudioFactoryInitializer>().LoadConfigs)
            .AttachProcess(container.Resolve<IAudioServiceInitializer>().LoadMixerAsset);
            
        }
        
        private void EssentialLoadEnded(Container container)
        {
            Infrastructure.App.AppStateMachine appStateMachine = container.Resolve<Infrastructure.App.AppStateMachine>();

            // StateMachine has no Inject attribute on the context, so it is assigned by hand
            // before switching, letting states reach the machine through the context.
            container.Resolve<Infrastructure.App.AppStateMachineContext>().StateMachine = appStateMachine;

            // The switch is started without awaiting it, so this callback returns immediately.
            appStateMachine.SwitchState(Infrastructure.App.AppStates.Testing).Forget();
        }

        private async UniTask InitializeCamera()
        {
            ICameraFactory cameraFactory = _container.Resolve<ICameraFactory>();
            
            // The created camera data is stored on the shared context, because camera states such
            // as OpenMovementCameraState read the camera from Context.cameraLoadedData.
            CameraStateMachineContext.CameraLoadedData cameraLoadedData = await cameraFactory.CreateCameraStateMachine();

            _container.Resolve<CameraStateMachineContext>().cameraLoadedData = cameraLoadedData;

            CameraStateMachine cameraStateMachine = _container.Resolve<CameraStateMachine>();

            // The camera machine enters None before its runner is created, so no other camera mode
            // is active at startup.
            await cameraStateMachine.SwitchState(CameraMode.None);

            cameraFactory.CreateCameraStateMachineRunner(cameraStateMachine);

            var cameraData = cameraLoadedData.Camera.GetUniversalAdditionalCameraData();

            // Post-processing is switched on through URP's additional camera data, so volume
            // effects render on this camera.
            cameraData.renderPostProcessing = true;
            _ui2CamLoading.DoProgress();
        }

        private async UniTask InitializeUIFactory()
        {
            IUIFactoryInitializer uiFactoryInitializer = _container.Resolve<IUIFactoryInitializer>();
            
            await uiFactoryInitializer.LoadConfigs();
            
            uiFactoryInitializer.SetCanvas(_canvas);
            // This is one of the two progress calls the count of 2 expects; the other comes from
            // InitializeCamera.
            _ui2CamLoading.DoProgress();
        }
    }
}
