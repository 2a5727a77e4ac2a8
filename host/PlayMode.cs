/*
 * The editor's part: holds the scenes, runs [InitializeOnLoad] static constructors, enters play mode
 * from EditorSceneManager.playModeStartScene and ticks frames.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Code.Game;
using Code.Game.TestingLevel;
using Code.Infrastructure.App;
using Reflex.Core;
using Reflex.Extensions;
using TinyGoose.Tremble;
using UnityEditor;
using UnityEditor.SceneManagement;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Static driver for a game run without the editor. Start must run before Play, and Play must
    /// succeed before Container is usable. Program reads Container to resolve services. Frames and
    /// Hold only advance the shared EngineLoop, so they rely on a scene already being loaded.
    /// </summary>
    public static class PlayMode
    {
        public const string BootstrapPath = "Assets/Infrastructure/Bootstrap.unity";

        public static Container Container { get; private set; }

        public static void Start()
        {
            // The loop is reset and reinstalled, and Container is cleared, so a second Start
            // cannot reuse work queued or a container built in an earlier run.
            EngineLoop.Reset();
            EngineLoop.Install();
            Container = null;
            RegisterScenes();

            // Static constructors marked InitializeOnLoad are run by hand from the assembly that
            // holds PapaInstaller. The runtime runs each type initializer at most once per
            // process, so calling Start again does not rerun them.
            foreach (Type type in typeof(PapaInstaller).Assembly.GetTypes()
                         .Where(t => t.GetCustomAttribute<InitializeOnLoadAttribute>() != null))
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }

        public static bool Play(int maxFrames = 600)
        {
            SceneAsset startScene = EditorSceneManager.playModeStartScene;

            // When no start scene is set, Play returns false without loading anything or ticking a
            // frame.
            if (startScene == null)
                return false;

            Scene bootstrap = SceneManager.LoadScene(startScene.Path, LoadSceneMode.Single);
            Container = bootstrap.GetSceneContainer();
            AppStateMachine appStateMachine = Container.Resolve<AppStateMachine>();

            // Ticks until the app state machine reports a base state, or until maxFrames ticks
            // have passed. For example, if the state appears during the third tick, the loop stops
            // after three ticks and Play returns true.
            for (int i = 0; i < maxFrames && appStateMachine.CurrentBaseState == null; i++)
                EngineLoop.Tick();

            return appStateMachine.CurrentBaseState != null;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                EngineLoop.Tick();
        }

        /// <summary>
        /// Movement is fed again before every tick, so the action stays held for all the requested
        /// frames rather than for the first one only.
        /// </summary>
        public static void Hold(Vector2 movement, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                InputSystem.Feed("Movement", movement);
                EngineLoop.Tick();
            }
        }

        /// <summary>
        /// Scenes are built in code when they load. The scene registered under BootstrapPath holds
        /// a Canvas and a PapaInstaller. Testing gets a spawn point at (0, 0, 2). The two segment
        /// scenes are imported from JSON maps under AssetStore.Root/Maps.
        /// </summary>
        private static void RegisterScenes()
        {
            SceneManager.RegisterScene(BootstrapPath, _ =>
            {
                new GameObject("Canvas").AddComponent<Canvas>();
                new GameObject("PapaInstaller").AddComponent<PapaInstaller>();
            });
            SceneManager.RegisterScene("Scenes/Testing", _ =>
            {
                GameObject spawnPoint = new GameObject("PlayerSpawnPoint");
                spawnPoint.transform.position = new Vector3(0, 0, 2);
                TestingLevelSceneInstaller installer =
                    new GameObject("TestingLevelSceneInstaller").AddComponent<TestingLevelSceneInstaller>();
                // The installer's data sits in a non-public instance field, so it is set through
                // reflection. If that field is renamed, GetField returns null and this statement
                // throws.
                typeof(TestingLevelSceneInstaller)
                    .GetField("testingLevelData", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(installer, new TestingLevelData { playerSpawnPoint = spawnPoint.transform });
            });

            // Each lambda captures its own segment, because C# gives the foreach variable a fresh
            // copy on each iteration. The scene named "Scenes/SecondTestingSegment" therefore
            // imports SecondTestingSegment.json.
            foreach (string segment in new[] { "FirstTestingSegment", "SecondTestingSegment" })
                SceneManager.RegisterScene("Scenes/" + segment,
                    _ => MapImporter.Import(Path.Combine(AssetStore.Root, "Maps", segment + ".json")));
        }
    }
}
