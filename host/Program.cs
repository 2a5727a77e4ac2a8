/*
 * Starts the game as the editor's Play does and feeds movement input, or runs the code generators.
 * Arguments: steps `x,y:frames`, or `generate DIR`. Prints a state line after each step and when the
 * camera state changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Code.Game.Gameplay.Player;
using Code.Infrastructure.Camera;
using UnityCodeGen;
using UnityEditor;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// Exactly two arguments with "generate" first select the generators. Any other arguments
        /// are all treated as movement steps. The method returns 0 on success and 1 when Play
        /// fails.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "generate")
                return Generate(args[1]);

            PlayMode.Start();

            if (!PlayMode.Play())
            {
                Console.WriteLine("Play did not reach the testing level");
                return 1;
            }

            PrintState();

            foreach (string step in args)
            {
                // A step looks like "x,y:frames". For example, "1,0:30" holds movement (1, 0) for
                // 30 frames. A step without a colon or a comma throws here.
                string[] parts = step.Split(':');
                string[] axes = parts[0].Split(',');
                Vector2 movement = new Vector2(Parse(axes[0]), Parse(axes[1]));

                // Counts down one frame at a time and reads the camera state before each tick. A
                // change is printed at once, except on the last frame, because the print after the
                // loop already covers that one.
                for (int frame = int.Parse(parts[1], CultureInfo.InvariantCulture); frame > 0; frame--)
                {
                    CameraMode state = PlayMode.Container.Resolve<CameraStateMachine>().CurrentState;
                    PlayMode.Hold(movement, 1);

                    if (frame > 1 && PlayMode.Container.Resolve<CameraStateMachine>().CurrentState != state)
                        PrintState();
                }

                PrintState();
            }

            return 0;
        }

        /// <summary>
        /// The invariant culture is used so that "0.5" parses the same way in every locale.
        /// </summary>
        private static float Parse(string value) => float.Parse(value, CultureInfo.InvariantCulture);

        private static void PrintState()
        {
            // This needs a PlayerMovementController in a loaded scene. If none is found, reading
            // transform throws.
            Transform player = UnityEngine.Object.FindAnyObjectByType<PlayerMovementController>().transform;
            CameraStateMachine camera = PlayMode.Container.Resolve<CameraStateMachine>();
            Console.WriteLine($"frame {Time.frameCount} player {player.position} " +
                              $"camera {camera.Camera.transform.position} state {camera.CurrentState}");
        }

        public static IReadOnlyDictionary<string, string> RunGenerators()
        {
            // The game's assembly is touched here so that TypeCache can see its generator types.
            _ = typeof(PlayerMovementController).Assembly; // the game's assembly is loaded, as in the editor
            GeneratorContext context = new GeneratorContext();

            // Each generator type is created through its parameterless constructor. All of them
            // write into one shared context, whose Files map file names to their text.
            foreach (Type type in TypeCache.GetTypesWithAttribute<GeneratorAttribute>())
                ((ICodeGenerator)Activator.CreateInstance(type)).Execute(context);

            return context.Files;
        }

        private static int Generate(string directory)
        {
            Directory.CreateDirectory(directory);

            foreach (var file in RunGenerators())
            {
                // File names are joined to the target directory, and existing files with the same
                // name are overwritten.
                File.WriteAllText(Path.Combine(directory, file.Key), file.Value);
                Console.WriteLine($"wrote {Path.Combine(directory, file.Key)}");
            }

            return 0;
        }
    }
}
