/*
 * Application state that brings up the testing level. On entry it locks the cursor, enables
 * movement input, sets the audio listener and puts the camera in open movement. It then loads the
 * player config, creates the player and aims the camera at it. Next it loads the testing scene on
 * its own plus two segment scenes on top, registering the player parts in the testing scene's
 * container. Once that container appears, it places the player at the level's spawn point. Exit
 * disables movement input and unloads the three scenes one after another.
 */
using Code.Game.Gameplay.Player;
using Code.Game.Gameplay.Player.Factory;
using Code.Infrastructure.App;
using Code.Infrastructure.Camera;
using Code.Infrastructure.Generators;
using Code.Infrastructure.Input;
using Code.Infrastructure.SceneLoader;
using Code.Infrastructure.StateMachine;
using Code.Infrastructure.Utils;
using Code.OfficeGame.Player;
using Cysharp.Threading.Tasks;
using KinematicCharacterController;
using ObservableCollections;
using R3;
using Reflex.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Code.Game.TestingLevel
{
    [State(typeof(AppStates), typeof(AppStateMachineContext))]
    public class TestingState : BaseState<AppStates, AppStateMachineContext>
    {
        public TestingState(AppStateMachineContext context) : base(context)
        {
        }

        public override AppStates MyState => AppStates.Testing;

        public override async UniTask EnterState()
        {
            Cursor.lockState = CursorLockMode.Locked;
            Context.InputService.EnableMap(ActionMappings.OpenMovement);
            Context.AudioService.SetAudioListener(Context.Camera.Camera.GetComponent<AudioListener>());
            await Context.Camera.SwitchState(CameraMode.OpenMovement);

            // Subscribes before any loading starts so the Testing container's addition to the
            // dictionary cannot be missed; Take(1) ends the wait on the first match.
            UniTask waitForContainer = Context.SceneContainerManager.ScenesContainers
                .ObserveDictionaryAdd()
                .Where(x => x.Key == SceneId.Testing)
                .Take(1)
                .WaitAsync()
                .AsUniTask();

            SingleConfig<PlayerFactorySettings> factoryConfig = new();
            await factoryConfig.LoadConfig();
            PlayerFactory factory = new(factoryConfig);
            GameObject player = await factory.CreatePlayer();
            var playerKinematicCharacterMotor = player.GetComponent<KinematicCharacterMotor>();
            var playerMovementController = player.GetComponent<PlayerMovementController>();
            // The cast relies on the awaited switch to OpenMovement above having made that the
            // current camera state.
            OpenMovementCameraState openMovementCameraState = (OpenMovementCameraState)Context.Camera.CurrentBaseState;
            openMovementCameraState.SetTarget(player.transform);
         
            await UniTask.WhenAll(
                Context.SceneLoader.LoadSceneAsync(SceneId.Testing, LoadSceneMode.Single, true, beforeContainerBuild: (scene, builder) =>
                {
                    builder.RegisterValue(factoryConfig);
                    builder.RegisterValue(factory, new[] { typeof(IPlayerFactory) });
                    builder.RegisterValue(playerKinematicCharacterMotor);
                    builder.RegisterValue(playerMovementController);
                }),
                Context.SceneLoader.LoadSceneAsync(SceneId.FirstTestingSegment, LoadSceneMode.Additive, false),
                Context.SceneLoader.LoadSceneAsync(SceneId.SecondTestingSegment, LoadSceneMode.Additive, false),
                waitForContainer
            );

            // The WhenAll above includes waitForContainer, so this key is present by now.
            Container testingContainer = Context.SceneContainerManager.ScenesContainers[SceneId.Testing];
            KinematicCharacterMotor playerMotor = testingContainer.Resolve<KinematicCharacterMotor>();
            TestingLevelData levelData = testingContainer.Resolve<TestingLevelData>();
            playerMotor.SetPositionAndRotation(levelData.playerSpawnPoint.position,
                levelData.playerSpawnPoint.rotation);
        }
        
        public override async UniTask ExitState()
        {
            Context.InputService.DisableMap(ActionMappings.OpenMovement);
            await Context.SceneLoader.UnloadSceneAsync(SceneId.Testing);
            await Context.SceneLoader.UnloadSceneAsync(SceneId.FirstTestingSegment);
            await Context.SceneLoader.UnloadSceneAsync(SceneId.SecondTestingSegment);
        }
    }
}
