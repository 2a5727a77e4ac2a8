/*
 * Holds the services that app states read through the shared context and builds the app state
 * machine with its single Testing state. The container injects every context property except
 * StateMachine, which the installer assigns after resolving the machine.
 */
using Code.Game.TestingLevel;
using Code.Infrastructure.Generators;
using Code.Infrastructure.StateMachine;
using Reflex.Attributes;

namespace Code.Infrastructure.App
{
    public class AppStateMachineContext
    {
        [Inject]
        public SceneLoader.ISceneContainerManager SceneContainerManager { get; set; }

        [Inject]
        public SceneLoader.ISceneLoader SceneLoader { get; set; }

        [Inject]
        public UI.IUIFactory UIFactory { get; set; }

        [Inject]
        public Camera.CameraStateMachine Camera { get; set; }

        [Inject]
        public Camera.ICameraFactory CameraFactory { get; set; }

        [Inject]
        public Audio.IAudioService AudioService { get; set; }

        [Inject]
        public Audio.IAudioFactory AudioFactory { get; set; }

        [Inject]
        public Input.IInputService InputService { get; set; }

        [Inject]
        public Volume.IVolumeService VolumeService { get; set; }

        [Inject]
        public Particles.IParticleLoader ParticleLoader { get; set; }
        
        /// <summary>
        /// This is not injected, to avoid the context depending on the machine that owns it;
        /// PapaInstaller sets it before the first SwitchState.
        /// </summary>
        public AppStateMachine StateMachine { get; set; }
    }

    [Generators.StateMachine(typeof(AppStateMachineContext), typeof(AppStates))]
    public class AppStateMachine : AbstractStateMachine<AppStates, AppStateMachineContext>
    {
        public AppStateMachine(AppStateMachineContext context) : base(context)
        {
            // The state receives the same context the machine got from the container and is stored
            // under its own MyState key, which is the key SwitchState later uses.
            TestingState testing = new TestingState(StateMachineContext);
            
            States.Add(testing.MyState, testing);
        }
    }
}
