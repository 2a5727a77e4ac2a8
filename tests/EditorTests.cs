/* Editor jobs: play mode starts from Bootstrap; the code generators write their files; friendly type names. */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Code.Game;
using Code.Infrastructure.Audio;
using Code.Infrastructure.Generators;
using Host;
using UnityEditor;
using UnityEditor.SceneManagement;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Checks editor behaviour: where play mode starts, what the code generators emit, and friendly
    /// type names.
    /// </summary>
    public class EditorTests
    {
        [Fact]
        public void StartFromBootstrapMakesBootstrapTheStartSceneOfPlay()
        {
            PlayMode.Start();
            // Start points the editor's play-mode start scene at the bootstrap scene.
            Assert.Equal(PlayMode.BootstrapPath, EditorSceneManager.playModeStartScene.Path);

            Assert.True(PlayMode.Play());
            // Playing from that scene creates the installer.
            Assert.NotNull(UnityEngine.Object.FindAnyObjectByType<PapaInstaller>());
        }

        [Fact]
        public void StartFromBootstrapWithoutTheSceneLogsAnErrorAndSetsNoStartScene()
        {
            // Saves the start scene and restores it in the finally block, so the tests that follow
            // still start from bootstrap.
            SceneAsset before = EditorSceneManager.playModeStartScene;
            EngineLoop.Reset();
            // Clears the start scene, so the test can tell whether loading sets one.
            EditorSceneManager.playModeStartScene = null;
            var log = new StringWriter();
            // Console output is captured here to catch the logged error.
            Console.SetOut(log);
            try
            {
                // Loading the game again fails to find the scene, and the start scene stays null.
                LoadEditorOnce();

                Assert.Contains("Could not find scene at " + PlayMode.BootstrapPath, log.ToString());
                Assert.Null(EditorSceneManager.playModeStartScene);
            }
            finally
            {
                EditorSceneManager.playModeStartScene = before;
            }
        }

        [Theory]
        [InlineData("ConfigLocator.Generated.cs", @"_\w+ConfigReferences\.Add\([^;]*\);")]
        [InlineData("ConfigReferences.Generated.cs", @"public\s+\w+\s+\w+\s*;")]
        public void ConfigGeneratorDeclaresTheCheckedInMappingsAndFieldsInOrder(string file, string line)
        {
            string dir = AppContext.BaseDirectory;
            // Walks up from the test output folder until it finds the source tree that holds the
            // checked-in generated files.
            while (!Directory.Exists(Path.Combine(dir, "src", "Infrastructure", "Configs")))
                dir = Path.GetDirectoryName(dir);
            string[] checkedIn = Lines(File.ReadAllText(Path.Combine(dir, "src", "Infrastructure", "Configs", file)), line);

            // Both checked-in files hold 12 matching lines.
            Assert.Equal(12, checkedIn.Length);
            // The generator's output must give the same lines in the same order once whitespace is
            // removed.
            Assert.Equal(checkedIn, Lines(Program.RunGenerators()[file], line));
        }

        [Fact]
        public void StateMachineGeneratorAddsTheCameraStatesAndWritesAFilePerState()
        {
            IReadOnlyDictionary<string, string> files = Program.RunGenerators();
            string camera = files["Code.Infrastructure.Camera.CameraStateMachine.Generated.cs"];

            // The camera machine registers exactly its three states, each one created with the
            // machine's context.
            Assert.Equal(3, Regex.Matches(camera, @"States\.Add\(").Count);
            foreach (string state in new[] { "NoneCameraState", "OpenMovementCameraState", "LocationTransitionState" })
                Assert.Contains($"var state{state} = new {state}(StateMachineContext);\nStates.Add(state{state}.MyState, state{state});", camera);

            // Every type marked with the State attribute gets its own partial-class file. There
            // are 4 of them, one more than the camera's three.
            Type[] states = typeof(PapaInstaller).Assembly.GetTypes().Where(t => t.IsDefined(typeof(State))).ToArray();
            Assert.Equal(4, states.Length);
            foreach (Type state in states)
                Assert.Contains($"namespace {state.Namespace}\n{{\n    public partial class {state.Name} ", files[state.FullName + ".Generated.cs"]);
        }

        [Fact]
        public void AudioMixerGeneratorMapsEachGroupTypeToItsMixerGroup()
        {
            string mixer = Program.RunGenerators()["AudioMixer.Generated.cs"];

            Assert.Single(Regex.Matches(mixer, "private partial void InitializeMixer"));
            // The five registrations include the enum in this class marked `AudioMixerEnum`,
            // alongside the names of `AudioGroupType`.
            Assert.Equal(5, Regex.Matches(mixer, @"_audioMixerGroups\.Add\(").Count);
            // Each generated line names the enum by its full name, with '+' for the nesting in
            // this class, and looks the group up by the member's name.
            Assert.Contains($"_audioMixerGroups.Add({typeof(SecondMixerGroups).FullName}.Ambience, _mixer.FindMatchingGroups(\"Ambience\")[0]);", mixer);
            foreach (string group in Enum.GetNames<AudioGroupType>())
                Assert.Contains($"_audioMixerGroups.Add({typeof(AudioGroupType).FullName}.{group}, _mixer.FindMatchingGroups(\"{group}\")[0]);", mixer);
        }

        /// <summary>
        /// Generic arguments are written in angle brackets with full names, and nested generics
        /// recursively.
        /// </summary>
        [Fact]
        public void GetFriendlyNameNamesANestedGenericType() =>
            Assert.Equal("System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<System.String>>",
                typeof(Dictionary<int, List<string>>).GetFriendlyName());

        /// <summary>
        /// The marker that brings this enum into the mixer generator's output.
        /// </summary>
        [AudioMixerEnum]
        public enum SecondMixerGroups
        {
            Ambience,
        }

        /// <summary>
        /// Removes all whitespace from each match, so only the tokens and their order are compared.
        /// </summary>
        private static string[] Lines(string code, string pattern) =>
            Regex.Matches(code, pattern).Select(m => Regex.Replace(m.Value, @"\s+", "")).ToArray();

        // The editor loading the game anew: a second copy of its assembly (the stand-ins stay shared), then unloaded.
        private static void LoadEditorOnce()
        {
            // Collectible, so the second copy can be unloaded after the run.
            var context = new EditorLoad();
            Assembly game = context.LoadFromAssemblyPath(typeof(PapaInstaller).Assembly.Location);
            // Runs this type's static constructor in the fresh copy; that run does the start-scene
            // setup and logs the error.
            RuntimeHelpers.RunClassConstructor(game.GetType("StartFromBootstrap", true).TypeHandle);
            context.Unload();
        }

        private class EditorLoad : AssemblyLoadContext
        {
            public EditorLoad() : base(isCollectible: true)
            {
            }

            /// <summary>
            /// Returning null sends every dependency to the default context, so only the game
            /// assembly gets a second copy.
            /// </summary>
            protected override Assembly Load(AssemblyName name) => null;
        }
    }
}
