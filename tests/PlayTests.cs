/*
 * Plays the booted testing state and checks its behaviour: camera and canvas settings from the
 * configs, player movement under held input, and the input map gate. It also checks camera
 * following within zones, invisible walls, scene reloads, loading completion and config lookup.
 * Each test boots its own game and moves the player by holding an input direction for a number of
 * frames.
 */
using System.Collections.Generic;
using Code.Game.Gameplay.Player;
using Code.Infrastructure.App;
using Code.Infrastructure.Audio;
using Code.Infrastructure.Camera;
using Code.Infrastructure.Configs;
using Code.Infrastructure.Input;
using Code.Infrastructure.Loadings;
using Code.Infrastructure.SceneLoader;
using Code.Infrastructure.UI;
using Cysharp.Threading.Tasks;
using Host;
using Reflex.Core;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PlayTests
    {
        private static Transform Player => Object.FindAnyObjectByType<PlayerMovementController>().transform;

        [Fact]
        public void BootReachesTestingWithCameraAndCanvasesFromSettings()
        {
            Container container = Game.Boot();

            Assert.Equal(AppStates.Testing, container.Resolve<AppStateMachine>().CurrentState);
            Assert.Contains("Bindings installation", Game.Log.ToString());
            UnityEngine.Camera camera = container.Resolve<CameraStateMachine>().Camera;
            Assert.Equal(70f, camera.fieldOfView);
            Assert.Equal(0.1f, camera.nearClipPlane);
            Assert.Equal(500f, camera.farClipPlane);
            Assert.NotNull(camera.GetComponent<CameraStateMachineRunner>());
            // The camera carries the enabled audio listener.
            Assert.True(camera.GetComponent<AudioListener>().enabled);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

            UIFactory uiFactory = (UIFactory)container.Resolve<IUIFactory>();
            Assert.Equal(RenderMode.ScreenSpaceCamera, uiFactory.GameplayCanvas.renderMode);
            Assert.Equal(1, uiFactory.GameplayCanvas.sortingOrder);
            Assert.Equal(10f, uiFactory.GameplayCanvas.planeDistance);
            Assert.Equal(new Vector2(1920, 1080), uiFactory.GameplayCanvas.GetComponent<CanvasScaler>().referenceResolution);
            Assert.Same(camera, uiFactory.GameplayCanvas.worldCamera);
            Assert.Same(camera, uiFactory.Canvas.worldCamera);

            ((CameraFactory)container.Resolve<ICameraFactory>()).Dispose();
            PlayMode.Frames(1);
            Assert.False(camera);
        }

        [Fact]
        public void PlayerStandsAtSpawnPointWalksWhileMovementIsHeldAndStopsOnRelease()
        {
            Game.Boot();
            // The player starts at the spawn point (0,0,2).
            Assert.Equal(new Vector3(0, 0, 2), Player.position);

            PlayMode.Hold(new Vector2(0, 1), 30);
            Vector3 moved = Player.position;
            // Moving straight ahead must leave x exactly 0.
            Assert.True(moved.z > 4f && moved.x == 0f);

            PlayMode.Hold(Vector2.zero, 10);
            // With no input held, the player stays put.
            Assert.Equal(moved, Player.position);
        }

        [Fact]
        public void MovementReachesThePlayerOnlyWhileItsMapIsEnabled()
        {
            IInputService input = Game.Boot().Resolve<IInputService>();
            Vector3 start = Player.position;

            input.DisableMap(ActionMappings.OpenMovement);
            PlayMode.Hold(new Vector2(1, 0), 30);
            // With its map disabled, held movement has no effect.
            Assert.Equal(start, Player.position);

            input.EnableMap(ActionMappings.OpenMovement);
            PlayMode.Hold(new Vector2(1, 0), 30);
            Assert.True(Player.position.x > start.x);
        }

        [Fact]
        public void CameraFollowsThePlayerInsideItsZoneAndStopsAtTheZoneEdge()
        {
            Container container = Game.Boot();
            Transform camera = container.Resolve<CameraStateMachine>().Camera.transform;

            PlayMode.Hold(new Vector2(0, 1), 30);
            PlayMode.Hold(Vector2.zero, 120);
            // After the player stops, the camera settles at offset (0, 4.3, -6). Positions are
            // compared as printed strings, so tiny float differences are ignored.
            Assert.Equal((Player.position + new Vector3(0, 4.3f, -6f)).ToString(), camera.position.ToString());

            PlayMode.Hold(new Vector2(1, 0), 240);
            Assert.True(Player.position.x > 15f);
            // The player walks past x 15, but the camera stops at about 12, the edge of its zone.
            Assert.InRange(camera.position.x, 11.5f, 12.01f);
        }

        [Fact]
        public void InvisibleWallStopsThePlayerWhoStillSlidesAlongIt()
        {
            Game.Boot();

            PlayMode.Hold(new Vector2(-1, 0), 200);
            // The wall stops the player between x -10 and -9.
            Assert.InRange(Player.position.x, -10f, -9f);

            float z = Player.position.z;
            PlayMode.Hold(new Vector2(-0.6f, 0.8f), 60);
            // Pushing diagonally into the wall still moves z by more than 3 without crossing it.
            Assert.True(Player.position.z > z + 3f && Player.position.x >= -10f);
        }

        [Fact]
        public void SwitchingToTestingAgainReloadsTheThreeScenesAndThePlayerStillMoves()
        {
            Container container = Game.Boot();
            CustomCustomSceneManager scenes = (CustomCustomSceneManager)container.Resolve<ISceneLoader>();
            Scene firstSegment = scenes.GetScene(SceneId.FirstTestingSegment);

            Game.Run(container.Resolve<AppStateMachine>().SwitchState(AppStates.Testing));
            PlayMode.Frames(2);

            // The old scene handle is invalid, so the scene really was unloaded, not kept.
            Assert.False(firstSegment.IsValid());
            Assert.NotNull(scenes.ScenesContainers[SceneId.Testing]);
            Assert.All(new[] { SceneId.Testing, SceneId.FirstTestingSegment, SceneId.SecondTestingSegment },
                id => Assert.True(scenes.GetScene(id).IsValid()));
            Vector3 start = Player.position;
            PlayMode.Hold(new Vector2(1, 0), 30);
            // The player still moves more than 2 units in 30 frames after the reload.
            Assert.True(Player.position.x > start.x + 2f);
        }

        [Fact]
        public void LoadingALoadedSceneAloneUnloadsEveryLoadedSceneAndLoadsItAgain()
        {
            Container container = Game.Boot();
            CustomCustomSceneManager scenes = (CustomCustomSceneManager)container.Resolve<ISceneLoader>();
            Scene before = scenes.GetScene(SceneId.FirstTestingSegment);

            Game.Run(scenes.LoadSceneAsync(SceneId.FirstTestingSegment, LoadSceneMode.Single, false));
            PlayMode.Frames(2);

            Assert.False(before.IsValid());
            Assert.True(scenes.GetScene(SceneId.FirstTestingSegment).IsValid());
            Assert.NotNull(scenes.ScenesContainers[SceneId.FirstTestingSegment]);
            // The Testing scene was unloaded as well, so asking for it throws.
            Assert.Throws<KeyNotFoundException>(() => scenes.GetScene(SceneId.Testing));
        }

        [Fact]
        public void LoadingCompletesOnceAfterItsLastProcess()
        {
            Game.Boot();
            int completed = 0;
            // Two processes: one ends after one frame, the other after two frames.
            Loading loading = new Loading(0, () => completed++)
                .AttachProcess(() => UniTask.NextFrame())
                .AttachProcess(async () =>
                {
                    await UniTask.NextFrame();
                    await UniTask.NextFrame();
                });
            UniTask waiting = loading.FreezeTillDone();

            PlayMode.Frames(1);
            Assert.Equal(0, completed);
            // After one frame, the first process is done and counts as progress 1, but nothing has
            // completed yet.
            Assert.Equal(1, loading.CurrentProgress);

            Game.Run(waiting);
            PlayMode.Frames(3);
            // The completion callback ran exactly once, even after extra frames.
            Assert.Equal(1, completed);
            Assert.True(loading.Completed);
        }

        [Fact]
        public void ConfigLocatorFindsASingleConfigAndALabel()
        {
            UnityEngine.Camera camera = Game.Boot().Resolve<CameraStateMachine>().Camera;
            ConfigLocator locator = new ConfigLocator();

            // The single config reference loads the camera settings that the booted camera was
            // built from.
            GameCamera settings = Game.Run(Addressables.LoadAssetAsync<GameCamera>(locator.TryGetConfigAssetReference<GameCamera>()).ToUniTask());
            Assert.Equal((camera.fieldOfView, camera.nearClipPlane, camera.farClipPlane), (settings.FieldOfView, settings.NearClip, settings.FarClip));
            // For many configs, the locator gives a label.
            Assert.Equal("AudioSourceSettings", locator.TryGetManyConfigAssetReferences<AudioSourceSettings>());
            // A type with no config gives null rather than throwing.
            Assert.Null(locator.TryGetConfigAssetReference<PlayTests>());
        }
    }
}
